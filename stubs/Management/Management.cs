// Stands in for System.Management (WMI), whose ManagementObjectSearcher.Get() throws
// NotImplementedException under Mono. Answers WQL "SELECT ... FROM <class>" queries from this
// Linux machine's equivalents; Win32_BaseBoard is the one class it knows, any other gives no objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>Runs a WQL SELECT query.</summary>
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString ?? "";
        }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            List<ManagementObject> found = new List<ManagementObject>();
            if (!m.Success) return new ManagementObjectCollection(found);

            Dictionary<string, object> props = ReadClass(m.Groups[2].Value);
            if (props == null) return new ManagementObjectCollection(found);

            string select = m.Groups[1].Value.Trim();
            if (select != "*")
            {
                Dictionary<string, object> chosen = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string name in select.Split(','))
                {
                    string n = name.Trim();
                    if (props.TryGetValue(n, out object v)) chosen[n] = v;
                }
                props = chosen;
            }
            found.Add(new ManagementObject(props));
            return new ManagementObjectCollection(found);
        }

        private static Dictionary<string, object> ReadClass(string className)
        {
            if (!string.Equals(className, "Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
                return null;
            const string dmi = "/sys/class/dmi/id/";
            string serial = ReadFirst(dmi + "board_serial", "/etc/machine-id") ?? "";
            Dictionary<string, object> props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            props["SerialNumber"] = serial;
            props["Manufacturer"] = ReadFirst(dmi + "board_vendor") ?? "";
            props["Product"] = ReadFirst(dmi + "board_name") ?? "";
            return props;
        }

        // The trimmed content of the first of the files that can be read and is not empty.
        private static string ReadFirst(params string[] paths)
        {
            foreach (string path in paths)
            {
                try
                {
                    string text = File.ReadAllText(path).Trim();
                    if (text.Length > 0) return text;
                }
                catch (Exception) { }
            }
            return null;
        }
    }

    /// <summary>The objects a query found.</summary>
    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator<ManagementObject> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>One object found by a query; its properties are read by name.</summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                if (propertyName != null && properties.TryGetValue(propertyName, out object value)) return value;
                throw new ArgumentException("Not found: " + propertyName, nameof(propertyName));
            }
        }
    }
}
