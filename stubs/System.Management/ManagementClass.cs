// Stand-in for WMI's System.Management, for machines that have no WMI (Mono on Linux). It holds
// only the members that xyz.RegValidate calls, and answers from the text file that the
// environment variable WMI_DATA names: one instance a line, "Class;Property=Value;Property=Value".
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// A WMI class, whose instances are the lines of the WMI_DATA file that name it.
    /// </summary>
    public class ManagementClass
    {
        private readonly string className;

        /// <summary>
        /// Names the class; like WMI, the name matches without regard to case.
        /// </summary>
        /// <param name="path">The class name.</param>
        public ManagementClass(string path)
        {
            className = path;
        }

        /// <summary>
        /// Reads the WMI_DATA file anew and returns the instances of this class, in file order.
        /// No variable, no file or no matching line gives no instances.
        /// </summary>
        /// <returns>The instances of this class.</returns>
        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            string dataFile = Environment.GetEnvironmentVariable("WMI_DATA");
            if (!string.IsNullOrEmpty(dataFile) && File.Exists(dataFile))
            {
                foreach (string line in File.ReadAllLines(dataFile))
                {
                    string[] fields = line.Split(';');
                    if (!string.Equals(fields[0], className, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < fields.Length; i++)
                    {
                        int equals = fields[i].IndexOf('=');
                        if (equals > 0)
                        {
                            properties[fields[i].Substring(0, equals)] = new PropertyData(fields[i].Substring(equals + 1));
                        }
                    }
                    instances.Add(new ManagementObject(properties));
                }
            }
            return new ManagementObjectCollection(instances);
        }
    }
}
