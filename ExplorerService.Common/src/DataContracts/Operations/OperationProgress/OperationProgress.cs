/*
 * Base progress report that names an operation and carries an integer total progress.
 */
using System;
using System.Runtime.Serialization;

namespace ExplorerService.Common.DataContracts.Operations.OperationProgress
{
    /// <summary>
    /// These KnownType entries let a derived report be sent wherever this base type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OperationCanceled))]
    [KnownType(typeof(OperationCompleted))]
    [KnownType(typeof(OperationFailedDueToException))]
    [KnownType(typeof(OperationReceived))]
    public class OperationProgress
    {
        [DataMember]
        public Guid OperationId { get; set; }

        [DataMember]
        public int TotalProgress { get; set; }
    }
}
