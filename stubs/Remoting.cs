// Stand-in for the remoting library (Atheros.Remoting), which can't be had here: the commands that
// clients send and the events sent back, JSON through Newtonsoft.Json, and a TCP server that takes one
// JSON message a line from each connected client and sends a message to all of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Atheros.Remoting
{
    public interface IFolksyCommand
    {
        string CommandId { get; }
        string Data { get; }
    }

    public class FolksyCommand : IFolksyCommand
    {
        public string CommandId { get; set; }
        public string Data { get; set; }
    }

    public interface IFolksyEvent
    {
        string Referrer { get; set; }
    }

    public class FolksyEvent : IFolksyEvent
    {
        public string Source { get; set; }
        public string EventType { get; set; }
        public string Data { get; set; }
        public string Referrer { get; set; }
    }

    public class FolksyEventFactory
    {
        private readonly string _source;

        public FolksyEventFactory(string source)
        {
            _source = source;
        }

        public IFolksyEvent CreateEvent(string eventType, string data)
        {
            FolksyEvent evt = new FolksyEvent();
            evt.Source = _source;
            evt.EventType = eventType;
            evt.Data = data;
            return evt;
        }

        public IFolksyEvent CreateEvent<T>(string eventType, T data)
        {
            return CreateEvent(eventType, JsonConvert.SerializeObject(data));
        }
    }

    public static class Json
    {
        public static T Parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T Parse<T>(byte[] json)
        {
            return Parse<T>(Encoding.UTF8.GetString(json));
        }

        public static byte[] Arrayfy(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }
    }

    public interface IPodIpcObserver
    {
        void OnReceiveIpcData(IntPtr data, uint dataSize);
    }

    public sealed class PodIpc : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly IPodIpcObserver _observer;
        private readonly List<NetworkStream> _clients = new List<NetworkStream>();

        /// <summary>
        /// Listens on the port, on loopback alone unless the server is open to other machines.
        /// </summary>
        public static PodIpc CreateTcpIpc(int port, bool openToNetwork, IPodIpcObserver observer)
        {
            return new PodIpc(new TcpListener(openToNetwork ? IPAddress.Any : IPAddress.Loopback, port), observer);
        }

        private PodIpc(TcpListener listener, IPodIpcObserver observer)
        {
            _listener = listener;
            _observer = observer;
            _listener.Start();
            StartThread(Accept, null);
        }

        private static void StartThread(ParameterizedThreadStart start, object state)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start(state);
        }

        private void Accept(object state)
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client.GetStream());
                    }
                    StartThread(Receive, client);
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        private void Receive(object state)
        {
            TcpClient client = (TcpClient)state;
            NetworkStream stream = client.GetStream();
            try
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The observer takes the message as native memory and its size.
                    byte[] bytes = Encoding.UTF8.GetBytes(line);
                    IntPtr data = Marshal.AllocHGlobal(bytes.Length + 1);
                    try
                    {
                        Marshal.Copy(bytes, 0, data, bytes.Length);
                        _observer.OnReceiveIpcData(data, (uint)bytes.Length);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(data);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (_clients)
            {
                _clients.Remove(stream);
            }
            client.Close();
        }

        /// <summary>
        /// Sends the message, as one line, to every connected client.
        /// </summary>
        public void Send(byte[] message)
        {
            byte[] line = new byte[message.Length + 1];
            message.CopyTo(line, 0);
            line[message.Length] = (byte)'\n';
            lock (_clients)
            {
                foreach (NetworkStream stream in _clients.ToArray())
                {
                    try
                    {
                        stream.Write(line, 0, line.Length);
                    }
                    catch (IOException)
                    {
                        _clients.Remove(stream);
                    }
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
            {
                foreach (NetworkStream stream in _clients)
                {
                    stream.Close();
                }
                _clients.Clear();
            }
        }
    }
}

namespace AwiccmgrRemoting
{
    /// <summary>
    /// The adapter arrival and removal events, as the WLAN device raises them on an adapter's interface.
    /// </summary>
    public enum AWiCMgrEventCode
    {
        AdapterArrival = (int)Atheros.DCWlan.DCEventType.DC_Event_AdapterArrival,
        AdapterRemoval = (int)Atheros.DCWlan.DCEventType.DC_Event_AdapterRemove
    }
}
