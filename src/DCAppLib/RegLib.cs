using System;
using System.IO;
using Microsoft.Win32;

namespace DCAppLib
{
    /// <summary>
    /// Reads the adapters' driver data and the program's own settings from the registry.
    /// </summary>
    public class RegLib
    {
        private const string _ProgramKey = @"Software\Atheros\AWiC";
        private const string _NetClassKey = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}";

        /// <summary>
        /// A value of the network adapter class key whose NetCfgInstanceId is the guid, or "" when
        /// there is none.
        /// </summary>
        public static string GetDriverData(Guid guid, string valueName)
        {
            using (RegistryKey classKey = Registry.LocalMachine.OpenSubKey(_NetClassKey))
            {
                if (classKey == null)
                {
                    return "";
                }
                foreach (string name in classKey.GetSubKeyNames())
                {
                    using (RegistryKey adapterKey = classKey.OpenSubKey(name))
                    {
                        string id = Convert.ToString(adapterKey.GetValue("NetCfgInstanceId"));
                        if (string.Equals(id, guid.ToString("B"), StringComparison.OrdinalIgnoreCase))
                        {
                            return Convert.ToString(adapterKey.GetValue(valueName, ""));
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The log folder, "" when none is set.
        /// </summary>
        public static string RegGetDebugDir()
        {
            return Convert.ToString(GetValue("DebugDir", ""));
        }

        /// <summary>
        /// The trace level, the log size in units of 10,000,000 and the stack frames a trace lists;
        /// 0 when none is set.
        /// </summary>
        public static int RegGetDebugLeve()
        {
            return Convert.ToInt32(GetValue("DebugLevel", 0));
        }

        public static int RegGetDebugMaxSize()
        {
            return Convert.ToInt32(GetValue("DebugMaxSize", 0));
        }

        public static int RegGetStackLevel()
        {
            return Convert.ToInt32(GetValue("StackLevel", 0));
        }

        public static string GetExeName()
        {
            return Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
        }

        private static object GetValue(string valueName, object none)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_ProgramKey))
            {
                return key == null ? none : key.GetValue(valueName, none);
            }
        }
    }
}
