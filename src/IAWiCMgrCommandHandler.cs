/*
 * Contract for one remote command handler, which gets the management context and the command with
 * its data.
 */
using Atheros.Remoting;

namespace AdapterMonitor
{
    public interface IAWiCMgrCommandHandler
    {
        void ProcessCommand(IAWiCMgrManagementContext managementContext, IFolksyCommand folksyCommand);
    }
}
