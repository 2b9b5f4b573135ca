/*
 * Trace listener that puts a timestamp and the calling type and method before each message.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace ExplorerService.Common.Logging
{
    public abstract class ReflectedTraceListener : TextWriterTraceListener
    {
        #region Public Methods
        public override void Write(string message)
        {
            // Each write first computes its prefix by walking the current stack.
            base.Write(ReflectedLocation() + message);
        }

        public override void WriteLine(string message)
        {
            // The line goes to the console and to the base writer, and each of the two calls
            // computes its own prefix.
            Console.WriteLine(ReflectedLocation() + message);
            base.WriteLine(ReflectedLocation() + message);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks up the stack past System frames and this listener's own frames to find the first
        /// caller outside them, or to the last frame when there is none.
        /// </summary>
        private static string ReflectedLocation()
        {
            StringBuilder location = new StringBuilder();

            StackTrace stackTrace = new StackTrace();

            MethodBase method;

            int i = 0;
            string typeName;
            do
            {
                // Starting at frame 1 skips frame 0, which is this method itself.
                i++;
                method = stackTrace.GetFrame(i).GetMethod();
                typeName = method.ReflectedType.FullName;
            }
            while (i < stackTrace.FrameCount - 1 && (typeName.StartsWith("System") || typeName.EndsWith("ReflectedTraceListener")));
            // The prefix reads "time: Namespace.Type.Method - ".
            location.Append(DateTime.Now.ToString());
            location.Append(": ");
            location.Append(typeName);
            location.Append(".");
            location.Append(method.Name);
            location.Append(" - ");
            return location.ToString();
        }
        #endregion
    }
}
