// Stand-in for System.Management (WMI), a Windows host service that Mono does not implement. It
// answers the one query the exerciser makes, "SELECT * FROM Win32_ComputerSystem", with this
// machine's TotalPhysicalMemory in bytes, read from /proc/meminfo.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Any other query throws NotSupportedException here, unlike WMI, which runs any query.
            if (query != "SELECT * FROM Win32_ComputerSystem")
                throw new NotSupportedException("The WMI stand-in only answers Win32_ComputerSystem: " + query);
            ManagementObject computer = new ManagementObject();
            foreach (string line in File.ReadAllLines("/proc/meminfo"))
            {
                // "MemTotal:       24589492 kB"
                string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "MemTotal:")
                    computer["TotalPhysicalMemory"] = UInt64.Parse(parts[1]) * 1024;
            }
            return new ManagementObjectCollection(new ManagementObject[] { computer });
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private ManagementObject[] objects;

        internal ManagementObjectCollection(ManagementObject[] objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // An unset property throws KeyNotFoundException here, not the library's
            // ManagementException.
            get { return properties[propertyName]; }
            internal set { properties[propertyName] = value; }
        }
    }
}
