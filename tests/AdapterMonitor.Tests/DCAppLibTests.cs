/*
 * Drives the tray icon, adapter window, view menus and log writer through a Fixture, checking what
 * each control shows. The log test sets private fields and calls the private Trace method by
 * reflection, so renaming those members breaks it only at run time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Atheros.DCWlan;
using DCAppLib;
using Microsoft.Win32;
using Xunit;

namespace AdapterMonitor.Tests
{
    public class DCAppLibTests
    {
        [Fact]
        public void TooltipNamesTheConnectedAdaptersElseTheProgram()
        {
            // The longer network name pushes the full tooltip past 63 characters.
            using (Fixture fixture = new Fixture(Fixture.Usb.Replace("HomeNet", "HomeNetwork-Upstairs"), Fixture.Pci))
            {
                // The text is read straight after this call, so the event rebuilds it
                // synchronously.
                fixture.Tray.OnBalloonMessage(null, new DCEventArgs(DCEventType.wlan_status_changed, ""));
                string text = "Current Connection :\n\nHomeNetwork-Upstairs\nSignal : Strong;3;\nChannel : 6\n\n";
                // The full tooltip is 75 characters; the tray keeps the first 63, which end just
                // after the C of Channel.
                Assert.Equal(text.Substring(0, 63), fixture.Tray.Text);

                // Only the USB line matches, since the PCI line reads disconnected; with nothing
                // connected the tray shows the program name once the file change is picked up.
                fixture.Edit("| connected |", "| disconnected |");
                Fixture.PumpUntil(() => fixture.Tray.Text == "AWiC manager");
            }
        }

        [Fact]
        public void SelectedAdapterShowsItsDriverDataAndPicture()
        {
            string classKey = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}\";
            Guid guid = Guid.NewGuid();
            string name = guid.ToString("N");
            // The USB line takes the fresh GUID so the adapter matches the registry entry whose
            // NetCfgInstanceId holds that GUID in braced upper-case form.
            string usb = Fixture.Usb.Replace(Fixture.UsbGuid, guid.ToString());
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(classKey + name))
            {
                key.SetValue("NetCfgInstanceId", guid.ToString("B").ToUpperInvariant());
                key.SetValue("ProviderName", "Test Provider");
                key.SetValue("MatchingDeviceId", @"usb\vid_0cf3&pid_9271");
            }
            try
            {
                using (Fixture fixture = new Fixture(usb, Fixture.Pci))
                {
                    fixture.Open();
                    Label provider = (Label)fixture.Form.Controls.Find("lblDriverProviderVal", true)[0];
                    PictureBox picture = (PictureBox)fixture.Form.Controls.Find("picAdapterIcon", true)[0];
                    // Only the adapter with a driver entry gets a picture; the PCI row has none
                    // (-1).
                    Assert.Equal(0, fixture.List.Items[0].ImageIndex);
                    Assert.Equal(-1, fixture.List.Items[1].ImageIndex);

                    fixture.List.Items[0].Selected = true;
                    Assert.Equal("Test Provider", provider.Text);
                    Assert.NotNull(picture.Image);

                    fixture.List.Items[1].Selected = true;
                    // Selecting a row with no entry clears the label rather than keeping the
                    // previous value.
                    Assert.Equal("", provider.Text);
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(classKey + name);
            }
        }

        [Fact]
        public void ViewMenusPickTheViewByTextAndCheckIt()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb))
            {
                // The third menu and the toolbar's first drop-down both switch the view; a click
                // on either moves the one check mark in both.
                ToolStripMenuItem viewMenu = (ToolStripMenuItem)fixture.Form.MainMenuStrip.Items[2];
                ToolStrip toolStrip = (ToolStrip)fixture.Form.Controls.Find("toolStripView", true)[0];
                ToolStripDropDownItem viewDropDown = (ToolStripDropDownItem)toolStrip.Items[0];

                viewMenu.DropDownItems[4].PerformClick();
                Assert.Equal(View.Tile, fixture.List.View);
                Assert.Equal(new[] { "Tile" }, Checked(viewMenu));
                Assert.Equal(new[] { "Tile" }, Checked(viewDropDown));

                viewDropDown.DropDownItems[3].PerformClick();
                Assert.Equal(View.List, fixture.List.View);
                Assert.Equal(new[] { "List" }, Checked(viewMenu));
                Assert.Equal(new[] { "List" }, Checked(viewDropDown));
            }
        }

        [Fact]
        public void LogKeepsToItsLevelAndBacksUpTheFullFileOnceItCan()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            DCTrace trace = new DCTrace();
            // Logging is on, in a fresh directory, with a size limit of 100 and warning level, so
            // the 100-character error alone takes the file past the limit.
            Set(trace, "_LogEnabled", 2);
            Set(trace, "_LogFileDir", dir);
            Set(trace, "_MaxFileSize", 100);
            Set(trace, "_Loglevel", TR_LVL.WRN);
            // Backups of this minute and the next stand already, so the first move fails.
            string[] backups = { dir + DateTime.Now.ToString("yy-MM-dd-hh-mm") + ".log", dir + DateTime.Now.AddMinutes(1).ToString("yy-MM-dd-hh-mm") + ".log" };
            File.WriteAllText(backups[0], "");
            File.WriteAllText(backups[1], "");
            try
            {
                // DBG1 is below WRN and never reaches the file, and after the ERR line the file is
                // over the limit yet is still the current log.
                Trace(trace, TR_LVL.DBG1, "debug");
                Trace(trace, TR_LVL.ERR, new string('e', 100));
                string log = Directory.GetFiles(dir, "*CurrentLog.log").Single();
                Assert.DoesNotContain("debug", File.ReadAllText(log));

                File.Delete(backups[0]);
                File.Delete(backups[1]);
                // With the backups gone the move succeeds, and the warning is found in the backup,
                // so it is written before the file is moved.
                Trace(trace, TR_LVL.WRN, "warning");
                Assert.False(File.Exists(log));
                string backup = Directory.GetFiles(dir).Single();
                Assert.Contains(new string('e', 100), File.ReadAllText(backup));
                Assert.Contains("warning", File.ReadAllText(backup));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void Set(DCTrace trace, string field, object value)
        {
            typeof(DCTrace).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(trace, value);
        }

        private static void Trace(DCTrace trace, TR_LVL level, string msg)
        {
            typeof(DCTrace).GetMethod("Trace", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(trace, new object[] { level, msg });
        }

        private static string[] Checked(ToolStripDropDownItem menu)
        {
            // The cast throws if a drop-down holds anything but ToolStripMenuItem, such as a
            // separator.
            return menu.DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Checked).Select(i => i.Text).ToArray();
        }
    }
}
