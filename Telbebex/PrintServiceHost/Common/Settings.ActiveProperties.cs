/*
 * Shows or hides the device properties on the settings page according to the tags each active
 * driver declares. It also forwards edited receipt template lines to the printer driver, and picks
 * up the setup items matching the devices the managers currently hold. The printer, display and
 * scale managers are shared across this partial class. Each method reads their current Driver, so
 * those drivers must be in place before any of these methods runs.
 */
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        /// <summary>
        /// Each driver's ActiveProperties string is searched for one tag per property, and a
        /// property stays browsable only when its tag is present; a driver listing just
        /// "&lt;Port&gt;" and "&lt;BaudRate&gt;" leaves only Port and BaudRate visible.
        /// </summary>
        private void VisualizeActiveProperties()
        {
            
            // The closing bracket in each tag keeps "<IP>" from matching inside "<IPPort>", so the
            // two properties are toggled independently.
            string resource = printManager.Driver.ActiveProperties;
            SetAttributeBrowsable("Port", resource.IndexOf("<Port>") >= 0);
            SetAttributeBrowsable("BaudRate", resource.IndexOf("<BaudRate>") >= 0);
            SetAttributeBrowsable("IP", resource.IndexOf("<IP>") >= 0);
            SetAttributeBrowsable("IPPort", resource.IndexOf("<IPPort>") >= 0);
            // The User entry is driven by the "<Operator>" tag, and the Template entry further
            // down by "<Templates>", rather than by tags of the same name.
            SetAttributeBrowsable("User", resource.IndexOf("<Operator>") >= 0);
            SetAttributeBrowsable("Password", resource.IndexOf("<Password>") >= 0);
            SetAttributeBrowsable("Serial", resource.IndexOf("<Serial>") >= 0);
            SetAttributeBrowsable("Printer", resource.IndexOf("<Printer>") >= 0);
            SetAttributeBrowsable("File", resource.IndexOf("<File>") >= 0);
            SetAttributeBrowsable("Encoding", resource.IndexOf("<Encoding>") >= 0);
            SetAttributeBrowsable("UpperCase", resource.IndexOf("<UpperCase>") >= 0);
            SetAttributeBrowsable("Template", resource.IndexOf("<Templates>") >= 0);

            // Display and scale drivers get the same checks under prefixed property names, but
            // without the Printer and Template entries.
            resource = displaysManager.Driver.ActiveProperties;
            SetAttributeBrowsable("DisplayPort", resource.IndexOf("<Port>") >= 0);
            SetAttributeBrowsable("DisplayBaudRate", resource.IndexOf("<BaudRate>") >= 0);
            SetAttributeBrowsable("DisplayIP", resource.IndexOf("<IP>") >= 0);
            SetAttributeBrowsable("DisplayIPPort", resource.IndexOf("<IPPort>") >= 0);
            SetAttributeBrowsable("DisplayUser", resource.IndexOf("<Operator>") >= 0);
            SetAttributeBrowsable("DisplayPassword", resource.IndexOf("<Password>") >= 0);
            SetAttributeBrowsable("DisplaySerial", resource.IndexOf("<Serial>") >= 0);
            SetAttributeBrowsable("DisplayFile", resource.IndexOf("<File>") >= 0);
            SetAttributeBrowsable("DisplayEncoding", resource.IndexOf("<Encoding>") >= 0);
            SetAttributeBrowsable("DisplayUpperCase", resource.IndexOf("<UpperCase>") >= 0);

            resource = scalesManager.Driver.ActiveProperties;
            SetAttributeBrowsable("ScalePort", resource.IndexOf("<Port>") >= 0);
            SetAttributeBrowsable("ScaleBaudRate", resource.IndexOf("<BaudRate>") >= 0);
            SetAttributeBrowsable("ScaleIP", resource.IndexOf("<IP>") >= 0);
            SetAttributeBrowsable("ScaleIPPort", resource.IndexOf("<IPPort>") >= 0);
            SetAttributeBrowsable("ScaleUser", resource.IndexOf("<Operator>") >= 0);
            SetAttributeBrowsable("ScalePassword", resource.IndexOf("<Password>") >= 0);
            SetAttributeBrowsable("ScaleSerial", resource.IndexOf("<Serial>") >= 0);
            SetAttributeBrowsable("ScaleFile", resource.IndexOf("<File>") >= 0);
            SetAttributeBrowsable("ScaleEncoding", resource.IndexOf("<Encoding>") >= 0);
            SetAttributeBrowsable("ScaleUpperCase", resource.IndexOf("<UpperCase>") >= 0);
        }

        /// <summary>
        /// Expects fieldName to name an existing TemplateLineField among CustomFields; the matched
        /// field is updated in place.
        /// </summary>
        private void SetTemplateLineValueInternal(String fieldName, String value)
        {
            
            TemplateLineField field = (TemplateLineField)this.CustomFields.Where(f=>f.Name == fieldName).FirstOrDefault();
            // Values are compared as strings, so setting a line to the text it already holds
            // changes nothing and makes no driver call.
            if (field.Value.ToString() != value)
            {
                field.Value = value;
                // The field's Index is passed as the line position within its section; a line type
                // outside the four listed updates only the field, never the driver.
                switch (field.LineType)
                {
                    case TemplateLineType.Header:
                        printManager.Driver.SetHeaderLine(field.Index, value);
                        break;
                    case TemplateLineType.Detail:
                        printManager.Driver.SetDetailLine(field.Index, value);
                        break;
                    case TemplateLineType.Total:
                        printManager.Driver.SetTotalLine(field.Index, value);
                        break;
                    case TemplateLineType.Footer:
                        printManager.Driver.SetFooterLine(field.Index, value);
                        break;
                    default:
                        break;
                }
            }
            
        }

        private void GetSelectedDrivers()
        {

            // The printer lookup passes no DeviceType, unlike the scale and display lookups below.
            Item item = Program.Setup.FindDevice(printManager.Driver.Device.ID);
            // When a device ID is not found in the setup, the previously selected item is kept;
            // the same holds for the scale and display.
            if (item != null)
            {
                devicePrinter = item;
            }

            Item itemScale = Program.Setup.FindDevice(scalesManager.Driver.Device.ID, DeviceType.Scale);
            if (itemScale != null)
            {
                deviceScale = itemScale;
            }

            Item itemDisplay = Program.Setup.FindDevice(displaysManager.Driver.Device.ID, DeviceType.Display);
            if (itemDisplay != null)
            {
                deviceDisplay = itemDisplay;
            }
        }
    }  
}
