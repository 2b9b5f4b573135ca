using System;
using System.Collections.Generic;
using System.ServiceModel;
using ExplorerService.Common;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ClientSessionService class

	/// <summary>
	/// Issues session tokens to desktop clients. One instance serves one client channel.
	/// </summary>
	public class ClientSessionService : IClientSessionService
	{
		#region Fields

		/// <summary>
		/// The client sessions by id; the dictionary is also their lock.
		/// </summary>
		internal static readonly Dictionary<Guid, ClientSession> Sessions
			= new Dictionary<Guid, ClientSession>();

		private Guid _sessionId;

		#endregion

		#region IClientSessionService members

		public Guid GetSessionToken()
		{
			var session = new ClientSession { SessionId = Guid.NewGuid() };
			session.SessionOperationContexts.Add(OperationContext.Current);

			lock (Sessions)
			{
				Sessions.Add(session.SessionId, session);
			}
			_sessionId = session.SessionId;
			return _sessionId;
		}

		public bool Ping()
		{
			lock (Sessions)
			{
				return Sessions.ContainsKey(_sessionId);
			}
		}

		/// <summary>
		/// Closes every channel the client opened under its token and forgets the session.
		/// </summary>
		public void EndSession()
		{
			ClientSession session;
			lock (Sessions)
			{
				if (!Sessions.TryGetValue(_sessionId, out session))
				{
					return;
				}
				Sessions.Remove(_sessionId);
			}
			session.TerminateServices();
		}

		#endregion

		#region Internal static methods

		/// <summary>
		/// Records the current operation context in the client session, so that ending the session
		/// closes its channel; returns false when the session is unknown.
		/// </summary>
		internal static bool AddOperationContext(Guid clientSessionId)
		{
			lock (Sessions)
			{
				ClientSession session;
				if (!Sessions.TryGetValue(clientSessionId, out session))
				{
					return false;
				}
				session.SessionOperationContexts.Add(OperationContext.Current);
				return true;
			}
		}

		#endregion
	}

	#endregion
}
