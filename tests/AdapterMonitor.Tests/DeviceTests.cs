/*
 * Checks that changes written to the adapters file reach the list columns and the tray menu,
 * pumping window messages until each change has been picked up.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AdapterMonitor.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void FileEditReachesTheListColumns()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb, Fixture.Pci))
            {
                // Only the PCI line has "| no | disconnected |", so this one edit flips its radio,
                // connection, signal and network together, and the USB row is untouched.
                fixture.Edit("| on | no | disconnected | none | |", "| off | no | connected | good | CafeNet |");
                ListViewItem pci = fixture.List.Items[1];
                Fixture.PumpUntil(() => pci.SubItems[1].Text == "Connected;16;1;");
                Fixture.PumpUntil(() => pci.SubItems[2].Text == "Good;2;");
                Fixture.PumpUntil(() => pci.SubItems[4].Text == "Hardware Off;15;0;");
            }
        }

        [Fact]
        public void GoneAdapterLeavesTheListAndTheTrayMenu()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb, Fixture.Pci))
            using (StringWriter device = new StringWriter())
            {
                TextWriter console = Console.Out;
                // Console output is captured to check the message printed when an adapter leaves;
                // it is restored before the assertion that reads it.
                Console.SetOut(device);
                fixture.Edit(Fixture.Usb, "");
                Fixture.PumpUntil(() => fixture.List.Items.Count == 1);
                Assert.Equal("Wireless PCI Adapter", fixture.List.Items[0].Text);
                MenuItem start = fixture.Tray.ContextMenu.MenuItems.Find("Start AWiC Connection Manager", false)[0];
                Assert.Equal(new[] { "Wireless PCI Adapter" }, start.MenuItems.Cast<MenuItem>().Select(i => i.Text));
                Console.SetOut(console);
                Assert.Contains("soft AP stopped on Wireless USB Adapter", device.ToString());
            }
        }
    }
}
