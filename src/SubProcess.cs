/*
 * Identifies the sub-processes the application can refer to.
 */
using System.Windows.Forms;

using DCAppLib;

namespace AdapterMonitor
{
    enum SubProcess
    {
        SUBPRO_AWIC,
        SUBPRO_AWIC_DIAG,
        SUBPRO_ASAV
    }
}
