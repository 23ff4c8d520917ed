/*
 * Two display settings of the partial Settings class, each kept as a name that is accepted only if
 * Program.Setup lists an entry with that name. An accepted name also sets the matching property on
 * the display driver, resolved by name at run time.
 */
using Telbebex.PrintServiceHost.Converters;
using Telbebex.PrintServiceHost.Helpers;
using Telbebex.RemotePrintServices.DeviceManager;
using Microsoft.VisualBasic;
using System.ComponentModel;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        [CustomSortedCategory("Display", 3)]
        [PropertyOrder(20)]
        [DefaultValue("")]
        [Browsable(true)]
        [LocalizedDisplayName("strFPEncoding")]
        [TypeConverter(typeof(EncodingPropertyConverter))]
        public string DisplayEncoding
        {
            get
            {
                return displayEncoding;
            }
            set
            {
                // Any value with no matching entry, including null, is ignored, so the old name
                // and the driver state stay as they were.
                if (Program.Setup.Encodings.Find(s => s.Name == value) != null)
                {
                    displayEncoding = value;
                    // CallType.Let assigns the driver's "Encoding" property by name, passing the
                    // entry's ID rather than its name.
                    Interaction.CallByName(displaysManager.Driver, "Encoding", CallType.Let,
                        Program.Setup.Encodings.Find(s => s.Name == displayEncoding).ID);
                }
            }
        }

        [CustomSortedCategory("Display", 3)]
        [PropertyOrder(21)]
        [DefaultValue("")]
        [Browsable(true)]
        [LocalizedDisplayName("strFPUpperCase")]
        [TypeConverter(typeof(UpperCasePropertyConverter))]
        public string DisplayUpperCase
        {
            get
            {
                return displayUpperCase;
            }
            set
            {
                if (Program.Setup.UpperCase.Find(s => s.Name == value) != null)
                {
                    displayUpperCase = value;
                    // The driver gets a boolean: an entry with ID 0 sends false, and any other ID
                    // sends true.
                    Interaction.CallByName(displaysManager.Driver, "UpperCase", CallType.Let,
                        Program.Setup.UpperCase.Find(s => s.Name == displayUpperCase).ID != 0);
                }
            }
        }
    }
}
