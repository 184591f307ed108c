/*
 * Starts the full tray and window setup and checks what the user and the management port see, and
 * that tray events stay wired once when adapters appear later.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using AdapterMonitor;
using Atheros.Remoting;
using Xunit;

namespace AdapterMonitor.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsTheIconFillsListAndTrayMenuAndAnswersRefresh()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb, Fixture.Pci))
            {
                fixture.Expose();
                Assert.True(fixture.Tray.Visible);
                // The list rows and the tray's Start submenu follow the order of the lines in the
                // adapters file.
                Assert.Equal(new[] { "Wireless USB Adapter", "Wireless PCI Adapter" },
                    fixture.List.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Connected;16;1;", fixture.List.Items[0].SubItems[1].Text);
                MenuItem start = fixture.Tray.ContextMenu.MenuItems.Find("Start AWiC Connection Manager", false)[0];
                Assert.Equal(new[] { "Wireless USB Adapter", "Wireless PCI Adapter" },
                    start.MenuItems.Cast<MenuItem>().Select(i => i.Text));

                using (TcpClient client = new TcpClient("127.0.0.1", AWiCMgrManagement.EDVAC_IPC_CONTROL_PORT))
                {
                    // REFRESH answers with one event whose Data is a JSON list of every adapter,
                    // again in file order.
                    FolksyEvent evt = Fixture.Send(client, "{\"CommandId\":\"REFRESH\"}");
                    Assert.Equal("REFRESH", evt.EventType);
                    Assert.Equal("AWiCMgr", evt.Source);
                    List<AdapterView> adapters = Json.Parse<List<AdapterView>>(evt.Data);
                    Assert.Equal(new[] { "Strong;3;", "None;19;13;" }, adapters.Select(a => a.SignalStrength));
                }
            }
        }

        [Fact]
        public void TrayMessagesReachTheWindowsOnceWhateverTheAdapters()
        {
            // Starting with an empty file checks that opening the window and the About box needs
            // no adapter.
            using (Fixture fixture = new Fixture())
            {
                fixture.Open();
                Assert.True(fixture.Form.Visible);
                fixture.Tray.TrayMessage(fixture.Tray, new TrayIconEventArgs(TrayEvent.TrayEvent_ClickAbout, ""));
                About about = Application.OpenForms.OfType<About>().Single();
                Assert.True(about.Visible);
                about.Close();

                File.WriteAllLines(fixture.Path, new[] { Fixture.Usb, Fixture.Pci });
                Fixture.PumpUntil(() => fixture.List.Items.Count == 2);
                // The tray's TrayMessage delegate still holds two handlers after the adapters
                // arrive, so refreshing the list must not subscribe again.
                Assert.Equal(2, fixture.Tray.TrayMessage.GetInvocationList().Length);
            }
        }
    }
}
