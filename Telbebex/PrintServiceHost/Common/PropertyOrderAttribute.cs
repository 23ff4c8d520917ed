using System;

namespace Telbebex.PrintServiceHost.Common
{
    /// <summary>
    /// The place of a property inside its category in the settings grid (see PropertySorter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        // Settings.SetPropertyAttributeField reaches this field by its name.
        private int value;

        public PropertyOrderAttribute(int order)
        {
            this.value = order;
        }

        public int Order
        {
            get { return this.value; }
        }
    }
}
