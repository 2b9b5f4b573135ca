/*
 * Session-bound contract: GetSessionToken opens the session and returns the token, Ping keeps it
 * alive, and EndSession closes it.
 */
using System;
using System.ServiceModel;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IClientSessionService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        Guid GetSessionToken();

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool Ping();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndSession();
    }
}
