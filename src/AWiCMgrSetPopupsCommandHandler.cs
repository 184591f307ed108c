/*
 * Handles the SET_POPUPS remote command, which carries an adapter GUID as JSON. It parses the GUID
 * on the calling thread, then has Program._adapterList's owning thread call SetPopups with it
 * through Invoke.
 */
using System;

using Atheros.Remoting;

namespace AdapterMonitor
{
    [AWiCMgrCommandHandlerDeclaration("SET_POPUPS")]
    public class AWiCMgrSetPopupsCommandHandler : IAWiCMgrCommandHandler
    {
        delegate void OnReceiveDataDelegate(Guid guid);

        #region IAWiCMgrCommandHandler Members

        public void ProcessCommand(IAWiCMgrManagementContext managementContext, IFolksyCommand folksyCommand)
        {
            string data = folksyCommand.Data;
            // Parsing happens before marshalling, so malformed data fails here on the remoting
            // thread rather than inside Invoke.
            Guid guid = Atheros.Remoting.Json.Parse<Guid>(data);

            if (Program._adapterList.InvokeRequired)
            {
                Program._adapterList.Invoke(new OnReceiveDataDelegate(OnReceiveData), new object[] { guid });

            }
        }

        private void OnReceiveData(Guid guid)
        {
            Program._adapterList.SetPopups(guid);
        }

        #endregion
    }
}
