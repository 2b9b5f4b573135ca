/*
 * Session-bound contract through which a client opens an operation session, posts operations,
 * cancels them or ends the session.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts;
using ExplorerService.Common.DataContracts.Operations;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract(SessionMode =  SessionMode.Required, CallbackContract= typeof(IClientOperationServiceCallback))]
    public interface IClientOperationService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        void StartOperationSession(Guid sessionId);

       /// <summary>
       /// Marked as both initiating and terminating, so CancelOperation can be the sole call of a
       /// session, and the session ends once it returns.
       /// </summary>
       [OperationContract(IsInitiating = true, IsTerminating = true)]
        void CancelOperation(Guid operationId);

        [OperationContract(IsInitiating = false, IsTerminating = false)]
        bool PostOperation( Operation operation);

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndOperationSession();
    }
}
