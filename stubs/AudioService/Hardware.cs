// Stand-in for the ZALNORIA driver's view of the machine's audio hardware, which this machine
// lacks. It reads one description file: the path in the environment variable ZALNORIA_HARDWARE,
// else hardware.xml beside TorneMex.dll (copied there from stubs/hardware.xml). The stand-ins of
// the audio service share the state it loads; what callers change stays in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32.SafeHandles;

namespace TorneMex
{
    internal static class Hardware
    {
        internal const int S_OK = 0;
        internal const int E_NOTIMPL = unchecked((int)0x80004001);
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_NOTFOUND = unchecked((int)0x80070490);

        private static readonly object locker = new object();
        private static string loadedPath;
        private static XElement root;

        /// <summary>
        /// The description, loaded again whenever ZALNORIA_HARDWARE names another file.
        /// </summary>
        internal static XElement Root
        {
            get
            {
                lock (locker)
                {
                    string path = Environment.GetEnvironmentVariable("ZALNORIA_HARDWARE");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Path.GetDirectoryName(typeof(Hardware).Assembly.Location), "hardware.xml");
                    if (root == null || path != loadedPath)
                    {
                        root = XElement.Load(path);
                        loadedPath = path;
                    }
                    return root;
                }
            }
        }

        private static readonly List<IntPtr> notifyEvents = new List<IntPtr>();

        /// <summary>
        /// Registers an event the driver sets whenever its state changes.
        /// </summary>
        internal static void AddNotifyEvent(IntPtr hEvent)
        {
            lock (notifyEvents)
                notifyEvents.Add(hEvent);
        }

        /// <summary>
        /// Sets every registered event, as the driver does after a change.
        /// </summary>
        internal static void Changed()
        {
            lock (notifyEvents)
            {
                foreach (IntPtr hEvent in notifyEvents)
                {
                    using (EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset))
                    {
                        SafeWaitHandle own = waitHandle.SafeWaitHandle;
                        waitHandle.SafeWaitHandle = new SafeWaitHandle(hEvent, false);
                        waitHandle.Set();
                        waitHandle.SafeWaitHandle = own;
                    }
                }
            }
        }

        internal static XElement Endpoint(int hDevice)
        {
            return Root.Elements("endpoint").FirstOrDefault(e => (int)e.Attribute("handle") == hDevice);
        }

        internal static XElement Port(int hDevice, uint portId)
        {
            XElement endpoint = Endpoint(hDevice);
            return endpoint == null ? null : endpoint.Elements("port").FirstOrDefault(p => (uint)p.Attribute("id") == portId);
        }

        internal static bool Flag(XElement element, string name)
        {
            XAttribute attribute = element == null ? null : element.Attribute(name);
            return attribute != null && (attribute.Value == "1" || attribute.Value == "true");
        }
    }
}
