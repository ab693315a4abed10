using System;
using System.Diagnostics;

namespace RalvoNia
{
    /// <summary>
    /// Times the steps of a start-up task and writes them to the trace output.
    /// </summary>
    public static class TimeLogger
    {
        private static Stopwatch watch = new Stopwatch();
        private static TimeSpan lastStep;

        public static void LogStart(string title)
        {
            Trace.WriteLine(title);
            lastStep = TimeSpan.Zero;
            watch.Restart();
        }

        /// <summary>
        /// Writes the step with the time since the last step; with fromStart, the time since
        /// LogStart too.
        /// </summary>
        public static void Log(string step, bool fromStart)
        {
            TimeSpan now = watch.Elapsed;
            string line = string.Format("  {0}: {1:F1} ms", step, (now - lastStep).TotalMilliseconds);
            if (fromStart)
                line += string.Format(" ({0:F1} ms in all)", now.TotalMilliseconds);
            Trace.WriteLine(line);
            lastStep = now;
        }

        public static void LogEnd()
        {
            watch.Stop();
            Trace.WriteLine(string.Format("  end: {0:F1} ms", watch.Elapsed.TotalMilliseconds));
        }
    }
}
