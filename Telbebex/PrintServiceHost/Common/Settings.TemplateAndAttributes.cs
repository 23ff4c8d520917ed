using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Telbebex.RemotePrintServices;
using Telbebex.RemotePrintServices.DeviceManager;
using System.Reflection;
using ErrorHandling;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        /// <summary>
        /// Copies the selected template's four line groups onto the printer driver, replacing what
        /// the driver held before.
        /// </summary>
        private void ApplySelectedTemplate()
        {
            int numberOfHeaderLines, numberOfFooterLines;
            int numberOfTotalLines, numberOfDetailLines;

            numberOfHeaderLines = Program.Setup.FPTemplates.HeadersCount(template.ID);
            numberOfDetailLines = Program.Setup.FPTemplates.DetailsCount(template.ID);
            numberOfTotalLines = Program.Setup.FPTemplates.TotalsCount(template.ID);
            numberOfFooterLines = Program.Setup.FPTemplates.FootersCount(template.ID);
            // Each count is set on the driver before its lines, so every index from 0 to count
            // minus 1 is valid when SetHeaderLine and the others run. A count of zero skips the
            // loop.
            printManager.Driver.Headers = numberOfHeaderLines;
            for (int i = 0; i < numberOfHeaderLines; i++)
            {
                string headerLine = Program.Setup.FPTemplates.HeaderLine(template.ID, i);
                // Leading and trailing whitespace is trimmed from each stored line before it goes
                // to the driver.
                printManager.Driver.SetHeaderLine(i, headerLine.Trim());
            }
            printManager.Driver.Footers = numberOfFooterLines;
            for (int i = 0; i < numberOfFooterLines; i++)
            {
                string footerLine = Program.Setup.FPTemplates.FooterLine(template.ID, i);
                printManager.Driver.SetFooterLine(i, footerLine.Trim());
            }
            printManager.Driver.Details = numberOfDetailLines;
            for (int i = 0; i < numberOfDetailLines; i++)
            {
                string detailLine = Program.Setup.FPTemplates.DetailLine(template.ID, i);
                printManager.Driver.SetDetailLine(i, detailLine.Trim());
            }
            printManager.Driver.Totals = numberOfTotalLines;
            for (int i = 0; i < numberOfTotalLines; i++)
            {
                string totalLine = Program.Setup.FPTemplates.TotalLine(template.ID, i);
                printManager.Driver.SetTotalLine(i, totalLine.Trim());
            }


            // Runs only after all four groups are copied, so it sees the driver's new line sets.
            InitializeTemplateLines();
        }

        /// <summary>
        /// Set a property's browsable attribute
        /// </summary>
        /// <param name="property">Specifies the property to set</param>
        /// <param name="value">Specifies a new value for the browsable attribute</param>
        private void SetAttributeBrowsable(string property, bool value)
        {
            SetPropertyAttributeField<BrowsableAttribute>(property, "browsable", value);
        }

        /// <summary>
        /// Set a property's DefaultValue attribute
        /// </summary>
        /// <param name="property">Specifies the property to set</param>
        /// <param name="value">Specifies a new value for the DefaultValue attribute</param>
        private void SetAttributeDefaultValue(string property, string value)
        {
            // A null value leaves the current default in place rather than clearing it.
            if (value != null)
            {
                SetPropertyAttributeField<DefaultValueAttribute>(property, "value", value);
            }
        }

        /// <summary>
        /// Set a property's PropertyOrder attribute
        /// </summary>
        /// <param name="property">Specifies the property to set</param>
        /// <param name="value">Specifies a new value for the PropertyOrder attribute</param>
        private void SetAttributePropertyOrder(string property, string value)
        {
            // A null value leaves the current order in place; the order is stored as the given
            // string.
            if (value != null)
            {
                SetPropertyAttributeField<PropertyOrderAttribute>(property, "value", value);
            }
        }

        /// <summary>
        /// Set a property's specified attribute
        /// </summary>
        /// <typeparam name="T">Specifies the type of attribute to modify</typeparam>
        /// <param name="property">Property to modify</param>
        /// <param name="field">Field to modify</param>
        /// <param name="value">New value of the field</param>
        private void SetPropertyAttributeField<T>(string property, string field, object value)
        {
            // Changes the shared attribute instance that TypeDescriptor hands out for this type,
            // so the new value shows up everywhere that reads it, including every property grid
            // that shows this type.
            Attribute attr = TypeDescriptor.GetProperties(GetType())[property].Attributes[typeof(T)];
            // Writes the attribute's private backing field, since these attributes expose their
            // values only as read-only properties; the field name has to match that field exactly.
            // Mono names these fields otherwise (_value, <Browsable>k__BackingField): each of these
            // attributes has that one field.
            System.Reflection.FieldInfo fieldInfo =
                attr.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) ?? attr.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single();
            fieldInfo.SetValue(attr, value);

        }

    }
}
