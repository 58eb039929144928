using System;
using System.IO;

namespace SuperSync
{
    public static class DeviceInfo
    {
        /// <summary>
        /// A stable name for this device: the system's machine id where it has one, else the
        /// machine name.
        /// </summary>
        public static string Value()
        {
            string machineIdFile = "/etc/machine-id";
            if (File.Exists(machineIdFile))
            {
                string machineId = File.ReadAllText(machineIdFile).Trim();
                if (machineId != "")
                {
                    return machineId;
                }
            }
            return Environment.MachineName;
        }
    }
}
