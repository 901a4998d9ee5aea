// Part of the stand-in for WMI's System.Management; see ManagementClass.cs.
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// One instance of a WMI class, with its properties by name, matched without regard to case.
    /// </summary>
    public class ManagementObject
    {
        internal ManagementObject(Dictionary<string, PropertyData> properties)
        {
            Properties = properties;
        }

        /// <summary>
        /// The instance's properties by name.
        /// </summary>
        public Dictionary<string, PropertyData> Properties { get; }

        /// <summary>
        /// The value of the named property.
        /// </summary>
        /// <param name="propertyName">The property's name.</param>
        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }
    }

    /// <summary>
    /// One property of a WMI instance.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        /// <summary>
        /// The property's value.
        /// </summary>
        public object Value { get; }
    }
}
