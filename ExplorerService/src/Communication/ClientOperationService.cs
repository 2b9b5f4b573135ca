using System;
using System.Collections.Generic;
using System.ServiceModel;
using ExplorerService.Common;
using ExplorerService.Common.DataContracts.Operations;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ClientOperationService class

	/// <summary>
	/// Takes operations from desktop clients and queues them for their application sessions.
	/// </summary>
	public class ClientOperationService : IClientOperationService
	{
		#region Fields

		/// <summary>
		/// The queued operations, oldest first; the list is also the lock of the queue and of the
		/// sessions' Locked flags.
		/// </summary>
		internal static readonly List<Operation> Operations = new List<Operation>();

		private Guid _clientSessionId;

		private IClientOperationServiceCallback _callback;

		#endregion

		#region IClientOperationService members

		public void StartOperationSession(Guid sessionId)
		{
			_clientSessionId = sessionId;
			_callback = OperationContext.Current.GetCallbackChannel<IClientOperationServiceCallback>();
			ClientSessionService.AddOperationContext(sessionId);
		}

		public void CancelOperation(Guid operationId)
		{
			lock (Operations)
			{
				Operation operation = Operations.Find(queued => queued.Id == operationId);
				if (operation != null)
				{
					operation.CancelPending = true;
				}
			}
		}

		/// <summary>
		/// Queues the operation and locks its application session; refused when the session is
		/// unknown or locked by another client.
		/// </summary>
		public bool PostOperation(Operation operation)
		{
			ApplicationSession session = ApplicationSessionService.FindSession(operation.ApplicationSessionId);
			if (session == null)
			{
				return false;
			}

			lock (Operations)
			{
				if (session.Locked && Operations.Exists(queued =>
					queued.ApplicationSessionId == session.SessionId && queued.ClientSessionId != _clientSessionId))
				{
					return false;
				}

				operation.ClientSessionId = _clientSessionId;
				operation.OperationCallback = _callback;
				operation.Sent = false;
				Operations.Add(operation);
				session.Locked = true;
			}

			ApplicationMonitorService.NotifyMonitors(
				(monitor, clientSessionId) => monitor.SessionLocked(session.SessionId, clientSessionId == _clientSessionId));
			return true;
		}

		/// <summary>
		/// The contract makes this call end the WCF session; nothing else is kept for it.
		/// </summary>
		public void EndOperationSession()
		{
		}

		#endregion
	}

	#endregion
}
