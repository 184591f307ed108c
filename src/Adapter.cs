using System;
using Atheros.DCWlan;
using DCAppLib;


namespace AdapterMonitor
{
    /// <summary>
    /// The adapter class wraps a WLAN interface, handles its events
    /// and forwards them to the registered handlers
    /// </summary>
    public class Adapter
    {
        private DCWlanVInterface _wlanInterface;
        private DCAdapter _adapter;

        // To be used by AM to process all WLAN event
        public AdapterBallonEventHandler    AdapterBalloonMessage;
        public AdapterAddRemoveEventHandler AdapterAddRemove;
        public AdpaterConnectEventHandler   AdapterConnect;
        public RadioStateEventHandler       RadioState;
        public AdapterStatusEventHandler    AdapterStatus;
        private Boolean _enableNotifications = true;    // enable notification implies enable balloon notification to AM

        /// <summary>
        /// Failures while opening the interface are only traced; ActivateAPConfig still runs, and
        /// its own try/catch absorbs any error from that state.
        /// </summary>
        public Adapter(DCAdapter adapter)
        {
            try
            {
                _adapter = adapter;
                _wlanInterface = new DCWlanVInterface(_adapter.guid);
                _wlanInterface.ProcessEvent += new DCEventHandler(WlanNotification);
                
                // determine the startup mode of this adapter
                _adapter.type = _wlanInterface.mode;
             }
             catch (Exception ex)
             {
                 DCTrace.TRACE(ex);
             }

            // Soft AP start is attempted on every construction, and its result is not used here.
            ActivateAPConfig();
        }

        public DCAdapter Device
        {
            get
            {
                return _adapter;
            }
        }

        /// <summary>
        /// Only the first radio is read. On any failure the default enum value is compared, so the
        /// result is false unless that default is on.
        /// </summary>
        public Boolean IsRadioOn()
        {
            DCRadioState radioState = new DCRadioState();  // This is the enum for Radio State.

            try
            {
                radioState= _wlanInterface.radios[0].state;
            }
            catch(Exception ex)
            {
                DCTrace.TRACE(ex);
            }
            return (radioState == DCRadioState.on);
        }

        public DCWlanVInterface Interface
        {
            get
            {
                return _wlanInterface;
            }
        }

        public bool Notifications
        {
            set
            {
                _enableNotifications = value;
            }

            get
            {
                return _enableNotifications;
            }
        }

        /// <summary>
        /// Start the soft AP.
        /// </summary>
        /// <returns></returns>
        public Boolean ActivateAPConfig()
        {
            // Starts only in infra mode, with soft AP support and the first radio on. Otherwise,
            // or on any exception, it returns false.
            Boolean bCanStart = false;

            try
            {
                // determine if the adapter supports soft AP, and is in this mode, and is running at this time
                if (Device.type == DCMode.einfra &&      
                   _wlanInterface.softAPSupport &&      
                   _wlanInterface.radios[0].state == DCRadioState.on)
                {
                    // start this adapter in soft AP configuration
                    bCanStart = _wlanInterface.StartSoftAP();
                }
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            }

            return bCanStart;
        }

        /// <summary>
        /// Execute this routine when the adapter is unplugged
        /// </summary>
        /// <returns></returns>
        public Boolean ShutdownAPConfig()
        {
            // Unlike start, radio state is not checked, so stop is attempted even with the radio
            // off. Returns false when the conditions fail or an exception occurs.
            Boolean bShutdownOK = false;

            try
            {
                // determine if the adapter supports soft AP, and is in this mode
                if (_adapter.type == DCMode.einfra && _wlanInterface.softAPSupport)
                {
                    // shutdown this adapter in AP config
                    bShutdownOK = _wlanInterface.StopSoftAP();
                }
            }
            catch (Exception ex)
            {
                DCTrace.TRACE(ex);
            }

            return bShutdownOK;
        }

        /// <summary>
        /// Receive all WLAN event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WlanNotification(object sender, DCEventArgs e)
        {
            // forward notification to AM 
            if(AdapterBalloonMessage != null && _enableNotifications)
            {
                // Only the balloon forward honours Notifications; the handlers below fire
                // regardless of it.
                AdapterBalloonMessage(_adapter, e);
            }

            if (AdapterAddRemove != null)
            {
                // Called for every event, not only plug/unplug. Other event types arrive as
                // TrayEvent_None, so the handler must filter them.
                TrayEvent trayEvent=TrayEvent.TrayEvent_None;
                if (e.type == (DCEventType)AwiccmgrRemoting.AWiCMgrEventCode.AdapterRemoval)
                    trayEvent = TrayEvent.TrayEvent_AdapterRemoval;
                else if (e.type == (DCEventType)AwiccmgrRemoting.AWiCMgrEventCode.AdapterArrival)
                    trayEvent = TrayEvent.TrayEvent_AdapterArrival;

                TrayIconEventArgs trayIconEventArgs = new TrayIconEventArgs(trayEvent, "");
                AdapterAddRemove(this, trayIconEventArgs);
            }

            if (AdapterConnect != null)
            {
                // These range tests rely on the association and link values of DCEventType being
                // contiguous; reordering that enum changes which events pass.
                if ((e.type >= DCEventType.ieee80211_associating && e.type <= DCEventType.ieee80211_disassociated) ||
                    (e.type >= DCEventType.wzc_link_up           && e.type <= DCEventType.wzc_link_down))                
                {
                    // connection related events, which AM need to update tray icon and config.

                    AdapterConnect(this, e);
                }
            } 
            
            
            // Radio and status events exclude each other, but either may also have reached the
            // handlers above.
            if (e.type == DCEventType.ieee80211_radioonoff)
            {
                if (RadioState != null)
                {
                  // radio state change event, which AM handles accordingly
                   RadioState(this, e);
                }
            }
            else
            {
                if (e.type == DCEventType.wlan_status_changed)
                {
                    if (AdapterStatus != null)
                    {
                        // adapter status change event
                        AdapterStatus(this, e);
                    }
                }
            }
        }

        public DCMode mode
        {
            get
            {
                // Zero is returned when the interface cannot be read.
                DCMode m=0;
                try
                {
                    m= _wlanInterface.mode;
                }
                catch(Exception ex)
                {
                    DCTrace.TRACE(ex);
                }
                return m;
            }
        }
    }
}
