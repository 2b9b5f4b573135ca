/*
 * Terminal progress report that also records when the operation was cancelled.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.OperationProgress
{
    [DataContract]
    public class OperationCanceled : OperationCompleted
    {
        [DataMember]
        public DateTime CancelTime { get; set; }
    }
}
