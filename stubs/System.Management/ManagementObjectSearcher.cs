// Stands in for WMI's ManagementObjectSearcher (System.Management): answers the disk queries of SyncForm.IsExternalDisk
// from Linux's /sys/block and /proc/mounts. A "drive letter" here is a mount point.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// Disk drives are the /dev/ names of /sys/block (virtual ones left out), their partitions the /dev/ names of
        /// the partition folders (a disk with none is its own partition), and logical disks the mount points in
        /// /proc/mounts (DeviceID and Name) of a partition's device or, by name, of any device.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            int first = query.IndexOf('\''), last = query.LastIndexOf('\'');
            string key = first < last ? query.Substring(first + 1, last - first - 1) : null;
            string assocClass = Regex.Match(query, @"AssocClass\s*=\s*(\w+)", RegexOptions.IgnoreCase).Groups[1].Value.ToLowerInvariant();
            string fromClass = Regex.Match(query, @"\sfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value.ToLowerInvariant();
            List<ManagementObject> items;
            if (assocClass == "win32_diskdrivetodiskpartition")
            {
                string folder = "/sys/block/" + key.Substring("/dev/".Length).Replace('/', '!');
                items = Directory.GetDirectories(folder).Where(p => File.Exists(p + "/partition")).Select(p => new ManagementObject("DeviceID", DeviceName(p))).ToList();
                if (items.Count == 0)
                {
                    items.Add(new ManagementObject("DeviceID", key));
                }
            }
            else if (assocClass == "win32_logicaldisktopartition")
            {
                items = Mounts().Where(m => m[0] == key).Select(m => new ManagementObject("DeviceID", m[1], "Name", m[1])).ToList();
            }
            else if (fromClass == "win32_logicaldisk")
            {
                items = Mounts().Where(m => key == null || m[1] == key).Select(m => new ManagementObject("DeviceID", m[1], "Name", m[1])).ToList();
            }
            else if (fromClass == "win32_diskdrive")
            {
                items = new List<ManagementObject>();
                foreach (string disk in Directory.GetDirectories("/sys/block"))
                {
                    byte[] link = new byte[4096];
                    string device = Encoding.UTF8.GetString(link, 0, Math.Max(readlink(disk, link, link.Length), 0));
                    if (device.Contains("/virtual/"))
                    {
                        continue;
                    }
                    bool removable = File.ReadAllText(disk + "/removable").Trim() == "1", usb = device.Contains("/usb");
                    items.Add(new ManagementObject("DeviceID", DeviceName(disk),
                        "MediaType", removable ? "Removable Media" : usb ? "External hard disk media" : "Fixed hard disk media",
                        "InterfaceType", usb ? "USB" : device.Contains("/ata") ? "IDE" : "SCSI"));
                }
            }
            else
            {
                throw new NotSupportedException(query);
            }
            return new ManagementObjectCollection(items);
        }

        private static string DeviceName(string sysFolder)
        {
            return "/dev/" + Path.GetFileName(sysFolder).Replace('!', '/');
        }

        /// <summary>
        /// Device and mount point of each line of /proc/mounts, with its octal escapes (such as \040 for a space) decoded.
        /// </summary>
        private static IEnumerable<string[]> Mounts()
        {
            return File.ReadAllLines("/proc/mounts").Select(line => line.Split(' ').Take(2)
                .Select(field => Regex.Replace(field, @"\\([0-7]{3})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 8)).ToString())).ToArray());
        }
    }
}
