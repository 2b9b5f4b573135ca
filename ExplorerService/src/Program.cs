using System;
using System.Diagnostics;
using ExplorerService.Logging;

namespace ExplorerService
{
	#region Program class

	/// <summary>
	/// Console host of the services: starts them, and stops them at Enter or at the end of input.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			Trace.Listeners.Add(new ConsoleReflectedTraceListener());

			IsolatedStorageExplorerService.Start();
			Trace.WriteLine("Services are running; press Enter to stop them.");

			Console.ReadLine();
			IsolatedStorageExplorerService.Stop();
		}
	}

	#endregion
}
