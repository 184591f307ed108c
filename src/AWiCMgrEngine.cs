/*
 * Answers the management port for the manager that is running: a fixed name, the time the engine
 * was made, and a state that is always Running. Refresh asks the shared adapter list to refresh
 * and returns "Running". Exit unregisters the tray icon's handle before it ends the application.
 */
using System;
using System.Windows.Forms;

namespace AdapterMonitor
{
    /// <summary>
    /// The running manager as the management port sees it; it is running once made.
    /// </summary>
    public class AWiCMgrEngine : IAWiCMgrEngine
    {
        /// <summary>
        /// Set when the engine is constructed, so StartupTime gives the engine's creation time
        /// rather than the process start.
        /// </summary>
        private readonly DateTime _startupTime = DateTime.Now;

        public event EventHandler<AWiCMgrStateChangedEventArgs> StateChanged;

        public String Name { get { return AWiCMgrManagement.EDVAC_SOURCE; } }

        public DateTime StartupTime { get { return _startupTime; } }

        public AWiCMgrState State { get { return AWiCMgrState.Running; } }

        public String Refresh()
        {
            Program._adapterList.onRefresh();
            return State.ToString();
        }

        public void Exit()
        {
            Program._trayIcon.UnregisterAndCloseHandle();
            Application.Exit();
        }
    }

    public class AWiCMgrStateChangedEventArgs : EventArgs
    {
        private readonly AWiCMgrState _state;

        public AWiCMgrStateChangedEventArgs(AWiCMgrState state)
        {
            _state = state;
        }

        public AWiCMgrState State { get { return _state; } }
    }
}
