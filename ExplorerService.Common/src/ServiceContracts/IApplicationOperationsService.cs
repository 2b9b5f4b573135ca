/*
 * Calls from the application side: fetch the next operation for its session, report progress on
 * it, or ask whether a cancel is pending.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts.Operations;
using ExplorerService.Common.DataContracts.Operations.OperationProgress;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IApplicationOperationsService
    {
        [OperationContract]
        Operation GetNextOperation(Guid applicationSessionId);

        [OperationContract]
        bool PostOperationProgress(Guid applicationSessionId, OperationProgress operationProgress);

        [OperationContract]
        bool CancelPending(Guid applicationSessionId, Guid operationId);
    }
}
