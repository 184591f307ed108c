/*
 * Builds the tray icon and adapter window as the program joins them, fed by a temporary adapters
 * file whose path goes in the DCWLAN_ADAPTERS variable. Tests edit that file and pump window
 * messages until the controls change, and may open the management port to reach it over TCP. The
 * variable, Program's static fields and the port are shared, so parallel test runs are turned off.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AdapterMonitor;
using Atheros.Remoting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AdapterMonitor.Tests
{
    /// <summary>
    /// The adapters file of the device stand-in, and the program's parts joined as Program.Main joins them.
    /// </summary>
    sealed class Fixture : IDisposable
    {
        public const string UsbGuid = "6f1a3c2e-5b7d-4e10-9a41-0c3b2d1e0001";
        /// <summary>
        /// Adapter lines are pipe-separated and tests edit them by plain text replacement, so a
        /// fragment must be unique to the line it is meant to change.
        /// </summary>
        public const string Usb = UsbGuid + " | Wireless USB Adapter | client | on | yes | connected | strong | HomeNet | 6";
        public const string Pci = "6f1a3c2e-5b7d-4e10-9a41-0c3b2d1e0002 | Wireless PCI Adapter | client | on | no | disconnected | none | | 0";

        public readonly string Path = System.IO.Path.GetTempFileName();
        public readonly AdapterTrayIcon Tray;
        public readonly FrmAdapterList Form;
        private IDisposable _management;

        public Fixture(params string[] adapters)
        {
            File.WriteAllLines(Path, adapters);
            Environment.SetEnvironmentVariable("DCWLAN_ADAPTERS", Path);
            // A Windows Forms synchronization context lets work posted from other threads run on
            // this thread when PumpUntil processes messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            AdapterTrayIcon tray = new AdapterTrayIcon();
            tray.Visible = false;
            FrmAdapterList frm = new FrmAdapterList(ref tray);
            // Reading Handle creates the window handle now, before the form is hidden and
            // registered for notifications.
            IntPtr frmHandle = frm.Handle;
            frm.Hide();
            tray.RegisterGUINotifications(ref frm);
            tray.Visible = true;
            Program._adapterList = frm;
            Program._trayIcon = tray;
            Tray = tray;
            Form = frm;
        }

        /// <summary>
        /// Opens the list window, as a double click on the tray icon does.
        /// </summary>
        public void Open()
        {
            Tray.TrayMessage(Tray, new TrayIconEventArgs(TrayEvent.TrayEvent_DoubleClick, ""));
        }

        public void Expose()
        {
            _management = AWiCMgrManagement.Expose(new AWiCMgrEngine());
        }

        public ListView List
        {
            get { return (ListView)Form.Controls.Find("adapterListView", true)[0]; }
        }

        public void Edit(string from, string to)
        {
            File.WriteAllText(Path, File.ReadAllText(Path).Replace(from, to));
        }

        /// <summary>
        /// Runs the window's messages until the condition holds, ten seconds at the most.
        /// </summary>
        public static void PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // A timed-out wait does not throw here; the final assertion re-checks the condition
            // and fails the test.
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Sends a line to the management port and returns the first event that comes back.
        /// </summary>
        public static FolksyEvent Send(TcpClient client, string line)
        {
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
            client.GetStream().Write(bytes, 0, bytes.Length);
            // ReadLine blocks, so it runs on the thread pool while this thread keeps pumping
            // messages; only the first line is read.
            Task<string> read = Task.Run(() => reader.ReadLine());
            PumpUntil(() => read.IsCompleted);
            return Json.Parse<FolksyEvent>(read.Result);
        }

        public void Dispose()
        {
            // Closing the management port first frees it for the next fixture.
            if (_management != null)
            {
                _management.Dispose();
            }
            Tray.UnregisterAndCloseHandle();
            Tray.Visible = false;
            Form.Dispose();
            File.Delete(Path);
        }
    }
}
