using System.Configuration;
using System.Drawing;

namespace DCAppLib
{
    /// <summary>
    /// The names and the icon the program shows: those it is given, unless the program's settings
    /// name others.
    /// </summary>
    public class CustomizeLib
    {
        public static string CompanyNameShort(string name)
        {
            return Setting("CompanyNameShort", name);
        }

        public static string CustAWiCName(string name)
        {
            return Setting("CustAWiCName", name);
        }

        public static string AWiCMgrName(string name)
        {
            return Setting("AWiCMgrName", name);
        }

        /// <summary>
        /// The icon file that the setting Icon names, else the icon given.
        /// </summary>
        public static Icon GetIcon(Icon icon)
        {
            string path = ConfigurationManager.AppSettings["Icon"];
            return path == null ? icon : new Icon(path);
        }

        private static string Setting(string key, string name)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == null ? name : value;
        }
    }
}
