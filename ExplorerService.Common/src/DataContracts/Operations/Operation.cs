/*
 * Batch of requests addressed to one application session by one client session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Common.DataContracts.Operations
{
    [DataContract]
    public class Operation
    {
        [DataMember]
        public Guid ApplicationSessionId { get; set; }

        [DataMember]
        public Guid ClientSessionId { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public List<RequestBase> OperationsToExecute { get; set; }

        /// <summary>
        /// Sent, OperationCallback and CancelPending carry no DataMember attribute, so they stay
        /// with the side holding the object and are never serialized.
        /// </summary>
        public bool Sent { get; set; }
        public IClientOperationServiceCallback OperationCallback { get; set; }

        public bool CancelPending { get; set; }
    }
}
