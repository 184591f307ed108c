/*
 * Keeps a hidden window that lists wireless adapters in step with adapter events and lets the user
 * act on the selected one. Handlers for the tray icon, the per-adapter icons and the adapter
 * manager update a guid-keyed map of AdapterIcon objects, rewrite list-view columns, and pass
 * AdapterView snapshots to subscribers through three events that are posted to the UI thread.
 * RefreshAdapters rebuilds the full snapshot, while arrival, connection and radio changes send
 * single-adapter add events. Toolbar buttons and Action menu items share handlers that act on the
 * selected row. Helper programs run as separate processes, and any whose named mutex already
 * exists is not started again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using Atheros.Remoting;
using AdapterMonitor.Properties;
using DCAppLib;
using Microsoft.Win32;
using Atheros.DCWlan;

using Wlan = Atheros.DCWlan;

namespace AdapterMonitor
{
    public partial class FrmAdapterList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Standard Win32 message sent when a session is ending; WndProc checks for it together
        /// with the two lParam flags below.
        /// </summary>
        private const int WM_ENDSESSION = 0x0016;
        private const Int64 ENDSESSION_CLOSEAPP = 0x1;
        /// <summary>
        /// Written as a positive 64-bit value so that it still matches after WndProc takes the
        /// absolute value of lParam, which can be negative when IntPtr is 32 bits wide.
        /// </summary>
        private const Int64 ENDSESSION_LOGOFF = 0x80000000;

        private enum ContextMenuType
        {
            Menu_AP = 0,
            Menu_Station = 1,
            Menu_Wired = 2

        };

        /// <summary>
        /// Assigned in the constructor before RefreshAdapters runs, because almost every method
        /// here goes through it for adapters, popups, radio state and balloons.
        /// </summary>
        private AdapterTrayIcon _trayIcon;
        /// <summary>
        /// Built on first use and built again only after the user has closed and disposed it, so at
        /// most one About window is open.
        /// </summary>
        private About _frmAbout;
        /// <summary>
        /// Holds one AdapterIcon per adapter, keyed by device guid, and is the shared state for the
        /// list rows and the outgoing snapshots. The indexer throws on a missing key, so handlers
        /// that use it without a check assume AddAdapterIcon has already run for that guid.
        /// </summary>
        private SortedList<Guid, AdapterIcon> _adapterIcon = new SortedList<Guid, AdapterIcon>();

        public FrmAdapterList(ref AdapterTrayIcon trayIcon)
        {
            // The order matters. The controls must exist before the list is wired, and the columns
            // must be set before RefreshAdapters adds rows through AddAdapterIcon.
            InitializeComponent();
            adapterListView.ViewChange += new ViewChangeEventHandler(OnViewChange);
            this.Hide();
            this.Visible = false;
            // Hands the designer's two image lists and the component container to the list so that
            // row icons come from them; the selection handler later reads picAdapterIcon's image
            // from largeImageList by the same index.
            adapterListView.InitList(components,ref largeImageList, ref smallImageList);
            _trayIcon = trayIcon;
            // The five headers are listed in the order of the columns that UpdateField addresses
            // by ColHeaderId.
            string[] colHeaders = {    AWiCMgrRes._strColAdapterName, 
                                AWiCMgrRes._strColConStatus, 
                                AWiCMgrRes._strColSigStrength, 
                                AWiCMgrRes._strColOpMode,
                                AWiCMgrRes._strColRadioState};

            adapterListView.SetColumns(colHeaders);
            // Nothing can have subscribed to the events yet while the constructor runs, so this
            // first refresh only fills the list view and posts nothing.
            RefreshAdapters();
            
        }
        
        /// <summary>
        /// Adapter list changed
        /// </summary>
        public event EventHandler<MyEventArgs> AdpaterListChanged;
        /// <summary>
        /// Sends the full snapshot built by RefreshAdapters. The handler is copied to a local
        /// first, so a subscriber that detaches between the null check and the call cannot cause a
        /// null call.
        /// </summary>
        private void RaiseAdapterListChanged(List<AdapterView> adpaterList)
        {
            EventHandler<MyEventArgs> handler = AdpaterListChanged;

            // Event will be null if there are no subscribers
            if (handler != null)
            {
                Action<List<AdapterView>> action = delegate(List<AdapterView> adapters)
                {   
                    handler(this, new MyEventArgs(adapters));
                };

                // BeginInvoke queues the call on the form's UI thread and returns at once, so
                // subscribers run later on that thread and not on the thread that raised the
                // event. It needs the window handle to exist.
                BeginInvoke(action, adpaterList);

            }
        }
 
        /// <summary>
        /// Remove adapter event
        /// </summary>
        public event EventHandler<MyRemoveEventArgs> AdpaterListRemove;
        /// <summary>
        /// Raise remove adapter event
        /// </summary>
        /// <param name="guid">Adapter guid to remove</param>
        private void RaiseAdapterListRemove(string guid)
        {
            EventHandler<MyRemoveEventArgs> handler = AdpaterListRemove;

            // Event will be null if there are no subscribers
            if (handler != null)
            {
                Action<string> action = delegate(string adapterGuid)
                {
                    handler(this, new MyRemoveEventArgs(adapterGuid));
                };

                BeginInvoke(action, guid);
            }
        }

       
        /// <summary>
        /// Add adapter event
        /// </summary>
        public event EventHandler<MyAddEventArgs> AdpaterListAdd;
        /// <summary>
        /// Raise add adapter event
        /// </summary>
        /// <param name="adapter">adapter to add</param>
        private void RaiseAdapterListAdd(AdapterView adapter)
        {
            EventHandler<MyAddEventArgs> handler = AdpaterListAdd;

            // Event will be null if there are no subscribers
            if (handler != null)
            {
                Action<AdapterView> action = delegate(AdapterView view)
                {
                    handler(this, new MyAddEventArgs(view));
                };

                BeginInvoke(action, adapter);
            }
        }
 
        /// <summary>
        /// on refresh entry point
        /// </summary>
        public void onRefresh()
        {
            RefreshAdapters();
        }

        /// <summary>
        /// Set radio status
        /// </summary>
        /// <param name="radioStatus">radio state</param>
        public void SetRadioStatus(RadioStatus radioStatus)
        {
            AdapterView adapter = _trayIcon.SetRadioState(radioStatus.guid, radioStatus.bOnRadioStaus);
            RaiseAdapterListAdd(adapter);
        }
       
        /// <summary>
        /// Set popup notification
        /// </summary>
        /// <param name="guid">Adapter guid <see cref="System.Guid"/></param>
        public void SetPopups(Guid guid)
        {
            _trayIcon.SetPopups(guid);
        }
        
        /// <summary>
        /// Refresh adapter
        /// </summary>
        private void RefreshAdapters()
        {
            DCAdapter[] adapters = null;
            // A failed read of the manager's adapter array is traced and leads to the same silent
            // return as a null array, so subscribers keep their last snapshot.
            try
            {
                adapters = _trayIcon.AdaptersManager.m_adapters;
            }
            catch (Exception excep)
            {
                DCTrace.TRACE(excep);
            }
            if (adapters == null)
            {
                return;
            }

            List<AdapterView> adapterList = new List<AdapterView>();
            foreach (DCAdapter ada in adapters)
            {
                // This has to run before the map lookups below, because it is what puts a
                // first-seen guid into _adapterIcon.
                AddAdapterIcon(_trayIcon.GetAdapter(ada.guid));
                AdapterView view = new AdapterView();
                view.Guid = ada.guid.ToString();
                view.Name = ada.name;
                view.SignalStrength = _adapterIcon[ada.guid].SignalStrength;
                view.Mode = _adapterIcon[ada.guid].Mode;
                view.ConnectionStatus = _adapterIcon[ada.guid].ConnectionStatus;
                view.RadioState = _adapterIcon[ada.guid].RadioState;
                adapterList.Add(view);
            }
            RaiseAdapterListChanged(adapterList);
        }

        private void FrmAdapterList_Activated(object sender, EventArgs e)
        {

        }

        public void OnTrayMessage(object sender, TrayIconEventArgs e)
        {
            // Events that are not listed, and the ones listed at the end, change nothing in this
            // form.
            switch (e.Event)
            {
                case TrayEvent.TrayEvent_OpenAM:
                case TrayEvent.TrayEvent_DoubleClick:
                    // The designer creates the form minimized and out of the taskbar: it is
                    // restored and shown.
                    this.WindowState = FormWindowState.Normal;
                    this.Show();
                    break;
                case TrayEvent.TrayEvent_Exit:
                    // Goes through FrmAdapterList_FormClosing, which decides whether the close is
                    // cancelled or allowed to proceed.
                    this.Close();
                    break;
                case TrayEvent.TrayEvent_ClickAbout:
                    // Reuses the menu handler so that the tray and the Help menu share one About
                    // instance.
                    aboutAWiCToolStripMenuItem_Click(sender, e);
                    break;
                case TrayEvent.TrayEvent_ClickHelp:
                    // Passes null help arguments; the help handler reads neither argument.
                    FrmAdapterList_HelpRequested(sender, null);
                    break;
                case TrayEvent.TrayEvent_LaunchACU:
                case TrayEvent.TrayEvent_LaunchDC:
                case TrayEvent.TrayEvent_Click:
                case TrayEvent.TrayEvent_ClickBalloon:
                case TrayEvent.TrayEvent_AdapterArrival:
                case TrayEvent.TrayEvent_AdapterRemoval:
                    break;
            }
        }



        /// <summary>
        /// The sender must be an AdapterIcon, because the cast is not checked. Only the form-level
        /// text is changed here; the icon itself keeps the state.
        /// </summary>
        public void OnIconMessage(object sender, AdapterIconEventArgs e)
        {
            AdapterIcon adapterIcon = (AdapterIcon)sender;
            switch (e.Event)
            {
                case AdapterIconEvent.AdapterIconEvent_LaunchACU:
                    StartACU();
                    break;
                case AdapterIconEvent.AdapterIconEvent_RadioState:
                    // The button offers the opposite of the current state: a radio reported as off
                    // makes both the menu item and the toolbar button read Enable, and any other
                    // state makes them read Disable.
                    enableRadioToolStripMenuItem.Text = toolStripRadio.Text= (adapterIcon.RadioState == AWiCMgrRes._strRadioStateOff) ? AWiCMgrRes._strMenuEnableRadio : AWiCMgrRes._strMenuDisableRadio;
                    break;
                case AdapterIconEvent.AdapterIconEvent_Notifications:
                    // With notifications on, the caption offers to disable them, and otherwise to
                    // enable them. Menu item and toolbar button are kept identical.
                    enableNotificationsToolStripMenuItem.Text=toolStripNotify.Text = (adapterIcon.Notification) ? AWiCMgrRes._strMenuDisableNotification : AWiCMgrRes._strMenuEnableNotification;
                    break;
                case AdapterIconEvent.AdapterIconEvent_LaunchDC:
                case AdapterIconEvent.AdapterIconEvent_Click:
                case AdapterIconEvent.AdapterIconEvent_DoubleClick:
                    break;

            }
        }

        /// <summary>
        /// The sender must be the Adapter that arrived or left. On arrival the icon is created or
        /// refreshed first, so that the map lookups that build the view find the guid.
        /// </summary>
        public void OnAdapterAddRemove(object sender, TrayIconEventArgs e)
        {
            Adapter adapter = (Adapter)sender;
            switch (e.Event)
            {
                case TrayEvent.TrayEvent_AdapterArrival:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr TrayEvent.TrayEvent_AdapterArrival");
                    AddAdapterIcon(adapter);
                    AdapterView view = new AdapterView();
                    Guid key = adapter.Device.guid;
                    view.Guid = adapter.Device.guid.ToString();
                    view.Name = adapter.Device.name;
                    view.SignalStrength = _adapterIcon[key].SignalStrength;
                    view.Mode = _adapterIcon[key].Mode;
                    view.ConnectionStatus = _adapterIcon[key].ConnectionStatus;
                    view.RadioState = _adapterIcon[key].RadioState;
                    RaiseAdapterListAdd(view);
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr begin StartACU();");
                    // Every arrival also tries to start the three helper programs; a helper that
                    // is already running is detected by its mutex and not started twice.
                    StartACU();
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr pass StartACU();");
                    break;
                case TrayEvent.TrayEvent_AdapterRemoval:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr TrayEvent.TrayEvent_AdapterRemoval");
                    // Removal takes the DCAdapter, not the Adapter wrapper, because the row and
                    // the map are found by that device and its guid.
                    RemoveAdapterIcon(adapter.Device);
                    break;
            }
        }

        /// <summary>
        /// Acts only when the interface status differs from the one stored on the icon, so repeated
        /// events with the same status cause no row update and no snapshot.
        /// </summary>
        public void OnAdapterConnect(object sender, Atheros.DCWlan.DCEventArgs e)
        {
            Adapter adapter = (Adapter)sender;
            AdapterIcon adapterIcon = _adapterIcon[adapter.Device.guid];

            DCConnectionStatus currentConnectionStatus = adapter.Interface.connectionStatus;

            // Example: stored Associating and current Connected turns balloons back on, re-reads
            // the signal column, writes the status column, stores Connected, and sends one add
            // event.
            if (adapterIcon.PrevConnectionStatus != currentConnectionStatus)
            {
                switch (currentConnectionStatus)
                {
                    case DCConnectionStatus.DCConnectionStatusAssociated:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strConStatusAssociated;
                        break;
                    case DCConnectionStatus.DCConnectionStatusAssociating:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strConStatusAssociating;
                        // While the adapter is associating or authenticating, connection balloons
                        // are turned off and any balloon already shown is cleared; they come back
                        // on once the adapter is connected or disconnected.
                        EnableConnectionNotifications(false);
                        break;
                    case DCConnectionStatus.DCConnectionStatusAuthenticating:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strConStatusAuthenticating;
                        EnableConnectionNotifications(false);
                        break;
                    case DCConnectionStatus.DCConnectionStatusConnected:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strConStatusConnected;
                        EnableConnectionNotifications(true);
                        UpdateSignalStrength(adapter);
                        break;
                    case DCConnectionStatus.DCConnectionStatusDisconnected:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strConStatusDisconnected;
                        EnableConnectionNotifications(true);
                        UpdateSignalStrength(adapter);
                        break;
                    // An unavailable adapter and any status not listed both show the unknown text
                    // and leave the notification setting as it was.
                    case DCConnectionStatus.DCConnectionStatusUnavailable:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strUnknown;
                        break;
                    default:
                        adapterIcon.ConnectionStatus = AWiCMgrRes._strUnknown;
                        break;
                }

                adapterListView.UpdateField(adapterIcon, ColHeaderId.Col_Connection_Status, adapterIcon.ConnectionStatus);

                // Stored only after the column update, so the next event is compared against the
                // status that was just shown.
                adapterIcon.PrevConnectionStatus = currentConnectionStatus;

                AdapterView view = new AdapterView();
                Guid key = adapter.Device.guid;
                view.Guid = adapter.Device.guid.ToString();
                view.Name = adapter.Device.name;
                view.SignalStrength = _adapterIcon[key].SignalStrength;
                view.Mode = _adapterIcon[key].Mode;
                view.ConnectionStatus = _adapterIcon[key].ConnectionStatus;
                view.RadioState = _adapterIcon[key].RadioState;
                RaiseAdapterListAdd(view);
            }
        }

        
        /// <summary>
        /// Events for a guid that is not in the map are ignored. The icon re-reads its wireless
        /// data only for radio-state events, but the radio column is rewritten from the icon for
        /// any event type.
        /// </summary>
        public void OnRadioState(object sender, Atheros.DCWlan.DCEventArgs e)
        {
            Adapter adapter = (Adapter)sender;
            AdapterIcon adapterIcon = null;
            if (_adapterIcon.ContainsKey(adapter.Device.guid))
            {
                adapterIcon = _adapterIcon[adapter.Device.guid];
                switch (e.type)
                {
                    case DCEventType.DCEventTypeRadioState:
                        adapterIcon.InitWlanData(adapter);
                        break;
                }
                adapterListView.UpdateField(adapterIcon, ColHeaderId.Col_Radio_State, adapterIcon.RadioState);
            }
            
        }
        
        /// <summary>
        /// Reads the current signal level and rewrites the signal column only when it differs from
        /// the stored one.
        /// </summary>
        private void UpdateSignalStrength(Adapter adapter)
        {
            AdapterIcon adapterIcon = _adapterIcon[adapter.Device.guid];
            if ( adapter.Interface != null )
            {
                // If reading the signal throws, the error is traced and this preset value is
                // compared in its place.
                DCSignalStrength signal = DCSignalStrength.DCSignalModestMin;
                try
                {
                    signal = adapter.Interface.currentSignal.strength;
                }
                catch (Exception excep)
                {
                    DCTrace.TRACE(excep);
                }
                if (adapterIcon.PrevSignalStrength != signal)
                {
                    int strength = (int)signal;
                    // Only enum values 0 to 4 index strSignal; a level cast to 3 shows
                    // strSignal[3], while a level of 7 or -1 shows the unknown text.
                    adapterIcon.SignalStrength = (strength >= 0 && strength < 5) ?  AdapterIcon.strSignal[strength] : AWiCMgrRes._strUnknown;
                    adapterListView.UpdateField(adapterIcon, ColHeaderId.Col_Signal_Strength, adapterIcon.SignalStrength);
                    // Stored after the column write, so a level that repeats does not rewrite the
                    // row.
                    adapterIcon.PrevSignalStrength = signal;
                }
            }
        }

        /// <summary>
        /// Only signal-quality events are handled here; every other status event type is ignored.
        /// </summary>
        public void OnAdapterStatus(object sender, Atheros.DCWlan.DCEventArgs e)
        {
            Adapter adapter = (Adapter)sender;
            switch (e.type)
            {
                case Wlan.DCEventType.DC_SIGNAL_QUALITY:
                    UpdateSignalStrength(adapter);
                    break;
            }
        }

        /// <summary>
        /// Changes reported by the adapter manager cause a full rebuild and a full snapshot, not a
        /// per-adapter update.
        /// </summary>
        public void AdapterManagerNotification(object sender, DCEventArgs e)
        {
            switch (e.type)
            {
                //refresh the adapters
                case DCEventType.DCEventTypeAdaptersChanged:
                    RefreshAdapters();
                    break;

            }
        }
        
        private void FrmAdapterList_Load(object sender, EventArgs e)
        {
            // Icon and title are passed through the customization library so that its result
            // replaces the designer values.
            Icon = CustomizeLib.GetIcon(Icon);

            this.Text = CustomizeLib.AWiCMgrName(this.Text);

            // Registers the View choices in the list's own context menu, using the main-menu
            // captions, and wires them to the same click handler as the menus.
            SetViewMenuNames();

            // Starts the list in Details view by passing the Details item's caption, the same kind
            // of key that IconToolStripMenuItem_Click passes. This replaces the designer's
            // LargeIcon setting.
            adapterListView.SetListViewViewStyle(detailsToolStripMenuItem.Text);

            // Column settings are loaded after the view style is set, under the key
            // adapterListView.
            adapterListView.LoadColumnSettings("adapterListView");

            // Runs last so that the check marks follow the view that is actually in effect after
            // loading.
            SetViewChecked();
        }
        /// <summary>
        /// For a new guid, this creates the icon, stores it, subscribes both the tray icon and this
        /// form to its IconMessage, and adds its row. For a known guid, it rebinds the device,
        /// re-reads the wireless data and rewrites three columns. Any exception is traced together
        /// with which of adapter and adapter.Device is null, and is not thrown further.
        /// </summary>
        private void AddAdapterIcon(Adapter adapter)
        {
            try
            {
                DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon bein Guid adapterGuid = adapter.Device.guid");
                Guid adapterGuid = adapter.Device.guid;
                DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass Guid adapterGuid = adapter.Device.guid");
	
                if (!_adapterIcon.ContainsKey(adapterGuid))
                {
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon _adapterIcon.ContainsKey(adapterGuid) == false");
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon begin AdapterIcon adapterIcon = new AdapterIcon(adapter)");
                    AdapterIcon adapterIcon = new AdapterIcon(adapter);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass AdapterIcon adapterIcon = new AdapterIcon(adapter)");
                    // The icon goes into the map before the handlers are attached and the row is
                    // added, so any code reached from AddRow can already find it by guid.
                    _adapterIcon.Add(adapterGuid, adapterIcon);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass _adapterIcon.Add(adapterGuid, adapterIcon)");
                    _adapterIcon[adapterGuid].IconMessage += new AdapterIconEventHandler(_trayIcon.OnIconMessage);

                    _adapterIcon[adapterGuid].IconMessage += new AdapterIconEventHandler(OnIconMessage);


                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon bein adapterListView.AddRow(adapterIcon)");
                    adapterListView.AddRow(adapterIcon);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass adapterListView.AddRow(adapterIcon)");
                }
                else
                {
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon _adapterIcon.ContainsKey(adapterGuid) != false");
                    // A known guid can come back with a new device object, for example after a
                    // full refresh, so the icon is pointed at the current one before its data is
                    // re-read.
                    _adapterIcon[adapterGuid].Adapter = adapter.Device;
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon begin _adapterIcon[adapterGuid].InitWlanData(adapter)");
                    _adapterIcon[adapterGuid].InitWlanData(adapter);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass _adapterIcon[adapterGuid].InitWlanData(adapter)");
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon _adapterIcon.ContainsKey(adapterGuid) != false");
                    // The connection-status column is not rewritten here; it changes only in
                    // OnAdapterConnect when the status changes.
                    adapterListView.UpdateField(_adapterIcon[adapterGuid], ColHeaderId.Col_Signal_Strength, _adapterIcon[adapterGuid].SignalStrength);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass adapterListView.UpdateField...SignalStrength");
                    adapterListView.UpdateField(_adapterIcon[adapterGuid], ColHeaderId.Col_Operation_Mode, _adapterIcon[adapterGuid].Mode);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass adapterListView.UpdateField...Mode");
                    adapterListView.UpdateField(_adapterIcon[adapterGuid], ColHeaderId.Col_Radio_State, _adapterIcon[adapterGuid].RadioState);
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon pass adapterListView.UpdateField...RadioState");
                }
            
            }
            catch (Exception e)
            {
                DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon exception=" + e.Message);
                if (adapter == null)
                {
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon adapter==null");
                }
                else
                {
                    DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon adapter=" + adapter.ToString());
                    if (adapter.Device == null)
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon adapter.Device==null");
                    }
                    else
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "AddAdapterIcon adapter.Device=" + adapter.Device.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// The row is removed while the icon is still in the map. After that the map entry is
        /// dropped and subscribers are told the guid.
        /// </summary>
        private void RemoveAdapterIcon(DCAdapter adapter)
        {
            adapterListView.RemoveRow(adapter);

            _adapterIcon.Remove(adapter.guid);
            RaiseAdapterListRemove(adapter.guid.ToString());
        }
        /// <summary>
        /// Used when the user right-clicks with no row selected; the list builds and shows its
        /// view-management menu.
        /// </summary>
        private void AddViewMenu()
        {
            adapterListView.BuildViewManageMenu();
        }
        /// <summary>
        /// A close started by the user on this form is cancelled and the window is only hidden, so
        /// the form and its adapter state stay alive. A close for any other reason goes ahead, and
        /// Hide still runs before it.
        /// </summary>
        private void FrmAdapterList_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender == this && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            DCTrace.TRACE(TR_LVL.DBG1, "FrmAdapterList_FormClosing event: cose reason:" + e.CloseReason.ToString());
            this.Hide();
        }

        /// <summary>
        /// A right-click on a selected row shows that adapter's own context menu from its
        /// AdapterIcon; a right-click with no selection shows the view menu.
        /// </summary>
        private void adapterListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (adapterListView.SelectedItems.Count != 0)
                {
                    ListViewItem item = adapterListView.GetCurrentSelectedItem();
                    if (item != null)
                    {
                        // Each row's Tag holds the AdapterIcon that AddAdapterIcon passed to
                        // AddRow.
                        AdapterIcon icon = (AdapterIcon) item.Tag;
                        ContextMenuStrip menu = icon.GetContextMenu();
                        adapterListView.ShowContextMenu(menu);

                    }
                }
                else
                {
                    AddViewMenu();
                }

            }

        }

        /// <summary>
        /// Each helper is paired with a file name, a working folder relative to the startup folder,
        /// and a mutex name. If that mutex can be opened, the helper is taken to be running and
        /// counts as success without a new start. An enum value that is not listed leaves the name
        /// empty and returns false.
        /// </summary>
        private static bool StartSubProcess(SubProcess subPro)
        {
            bool res = false;
            string subProStr = string.Empty;
            string subProPath = string.Empty;
            string proGuid = string.Empty;

            String path = System.Windows.Forms.Application.StartupPath;
            
            Process p = new Process();

            switch (subPro)
            {
                case SubProcess.SUBPRO_AWIC:
                    subProStr = CustomizeLib.CustAWiCName("AWiC") + ".exe";
                    subProPath = path;
                    proGuid = "{6A66FC10-9949-4501-931B-86D5278110F4}";
                    break;
                case SubProcess.SUBPRO_AWIC_DIAG:
                    subProStr = "AWiCDiag.exe";
                    subProPath = path + "\\..\\ihvs";
                    proGuid = "{39D9FD02-8DF2-4aa1-B905-850F013B3A5A}";
                    break;
                case SubProcess.SUBPRO_ASAV:
                    subProStr = "asav.exe";
                    subProPath = path + "\\..\\asav";
                    proGuid = "{42D9FD02-8DF2-4AA3-B905-850F013B3A6B}";
                    break;
            }

            if (!string.IsNullOrEmpty(subProStr))
            {
                bool notExisted = true;
                try
                {
                    // OpenExisting throws when no mutex of that name exists. The catch below
                    // therefore means the helper is not running, and notExisted stays true.
                    using (Mutex obMutex = Mutex.OpenExisting(proGuid))
                    {
                        notExisted = false;
                        DCTrace.TRACE(TR_LVL.ERR, "awic mgr lanch,notExisted = false " + subProStr);
                    }
                }
                catch (Exception exep)
                {
                    DCTrace.TRACE(TR_LVL.ERR, "awic mgr lanch " + subProStr +",Mutex excpetion=" + exep.Message);
                }

                if (notExisted)
                {
                    p.StartInfo.FileName = subProStr;
                    p.StartInfo.WorkingDirectory = subProPath;
                    // The process is started with CreateNoWindow set; a start failure is traced
                    // and leaves the result false.
                    p.StartInfo.CreateNoWindow = true;
                    try
                    {
                        res = p.Start();
                        DCTrace.TRACE(TR_LVL.ERR, "awic mgr pass lanch:" + subProStr);
                    }
                    catch (Exception e)
                    {
                        DCTrace.TRACE(TR_LVL.ERR, "awic mgr Cannot launch process:" + subProStr + ",process start excpetion=" + e.Message);
                    }
                }
                else
                {
                    res = true;
                }
            }
            // Disposing only releases this Process object; a helper that was started keeps
            // running.
            p.Dispose();
            return res;
        }

        /// <summary>
        /// All three helpers are always tried, and the result is the AND of the three results. If
        /// the first returns false, the second and third are still started, but the overall result
        /// stays false.
        /// </summary>
        public static bool StartACU()
        {
            bool res = true;

            bool subProRes = StartSubProcess(SubProcess.SUBPRO_AWIC);
            res = res == true ? subProRes : false;

            subProRes = StartSubProcess(SubProcess.SUBPRO_AWIC_DIAG);
            res = res == true ? subProRes : false;

            subProRes = StartSubProcess(SubProcess.SUBPRO_ASAV);
            res = res == true ? subProRes : false;

            return res;
        }

        /// <summary>
        /// Starts the main helper for one adapter, with the adapter name in quotes as its argument.
        /// The program is looked for in the registry install folder first and in the startup folder
        /// second. A start failure is shown to the user in a message box, not traced.
        /// </summary>
        public static bool StartACU(DCAdapter adapter)
        {
            bool res = false;
            Process p = new Process();

            p.StartInfo.WorkingDirectory = GetACUInstallPath();
            p.StartInfo.FileName = CustomizeLib.CustAWiCName("AWiC") + ".exe";
            // GetACUInstallPath ends in a backslash when the key exists, so this joined path has a
            // double separator, which Windows path handling accepts.
            if (File.Exists(p.StartInfo.WorkingDirectory + "\\" + p.StartInfo.FileName) == false)
            {
                p.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
            }
            p.StartInfo.Arguments = "\"" + adapter.name + "\"";
            //Launch ACU
            try
            {
                res = p.Start();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

            return res;
        }
        /// <summary>
        /// 获取ACU安装路径的函数。
        /// </summary>
        /// <returns></returns>
        public static string GetACUInstallPath()
        {
            string sPath = "";
            RegistryKey subKey = null;

            try
            {
                subKey = Registry.LocalMachine.OpenSubKey(@"Software\Atheros\AWiC");
                if (subKey == null)
                {
                    // Returning from inside the try still runs the finally block, so the key would
                    // be closed here as well; it is null on this path.
                    return sPath;
                }
                sPath = subKey.GetValue("InstallPath").ToString();

            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);

            }
            finally
            {
                if (subKey != null)
                    subKey.Close();
            }

            return sPath + "\\";
        }
        /// <summary>
        /// Opens the manage.html topic in the help file for the current UI culture, such as
        /// Help\de-DE\AWiCHelp.chm, and falls back to the en-US file when that one does not exist.
        /// Neither argument is read, so callers pass null.
        /// </summary>
        private void FrmAdapterList_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string strAwicPath = GetACUInstallPath();
            string strHlpFile = strAwicPath + @"\Help\" + System.Threading.Thread.CurrentThread.CurrentUICulture.Name + @"\AWiCHelp.chm";
            FileInfo fileInfo = new FileInfo(strHlpFile);

            if (!fileInfo.Exists)
            {
                strHlpFile = strAwicPath + @"\Help\en-US\AWiCHelp.chm";
            }
            Help.ShowHelp(this, strHlpFile, HelpNavigator.Topic, "manage.html");
        }

        private void toolStripRefresh_Click(object sender, EventArgs e)
        {
            RefreshAdapters();
        }

        /// <summary>
        /// With a row selected, this shows the per-adapter buttons, enables the menu items and
        /// shows the driver panel, then fills them from the selected icon; with no selection, all
        /// of them are hidden or disabled together.
        /// </summary>
        private void adapterListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool bSelected = !(adapterListView.SelectedItems.Count == 0);

            toolStripNotify.Visible = toolStripACU.Visible = toolStripRadio.Visible = bSelected;

            enableNotificationsToolStripMenuItem.Enabled =
            enableRadioToolStripMenuItem.Enabled =
            startAWiCToolStripMenuItem.Enabled = bSelected;

            lblDriverProviderVal.Visible =
            lblDriverProvider.Visible =
            lblDriverDateVal.Visible =
            lblDriverDate.Visible =
            lblDriverVersionVal.Visible =
            lblDriverVersion.Visible = bSelected;

            picAdapterIcon.Visible = bSelected;

            if (bSelected)
            {
                ListViewItem item = adapterListView.GetCurrentSelectedItem();
                if (item != null)
                {
                    AdapterIcon icon = (AdapterIcon)item.Tag;
                    if (icon != null)
                    {
                        // Here only the On state offers Disable, while OnIconMessage tests for
                        // Off; a radio state that is neither text therefore reads differently in
                        // the two places.
                        enableRadioToolStripMenuItem.Text = toolStripRadio.Text= icon.RadioState == AWiCMgrRes._strRadioStateOn ? AWiCMgrRes._strMenuDisableRadio : AWiCMgrRes._strMenuEnableRadio; ;
                        enableNotificationsToolStripMenuItem.Text=toolStripNotify.Text = icon.Notification ? AWiCMgrRes._strMenuDisableNotification : AWiCMgrRes._strMenuEnableNotification; ;


                        // The three driver fields are looked up by adapter guid each time the
                        // selection changes; nothing is cached.
                        lblDriverProviderVal.Text = RegLib.GetDriverData(icon.Adapter.guid, "ProviderName");
                        lblDriverDateVal.Text = RegLib.GetDriverData(icon.Adapter.guid, "DriverDate");
                        lblDriverVersionVal.Text = RegLib.GetDriverData(icon.Adapter.guid, "DriverVersion");

                        int index = adapterListView.GetImageIndex(icon);

                        // A negative index from GetImageIndex leaves the previous picture in
                        // place.
                        if (index >= 0)
                        {
                            picAdapterIcon.Image = largeImageList.Images[index];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the helper for the selected adapter. The Action menu item and a double-click on a
        /// row reach the same StartACU overload.
        /// </summary>
        private void toolStripACU_Click(object sender, EventArgs e)
        {
            ListViewItem item = adapterListView.GetCurrentSelectedItem();
            if (item != null)
            {
                AdapterIcon icon = (AdapterIcon)item.Tag;
                if (icon != null)
                {
                    StartACU(icon.Adapter);
                }
            }
        }

        private void toolStripRadio_Click(object sender, EventArgs e)
        {
            ListViewItem item = adapterListView.GetCurrentSelectedItem();
            if (item != null)
            {
                AdapterIcon icon = (AdapterIcon)item.Tag;
                if (icon != null)
                {
                    // Passes null sender and arguments to the icon's own handler, so it toggles
                    // the radio the same way as the icon's context menu.
                    icon.OnClickDisableRadio(null, null);
                }
            }
        }

        private void toolStripNotify_Click(object sender, EventArgs e)
        {
            ListViewItem item = adapterListView.GetCurrentSelectedItem();
            if (item != null)
            {
                AdapterIcon icon = (AdapterIcon)item.Tag;
                if (icon != null)
                {
                    // Toggles notifications through the icon; the new caption comes back through
                    // OnIconMessage.
                    icon.OnClickNotifications(null, null);
                }
            }
        }

        private void toolStripHelp_Click(object sender, EventArgs e)
        {
            FrmAdapterList_HelpRequested(sender, null);
        }

        /// <summary>
        /// This and the next three handlers send the Action menu items to the matching toolbar
        /// handlers, so both controls behave the same.
        /// </summary>
        private void startAWiCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripACU_Click(sender, e);
        }

        private void enableRadioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripRadio_Click(sender, e);
        }

        private void enableNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripNotify_Click(sender, e);
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshAdapters();
        }
        /// <summary>
        /// Called when the list's own view menu changes the view; the check marks in both the
        /// toolbar drop-down and the View menu follow the EXView stored in each item's Tag.
        /// </summary>
        private void OnViewChange(object sender, EXView view)
        {
            // Every drop-down item is cast to ToolStripMenuItem and its Tag to EXView, which holds
            // because the designer gives all five items such a tag.
            foreach (ToolStripMenuItem item in toolStripDropDownView.DropDownItems)
            {
                item.Checked = (EXView)item.Tag == view;
            }
            
            foreach (ToolStripMenuItem item in viewToolStripMenuItem.DropDownItems)
            {
                item.Checked = (EXView)item.Tag == view;
            }
        }

        private void SetViewMenuNames()
        {
            // AddSubMenu returns the index of the new submenu, and each view is then added to that
            // submenu with its EXView value and the main menu's caption.
            int nViewIndex = adapterListView.AddSubMenu(viewToolStripMenuItem.Text, false, IconToolStripMenuItem_Click);
            adapterListView.AddItemToSubMenu(nViewIndex, EXView.LargeIcon, largeIconToolStripMenuItem.Text);
            adapterListView.AddItemToSubMenu(nViewIndex, EXView.Details, detailsToolStripMenuItem.Text);
            adapterListView.AddItemToSubMenu(nViewIndex, EXView.SmallIcon, smallIconToolStripMenuItem.Text);
            adapterListView.AddItemToSubMenu(nViewIndex, EXView.List, listToolStripMenuItem.Text);
            adapterListView.AddItemToSubMenu(nViewIndex, EXView.Tile, tileToolStripMenuItem.Text);
        }

        private void adapterListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (adapterListView.SelectedItems.Count != 0)
            {
                ListViewItem item = adapterListView.GetCurrentSelectedItem();
                if (item != null)
                {
                    AdapterIcon icon = (AdapterIcon)item.Tag;
                    // A double-click on a row starts the helper for that adapter, the same as the
                    // toolbar button.
                    StartACU(icon.Adapter);

                }
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through FrmAdapterList_FormClosing like any other close.
            Close();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the message loop on the calling thread and closes the forms that belong to that
            // thread.
            Application.ExitThread();
        }

        /// <summary>
        /// The About item opens the help file; the separate About window is shown by
        /// aboutAWiCToolStripMenuItem.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmAdapterList_HelpRequested(sender, null);
        }

        private void aboutAWiCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_frmAbout == null || _frmAbout.IsDisposed)
            {
                _frmAbout = new About();
            }
            // Restored to normal before Show, so an About window left minimized comes back into
            // view.
            _frmAbout.WindowState = FormWindowState.Normal;
            _frmAbout.Show();
        }

        /// <summary>
        /// Clears all five main-menu view checks, then sets the one that matches the list's current
        /// ExView; the toolbar drop-down is updated only by OnViewChange.
        /// </summary>
        private void SetViewChecked()
        {
            largeIconToolStripMenuItem.Checked = false;
            smallIconToolStripMenuItem.Checked = false;
            detailsToolStripMenuItem.Checked = false;
            listToolStripMenuItem.Checked = false;
            tileToolStripMenuItem.Checked = false;
            if (adapterListView.ExView == EXView.LargeIcon)
            {
                largeIconToolStripMenuItem.Checked = true;
            }
            else if (adapterListView.ExView == EXView.Details)
            {
                detailsToolStripMenuItem.Checked = true;
            }
            else if (adapterListView.ExView == EXView.SmallIcon)
            {
                smallIconToolStripMenuItem.Checked = true;
            }
            else if (adapterListView.ExView == EXView.List)
            {
                listToolStripMenuItem.Checked = true;
            }
            else if (adapterListView.ExView == EXView.Tile)
            {
                tileToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Shared by the View menu, the toolbar drop-down and the list's submenu. The caption is
        /// passed as the view key, and the check marks are then brought up to date.
        /// </summary>
        private void IconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                adapterListView.SetListViewViewStyle(item.Text);
                SetViewChecked();
                // Only for the exact caption List, the first column is sized at 6 pixels per
                // character of the longest adapter name, so a 20-character name gives a width of
                // 120.
                if (item.Text == "List")
                {
                    int nameLen = adapterListView.GetBiggestAdapterNameLength();
                    adapterListView.Columns[0].Width = nameLen * 6;
                }
            }
        }

        /// <summary>
        /// Any other message, and WM_ENDSESSION with other lParam values, goes to the base window
        /// procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            Int64 lparam;
            lparam = m.LParam.ToInt64();
            // Example: a 32-bit lParam of 0x80000000 reads as -2147483648 and is negated to
            // 2147483648, so it matches ENDSESSION_LOGOFF.
            lparam = lparam < 0 ? lparam*(-1) : lparam;

            if (m.Msg == WM_ENDSESSION)
            {
                //User or OS clicks close button or user clicks OS quit button
                if ((lparam == ENDSESSION_CLOSEAPP) || (lparam == ENDSESSION_LOGOFF))
                {
                    DCTrace.TRACE(TR_LVL.DBG1, "endsession event. command: lpar:" + lparam + " wpar:" + m.WParam.ToInt64());
                    
                    // Application.Exit closes all forms and ends all message loops. The return
                    // then skips the base procedure for this message.
                    Application.Exit();

                    
                    return;
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Sets the tray icon's connection-balloon flag. When it is turned off, an empty balloon
        /// with a 2000 ms timeout is shown so that one already on screen is replaced.
        /// </summary>
        private void EnableConnectionNotifications(bool bEnable)
        {
            this._trayIcon.ConnectionNotification = bEnable;
            // Clear any pending notifications that we had already shown
            if (!bEnable)
            {
                _trayIcon.ShowBalloon("", "", TrayIcon.NotifyInfoFlags.Info, 2000); 
            }
        }
    }
}
