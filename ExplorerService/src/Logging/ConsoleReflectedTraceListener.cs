using ExplorerService.Common.Logging;

namespace ExplorerService.Logging
{
	#region ConsoleReflectedTraceListener class

	/// <summary>
	/// The host's trace listener. It has no writer, so each line goes only to the console that
	/// ReflectedTraceListener echoes it to, with the time and the calling method.
	/// </summary>
	public class ConsoleReflectedTraceListener : ReflectedTraceListener
	{
	}

	#endregion
}
