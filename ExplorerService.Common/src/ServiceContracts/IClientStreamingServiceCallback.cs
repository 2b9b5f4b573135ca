/*
 * Callbacks for streaming to the client.
 */
using System.ServiceModel;
using ExplorerService.Common.DataContracts;

namespace ExplorerService.Common.ServiceContracts
{
    [ServiceContract]
    public interface IClientStreamingServiceCallback
    {
        /// <summary>
        /// Not one-way, so the server waits for the client to return the next upload chunk.
        /// </summary>
        [OperationContract]
        byte[] GetNextChunk();

        /// <summary>
        /// bytesLeft gives the bytes still to come after this chunk.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DownloadStreamChunkAvailable(byte[] chunk, long bytesLeft);
    }
}
