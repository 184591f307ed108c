/*
 * Lifecycle states an IAWiCMgrEngine reports through its State property.
 */
namespace AdapterMonitor
{
    public enum AWiCMgrState
    {
        Stopped,
        Initializing,
        Running
    }
}
