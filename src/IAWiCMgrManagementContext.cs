/*
 * Gives command handlers the engine and lets them send events by type, as strings or typed data,
 * with or without a referrer.
 */
using System;

namespace AdapterMonitor
{
    public interface IAWiCMgrManagementContext
    {
        IAWiCMgrEngine Engine { get; }

        void SendEvent(String eventType, String data);
        void SendEvent<T>(String eventType, T data);

        void SendEvent(String eventType, String referrer, String data);
        void SendEvent<T>(String eventType, String referrer, T data);
    }
}
