using System;
using System.Linq;
using System.Runtime.InteropServices;
using Atheros.Remoting;

namespace AdapterMonitor
{
    /// <summary>
    /// Connects GUI clients to the engine and adapter list over TCP: incoming commands go to
    /// registered handlers, and adapter list changes go out as events.
    /// </summary>
    public sealed class AWiCMgrManagement : IPodIpcObserver, IAWiCMgrManagementContext, IDisposable
    {
        #region Constants
        public const int EDVAC_IPC_CONTROL_PORT = 7000;
        public const string EDVAC_SOURCE = "AWiCMgr";
        #endregion
        #region Fields

        private readonly PodIpc _ipc;
        private readonly IAWiCMgrEngine _awiCMgrEngine;
        private readonly AWiCMgrCommandDispatcher _awiCMgrCommandDispatcher;
        private readonly FolksyEventFactory _folksyEventFacotry;

        #endregion

        #region Constructor
        
        /// <summary>
        /// Expose the AWiCMgr management interface
        /// </summary>
        /// <param name="awiCMgr">An instance of 'AWiCMgr' implements 'IAWiCMgrEngine'.</param>
        /// <returns>The management instance.</returns>
        public static IDisposable Expose(IAWiCMgrEngine awiCMgr)
        {
            return new AWiCMgrManagement(awiCMgr);
        }

        /// <summary>
        /// Instantiate the IPC.
        /// </summary>
        /// <param name="awiCMgrEngine">The interface to converge.</param>
        public AWiCMgrManagement(IAWiCMgrEngine awiCMgrEngine)
        {
            if (awiCMgrEngine == null)
            {
                throw new ArgumentNullException("awiCMgrEngine");
            }
            _awiCMgrEngine = awiCMgrEngine;
            _ipc = PodIpc.CreateTcpIpc(EDVAC_IPC_CONTROL_PORT, false, this);
            _awiCMgrCommandDispatcher = new AWiCMgrCommandDispatcher();
            _folksyEventFacotry = new FolksyEventFactory(EDVAC_SOURCE);
            _awiCMgrEngine.StateChanged += AWiCMgrEngine_StateChanged;
            // Program._adapterList must be assigned before this constructor runs, otherwise these
            // subscriptions throw NullReferenceException.
            Program._adapterList.AdpaterListChanged += new EventHandler<MyEventArgs>(AdpaterListChanged);
            Program._adapterList.AdpaterListRemove += new EventHandler<MyRemoveEventArgs>(AdpaterListRemove);
            Program._adapterList.AdpaterListAdd += new EventHandler<MyAddEventArgs>(AdpaterListAdd);
            // Register command handlers.
            AddCommandHandlers();
        }

        private void AdpaterListChanged(object sender, MyEventArgs e)
        {
            // A null payload sends nothing; the same rule applies to the remove and add handlers
            // below.
            if (e.AdapterList != null)
                SendEvent("REFRESH", e.AdapterList);

        }
        private void AdpaterListRemove(object sender, MyRemoveEventArgs e)
        {
            if (e.Guid != null)
                SendEvent("REMOVE_ROW", e.Guid);
        }
        private void AdpaterListAdd(object sender, MyAddEventArgs e)
        {
            if (e.Adapter != null)
                SendEvent("ADD_ROW", e.Adapter);
        }
        /// <summary>
        /// Register command handlers.
        /// </summary>
        private void AddCommandHandlers()
        {
            // "REFRESH" is both a command name received here and an event type sent by
            // AdpaterListChanged; the two travel in opposite directions.
            AddCommandHandler<AWiCMgrSayCommandHandler>("REFRESH");

            AddCommandHandler<AWiCMgrSetRadioStatusCommandHandler>("SET_RADIO_STATUS");

            AddCommandHandler<AWiCMgrSetPopupsCommandHandler>("SET_POPUPS");

            AddCommandHandler<AWiCMgrExitProcessCommandHandler>("EXIT_PROCESS");
        }

        /// <summary>
        /// Create handler and register.
        /// </summary>
        /// <typeparam name="T">Handler type.</typeparam>
        /// <param name="type">Command type.</param>
        private void AddCommandHandler<T>(string type) where T: IAWiCMgrCommandHandler
        {
            // Each handler type needs a public parameterless constructor, or registration throws
            // MissingMethodException.
            T handler = Activator.CreateInstance<T>();
            _awiCMgrCommandDispatcher.AddCommandHandler(type, handler);
        }
        #endregion

        #region IPC Observer
        
        /// <summary>
        /// Dispatch commands.
        /// </summary>
        /// <param name="data">The command data.</param>
        /// <param name="dataSize">The command data size.</param>
        public void OnReceiveIpcData(IntPtr data, uint dataSize)
        {
            // Any failure while copying, parsing or dispatching is only traced, so one malformed
            // message does not stop later ones from being received.
            try
            {
                byte[] bytes = new byte[dataSize];

                // A zero dataSize gives an empty array, which then fails in parsing and is caught
                // below.
                Marshal.Copy(data, bytes, 0, (int)dataSize);

                FolksyCommand command = Json.Parse<FolksyCommand>(bytes);

                _awiCMgrCommandDispatcher.Dispatch(this, command);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region IAWiCMgrManagementContext implementation

        /// <summary>
        /// AWiCMgr engines.
        /// </summary>
        public IAWiCMgrEngine Engine
        {
            get { return _awiCMgrEngine; }
        }

        /// <summary>
        /// Create an event for all of GUI applications.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="data"></param>
        public void SendEvent(string eventType, string data)
        {
            IFolksyEvent evt = _folksyEventFacotry.CreateEvent(eventType, data);
            byte[] bytes = Json.Arrayfy(evt);
            SendBytes(bytes);
        }

        /// <summary>
        /// Create an event for all of GUI applications.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="data"></param>
        public void SendEvent<T>(string eventType, T data)
        {
            IFolksyEvent evt = _folksyEventFacotry.CreateEvent<T>(eventType, data);
            byte[] bytes = Json.Arrayfy(evt);
            SendBytes(bytes);
        }

        /// <summary>
        /// Create an event for the process that orginate the 'referrer'.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="data"></param>
        public void SendEvent(string eventType, string referrer, string data)
        {
            // The event is built as in the two-argument form, but Referrer must be set before
            // Arrayfy, otherwise it would not be in the sent bytes.
            IFolksyEvent evt = _folksyEventFacotry.CreateEvent(eventType, data);
            evt.Referrer = referrer;                       // Update the referrer.
            byte[] bytes = Json.Arrayfy(evt);
            SendBytes(bytes);
        }

        /// <summary>
        /// Create an event for the process that orginate the 'referrer'.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="data"></param>
        public void SendEvent<T>(string eventType, string referrer, T data)
        {
            IFolksyEvent evt = _folksyEventFacotry.CreateEvent<T>(eventType, data);
            evt.Referrer = referrer;                       // Update the referrer.
            byte[] bytes = Json.Arrayfy(evt);
            SendBytes(bytes);
        }

        #endregion

        #region Send Bytes

        /// <summary>
        /// Every SendEvent overload ends here, so all events share the single IPC channel created
        /// in the constructor.
        /// </summary>
        private void SendBytes(byte[] bytes)
        {
            _ipc.Send(bytes);
        }

        #endregion
        #region Engine event hander
        /// <summary>
        /// Subscribe events from engine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AWiCMgrEngine_StateChanged(object sender, AWiCMgrStateChangedEventArgs e)
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Removing a newly built delegate works because delegates compare equal by target and
            // method. Unsubscribing before disposing _ipc keeps list events from being sent on a
            // disposed channel.
            _awiCMgrEngine.StateChanged -= AWiCMgrEngine_StateChanged;
            Program._adapterList.AdpaterListChanged -= new EventHandler<MyEventArgs>(AdpaterListChanged);
            Program._adapterList.AdpaterListRemove -= new EventHandler<MyRemoveEventArgs>(AdpaterListRemove);
            Program._adapterList.AdpaterListAdd -= new EventHandler<MyAddEventArgs>(AdpaterListAdd);
            _ipc.Dispose();
        }

        #endregion

    }
}
