using System;
using System.ComponentModel;

namespace Telbebex.PrintServiceHost.Common
{
    /// <summary>
    /// Describes a Settings object through SettingsCustomDescriptorProvider, so that its template
    /// lines show as rows of the grid.
    /// </summary>
    public class SettingsTypeDescriptionProvider : TypeDescriptionProvider
    {
        public SettingsTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
            return instance is Settings ? new SettingsCustomDescriptorProvider(parent, instance) : parent;
        }
    }
}
