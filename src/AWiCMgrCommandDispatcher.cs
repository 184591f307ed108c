using System;
using System.Collections.Generic;
using Atheros.Remoting;

namespace AdapterMonitor
{
    /// <summary>
    /// Dispatches commands sent by clients to command handlers.
    /// </summary>
    public class AWiCMgrCommandDispatcher
    {
        /// <summary>
        /// Adds a command handler that will be run whenever a command of the specified type is
        /// received.
        /// </summary>
        /// <param name="requestType">The type of request handled by the command handler.</param>
        /// <param name="handler">The handler to delegate the processing of the command.</param>
        public void AddCommandHandler(string requestType, IAWiCMgrCommandHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Dictionary.Add allows one handler per request type. A repeated requestType throws
            // ArgumentException and a null one throws ArgumentNullException, so replacing a
            // handler needs RemoveCommandHandler first.
            _handlers.Add(requestType, handler);
        }
        /// <summary>
        /// Removes a command handler. The command will not be handled once the handler has been
        /// removed.
        /// </summary>
        /// <param name="requestType"></param>
        /// <returns>Return true if the command handler was found and removed.</returns>
        public bool RemoveCommandHandler(string requestType)
        {
            // Unknown types return false; a null requestType throws.
            return _handlers.Remove(requestType);
        }
        /// <summary>
        /// Pass a command through to the correct handler.
        /// </summary>
        /// <param name="edvacProxyContext">The EDVAC proxy context associated with this connection.
        /// </param>
        /// <param name="folksyCommand">The folksy command to process.</param>
        /// <returns>Return true if a command handler was found and processed the request.</returns>
        public bool Dispatch(IAWiCMgrManagementContext edvacProxyContext, IFolksyCommand folksyCommand)
        {
            if (folksyCommand == null)
            {
                throw new ArgumentNullException("folksyCommand");
            }

            IAWiCMgrCommandHandler handler = null;

            // Lookup is an exact, case-sensitive match on CommandId. A null CommandId throws
            // rather than returning false.
            if (_handlers.TryGetValue(folksyCommand.CommandId, out handler))
            {
                // The context is passed through unchecked, and exceptions from the handler
                // propagate; true only means a handler ran.
                handler.ProcessCommand(edvacProxyContext, folksyCommand);

                return true;
            }

            return false;
        }

        /// <summary>
        /// A dictionary maintaining the association between request types and their handlers.
        /// </summary>
        private readonly Dictionary<String, IAWiCMgrCommandHandler> _handlers = new Dictionary<string, IAWiCMgrCommandHandler>();
    }
}
