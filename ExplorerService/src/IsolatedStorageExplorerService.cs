using System;
using System.Diagnostics;
using System.ServiceModel;
using ExplorerService.Communication;

namespace ExplorerService
{
	#region IsolatedStorageExplorerService class

	/// <summary>
	/// Singleton-class, that contains WCF service hosts.
	/// </summary>
	public sealed class IsolatedStorageExplorerService
	{
		#region Fields

		/// <summary>
		/// Each host is built with the instance, so its endpoints come from configuration when
		/// Instance is first read.
		/// </summary>
		private readonly ServiceHost _applicationSessionServiceHost
			= new ServiceHost(typeof(ApplicationSessionService));

		private readonly ServiceHost _clientSessionServiceHost
			= new ServiceHost(typeof(ClientSessionService));

		private readonly ServiceHost _applicationMonitorServiceHost
			= new ServiceHost(typeof(ApplicationMonitorService));

		private readonly ServiceHost _applicationOperationsServiceHost
			= new ServiceHost(typeof(ApplicationOperationsService));

		private readonly ServiceHost _clientOperationsServiceHost
			= new ServiceHost(typeof(ClientOperationService));

		private readonly ServiceHost _clientStreamingServiceHost
			= new ServiceHost(typeof(ClientStreamingService));

		private readonly ServiceHost _applicationStreamingServiceHost
			= new ServiceHost(typeof(ApplicationStreamingService));

		private static readonly Object Padlock = new Object();

		private static IsolatedStorageExplorerService _instance;

		#endregion

		#region Constructors

		private IsolatedStorageExplorerService()
		{
		}

		#endregion

		#region Properties

		private static IsolatedStorageExplorerService Instance
		{
			get
			{
				lock (Padlock)
				{
					// The lock makes sure only one instance, and so one set of hosts, is ever
					// created, even when Start and Stop run on different threads.
					return _instance ?? (_instance = new IsolatedStorageExplorerService());
				}
			}
		}

		#endregion

		#region Public static methods

		/// <summary>
		/// Starts Isolated Storage Explorer hosting services for Windows Phone applications.
		/// </summary>
		public static void Start()
		{
			Instance.StartServices();

			// This line is skipped if StartServices throws.
			Debug.WriteLine("Event viewer services started.");
		}

		/// <summary>
		/// Stops Isolated Storage Explorer hosting services for Windows Phone applications.
		/// </summary>
		public static void Stop()
		{
			Instance.StopServices();

			Debug.WriteLine("Event viewer services stopped.");
		}

		#endregion

		#region Private methods

		/// <summary>
		/// If an Open throws, the hosts already opened stay open and the later ones are never
		/// opened. The exception reaches Start's caller. A WCF ServiceHost cannot be reopened once
		/// closed, so calling Start after Stop fails.
		/// </summary>
		private void StartServices()
		{
			_applicationSessionServiceHost.Open();
			_clientSessionServiceHost.Open();

			_applicationMonitorServiceHost.Open();

			_applicationOperationsServiceHost.Open();
			_clientOperationsServiceHost.Open();

			_clientStreamingServiceHost.Open();
			_applicationStreamingServiceHost.Open();
		}

		/// <summary>
		/// Hosts close in one try block; if any Close throws, the error is written to debug output,
		/// every host is aborted so that none keeps its listener open, and the error never reaches
		/// Stop's caller.
		/// </summary>
		private void StopServices()
		{
			try
			{
				_applicationSessionServiceHost.Close();
				_clientSessionServiceHost.Close();

				_applicationMonitorServiceHost.Close();

				_applicationOperationsServiceHost.Close();
				_clientOperationsServiceHost.Close();

				_clientStreamingServiceHost.Close();
				_applicationStreamingServiceHost.Close();
			}
			catch (Exception ex)
			{
				// Throws an exception if 
				// other session is connected 
				// during disposing this class.
				Debug.WriteLine(ex.Message);

				// Aborting a host that is already closed does nothing.
				_applicationSessionServiceHost.Abort();
				_clientSessionServiceHost.Abort();

				_applicationMonitorServiceHost.Abort();

				_applicationOperationsServiceHost.Abort();
				_clientOperationsServiceHost.Abort();

				_clientStreamingServiceHost.Abort();
				_applicationStreamingServiceHost.Abort();
			}
		}

		#endregion
	}

	#endregion
}
