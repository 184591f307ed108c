using System;
using System.Windows.Forms;
using System.Drawing;

namespace DCAppLib
{
    /// <summary>
    /// The notification-area icon, on a NotifyIcon underneath.
    /// </summary>
    public class TrayIcon
    {
        public enum NotifyInfoFlags
        {
            Info = (int)ToolTipIcon.Info
        }

        private NotifyIcon _notifyIcon = new NotifyIcon();

        public TrayIcon()
        {
            _notifyIcon.Icon = new Icon(typeof(TrayIcon).Assembly.GetManifestResourceStream("AdapterMonitor.DCAppLib.TrayIcon.ico"));
            // Under Mono the finalizer of a visible NotifyIcon, run on the finalizer thread when the
            // process exits, can block on the X connection and hold the exit for 40 seconds; the
            // icon goes with the process.
            GC.SuppressFinalize(_notifyIcon);
        }

        /// <summary>
        /// NotifyIcon refuses a tooltip of 64 characters or more, so a longer text is cut to 63.
        /// </summary>
        public string Text
        {
            get { return _notifyIcon.Text; }
            set { _notifyIcon.Text = value.Length > 63 ? value.Substring(0, 63) : value; }
        }

        public bool Visible
        {
            get { return _notifyIcon.Visible; }
            set { _notifyIcon.Visible = value; }
        }

        public ContextMenu ContextMenu
        {
            get { return _notifyIcon.ContextMenu; }
            set { _notifyIcon.ContextMenu = value; }
        }

        public event EventHandler Click
        {
            add { _notifyIcon.Click += value; }
            remove { _notifyIcon.Click -= value; }
        }

        public event EventHandler DoubleClick
        {
            add { _notifyIcon.DoubleClick += value; }
            remove { _notifyIcon.DoubleClick -= value; }
        }

        public event EventHandler BalloonClick
        {
            add { _notifyIcon.BalloonTipClicked += value; }
            remove { _notifyIcon.BalloonTipClicked -= value; }
        }

        /// <summary>
        /// An empty text takes down the balloon already shown: the icon is put up again without it.
        /// </summary>
        public void ShowBalloon(string title, string text, NotifyInfoFlags flags, int timeout)
        {
            if (text == "")
            {
                if (_notifyIcon.Visible)
                {
                    _notifyIcon.Visible = false;
                    _notifyIcon.Visible = true;
                }
                return;
            }
            _notifyIcon.ShowBalloonTip(timeout, title, text, (ToolTipIcon)flags);
        }
    }
}
