/*
 * Session-bound streaming contract where either Begin call opens the session and returns a stream
 * id, and EndStream closes it.
 */
using System;
using System.ServiceModel;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IClientStreamingServiceCallback))]
    public interface IClientStreamingService
    {
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        Guid BeginUploadStream(Guid clientSessionId);

        [OperationContract(IsInitiating = true, IsTerminating = false)]
        Guid BeginDownloadStream(Guid clientSessionId);

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void EndStream();
    }
}
