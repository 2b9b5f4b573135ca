/*
 * Gets an application session id in exchange for the application's details, and sends heartbeats
 * on that id.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IApplicationSessionService
    {
        [OperationContract]
        Guid GetApplicationSessionId(ApplicationInformation information);

        [OperationContract]
        bool Hearbeat(Guid applicationSessionId);
    }
}
