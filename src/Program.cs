/*
 * Starts the adapter monitor as a single instance. A named mutex makes a second copy exit at once,
 * and startup stops with a message if the Wlansvc service is stopped. It then builds the hidden
 * tray icon and the adapter list form, wires them together, and publishes both in static fields
 * that the remote command layer reads. Restarts after power resume go through
 * FrmAdapterList.StartACU. Application.Run keeps the process alive with no main form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ServiceProcess;
using DCAppLib;
using Microsoft.Win32;


namespace AdapterMonitor
{
    static class Program
    {
        public static FrmAdapterList _adapterList = null;
        public static AdapterTrayIcon _trayIcon = null;
        private static Mutex _mutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool gotLock = true;
            Mutex mutex;
            try
            {
                // Because the mutex is created as initially owned, gotLock comes back false when
                // another process already holds this name, and that second copy exits with code 0.
                mutex = new Mutex(true, "{DDF41B6D-2229-488e-BE54-D88ACAD7259D}", out gotLock); // create a unique guid and use as mutex name to implement a singleton instance
                if (!gotLock)
                {
                     Environment.Exit(0);// There can be only one instance of this program running at any moment
                }
                else
                {
                    // Keeping the mutex in a static field keeps it reachable for the life of the
                    // process, so it is not collected and its name is not freed while the app
                    // runs.
                    _mutex = mutex;
                }
            }
            catch (Exception e)
            {
                DCTrace.TRACE(TR_LVL.DBG1, e.Message);
                Environment.Exit(0);
            }
            DCTrace.TRACE(TR_LVL.ERR, "Awic manager start....");
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnCurrentDomainUnhandledException);

            // The using statement wraps only this if. A stopped service shows the info box and
            // returns before any UI or IPC is set up.
            using (ServiceController sc = new ServiceController("Wlansvc"))
            if (sc.Status == ServiceControllerStatus.Stopped) 
            {
                MessageBox.Show(AWiCMgrRes._strWLanAutoConfiServiceInfo, AWiCMgrRes._strTrayIconText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);



            AdapterTrayIcon trayIcon = new AdapterTrayIcon();
            _trayIcon = trayIcon;
            //hide the icon temporarily. icon Visible will be set to true once the form and its notifications are set up
            trayIcon.Visible = false;

            FrmAdapterList frm = new FrmAdapterList(ref trayIcon);

            ProcessSingletonManager singletonManager = new ProcessSingletonManager(DCAppLib.CustomizeLib.CompanyNameShort("Atheros") + "adapterMonitor", frm);

            bool isUiEnable = false;

            // isUiEnable is fixed at false, so only the hidden branch runs. Reading Handle forces
            // the form's window handle to be created even though the form is never shown.
            if (!isUiEnable)
            {
                IntPtr frmHandle = frm.Handle;
                frm.Hide();
            }
            else
            {
                frm.Show();
            }


            // The form's notifications are registered before the icon is made visible, so the icon
            // never appears without a form behind it.
            trayIcon.RegisterGUINotifications(ref frm);
            trayIcon.Visible = true;
            _adapterList = frm;

            // This must come after _adapterList is assigned, because the AWiCMgrManagement
            // constructor subscribes to events on Program._adapterList.
            AWiCMgrManagement.Expose(new AWiCMgrEngine());
                          
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            // Run has no main form, so the loop runs until the process is ended, for example by
            // the EXIT_PROCESS handler.
            Application.Run();
        }

        private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case PowerModes.Suspend:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged Microsoft.Win32.PowerModes.Suspend");
                    break;

                case PowerModes.Resume:
                    try
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged Microsoft.Win32.PowerModes.Resume");
                        DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged begin FrmAdapterList.StartACU()");
                        FrmAdapterList.StartACU();
                        DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged pass FrmAdapterList.StartACU()");
                    }
                    catch (Exception ex)
                    {
                        DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged Microsoft.Win32.PowerModes.Resume exception=" + ex.Message);
                    }
                    break;

                case PowerModes.StatusChange:
                    DCTrace.TRACE(TR_LVL.DBG1, "awicmgr SystemEvents_PowerModeChanged Microsoft.Win32.PowerModes.StatusChange");
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Only logs the exception. It does not stop the runtime from terminating when
        /// IsTerminating is true.
        /// </summary>
        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            DCTrace.TRACE(TR_LVL.DBG1, "awicmgr DomainUnhandledException IsTerminating=" + e.IsTerminating.ToString());
            DCTrace.TRACE(TR_LVL.DBG1, "awicmgr DomainUnhandledException.ExceptionObject.type=" + e.ExceptionObject.GetType().ToString());
            DCTrace.TRACE(TR_LVL.DBG1, "awicmgr DomainUnhandledException e.ExceptionObject=" + e.ExceptionObject.ToString());
        }
    }
}
