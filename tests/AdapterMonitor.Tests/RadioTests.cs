/*
 * Clicks the toolbar's radio button on the selected adapter and checks that the row and the button
 * text follow each switch.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AdapterMonitor.Tests
{
    public class RadioTests
    {
        [Fact]
        public void TurnWirelessAsksForTheOppositeOfTheRadioState()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb, Fixture.Pci))
            using (Timer confirm = new Timer())
            {
                // Answers OK to the confirmation that the radio switch asks for.
                confirm.Interval = 200;
                // The Windows Forms timer ticks inside the dialog's own message loop, so it can
                // close the confirmation while PerformClick is still blocked on it.
                confirm.Tick += delegate
                {
                    // OpenForms is copied first because closing a form changes the collection
                    // during enumeration.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                };
                confirm.Start();
                ToolStrip toolStrip = (ToolStrip)fixture.Form.Controls.Find("toolStripView", true)[0];
                ToolStripItem radio = toolStrip.Items["toolStripRadio"];
                fixture.Open();
                fixture.List.Items[0].Selected = true;
                Assert.Equal("Turn Wireless OFF", radio.Text);

                radio.PerformClick();
                Assert.Equal("Hardware Off;15;0;", fixture.List.Items[0].SubItems[4].Text);
                Assert.Equal("Turn Wireless ON", radio.Text);

                radio.PerformClick();
                Assert.Equal("On;14;", fixture.List.Items[0].SubItems[4].Text);
                Assert.Equal("Turn Wireless OFF", radio.Text);
                // Switching the first adapter twice leaves the second adapter's radio as it was.
                Assert.Equal("On;14;", fixture.List.Items[1].SubItems[4].Text);
            }
        }
    }
}
