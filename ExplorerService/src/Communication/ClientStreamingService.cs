using System;
using System.Collections.Generic;
using System.ServiceModel;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ClientStreamingService class

	/// <summary>
	/// Opens the streams through which desktop clients send and receive files. One instance serves
	/// one stream.
	/// </summary>
	public class ClientStreamingService : IClientStreamingService
	{
		#region Fields

		/// <summary>
		/// The callback of each open stream's client by stream id; the dictionary is also their lock.
		/// </summary>
		internal static readonly Dictionary<Guid, IClientStreamingServiceCallback> Streams
			= new Dictionary<Guid, IClientStreamingServiceCallback>();

		private Guid _streamId;

		#endregion

		#region IClientStreamingService members

		public Guid BeginUploadStream(Guid clientSessionId)
		{
			return BeginStream(clientSessionId);
		}

		public Guid BeginDownloadStream(Guid clientSessionId)
		{
			return BeginStream(clientSessionId);
		}

		public void EndStream()
		{
			lock (Streams)
			{
				Streams.Remove(_streamId);
			}
		}

		#endregion

		#region Internal static methods

		/// <summary>
		/// Returns the callback of the stream's client, or null when the stream is not open.
		/// </summary>
		internal static IClientStreamingServiceCallback FindStream(Guid streamId)
		{
			lock (Streams)
			{
				IClientStreamingServiceCallback callback;
				return Streams.TryGetValue(streamId, out callback) ? callback : null;
			}
		}

		#endregion

		#region Private methods

		private Guid BeginStream(Guid clientSessionId)
		{
			ClientSessionService.AddOperationContext(clientSessionId);
			_streamId = Guid.NewGuid();

			lock (Streams)
			{
				Streams.Add(_streamId, OperationContext.Current.GetCallbackChannel<IClientStreamingServiceCallback>());
			}
			return _streamId;
		}

		#endregion
	}

	#endregion
}
