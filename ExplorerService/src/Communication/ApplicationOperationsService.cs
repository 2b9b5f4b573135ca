using System;
using ExplorerService.Common;
using ExplorerService.Common.DataContracts.Operations;
using ExplorerService.Common.DataContracts.Operations.OperationProgress;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ApplicationOperationsService class

	/// <summary>
	/// Hands queued operations to phone applications and passes their progress back to the clients.
	/// </summary>
	public class ApplicationOperationsService : IApplicationOperationsService
	{
		#region IApplicationOperationsService members

		/// <summary>
		/// Returns the oldest operation of the session not sent yet and marks it sent; null when
		/// there is none.
		/// </summary>
		public Operation GetNextOperation(Guid applicationSessionId)
		{
			lock (ClientOperationService.Operations)
			{
				Operation operation = ClientOperationService.Operations.Find(queued =>
					queued.ApplicationSessionId == applicationSessionId && !queued.Sent);
				if (operation != null)
				{
					operation.Sent = true;
				}
				return operation;
			}
		}

		/// <summary>
		/// Passes the progress to the client that posted the operation. A final report removes the
		/// operation and unlocks its session.
		/// </summary>
		public bool PostOperationProgress(Guid applicationSessionId, OperationProgress operationProgress)
		{
			Operation operation = FindOperation(applicationSessionId, operationProgress.OperationId);
			if (operation == null)
			{
				return false;
			}

			bool final = operationProgress is OperationCompleted || operationProgress is OperationFailedDueToException;
			if (final)
			{
				ApplicationSession session = ApplicationSessionService.FindSession(applicationSessionId);
				lock (ClientOperationService.Operations)
				{
					ClientOperationService.Operations.Remove(operation);
					if (session != null)
					{
						session.Locked = false;
					}
				}
				ApplicationMonitorService.NotifyMonitors(
					(monitor, clientSessionId) => monitor.SessionUnlocked(applicationSessionId));
			}

			operation.OperationCallback.OperationProgress(applicationSessionId, operationProgress);
			return true;
		}

		public bool CancelPending(Guid applicationSessionId, Guid operationId)
		{
			Operation operation = FindOperation(applicationSessionId, operationId);
			return operation != null && operation.CancelPending;
		}

		#endregion

		#region Private static methods

		private static Operation FindOperation(Guid applicationSessionId, Guid operationId)
		{
			lock (ClientOperationService.Operations)
			{
				return ClientOperationService.Operations.Find(queued =>
					queued.ApplicationSessionId == applicationSessionId && queued.Id == operationId);
			}
		}

		#endregion
	}

	#endregion
}
