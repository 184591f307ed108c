/*
 * Holds display text for one wireless adapter in a Windows Forms control, and gives it a context
 * menu whose clicks are passed on as AdapterIconEventArgs through the IconMessage delegate. The
 * constructor that takes an Adapter calls InitWlanData first. That method turns the adapter's
 * connection status, mode and signal strength into resource strings through the static lookup
 * tables. InitMenu then builds the menu from the resulting RadioState and the notification flag.
 * GetContextMenu relabels the radio and notification items so they match the current state before
 * the menu is shown. The control changes only the notification flag itself; radio and launch
 * actions are left to whoever handles IconMessage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Atheros.DCWlan;
using DCAppLib;

namespace AdapterMonitor
{
    public class AdapterIcon : System.Windows.Forms.Control, System.IComparable
    {
        #region Private Data
        private DCAdapter _adapter;
        private string  _connectionStatus;
        private string  _radioState;
        private string  _operationMode;
        private string  _signalStength;
        private DCConnectionStatus  _prevConnectionStatus;
        private DCSignalStrength    _prevSigStrength;
        #endregion

        /// <summary>
        /// Starts true, is flipped only by OnClickNotifications, and is exposed read-only through
        /// Notification.
        /// </summary>
        private bool _enableNotifications = true;

        public string ConnectionStatus  { get { return _connectionStatus; } set { _connectionStatus = value; } }
        public DCConnectionStatus PrevConnectionStatus  { get { return _prevConnectionStatus; } set { _prevConnectionStatus = value; } }
        public string RadioState    { get { return _radioState; } set { _radioState = value; } }
        public string Mode          { get { return _operationMode; } set { _operationMode = value; } }
        public string SignalStrength{ get { return _signalStength; } set { _signalStength = value; } }
        public DCSignalStrength PrevSignalStrength { get { return _prevSigStrength; } set { _prevSigStrength = value; } }
        public bool     Notification    { get { return _enableNotifications; }}
        /// <summary>
        /// Indexed by the integer value of connectionStatus, so the positions must line up with
        /// that enum. A value outside 0 to 5 throws, and InitWlanData catches it.
        /// </summary>
        public static string[] strConnectionStatus = new string[] 
        {
            AWiCMgrRes._strUnknown,
            AWiCMgrRes._strConStatusDisconnected,
            AWiCMgrRes._strConStatusAssociating,   
            AWiCMgrRes._strConStatusAssociated,   
            AWiCMgrRes._strConStatusAuthenticating,  
            AWiCMgrRes._strConStatusConnected
        };
        /// <summary>
        /// Indexed by the integer value of the adapter type, so only values 0 to 2 map to text.
        /// </summary>
        public static string[] strMode = new string[]
        {
            AWiCMgrRes._strDisabled,
            AWiCMgrRes._strModeHost,
            AWiCMgrRes._strModeClient
        };
        /// <summary>
        /// Five entries; InitWlanData checks that the strength is between 0 and 4 before indexing.
        /// </summary>
        public static string[] strSignal = new string[]
        {
            AWiCMgrRes._strNone,
            AWiCMgrRes._strSignalWeak,
            AWiCMgrRes._strSignalGood,
            AWiCMgrRes._strSignalStrong,
            AWiCMgrRes._strSignalExcellant
        };

        #region Events
        /// <summary>
        /// A public delegate field that the click handlers invoke without a null check, so it must
        /// be assigned before any menu item is clicked.
        /// </summary>
        public AdapterIconEventHandler IconMessage;
        #endregion 

        #region Icon Methods & Event Handlers
        public AdapterIcon()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Always returns 0, so any two icons compare equal and sorting gives them no defined
        /// order.
        /// </summary>
        public int CompareTo(object obj)
        {
            return 0;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public DCAdapter Adapter
        {
            get { return _adapter; }
            set { _adapter = value; }
        }

        /// <summary>
        /// The order matters: InitMenu reads the RadioState that InitWlanData sets.
        /// </summary>
        public AdapterIcon(Adapter adapter)
        {
            InitWlanData(adapter);
            InitMenu();
        }

        public void InitWlanData(Adapter wlanAdapter)
        {
            _adapter = wlanAdapter.Device;
            DCWlanVInterface wlanInfo = wlanAdapter.Interface; 
            try
            {
                 // Example: a status that casts to 5 picks strConnectionStatus[5], the connected
                 // text. An out-of-range value throws and the catch shows the not-supported text
                 // instead.
                 ConnectionStatus = strConnectionStatus[(int)wlanInfo.connectionStatus] ;                 
            }
            catch (Exception ex)
            {
                ConnectionStatus = AWiCMgrRes._strNotSupported ;
                DCTrace.TRACE(ex);
            } 
            // The statements share one try, so an exception part way through leaves the later
            // properties unassigned while the earlier ones keep their values.
            try
            {    
                RadioState = wlanAdapter.IsRadioOn() ? AWiCMgrRes._strRadioStateOn : AWiCMgrRes._strRadioStateOff ;
                // The mode is copied onto the device's type before that type is used as the
                // strMode index.
                _adapter.type = wlanAdapter.mode;
                Mode = strMode[(int)_adapter.type];

                int wlanSigStren = (int)wlanInfo.currentSignal.strength;
                // Example: strength 3 gives strSignal[3], the strong text; -1 or 5 fall outside
                // the range and give the unknown text.
                SignalStrength = (wlanSigStren < 5 && wlanSigStren > -1) 
                    ? strSignal[wlanSigStren] : AWiCMgrRes._strUnknown;
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            } 
        }
     
        //get a context menu
        private void InitMenu()
        {
            // Matched by position with evtHandlers: index 1 is the radio item and index 2 is the
            // notification item, and the labels are swapped below to match the current state.
            string[] menuHeaders = new string[] 
            {
                AWiCMgrRes._strMenuStartAWiC, 
                AWiCMgrRes._strMenuDisableRadio, 
                AWiCMgrRes._strMenuDisableNotification
            };
            if (RadioState == AWiCMgrRes._strRadioStateOff)
                menuHeaders[1] = AWiCMgrRes._strMenuEnableRadio;

            if (!_enableNotifications)
                menuHeaders[2] = AWiCMgrRes._strMenuEnableNotification;
            EventHandler[] evtHandlers = new EventHandler[]
            {
                new EventHandler(OnClickConnect),
                new EventHandler(OnClickDisableRadio),
                new EventHandler(OnClickNotifications)
            };
            int i=0;
            ContextMenuStrip = new ContextMenuStrip();
            foreach (string header in menuHeaders )
            {
                ToolStripItem tsmi = new ToolStripMenuItem(header, null, evtHandlers[i]);
                // The item's Name equals its label, so GetContextMenu can look it up by resource
                // string with ContainsKey and Find.
                tsmi.Name = header;
                // i advances here so that each header is paired with the handler at the same
                // position.
                tsmi.Tag = evtHandlers[i++];
                ContextMenuStrip.Items.Add(tsmi);
            }
        }
        /// <summary>
        /// Only the labels are changed; the handlers stay the same because one handler serves both
        /// labels. Example: if the radio turns off after the menu was built, the item named with
        /// the disable text is found and renamed to the enable text.
        /// </summary>
        public ContextMenuStrip GetContextMenu ()
        {
            //check if update is required
            ToolStripItem[] ctrlItems;
            if (RadioState == AWiCMgrRes._strRadioStateOn
                && ContextMenuStrip.Items.ContainsKey(AWiCMgrRes._strMenuEnableRadio))
            {
                ctrlItems = ContextMenuStrip.Items.Find(AWiCMgrRes._strMenuEnableRadio, false);
                if (null != ctrlItems && ctrlItems.Length > 0)
                {
                    // Name and Text are both set so that the next lookup finds the item under its
                    // new label.
                    ctrlItems[0].Name = ctrlItems[0].Text = AWiCMgrRes._strMenuDisableRadio;
                }
            }
            else if (RadioState == AWiCMgrRes._strRadioStateOff 
                && ContextMenuStrip.Items.ContainsKey(AWiCMgrRes._strMenuDisableRadio))
            {
                ctrlItems = ContextMenuStrip.Items.Find(AWiCMgrRes._strMenuDisableRadio, false);
                if (null != ctrlItems && ctrlItems.Length > 0)
                {
                    ctrlItems[0].Name = ctrlItems[0].Text = AWiCMgrRes._strMenuEnableRadio;
                }
            }
            if (_enableNotifications
                && ContextMenuStrip.Items.ContainsKey(AWiCMgrRes._strMenuEnableNotification))
            {
                ctrlItems = ContextMenuStrip.Items.Find(AWiCMgrRes._strMenuEnableNotification, false);
                if (null != ctrlItems && ctrlItems.Length > 0)
                {
                    ctrlItems[0].Name = ctrlItems[0].Text = AWiCMgrRes._strMenuDisableNotification;
                }
            }
            else if (!_enableNotifications
                && ContextMenuStrip.Items.ContainsKey(AWiCMgrRes._strMenuDisableNotification))
            {
                ctrlItems = ContextMenuStrip.Items.Find(AWiCMgrRes._strMenuDisableNotification, false);
                if (null != ctrlItems && ctrlItems.Length > 0)
                {
                    ctrlItems[0].Name = ctrlItems[0].Text = AWiCMgrRes._strMenuEnableNotification;
                }
            }
            return ContextMenuStrip;
        }
        //On click event to launch the connection utility
        void OnClickConnect(object sender, EventArgs e)
        {
            AdapterIconEventArgs iconEvt
                = new AdapterIconEventArgs(AdapterIconEvent.AdapterIconEvent_LaunchACU, "");
            // The message is always empty; receivers act on the event kind alone.
            IconMessage(this, iconEvt);
        }

        //On click event to turn off radio 
        public void OnClickDisableRadio(object sender, EventArgs e)
        {
            AdapterIconEventArgs iconEvt
                = new AdapterIconEventArgs(AdapterIconEvent.AdapterIconEvent_RadioState, "");
            IconMessage(this, iconEvt);
        }

        public void OnClickNotifications(object sender, EventArgs e)
        {
            // The flag is toggled before the event is raised, so a handler reading Notification
            // sees the new value.
            _enableNotifications = !_enableNotifications;
            AdapterIconEventArgs iconEvt
                = new AdapterIconEventArgs(AdapterIconEvent.AdapterIconEvent_Notifications, "");
            IconMessage(this, iconEvt);
        }
        private void OnClickStartDC(object sender, EventArgs e)
        {
            AdapterIconEventArgs iconEvt 
                = new AdapterIconEventArgs(AdapterIconEvent.AdapterIconEvent_LaunchDC, "");
            // Raises the LaunchDC event kind with an empty message.
            IconMessage(this, iconEvt);
        }

        #endregion 

        #region Window Functions
        /// <summary>
        /// The designer container is released only on an explicit dispose, not on the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the back and fore colours; it is called by the parameterless constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AdapterIcon
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ForeColor = System.Drawing.Color.Transparent;
            this.ResumeLayout(false);

        }
        #endregion

        #region Window Members
        private System.ComponentModel.IContainer components;
        #endregion


    }
    #region Custom Events and Event Handlers
    /// <summary>
    /// Carries an event kind and a text message from the icon to the IconMessage handler.
    /// </summary>
    public class AdapterIconEventArgs : EventArgs
    {
        private AdapterIconEvent _eventType;
        private string _message;

        public AdapterIconEventArgs(AdapterIconEvent eventType, string message)
        {
            _eventType = eventType;
            _message = message;
        }

        public AdapterIconEvent Event   { get { return _eventType; } set { _eventType = value; } }
        public string           Message { get { return _message; }   set { _message = value; } }
    }
    #endregion
}
