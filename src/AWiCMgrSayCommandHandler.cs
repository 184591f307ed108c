/*
 * Handles the REFRESH remote command by asking Program._adapterList to refresh itself on the
 * thread that owns it. The command's data is handed to OnReceiveData but not read there, and the
 * refresh runs only when the call arrives off that thread.
 */
using System;

using Atheros.Remoting;

namespace AdapterMonitor
{
    [AWiCMgrCommandHandlerDeclaration("REFRESH")]
    public class AWiCMgrSayCommandHandler : IAWiCMgrCommandHandler
    {
        /// <summary>
        /// Signature used to marshal OnReceiveData through Control.Invoke.
        /// </summary>
        delegate void OnReceiveDataDelegate(string data);

        #region IAWiCMgrCommandHandler Members

        public void ProcessCommand(IAWiCMgrManagementContext managementContext, IFolksyCommand folksyCommand)
        {
            String cmdData = folksyCommand.Data;

            if (Program._adapterList.InvokeRequired)
            {
                Program._adapterList.Invoke(new OnReceiveDataDelegate(OnReceiveData), new object[] { cmdData });

            }
        }

        private void OnReceiveData(string data)
        {
                Program._adapterList.onRefresh();
        }

        #endregion
    }
}
