using System;
using System.ComponentModel;
using System.Linq;
using Telbebex.PrintServiceHost.Common;

namespace Telbebex.PrintServiceHost.Helpers
{
    /// <summary>
    /// Hands the grid the properties in the order of their PropertyOrder attributes, then by name.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
            string[] names = properties.Cast<PropertyDescriptor>()
                .OrderBy(p => p.Attributes[typeof(PropertyOrderAttribute)] is PropertyOrderAttribute order ? order.Order : 0)
                .ThenBy(p => p.Name)
                .Select(p => p.Name)
                .ToArray();
            return properties.Sort(names);
        }
    }
}
