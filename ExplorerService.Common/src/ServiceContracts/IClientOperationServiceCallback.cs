/*
 * One-way callback that delivers progress reports to the client, tagged with the application
 * session id.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts;
using ExplorerService.Common.DataContracts.Operations.OperationProgress;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IClientOperationServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void OperationProgress(Guid applicationSessionId, OperationProgress progress);
    }
}
