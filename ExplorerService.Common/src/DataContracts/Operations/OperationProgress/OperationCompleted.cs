/*
 * Final progress report, carrying the storage snapshot taken once the operation has finished.
 */
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.OperationProgress
{
    [DataContract]
    [KnownType(typeof(OperationCanceled))]
    public class OperationCompleted : OperationProgress
    {
        [DataMember]
        public IsolatedStorageInformation NewIsolatedStorageInformation { get; set; }
    }
}
