/*
 * Moves file bytes in chunks for one stream, keyed by session and stream ids.
 */
using System;
using System.ServiceModel;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IApplicationStreamingService
    {
        /// <summary>
        /// bytesLeft gives how many bytes remain after this chunk.
        /// </summary>
        [OperationContract]
        void UploadStreamChunk(Guid applicationSessionId, Guid streamId, byte[] chunk, long bytesLeft);

        [OperationContract]
        byte[] GetNextStreamChunk( Guid applicationId, Guid streamId);
    }
}
