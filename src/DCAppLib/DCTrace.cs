/*
 * Writes timestamped, levelled log lines for the whole process through one lazily created
 * instance, with every entry point serialised by a static lock. On first use, Init reads the
 * EnableLogging setting from the application config, where 0 turns logging off, 1 sends lines to
 * debug trace output, 2 sends them to a file and 3 does both. Init also reads the level, size
 * limit, stack depth and directory from the registry. Trace drops lines above the level and
 * formats the rest, and Write appends them to a per-process file that is renamed to a time-stamped
 * backup once its counted size passes the limit. An exception in Init or Write sets the mode to 0,
 * so logging stays off from then on.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace DCAppLib
{
    public class DCTrace
    {
        /// <summary>
        /// Creates the single instance on first use; that and the write are serialised by _logLockObj.
        /// </summary>
        public static void TRACE(TR_LVL level, string msg)
        {
            lock (_logLockObj)
            {
                if (_instance == null)
                {
                    _instance = new DCTrace();
                    _instance.Init();
                }
                _instance.Trace(level, msg);
            }
        }

        /// <summary>
        /// Logs only the exception's message, followed by the method names on the current call
        /// stack at ERR level, not the exception's own stack trace.
        /// </summary>
        public static void TRACE(Exception e)
        {
            lock (_logLockObj)
            {
                if (_instance == null)
                {
                    _instance = new DCTrace();
                    _instance.Init();
                }
                _instance.TraceStack(e.Message);
            }
        }

        void TraceStack(string sMessage)
        {
            string msg = sMessage + " at\r\n";
            StackTrace st = new StackTrace(true);
            // Frames 0 and 1 are TraceStack and TRACE(Exception), so the loop starts at 2; with
            // the default depth of 5, frames 2 to 4 are printed, which gives at most three calling
            // methods.
            int size = st.FrameCount > _StackLevel ? _StackLevel : st.FrameCount;

            for (int i = 2; i < size; i++)
            {
                StackFrame sf = st.GetFrame(i);
                msg += sf.GetMethod() + "\r\n";
            }
             _instance.Trace(TR_LVL.ERR, msg);
        }
          
        void Init()
        {
            try
            {
                bool b_writeRegistry = false;
                // A missing or non-numeric EnableLogging value makes int.Parse throw, and the
                // catch below then leaves logging off.
                _LogEnabled = int.Parse(System.Configuration.ConfigurationManager.AppSettings.Get("EnableLogging")); // read config file

                 // When logging is off, Init returns early and never reads the level, size or
                 // directory.
                 if (_LogEnabled == 0)
                {
                    if (b_writeRegistry)
                    {
                        RegLib.RegGetDebugDir();
                        RegLib.RegGetDebugLeve();
                        RegLib.RegGetDebugMaxSize();
                    }
                    return;
                }
                int reglevel = RegLib.RegGetDebugLeve();
                // Clamps the registry level to the range ERR to DBG2; for example, a value above
                // DBG2 is stored as DBG2.
                if (reglevel > (int)TR_LVL.DBG2)
                    _Loglevel = TR_LVL.DBG2;
                else if (reglevel < (int)TR_LVL.ERR)
                    _Loglevel = TR_LVL.ERR;
                else
                    _Loglevel = (TR_LVL)reglevel;

                int regMaxFileSize = RegLib.RegGetDebugMaxSize();
                // A registry value of 2 gives a limit of 20,000,000; zero or a negative value
                // keeps the default of 1,000,000.
                if(regMaxFileSize>0)
                    _MaxFileSize= regMaxFileSize*10000000;  // 10M

                int regStackLevel = RegLib.RegGetStackLevel();
                // Only depths from 1 to 24 are accepted; any other value keeps the default of 5.
                if (regStackLevel > 0 && regStackLevel < _MaxStackLevel)
                    _StackLevel = regStackLevel;

                string regDebugDir = RegLib.RegGetDebugDir();
                if (regDebugDir == "") // none was DEFINED in the registry
                {
                    // With no registry directory, the log goes into a folder named after the
                    // executable under the local application data path; if that path is empty, the
                    // field's default directory stays in use.
                    regDebugDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (regDebugDir != "")
                    {
                        if (!regDebugDir.EndsWith("\\") && !regDebugDir.EndsWith("/"))
                            regDebugDir += "\\";
                        regDebugDir += CustomizeLib.CompanyNameShort("Fabrikam");
                        regDebugDir += "\\";
                        regDebugDir += RegLib.GetExeName();
                        _LogFileDir = regDebugDir + "\\";

                        // CreateDirectory does nothing when the folder already exists.
                        Directory.CreateDirectory(_LogFileDir);
                    }
                }
                else // use the DIR defined in the registry
                {
                    if (!regDebugDir.EndsWith("\\") && !regDebugDir.EndsWith("/"))
                        regDebugDir += "\\";
                    _LogFileDir = regDebugDir;
                }

                // check if this file exists, if yes, move it
                if (File.Exists(_LogFileDir + _CurLogFile))
                {

                    // The file name carries the start time to the millisecond and a random number,
                    // so an existing file with the same name is unlikely, but its size is still
                    // counted in case one exists.
                    StreamReader sr = new StreamReader(_LogFileDir + _CurLogFile);
                    _CurSize = sr.BaseStream.Length;
                    sr.Close();

                    // An existing file already at the limit is rotated before any new line is
                    // appended; if it can't be moved, the next write tries again.
                    if (_CurSize >= _MaxFileSize && BackupLogFile())
                    {
                        _CurSize = 0;
                    }
                }
                else
                {
                    _CurSize = 0;
                }
            }
            catch
            {
                _LogEnabled = 0;
            }
        }

        /// <summary>
        /// False when the file could not be moved: its size stays counted, so the next write tries
        /// again.
        /// </summary>
        bool BackupLogFile()
        {
            try
            {
                if (File.Exists(_LogFileDir + _CurLogFile))
                {
                    string backfilename = BackFileName();
                    // The backup name has minute resolution, and File.Move throws when the target
                    // already exists, so a second rollover within the same minute fails and is
                    // retried on a later write.
                    File.Move(_LogFileDir + _CurLogFile, _LogFileDir + backfilename);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        void Trace(TR_LVL level, string msg)
        {
            // Lower level values are more severe; a line passes only when its level is at or below
            // the configured one.
            if (_LogEnabled == 0 || level > _Loglevel)
                return;

            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            DateTime now = DateTime.Now;
            // The milliseconds are appended without padding, so 7 ms is written as ".7".
            string line = now.ToString("yy/MM/dd hh:mm:ss.") + now.Millisecond;
            line = line + "(" + level + ",theadid=" + threadId + ") " + msg;

            if (_LogEnabled == 1)
            {
                System.Diagnostics.Trace.WriteLine(line);
            }
            else if (_LogEnabled == 2)
            {
                Write(line);
            }
            else if (_LogEnabled == 3)
            {
                System.Diagnostics.Trace.WriteLine(line);
                Write(line);
            }
        }
        private bool Write(string msg)
        {
            string filenamestr = _LogFileDir + _CurLogFile;

            try
            {
                using (StreamWriter writer = new StreamWriter(filenamestr, true))
                {
                    writer.WriteLine(msg);
                }
                // Size is counted in message characters without the line break, so rollover
                // happens near the limit rather than exactly at it. The file is closed before it
                // is moved.
                _CurSize += msg.Length;
                if (_CurSize > _MaxFileSize && BackupLogFile())
                {
                    _CurSize = 0;
                }
            }
            catch
            {
                // A failed write turns off all output, including the debug trace output of mode 3.
                _LogEnabled = 0;
                return false;
            }
            return true;
        }


        string BackFileName()
        {

            DateTime now = DateTime.Now;
                                   
            string fileName = now.ToString("yy-MM-dd-hh-mm");
            fileName += ".log";
            return fileName;
        }


        private TR_LVL _Loglevel;
        private int _LogEnabled;
        private  long _CurSize;
        /// <summary>
        /// This default directory applies only when the registry has none and the local application
        /// data path is empty.
        /// </summary>
        private string _LogFileDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private int _MaxFileSize = 1 * 1000000;
        private int _StackLevel = 5;
        /// <summary>
        /// Gives each process its own file, named from the module name, the creation time and a
        /// random number from 100 to 998; it is set when the first TRACE call creates the instance.
        /// </summary>
        private string _CurLogFile = Process.GetCurrentProcess().MainModule.ModuleName + DateTime.Now.ToString("yyyy-MM-dd_hh.mm.ss.fff_") + _random.Next(100, 999) + "CurrentLog.log";

        private int _MaxStackLevel = 25;
        static Random _random = new Random();

        public DCTrace()
        {
        }

        static DCTrace _instance = null;
        /// <summary>
        /// A single static lock guards both creating the instance and every write, so lines from
        /// different threads never interleave.
        /// </summary>
        static readonly object _logLockObj = new object();
    }
}
