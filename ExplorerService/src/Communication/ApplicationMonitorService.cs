using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ExplorerService.Common;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ApplicationMonitorService class

	/// <summary>
	/// Tells desktop clients when application sessions start, lock, unlock and end.
	/// </summary>
	public class ApplicationMonitorService : IApplicationMonitorService
	{
		#region Fields

		/// <summary>
		/// Each monitor's callback with the client session it was started under; the dictionary is
		/// also their lock.
		/// </summary>
		private static readonly Dictionary<IApplicationMonitorServiceCallback, Guid> Monitors
			= new Dictionary<IApplicationMonitorServiceCallback, Guid>();

		private IApplicationMonitorServiceCallback _callback;

		#endregion

		#region IApplicationMonitorService members

		/// <summary>
		/// Starts monitoring for a known client session and tells it the sessions already started.
		/// </summary>
		public void StartMonitor(Guid sessionId)
		{
			_callback = OperationContext.Current.GetCallbackChannel<IApplicationMonitorServiceCallback>();
			if (!ClientSessionService.AddOperationContext(sessionId))
			{
				return;
			}

			lock (Monitors)
			{
				Monitors[_callback] = sessionId;
			}

			List<ApplicationSession> started;
			lock (ApplicationSessionService.Sessions)
			{
				started = ApplicationSessionService.Sessions.Values.Where(session => session.SessionStarted).ToList();
			}
			started.ForEach(session => _callback.SessionStarted(session.SessionId, session.Information));
		}

		public bool Ping()
		{
			ApplicationSessionService.RemoveExpiredSessions();
			return true;
		}

		public void EndMonitor()
		{
			lock (Monitors)
			{
				Monitors.Remove(_callback);
			}
		}

		#endregion

		#region Internal static methods

		/// <summary>
		/// Sends a notification to every monitor, with the client session of that monitor; a monitor
		/// whose channel fails is dropped.
		/// </summary>
		internal static void NotifyMonitors(Action<IApplicationMonitorServiceCallback, Guid> notify)
		{
			KeyValuePair<IApplicationMonitorServiceCallback, Guid>[] monitors;
			lock (Monitors)
			{
				monitors = Monitors.ToArray();
			}

			foreach (var monitor in monitors)
			{
				try
				{
					notify(monitor.Key, monitor.Value);
				}
				catch (Exception)
				{
					lock (Monitors)
					{
						Monitors.Remove(monitor.Key);
					}
				}
			}
		}

		#endregion
	}

	#endregion
}
