namespace Telbebex.PrintServiceHost.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// The purpose of this class is to add to the property collection of the CustomFields all custom fields
    /// The grid doesn't have an option to list the properties of an inner collection by default so we should implement this hack
    /// </summary>
    public class SettingsCustomDescriptorProvider : CustomTypeDescriptor
    {
        private List<PropertyDescriptor> customFields = new List<PropertyDescriptor>();

        public SettingsCustomDescriptorProvider(ICustomTypeDescriptor parent, object instance) : base(parent)
        {
            // Each custom field becomes its own descriptor, so the grid lists the fields as
            // top-level properties instead of one collection.
            this.customFields.AddRange(((Settings)instance).CustomFields.Select(field => new CustomFieldPropertyDescriptor(field)));
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            // Union drops duplicates by descriptor equality, so a custom field equal to a built-in
            // property appears once; built-in properties come first.
            return new PropertyDescriptorCollection(base.GetProperties().Cast<PropertyDescriptor>().Union(this.customFields).ToArray());
        }

        /// <summary>
        /// The attribute filter applies only to the base properties; custom fields are always
        /// appended whatever attributes are asked for.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = base.GetProperties(attributes);
            pdc = new PropertyDescriptorCollection(pdc.Cast<PropertyDescriptor>().Union(this.customFields).ToArray());
           
            return pdc;
        }
    }
}
