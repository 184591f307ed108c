using DCAppLib;

namespace AdapterMonitor
{
    /// <summary>
    /// This class identifies the various Adapter UI-related asynchronous
    /// events passed in the AdapterIconEventArgs instance that are issued 
    /// by this entity
    /// </summary>
    public enum AdapterIconEvent
    {
        AdapterIconEvent_RadioState,
        AdapterIconEvent_Notifications,
        AdapterIconEvent_LaunchACU,
        AdapterIconEvent_LaunchDC,
        AdapterIconEvent_Click,
        AdapterIconEvent_DoubleClick
    }
    /// <summary>
    /// The values are used as subitem indices in UpdateField, so their order must match the column
    /// order given to SetColumns.
    /// </summary>
    public enum ColHeaderId
    {
        Col_Adapter_Name,
        Col_Connection_Status,
        Col_Signal_Strength,
        Col_Operation_Mode,
        Col_Radio_State
    }
}
