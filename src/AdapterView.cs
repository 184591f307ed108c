/*
 * Plain data carriers: AdapterView holds one adapter's row as strings. The three EventArgs carry a
 * whole list of rows, the guid of a row to remove, and a single row to add.
 */
using System;
using System.Collections.Generic;

namespace AdapterMonitor
{
    /// <summary>
    /// An adapter's row, as the management port's events carry it.
    /// </summary>
    public class AdapterView
    {
        /// <summary>
        /// A string rather than a System.Guid, of the same type as the guid that MyRemoveEventArgs
        /// carries.
        /// </summary>
        public string Guid { get; set; }
        public string Name { get; set; }
        public string ConnectionStatus { get; set; }
        public string SignalStrength { get; set; }
        public string Mode { get; set; }
        public string RadioState { get; set; }
    }

    public class MyEventArgs : EventArgs
    {
        private readonly List<AdapterView> _adapterList;

        public MyEventArgs(List<AdapterView> adapterList)
        {
            // The list is stored by reference, not copied, so any later change the sender makes to
            // it shows through AdapterList.
            _adapterList = adapterList;
        }

        public List<AdapterView> AdapterList { get { return _adapterList; } }
    }

    public class MyRemoveEventArgs : EventArgs
    {
        private readonly string _guid;

        public MyRemoveEventArgs(string guid)
        {
            _guid = guid;
        }

        public string Guid { get { return _guid; } }
    }

    public class MyAddEventArgs : EventArgs
    {
        private readonly AdapterView _adapter;

        public MyAddEventArgs(AdapterView adapter)
        {
            _adapter = adapter;
        }

        public AdapterView Adapter { get { return _adapter; } }
    }
}
