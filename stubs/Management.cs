// Stand-in for System.Management (the WMI event watcher of the .NET Framework). Mono's
// ManagementEventWatcher throws NotImplementedException, even from its finalizer. This one keeps
// only what the serial setup dialog uses: a watcher built from a device-change query, raising
// EventArrived when a /dev/tty* entry appears or vanishes (the /dev listing is polled).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public class ManagementEventWatcher : Component
    {
        const int PollMilliseconds = 500;

        readonly object sync = new object();
        Timer timer;
        HashSet<string> devices;

        public event EventArrivedEventHandler EventArrived;

        // The query names the WMI event class (device change); on Linux the device change is
        // seen in /dev, whatever the query's filter.
        public ManagementEventWatcher(string query)
        {
        }

        public void Start()
        {
            lock (sync)
            {
                if (timer != null)
                {
                    return;
                }
                devices = ListDevices();
                timer = new Timer(Poll, null, PollMilliseconds, PollMilliseconds);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            Stop();
            base.Dispose(disposing);
        }

        void Poll(object state)
        {
            HashSet<string> now = ListDevices();
            lock (sync)
            {
                if (timer == null || now.SetEquals(devices))
                {
                    return;
                }
                devices = now;
            }
            EventArrivedEventHandler handler = EventArrived;
            if (handler != null)
            {
                handler(this, new EventArrivedEventArgs());
            }
        }

        static HashSet<string> ListDevices()
        {
            return new HashSet<string>(Directory.GetFileSystemEntries("/dev", "tty*"));
        }
    }
}
