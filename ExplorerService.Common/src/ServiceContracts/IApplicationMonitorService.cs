/*
 * Session-bound monitor contract, with callbacks in IApplicationMonitorServiceCallback.
 */
using System;
using System.ServiceModel;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IApplicationMonitorServiceCallback))]
    public interface IApplicationMonitorService
    {
        /// <summary>
        /// StartMonitor must open the session; Ping is allowed only after it, and EndMonitor closes
        /// it.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void StartMonitor(Guid sessionId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool Ping();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndMonitor();
    }
}
