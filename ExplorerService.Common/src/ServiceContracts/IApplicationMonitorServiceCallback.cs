/*
 * One-way notifications the server pushes to a monitoring client when an application session
 * starts, is locked or unlocked, or ends.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IApplicationMonitorServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void SessionStarted(Guid applicationSessionId, ApplicationInformation applicationInformation);

        /// <summary>
        /// lockedByCurrentClient tells the receiving client whether it holds the lock itself.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SessionLocked(Guid applicationSessionId, bool lockedByCurrentClient);

        [OperationContract(IsOneWay = true)]
        void SessionUnlocked(Guid applicationSessionId);

        [OperationContract(IsOneWay = true)]
        void SessionEnded(Guid applicationSessionId);

    }
}
