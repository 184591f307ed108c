/*
 * Contract for the engine behind the management context: its name, start time, current lifecycle
 * state with change notifications, and refresh and exit operations.
 */
using System;

namespace AdapterMonitor
{
    public interface IAWiCMgrEngine
    {
        event EventHandler<AWiCMgrStateChangedEventArgs> StateChanged;

        String Name { get; }

        DateTime StartupTime { get; }

        AWiCMgrState State { get; }

        String Refresh();

        void Exit();
    }
}
