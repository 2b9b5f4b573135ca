using System;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ApplicationStreamingService class

	/// <summary>
	/// Carries file chunks between phone applications and the clients' streams.
	/// </summary>
	public class ApplicationStreamingService : IApplicationStreamingService
	{
		#region IApplicationStreamingService members

		/// <summary>
		/// Hands a chunk of a file the phone sends to the client downloading it; a chunk for a
		/// stream that is not open is dropped.
		/// </summary>
		public void UploadStreamChunk(Guid applicationSessionId, Guid streamId, byte[] chunk, long bytesLeft)
		{
			IClientStreamingServiceCallback callback = ClientStreamingService.FindStream(streamId);
			if (callback != null)
			{
				callback.DownloadStreamChunkAvailable(chunk, bytesLeft);
			}
		}

		/// <summary>
		/// Returns the next chunk of a file the client uploads; an empty chunk ends the file, and a
		/// stream that is not open gives one at once.
		/// </summary>
		public byte[] GetNextStreamChunk(Guid applicationId, Guid streamId)
		{
			IClientStreamingServiceCallback callback = ClientStreamingService.FindStream(streamId);
			return callback != null ? callback.GetNextChunk() : new byte[0];
		}

		#endregion
	}

	#endregion
}
