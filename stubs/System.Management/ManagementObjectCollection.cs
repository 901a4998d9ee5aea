// Part of the stand-in for WMI's System.Management; see ManagementClass.cs.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The instances that ManagementClass.GetInstances found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        /// <summary>
        /// Enumerates the instances in file order.
        /// </summary>
        /// <returns>An enumerator of ManagementObject.</returns>
        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }
}
