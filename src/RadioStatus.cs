/*
 * Handles the remote SET_RADIO_STATUS command by parsing its JSON payload into a RadioStatus,
 * which holds an adapter guid and a radio on/off flag. It then passes that status to
 * Program._adapterList on the thread that owns that control.
 */
using System;
using AwiccmgrRemoting;

namespace AdapterMonitor
{
    public class RadioStatus
    {
        private Guid _guid;
        private Boolean _bRadio;

        public Boolean bOnRadioStaus
        {
            get
            {
                return _bRadio;
            }
            set
            {
                _bRadio = value;
            }
        }

        public Guid guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }
    }

    [AWiCMgrCommandHandlerDeclaration("SET_RADIO_STATUS")]
    public class AWiCMgrSetRadioStatusCommandHandler : IAWiCMgrCommandHandler
    {
        public void ProcessCommand(IAWiCMgrManagementContext managementContext, Atheros.Remoting.IFolksyCommand folksyCommand)
        {
            String json = folksyCommand.Data;

            RadioStatus radioStatus = Atheros.Remoting.Json.Parse<RadioStatus>(json);

            // The status is applied only when called from a thread other than the control's; when
            // InvokeRequired is false, the parsed status is not passed on.
            if (Program._adapterList.InvokeRequired)
            {
                // Invoke blocks until SetRadioStatus has run on the control's thread.
                Program._adapterList.Invoke(new OnReceiveDataDelegate(OnReceiveData), 
                    new object[] { radioStatus });
            }
        }

        private delegate void OnReceiveDataDelegate(RadioStatus data);
        
        private void OnReceiveData(RadioStatus radioStatus)
        {
            Program._adapterList.SetRadioStatus(radioStatus);
        }
    }

}
