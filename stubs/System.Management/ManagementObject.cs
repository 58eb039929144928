// Stands in for WMI's ManagementObject (System.Management): one instance whose properties are read by name.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementObject(params string[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                properties[namesAndValues[i]] = namesAndValues[i + 1];
            }
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
