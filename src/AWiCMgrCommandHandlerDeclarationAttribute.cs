using System;

namespace AdapterMonitor
{
    /// <summary>
    /// Attribute used to declare a class as a command handler in an EDVAC proxy client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AWiCMgrCommandHandlerDeclarationAttribute : Attribute
    {
        private string _requestType;

        /// <summary>
        /// Create a new instance of the AWiCMgrCommandHandlerDeclarationAttribute class.
        /// </summary>
        /// <param name="requestType">The type of request handled by the command handler.</param>
        public AWiCMgrCommandHandlerDeclarationAttribute(string requestType)
        {
            // Stored unchecked. A null or repeated value only fails later, when passed to
            // AddCommandHandler, whose dictionary rejects null and duplicate keys.
            RequestType = requestType;
        }
        /// <summary>
        /// The type of request handled by the command handler.
        /// </summary>
        public string RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }
    }
}
