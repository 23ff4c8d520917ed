using System;
using System.ComponentModel;

namespace Telbebex.PrintServiceHost.Common
{
    /// <summary>
    /// A grid row for a CustomField, read and written through the Settings indexer.
    /// </summary>
    public class CustomFieldPropertyDescriptor : PropertyDescriptor
    {
        private readonly CustomField customField;

        /// <summary>
        /// The name and attributes are fixed when the descriptor is built.
        /// </summary>
        public CustomFieldPropertyDescriptor(CustomField customField)
            : base(customField.Name, customField.Attributes.ToArray())
        {
            this.customField = customField;
        }

        public override Type ComponentType => typeof(Settings);

        public override bool IsReadOnly => false;

        public override Type PropertyType => customField.DataType;

        /// <summary>
        /// Reset is disabled, and ResetValue below does nothing.
        /// </summary>
        public override bool CanResetValue(object component) => false;

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Returning false means a PropertyGrid never shows the value in bold as changed.
        /// </summary>
        public override bool ShouldSerializeValue(object component) => false;

        /// <summary>
        /// The component must be a Settings, or the cast throws.
        /// </summary>
        public override object GetValue(object component)
        {
            return ((Settings)component)[customField.Name];
        }

        /// <summary>
        /// The value is stored by name through the Settings indexer. OnValueChanged then notifies
        /// handlers added through AddValueChanged.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            ((Settings)component)[customField.Name] = value;
            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
