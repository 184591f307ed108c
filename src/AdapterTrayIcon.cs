using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using Atheros.Remoting;

using AdapterMonitor.Properties;
using Atheros.DCWlan;
using DCAppLib;

namespace AdapterMonitor
{
    /// <summary>
    /// Tray icon that mirrors the state of the wireless adapters in its tooltip and balloons, and
    /// relays menu and click actions to listeners through TrayMessage.
    /// </summary>
    public class AdapterTrayIcon : TrayIcon
    {
        private bool _enableNotifications = true;
        private bool _enableConnectionNotifications = true;
        /// <summary>
        /// Keyed by adapter GUID; the tooltip, radio and pop-up calls all look adapters up here, so
        /// an adapter missing from this list is invisible to them.
        /// </summary>
        private SortedList<Guid, Adapter> _adapters = new SortedList<Guid, Adapter>();
        private DCAdaptersManager _adapterMngr = null;
        public TrayIconEventHandler TrayMessage;
        private FrmAdapterList _frmMainGui;

        public bool ConnectionNotification
        {
            get
            {
                return _enableConnectionNotifications;
            }

            set
            {
                _enableConnectionNotifications = value;
            }
        }

        public AdapterTrayIcon()
        {
            // Turned off because adapter events can arrive off the UI thread and then touch the
            // icon and menus directly.
            Control.CheckForIllegalCrossThreadCalls = false;

            Text = AWiCMgrRes._strTrayIconText;

            // The icon starts hidden; making it visible is left to the caller.
            Visible = false; //Initially the icon is invisible

            //Create adapter monitor and subscribe to reciept of adapter events
            try
            {
                // A failure here is only traced, leaving _adapterMngr null; RefreshAdapters then
                // catches the null access and returns false.
                _adapterMngr = new DCAdaptersManager();
                _adapterMngr.BroadcastEvent += new DCEventHandler(AdapterManagerNotification);
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            }

            //subscribe to context menu for display 
            TrayMessage += new TrayIconEventHandler(OnTrayMessage);

            AddMenuItems();
            AddClickEventhandlers();

            // Runs after TrayMessage is hooked, because RefreshAdapters can start the list form,
            // which may raise tray messages.
            RefreshAdapters();
        }

        /// <summary>
        /// Returns null when the list is empty or the lookup throws; a GUID that is not in the list
        /// raises KeyNotFoundException, which is traced and also ends in null.
        /// </summary>
        public Adapter GetAdapter(Guid adapterGuid)
        {
            Adapter adapter = null;
            try
            {
                if (_adapters != null && _adapters.Count > 0)
                {
                    adapter = _adapters[adapterGuid];
                    DCTrace.TRACE(TR_LVL.DBG1, "GetAdapter adapterGuid=" + adapterGuid.ToString());
                    DCTrace.TRACE(TR_LVL.DBG1, "GetAdapter adapter=" + adapter.ToString());
                }
                else
                    if (_adapters == null)
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "GetAdapter _adapters==null");
                    }
                    else
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "GetAdapter _adapters.Count=" + _adapters.Count.ToString());
                    }
            }
            catch(Exception ex)
            {
                DCTrace.TRACE(ex);
            }
            return adapter;
        }

        private void UpdateTrayText()
        {
            String strTextAll = "";
            IList<Guid> guids = _adapters.Keys;
            bool bConnected = false;
            // Only connected adapters add a block; with none connected the tooltip falls back to
            // the plain product text.
            foreach (Guid guid in guids)
            {
                Adapter adapter = _adapters[guid];
                if (adapter.Interface != null &&
                    adapter.Interface.connectionStatus == DCConnectionStatus.DC_CONNECTION_STATUS_CONNECTED)
                {
                    strTextAll += adapter.Interface.currentSSID + "\n";
                    // AdapterIcon.strSignal is indexed by the signal strength enum value; a value
                    // past 4 throws.
                    strTextAll += AWiCMgrRes._strTrayMouseoverSignal +
                        AdapterIcon.strSignal[(int)adapter.Interface.currentSignal.strength] + "\n";
                    strTextAll += AWiCMgrRes._strTrayMouseoverChannel +
                        adapter.Interface.currentChannel.ToString() + "\n\n";
                    bConnected = true;
                }
            }
            // Example: one connected adapter gives the heading, a blank line, then SSID, signal
            // and channel lines and a trailing blank line.
            strTextAll = bConnected ? AWiCMgrRes._strTrayMouseoverCurrentCon + "\n\n" + strTextAll : AWiCMgrRes._strTrayIconText;
            Text = strTextAll;
        }

        private void AddClickEventhandlers()
        {
            //add event handlers for mouse click on the notification area
            Click += new EventHandler(OnClickIcon);
            DoubleClick += new EventHandler(OnDoubleClickIcon);
            BalloonClick += new EventHandler(OnClickBalloon);
        }

        private void AddMenuItems()
        {
            //
            //build context menu items
            //
            String[] arrMenuItemText = 
                                    {
                                        AWiCMgrRes._strMenuExit,
                                        AWiCMgrRes._strMenuHelp,
                                        AWiCMgrRes._strTrayMenuStartAWiC,
                                        AWiCMgrRes._strTrayMenuOpenConMngr,
                                        AWiCMgrRes._strMenuDisableNotification,
                                        AWiCMgrRes._strMenuAbout

                                    };
            // Lined up by position with arrMenuItemText; the third entry has no handler, so that
            // item does nothing when clicked. Both arrays must change together.
            EventHandler[] handlers = { OnExit, OnHelp, null, OnOpenAdapterMonitor, OnEnableDisableNotification, OnAbout };
            int i = 0;

            ContextMenu = new ContextMenu();
            foreach (string strMenuItemText in arrMenuItemText)
            {
                MenuItem menuItem = new MenuItem(strMenuItemText, handlers[i++]);
                // The item is named after its text so OnEnableDisableNotification can find it with
                // Find by that text.
                menuItem.Name = strMenuItemText;
                ContextMenu.MenuItems.Add(menuItem);
            }
        }

        void OnClickIcon(object sender, EventArgs e)
        {
            //Send General Click Event
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_Click, "");
            // TrayMessage always holds at least OnTrayMessage from the constructor, so calling it
            // without a null check does not throw.
            TrayMessage(this, trayIconEventargs);
        }

        void OnDoubleClickIcon(object sender, EventArgs e)
        {
            //Send General Double Click Event
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_DoubleClick, "");
            TrayMessage(this, trayIconEventargs);
        }

        /**
         * This event handler is called when the user clicks on the balloon when it is
         * being displayed
         */
        void OnClickBalloon(object sender, EventArgs e)
        {
            //Send General Click Event
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_ClickBalloon, "");
            TrayMessage(this, trayIconEventargs);
        }
        /**
         * This event handler is called when the user selects the Exit option from our
         * context menu
         */
        void OnExit(object sender, EventArgs e)
        {
            //Send OnExit Event
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_Exit, "");
            TrayMessage(this, trayIconEventargs);
        }

        /* 
         * This event handler is called when the user selects to launch adapter monitor
         */
        void OnOpenAdapterMonitor(object sender, EventArgs e)
        {
            //Send ShowWindow Event
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_OpenAM, "");
            TrayMessage(this, trayIconEventargs);
        }

        /* 
         * This event handler is called when the user selects to launch acu
         */
        void OnStartACU(object sender, EventArgs e)
        {   
            Adapter adapter = null;
            try
            {
                //
                //get Adapter associated with the menu item that was selected              
                //
                adapter = (Adapter)((MenuItem)sender).Tag;
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            }
            //
            //send launch ACU event
            //
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_LaunchACU, "");
            TrayMessage(adapter, trayIconEventargs);

        }
        /**
         * This event handler is called when the user selects the enable/disable notification
         * option from our context menu
         */
        void OnEnableDisableNotification(object sender, EventArgs e)
        {
            // After the flip, the menu still shows the old label, so the search uses the text that
            // matches the previous state and then swaps it.
            _enableNotifications = !_enableNotifications;
            MenuItem[]menuItem 
                = ContextMenu.MenuItems.Find(_enableNotifications ? AWiCMgrRes._strMenuEnableNotification : AWiCMgrRes._strMenuDisableNotification, false);
            if (menuItem != null && menuItem.Length > 0)
            {
                // Text and Name are kept equal so the next toggle can find the item again by name.
                menuItem[0].Text = menuItem[0].Name 
                    = _enableNotifications ? 
                    AWiCMgrRes._strMenuDisableNotification : AWiCMgrRes._strMenuEnableNotification;
            }
        }
        /**
         * This event handler is called when the user selects the About option from our
         * context menu
         */
        void OnAbout(object sender, EventArgs e)
        {
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_ClickAbout, "");
            TrayMessage(this, trayIconEventargs); 
        }
        public DCAdaptersManager AdaptersManager
        {
            get
            {
                return _adapterMngr;
            }
        }

        /**
        * Gets an array of all the adpaters on this system
        */
        private bool RefreshAdapters()
        {

            DCAdapter[] adapters = null;
            //
            //get array of adapters 
            //
            try
            {
                adapters = _adapterMngr.m_adapters;
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            }
            //
            //if array is null, no adpaters
            //
            if (adapters == null)
            {
                return false;
            }
            foreach (DCAdapter adapter in adapters)
            {
                AddAdapter(adapter);
            }
            DCTrace.TRACE(TR_LVL.DBG1, "awicmgr RefreshAdapters begin FrmAdapterList.StartACU()");
            // Called on every refresh, including each adapter arrival and each radio change.
            FrmAdapterList.StartACU();
            DCTrace.TRACE(TR_LVL.DBG1, "awicmgr RefreshAdapters pass FrmAdapterList.StartACU()");
            return true;
        }

        /**
        * Tells this object about a UI representation in which to display
        * that receieves pertainent events.
        * This method will walk through all current representations of adapters
        * and register this entity as a listener, and also register for receipt
        * of subsequent adapter creation events.
        * Note that once registered, the adapter object will decide
        * when to launch and kill the UI.
        */
        public void RegisterGUINotifications(ref FrmAdapterList frmMainGui)
        {
            _frmMainGui = frmMainGui;
            TrayMessage += new TrayIconEventHandler(_frmMainGui.OnTrayMessage);
            //
            //for all existing adapters, register GUI notifications
            //
            IList<Guid> guids = _adapters.Keys;
            foreach (Guid guid in guids)
            {
                Adapter adapter = _adapters[guid];
                RegisterGUINotifications(ref adapter);
            }
            //
            //also get notified of adapter events (ie adapter add/remove)
            //so that appropriate add/remove UIs can be registered
            //
            _adapterMngr.BroadcastEvent += new DCEventHandler(_frmMainGui.AdapterManagerNotification);
        }


        private void RegisterGUINotifications(ref Adapter adapter)
        {
            if (adapter != null)
                if (_frmMainGui != null)
                {
                    //
                    //notify adapter of the existing adapter UI
                    //
                    adapter.AdapterAddRemove += new AdapterAddRemoveEventHandler(_frmMainGui.OnAdapterAddRemove);
                    adapter.AdapterConnect += new AdpaterConnectEventHandler(_frmMainGui.OnAdapterConnect);
                    adapter.RadioState += new RadioStateEventHandler(_frmMainGui.OnRadioState);
                    adapter.AdapterStatus += new AdapterStatusEventHandler(_frmMainGui.OnAdapterStatus);
                }
        }

        private void RegisterAdapterNotifications(ref Adapter adapter)
        {
            //
            //linkup event notifications between adapter and UIs
            //
            adapter.AdapterBalloonMessage += new AdapterBallonEventHandler(OnBalloonMessage);
            adapter.AdapterAddRemove += new AdapterAddRemoveEventHandler(OnAdapterAddRemove);
            RegisterGUINotifications(ref adapter);
        }

        private void AddAdapter(DCAdapter adapter)
        {
            if (!_adapters.ContainsKey(adapter.guid))
            {
                Adapter newAdapter = new Adapter(adapter);
                _adapters.Add(adapter.guid, newAdapter);
                RegisterAdapterNotifications(ref newAdapter);
                // Named after the adapter, where RemoveAdapter looks for it.
                MenuItem menuItem = new MenuItem(adapter.name, new EventHandler(OnStartACU));
                menuItem.Name = adapter.name;
                menuItem.Tag = newAdapter;
                ContextMenu.MenuItems.Find(AWiCMgrRes._strTrayMenuStartAWiC, false)[0].MenuItems.Add(menuItem);
            }
        }

        private void RemoveAdapter(DCAdapter adapter)
        {
            Guid id = adapter.guid;
            if (_adapters.ContainsKey(id))
            {
                _adapters[id].ShutdownAPConfig();
                _adapters.Remove(id);
                // Searches submenus too; only the first item whose name matches the adapter's name
                // is disposed.
                MenuItem[] menuItemArr = ContextMenu.MenuItems.Find(adapter.name, true);
                if (menuItemArr != null && menuItemArr.Length > 0)
                {
                    menuItemArr[0].Dispose();
                }
                
            }
        }

        public void OnTrayMessage(object sender, TrayIconEventArgs e)
        {
            switch (e.Event)
            {
                case TrayEvent.TrayEvent_LaunchACU:
                    // The sender is cast only to check its type; the launch does not depend on
                    // which adapter sent it.
                    Adapter adapter = (Adapter)sender;
                    FrmAdapterList.StartACU();
                    break;
                case TrayEvent.TrayEvent_Exit:    
                    // Ends only this UI thread's message loop, not the whole process.
                    Application.ExitThread();
                    break;
            }
        }

        /// <summary>
        /// Returns a snapshot of the adapter after the change, or null if the GUID is unknown or
        /// switching any radio failed.
        /// </summary>
        public AdapterView SetRadioState(Guid guid, bool bRadioOn)
        {
            AdapterIcon adapterIcon = new AdapterIcon();
            adapterIcon.Adapter = new DCAdapter();
            adapterIcon.Adapter.guid = guid;
            Adapter adapter;
            if (!_adapters.TryGetValue(guid, out adapter) || adapter == null)
                return null;
            DCWlanVInterface intf = adapter.Interface;
            if (SetRadioState(ref intf, bRadioOn ? DCRadioState.DC_RADIO_STATE_ON : DCRadioState.DC_RADIO_STATE_OFF))
            {
                // Reads radio 0 only; a radio turned off on an adapter in auto mode makes it fall
                // back to its AP configuration.
                if(intf.radios[0].state == DCRadioState.DC_RADIO_STATE_OFF
                  && adapter.Device.type == DCMode.DC_MODE_AUTO)
                    adapter.ActivateAPConfig();

               adapterIcon.InitWlanData(adapter);
               RefreshAdapters();
               AdapterView adapterView = new AdapterView();
               
               adapterView.Name = adapter.Device.name;
               adapterView.Guid = adapterIcon.Adapter.guid.ToString();
               adapterView.ConnectionStatus = adapterIcon.ConnectionStatus;
               adapterView.SignalStrength = adapterIcon.SignalStrength;
               adapterView.Mode = adapterIcon.Mode;
               adapterView.RadioState = adapterIcon.RadioState;

               return adapterView;
            }
            return null;
        }

        public void SetPopups(Guid guid)
        {
            // Throws KeyNotFoundException for a GUID that is not in the list, because the indexer
            // is used instead of TryGetValue.
            Adapter adapter = _adapters[guid];
            adapter.Notifications = !adapter.Notifications;
        }

        /**
        * Called from Adapter object when a user clicks on notification
        * area icon popup menu
        */
        public void OnIconMessage(object sender, AdapterIconEventArgs e)
        {
            AdapterIcon adapterIcon = (AdapterIcon)sender;
            Adapter adapter;
            if (!_adapters.TryGetValue(adapterIcon.Adapter.guid, out adapter) || adapter == null)
                return;
            switch (e.Event)
            {
                case AdapterIconEvent.AdapterIconEvent_RadioState:                                      
                
                    // SetRadioState below is asked for the opposite of bRadioOn.
                    bool bRadioOn = adapter.IsRadioOn();
                    string strWngMsg = bRadioOn ? AWiCMgrRes._strWrngMsgRadioStateDisable
                                                : AWiCMgrRes._strWrngMsgRadioStateEnable;

                    if (MessageBox.Show(strWngMsg, AWiCMgrRes._strWrngCapRadioState, MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        SetRadioState(adapterIcon.Adapter.guid, !bRadioOn);
                    }
                    break;
                case AdapterIconEvent.AdapterIconEvent_Notifications:
                    adapter.Notifications = !adapter.Notifications;
                    break;                   
                default:
                    break;
            }
        }

        /**
        * Adapter object issues this event when it has something to tell its 
        * observer
        */
        public void OnBalloonMessage(object sender, DCEventArgs e)
        {
            if (_enableNotifications)
            {
                //
                //only show balloon if user explicitly turned balloons on from icon context menu
                //
                if (ConnectionNotification && e.description != "" &&
                    e.type != DCEventType.DC_Event_ConnectionFail)
                {
                    DCAdapter adapterObject = (DCAdapter)sender;
                    String adapterName = (adapterObject != null) ? adapterObject.name : "";
                    //
                    //format explicit messages
                    //                    
                    string message = adapterName + "\n" + e.description;
                    //
                    //show balloon
                    //
                    ShowBalloon(AWiCMgrRes._strTrayBalloonCaption, message, NotifyInfoFlags.Info, 2000);
                }
            }

            UpdateTrayText();
        }

        /**
         * Adapter object issues this event when it was removed and is about
         * to go away so that the observer can save state in the event the adapter 
         * is subsequently added again
         */
        public void OnAdapterAddRemove(object sender, TrayIconEventArgs e)
        {

            Adapter adapter = (Adapter)sender;
            switch (e.Event)
            {
                case TrayEvent.TrayEvent_AdapterArrival:
                    AddAdapter(adapter.Device);
                    break;
                case TrayEvent.TrayEvent_AdapterRemoval:
                    RemoveAdapter(adapter.Device);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// An arrival only triggers a refresh; a removal is just traced, and adapters are removed
        /// through OnAdapterAddRemove instead.
        /// </summary>
        public void AdapterManagerNotification(object sender, DCEventArgs e)
        {
            switch (e.type)
            {
                case DCEventType.DC_Event_AdapterArrival:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr AdapterManagerNotification DCEventType.DC_Event_AdapterArrival");
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr AdapterManagerNotification  begin RefreshAdapters()");
                    RefreshAdapters();
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr AdapterManagerNotification  pass RefreshAdapters()");
                    break;
                case DCEventType.DC_Event_AdapterRemove:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr AdapterManagerNotification DCEventType.DC_Event_AdapterRemove");
                    break;
                default:
                    break;
            }
        }

        /**
        * This event handler is called when the user selects the Help option from our
        * context menu
        */
        void OnHelp(object sender, EventArgs e)
        {
            TrayIconEventArgs trayIconEventargs = new TrayIconEventArgs(TrayEvent.TrayEvent_ClickHelp, "");
            TrayMessage(this, trayIconEventargs);            
        }
        /// <summary>
        /// Applies the same state to every radio of the interface; the first radio that fails stops
        /// the loop, so earlier radios keep the new state and false is returned.
        /// </summary>
        private bool SetRadioState(ref DCWlanVInterface wlanIntf, DCRadioState state)
        {
            try
            {
                DCTrace.TRACE(TR_LVL.DBG1, "Set raido state to :" + state);
                DCRadio[] arrRadios = wlanIntf.radios;
                // The index is uint because SetSoftwareRadioState takes a radio index of that
                // type.
                for (uint radio = 0; radio < arrRadios.Length; radio++)
                {
                    wlanIntf.SetSoftwareRadioState(radio, state);
                }
            }
            catch (DCException ex)
            {
                DCTrace.TRACE(ex);
                return false;
            }
            catch
            {
                DCTrace.TRACE(TR_LVL.DBG1, "Unknow exception when call SetRadioState.");
                return false;
            }
            return true;
        }
        public void UnregisterAndCloseHandle()
        {
            if (_adapterMngr != null)
            {
                DCTrace.TRACE(TR_LVL.DBG1, "begin AdapterTrayIcon DisposeWlanInterface()");

                _adapterMngr.UnregisterAndCloseHandle();

                DCTrace.TRACE(TR_LVL.DBG1, "pass AdapterTrayIcon DisposeWlanInterface()");
            }
        }
    }

    /// <summary>
    /// This delegate defines my menu item click event handler
    /// </summary>
    public delegate void AdapterIconEventHandler(object sender, AdapterIconEventArgs e);
    /// <summary>
    /// This delegate defines my menu item click event handler
    /// </summary>
    public delegate void TrayIconEventHandler(object sender, TrayIconEventArgs e);

    /// <summary>
    /// This delegate defines my adapter messaging event handler
    /// </summary>
    public delegate void AdapterBallonEventHandler(object sender, DCEventArgs e);

    /// <summary>
    /// This delegate defines my adapter messaging event handler
    /// </summary>
    public delegate void AdapterAddRemoveEventHandler(object sender, TrayIconEventArgs e);
    /// <summary>
    /// This delegate defines my adapter connection event handler
    /// </summary>
    public delegate void AdpaterConnectEventHandler(object sender, DCEventArgs e);
    /// <summary>
    /// This delegate defines my adapter radio state event handler
    /// </summary>
    public delegate void RadioStateEventHandler(object sender, DCEventArgs e);
    /// <summary>
    /// This delegate defines my adapter status event handler
    /// </summary>
    public delegate void AdapterStatusEventHandler(object sender, DCEventArgs e);
    /// <summary>
    /// Identifies the various Adapter UI-related asynchronous events which 
    /// this object issues.
    /// </summary>
    public enum TrayEvent
    {
        TrayEvent_Exit,
        TrayEvent_OpenAM,
        TrayEvent_LaunchACU,
        TrayEvent_LaunchDC,
        TrayEvent_Click,
        TrayEvent_DoubleClick,
        TrayEvent_ClickBalloon,
        TrayEvent_AdapterArrival,
        TrayEvent_AdapterRemoval,
        TrayEvent_ClickAbout,
        TrayEvent_ClickHelp,
        TrayEvent_None
    }
        //
        // This class identifies the various Adapter UI-related asynchronous
        // events passed in the TrayIconEventArgs instance that are issued 
        // by this entity
        public class TrayIconEventArgs : EventArgs
        {
            //
            // Storage for the event type and its message.
            //
            private TrayEvent _eventType;
            private String _message;

            //
            // Constructors
            //
            public TrayIconEventArgs(TrayEvent eventType, String message)
            {
                _eventType = eventType;
                _message = message;
            }

            //
            // Property to provide access to the event type
            //
            public TrayEvent Event
            {
                get
                {
                    return _eventType;
                }

                set
                {
                    _eventType = value;
                }
            }

            public String Message
            {
                get
                {
                    return _message;
                }

                set
                {
                    _message = value;
                }
            }
    }
}
