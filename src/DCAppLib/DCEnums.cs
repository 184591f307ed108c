/*
 * Enumerations shared by the UI helpers: list view layouts such as the Details view AdapterList
 * selects, zoom direction, and trace severity levels from errors down to two debug levels.
 */
namespace DCAppLib
{
    public enum EXView
    {
        LargeIcon,
        Details,
        SmallIcon,
        List,
        Tile,
        Map
    }

    public enum EXZoom
    {
        ZoomIn,
        ZoomOut
    }

    public enum TR_LVL
    {
        ERR,
        WRN,
        DBG1,
        DBG2
    }
}
