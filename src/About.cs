/*
 * Builds a fixed-size About dialog in code. It has a label with the program's name and version,
 * and an OK button that closes the dialog; OK is also the AcceptButton, so Enter closes it too.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DCAppLib;

namespace AdapterMonitor
{
    /// <summary>
    /// The program's name and version, and OK to close the window.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Label lblName = new Label();
            lblName.AutoSize = true;
            lblName.Location = new Point(12, 15);
            // The name is the AWiCMgrName setting when the program's settings hold one, else the
            // tray icon text resource; Application.ProductVersion follows after a space.
            lblName.Text = CustomizeLib.AWiCMgrName(AWiCMgrRes._strTrayIconText) + " " + Application.ProductVersion;

            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.Location = new Point(170, 50);
            btnOk.Click += new EventHandler(delegate { Close(); });

            Text = AWiCMgrRes._strMenuAbout;
            ClientSize = new Size(260, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AcceptButton = btnOk;
            Controls.Add(lblName);
            Controls.Add(btnOk);
        }
    }
}
