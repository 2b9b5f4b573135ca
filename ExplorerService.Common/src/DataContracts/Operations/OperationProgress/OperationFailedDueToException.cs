/*
 * Progress report for an operation that stopped on an exception: the failing request's id, the
 * exception message and a fresh storage snapshot.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.OperationProgress
{
    [DataContract]
    public class OperationFailedDueToException : OperationProgress
    {
        [DataMember]
        public Guid FailedRequestId { get; set;}

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public IsolatedStorageInformation NewIsolatedStorageInformation { get; set; }
    }
}
