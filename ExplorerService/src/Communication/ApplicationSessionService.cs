using System;
using System.Collections.Generic;
using System.Linq;
using ExplorerService.Common;
using ExplorerService.Common.DataContracts;
using ExplorerService.Common.ServiceContracts;

namespace ExplorerService.Communication
{
	#region ApplicationSessionService class

	/// <summary>
	/// Issues application sessions to phone applications and keeps them alive while they send
	/// heartbeats.
	/// </summary>
	public class ApplicationSessionService : IApplicationSessionService
	{
		#region Fields

		/// <summary>
		/// How far each heartbeat pushes a session's expire time ahead.
		/// </summary>
		private static readonly TimeSpan SessionLifetime = TimeSpan.FromSeconds(30);

		/// <summary>
		/// The application sessions by id; the dictionary is also their lock.
		/// </summary>
		internal static readonly Dictionary<Guid, ApplicationSession> Sessions
			= new Dictionary<Guid, ApplicationSession>();

		#endregion

		#region IApplicationSessionService members

		public Guid GetApplicationSessionId(ApplicationInformation information)
		{
			DateTime now = DateTime.Now;
			var session = new ApplicationSession
			{
				SessionId = Guid.NewGuid(),
				Information = information,
				SessionCreateTime = now,
				SessionExpireTime = now + SessionLifetime
			};

			lock (Sessions)
			{
				Sessions.Add(session.SessionId, session);
			}
			return session.SessionId;
		}

		/// <summary>
		/// Keeps a known, unexpired session alive; the first heartbeat starts it.
		/// </summary>
		public bool Hearbeat(Guid applicationSessionId)
		{
			ApplicationSession session = FindSession(applicationSessionId);
			if (session == null)
			{
				return false;
			}

			lock (Sessions)
			{
				DateTime now = DateTime.Now;
				session.SessionExpireTime = now + SessionLifetime;
				if (session.SessionStarted)
				{
					return true;
				}
				session.SessionStarted = true;
				session.SessionStartTime = now;
			}

			ApplicationMonitorService.NotifyMonitors(
				(monitor, clientSessionId) => monitor.SessionStarted(session.SessionId, session.Information));
			return true;
		}

		#endregion

		#region Internal static methods

		/// <summary>
		/// Returns the session with this id, or null when it is unknown or has expired.
		/// </summary>
		internal static ApplicationSession FindSession(Guid applicationSessionId)
		{
			RemoveExpiredSessions();

			lock (Sessions)
			{
				ApplicationSession session;
				return Sessions.TryGetValue(applicationSessionId, out session) ? session : null;
			}
		}

		/// <summary>
		/// Removes every session whose expire time has passed and tells the monitors it ended.
		/// </summary>
		internal static void RemoveExpiredSessions()
		{
			List<ApplicationSession> expired;
			lock (Sessions)
			{
				expired = Sessions.Values.Where(session => session.SessionExpireTime < DateTime.Now).ToList();
				expired.ForEach(session => Sessions.Remove(session.SessionId));
			}

			foreach (ApplicationSession session in expired)
			{
				Guid applicationSessionId = session.SessionId;
				ApplicationMonitorService.NotifyMonitors(
					(monitor, clientSessionId) => monitor.SessionEnded(applicationSessionId));
			}
		}

		#endregion
	}

	#endregion
}
