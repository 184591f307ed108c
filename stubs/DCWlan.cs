// Stand-in for the WLAN device library (Atheros.DCWlan), which can't be had here. Its adapters come
// from a plain text file whose path the environment variable DCWLAN_ADAPTERS gives, one adapter a line:
//   guid | name | mode | radio | soft AP | connection | signal | SSID | channel
// (stubs/adapters.txt names the words each field takes). The manager reads the file again every half
// second and raises what real hardware would for each change; each action that the program asks of the
// device is printed as one line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Atheros.DCWlan
{
    /// <summary>
    /// 0 disabled, 1 host and 2 client (einfra), as AdapterIcon.strMode reads them.
    /// </summary>
    public enum DCMode
    {
        einfra = 2,
        DC_MODE_AUTO
    }

    public enum DCRadioState
    {
        off,
        on,
        DC_RADIO_STATE_OFF = off,
        DC_RADIO_STATE_ON = on
    }

    public enum DCConnectionStatus
    {
        DCConnectionStatusUnavailable,
        DCConnectionStatusDisconnected,
        DCConnectionStatusAssociating,
        DCConnectionStatusAssociated,
        DCConnectionStatusAuthenticating,
        DCConnectionStatusConnected,
        DC_CONNECTION_STATUS_CONNECTED = DCConnectionStatusConnected
    }

    /// <summary>
    /// 0 none to 4 excellent, as AdapterIcon.strSignal reads them.
    /// </summary>
    public enum DCSignalStrength
    {
        DCSignalModestMin = 1
    }

    /// <summary>
    /// The association and the link events stay contiguous: Adapter tests them as ranges.
    /// </summary>
    public enum DCEventType
    {
        DC_Event_AdapterArrival,
        DC_Event_AdapterRemove,
        DCEventTypeAdaptersChanged,
        DC_Event_ConnectionFail,
        ieee80211_associating,
        ieee80211_disassociated,
        wzc_link_up,
        wzc_link_down,
        ieee80211_radioonoff,
        wlan_status_changed,
        DCEventTypeRadioState = ieee80211_radioonoff,
        DC_SIGNAL_QUALITY = wlan_status_changed
    }

    public delegate void DCEventHandler(object sender, DCEventArgs e);

    public class DCEventArgs : EventArgs
    {
        public DCEventType type;
        public string description;

        public DCEventArgs(DCEventType type, string description)
        {
            this.type = type;
            this.description = description;
        }
    }

    public class DCException : Exception
    {
        public DCException(string message) : base(message)
        {
        }
    }

    public class DCAdapter
    {
        public Guid guid;
        public string name;
        public DCMode type;
    }

    public class DCRadio
    {
        public DCRadioState state;
    }

    public class DCSignal
    {
        public DCSignalStrength strength;
    }

    /// <summary>
    /// One line of the adapters file.
    /// </summary>
    internal class DCDevice
    {
        public static readonly string[] Modes = { "disabled", "host", "client", "auto" };
        public static readonly string[] Radios = { "off", "on" };
        public static readonly string[] Connections = { "unknown", "disconnected", "associating", "associated", "authenticating", "connected" };
        public static readonly string[] Signals = { "none", "weak", "good", "strong", "excellent" };

        public Guid guid;
        public string name;
        public DCMode mode;
        public DCRadioState radio;
        public bool softAP;
        public DCConnectionStatus connection;
        public DCSignalStrength signal;
        public string ssid;
        public uint channel;

        public static List<DCDevice> Read(string path)
        {
            List<DCDevice> devices = new List<DCDevice>();
            if (path == null || !File.Exists(path))
            {
                return devices;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('|');
                Guid guid;
                if (f.Length < 9 || !Guid.TryParse(f[0].Trim(), out guid))
                {
                    continue;
                }
                DCDevice device = new DCDevice();
                device.guid = guid;
                device.name = f[1].Trim();
                device.mode = (DCMode)Word(Modes, f[2]);
                device.radio = (DCRadioState)Word(Radios, f[3]);
                device.softAP = f[4].Trim() == "yes";
                device.connection = (DCConnectionStatus)Word(Connections, f[5]);
                device.signal = (DCSignalStrength)Word(Signals, f[6]);
                device.ssid = f[7].Trim();
                uint.TryParse(f[8].Trim(), out device.channel);
                devices.Add(device);
            }
            return devices;
        }

        private static int Word(string[] words, string field)
        {
            return Array.IndexOf(words, field.Trim().ToLowerInvariant());
        }

        public static DCDevice Find(List<DCDevice> devices, Guid guid)
        {
            return devices.Find(delegate(DCDevice d) { return d.guid == guid; });
        }
    }

    public class DCAdaptersManager
    {
        /// <summary>
        /// The adapters now present, and the interfaces open on them.
        /// </summary>
        internal static List<DCDevice> Devices = new List<DCDevice>();
        internal static List<DCWlanVInterface> Interfaces = new List<DCWlanVInterface>();
        private static SynchronizationContext _context;

        private readonly string _path = Environment.GetEnvironmentVariable("DCWLAN_ADAPTERS");
        private List<DCDevice> _file;
        private readonly Timer _timer;
        private bool _closed;

        public event DCEventHandler BroadcastEvent;

        public DCAdaptersManager()
        {
            _context = SynchronizationContext.Current;
            _file = DCDevice.Read(_path);
            Devices = DCDevice.Read(_path);
            Interfaces = new List<DCWlanVInterface>();
            _timer = new Timer(Poll, null, 500, Timeout.Infinite);
        }

        public DCAdapter[] m_adapters
        {
            get
            {
                return Devices.ConvertAll(delegate(DCDevice d)
                {
                    DCAdapter adapter = new DCAdapter();
                    adapter.guid = d.guid;
                    adapter.name = d.name;
                    adapter.type = d.mode;
                    return adapter;
                }).ToArray();
            }
        }

        public void UnregisterAndCloseHandle()
        {
            lock (_timer)
            {
                _closed = true;
                _timer.Dispose();
            }
        }

        /// <summary>
        /// Runs the action where the events go: through the context of the thread that made the
        /// manager, where it had one.
        /// </summary>
        internal static void Run(SendOrPostCallback action)
        {
            if (_context != null)
            {
                _context.Send(action, null);
            }
            else
            {
                action(null);
            }
        }

        internal static void Raise(Guid guid, DCEventType type, string description)
        {
            Run(delegate
            {
                foreach (DCWlanVInterface wlanInterface in Interfaces.ToArray())
                {
                    if (wlanInterface.Guid == guid)
                    {
                        wlanInterface.Raise(new DCEventArgs(type, description));
                    }
                }
            });
        }

        private void Broadcast(DCEventType type)
        {
            if (BroadcastEvent != null)
            {
                BroadcastEvent(this, new DCEventArgs(type, ""));
            }
        }

        private void Poll(object state)
        {
            try
            {
                List<DCDevice> read = DCDevice.Read(_path);
                Run(delegate
                {
                    if (!_closed)
                    {
                        Compare(read);
                    }
                });
            }
            catch (IOException)
            {
                // The file is being written: it is read again on the next turn.
            }
            lock (_timer)
            {
                if (!_closed)
                {
                    _timer.Change(500, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Compares the file with the file as last read: a change that the file makes reaches the
        /// device, so a radio that the program set stays until the file changes it.
        /// </summary>
        private void Compare(List<DCDevice> read)
        {
            foreach (DCDevice now in read)
            {
                DCDevice before = DCDevice.Find(_file, now.guid);
                if (before == null)
                {
                    Devices.Add(now);
                    Broadcast(DCEventType.DC_Event_AdapterArrival);
                    Raise(now.guid, (DCEventType)AwiccmgrRemoting.AWiCMgrEventCode.AdapterArrival, "");
                    Broadcast(DCEventType.DCEventTypeAdaptersChanged);
                    continue;
                }
                DCDevice device = DCDevice.Find(Devices, now.guid);
                device.name = now.name;
                device.mode = now.mode;
                device.softAP = now.softAP;
                device.connection = now.connection;
                device.signal = now.signal;
                device.ssid = now.ssid;
                device.channel = now.channel;
                if (now.radio != before.radio)
                {
                    device.radio = now.radio;
                    Raise(now.guid, DCEventType.ieee80211_radioonoff, "");
                }
                if (now.connection != before.connection)
                {
                    DCEventType type = now.connection == DCConnectionStatus.DCConnectionStatusConnected ? DCEventType.wzc_link_up
                        : now.connection == DCConnectionStatus.DCConnectionStatusDisconnected ? DCEventType.wzc_link_down
                        : DCEventType.ieee80211_associating;
                    Raise(now.guid, type, DCDevice.Connections[(int)now.connection] + ": " + now.ssid);
                }
                if (now.signal != before.signal)
                {
                    Raise(now.guid, DCEventType.wlan_status_changed, "");
                }
            }
            foreach (DCDevice before in _file)
            {
                if (DCDevice.Find(read, before.guid) == null)
                {
                    Devices.Remove(DCDevice.Find(Devices, before.guid));
                    Raise(before.guid, (DCEventType)AwiccmgrRemoting.AWiCMgrEventCode.AdapterRemoval, "");
                    // The interfaces of a gone adapter get no more events.
                    Interfaces.RemoveAll(delegate(DCWlanVInterface i) { return i.Guid == before.guid; });
                    Broadcast(DCEventType.DC_Event_AdapterRemove);
                    Broadcast(DCEventType.DCEventTypeAdaptersChanged);
                }
            }
            _file = read;
        }
    }

    public class DCWlanVInterface
    {
        /// <summary>
        /// The adapter as last seen: an interface on a gone adapter keeps answering with it.
        /// </summary>
        private readonly DCDevice _device;

        public event DCEventHandler ProcessEvent;

        public DCWlanVInterface(Guid guid)
        {
            _device = DCDevice.Find(DCAdaptersManager.Devices, guid);
            if (_device == null)
            {
                throw new DCException("No adapter " + guid);
            }
            DCAdaptersManager.Interfaces.Add(this);
        }

        internal Guid Guid
        {
            get { return _device.guid; }
        }

        internal void Raise(DCEventArgs e)
        {
            if (ProcessEvent != null)
            {
                ProcessEvent(this, e);
            }
        }

        public DCMode mode
        {
            get { return _device.mode; }
        }

        public DCRadio[] radios
        {
            get
            {
                DCRadio radio = new DCRadio();
                radio.state = _device.radio;
                return new DCRadio[] { radio };
            }
        }

        public bool softAPSupport
        {
            get { return _device.softAP; }
        }

        public DCConnectionStatus connectionStatus
        {
            get { return _device.connection; }
        }

        public DCSignal currentSignal
        {
            get
            {
                DCSignal signal = new DCSignal();
                signal.strength = _device.signal;
                return signal;
            }
        }

        public string currentSSID
        {
            get { return _device.ssid; }
        }

        public uint currentChannel
        {
            get { return _device.channel; }
        }

        public bool StartSoftAP()
        {
            Console.WriteLine("DCWlan: soft AP started on " + _device.name);
            return true;
        }

        public bool StopSoftAP()
        {
            Console.WriteLine("DCWlan: soft AP stopped on " + _device.name);
            return true;
        }

        public void SetSoftwareRadioState(uint radio, DCRadioState state)
        {
            Console.WriteLine("DCWlan: radio " + radio + " of " + _device.name + " set " + DCDevice.Radios[(int)state]);
            _device.radio = state;
            DCAdaptersManager.Raise(_device.guid, DCEventType.ieee80211_radioonoff, "");
        }
    }
}
