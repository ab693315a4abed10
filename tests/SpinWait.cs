using System;
using System.Diagnostics;
using System.Threading;

namespace RalvoNia.Tests
{
    /// <summary>
    /// Waits for what the driver's notification thread does, five seconds at most.
    /// </summary>
    static class SpinWait
    {
        public static bool Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
