// Stand-in for the Windows service manager's ServiceController, whose Status Mono does not implement:
// a service's status is read from the environment variable SERVICE_<name> (SERVICE_Wlansvc=Stopped, say),
// Running when none is given.
using System;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController : System.ComponentModel.Component
    {
        private readonly string _name;

        public ServiceController(string name)
        {
            _name = name;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string status = Environment.GetEnvironmentVariable("SERVICE_" + _name);
                return status == null ? ServiceControllerStatus.Running
                    : (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), status);
            }
        }
    }
}
