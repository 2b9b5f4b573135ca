/*
 * Progress report stating when the operation was received.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.OperationProgress
{
    [DataContract]
    public class OperationReceived : OperationProgress
    {
        [DataMember]
        public DateTime ReceiveTime { get; set; }
    }
}
