/*
 * Handles the EXIT_PROCESS remote command: if the tray icon exists, it unregisters and closes it,
 * then ends the whole process with exit code 1, whatever the message loop is doing.
 */
using System;
using Atheros.Remoting;
using DCAppLib;
namespace AdapterMonitor
{
    [AWiCMgrCommandHandlerDeclaration("EXIT_PROCESS")]
    public class AWiCMgrExitProcessCommandHandler : IAWiCMgrCommandHandler
    {
        #region IAWiCMgrCommandHandler Members

        public void ProcessCommand(IAWiCMgrManagementContext managementContext, IFolksyCommand folksyCommand)
        {
            if (Program._trayIcon != null)
            {
                DCTrace.TRACE(TR_LVL.DBG1, "begin  AWiCMgrExitProcessCommandHandler()");
                Program._trayIcon.UnregisterAndCloseHandle();
                DCTrace.TRACE(TR_LVL.DBG1, "pass  AWiCMgrExitProcessCommandHandler()");

            }
            Environment.Exit(1);
        }

     
        #endregion
    }


}
