using System;
using System.Threading;
using System.Windows.Forms;

namespace DCAppLib
{
    /// <summary>
    /// Marks the running program with a named mutex, the way its companion tools are found, for as
    /// long as its form lives.
    /// </summary>
    public class ProcessSingletonManager
    {
        private Mutex _mutex;

        public ProcessSingletonManager(string name, Form form)
        {
            _mutex = new Mutex(true, name);
            form.Disposed += new EventHandler(OnFormDisposed);
        }

        private void OnFormDisposed(object sender, EventArgs e)
        {
            _mutex.Close();
        }
    }
}
