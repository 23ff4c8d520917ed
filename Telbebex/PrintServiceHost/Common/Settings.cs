/*
 * Holds the localization, printer, display and scale settings as component-model properties, whose
 * attributes control their category, order, display name and value converter. The constructor
 * takes the three device managers and turns the stored language and country IDs into names. It
 * then runs the device and property setup calls and records the loaded values as defaults. Each
 * printer setter checks its value where a check exists, keeps it in a field and writes it by name
 * onto the printer manager's driver through late-bound CallByName calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Text;

using Telbebex.PrintServiceHost.Converters;
using Telbebex.PrintServiceHost.Helpers;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;

namespace Telbebex.PrintServiceHost.Common
{
    [TypeConverter(typeof(PropertySorter))]
    [TypeDescriptionProvider(typeof(SettingsTypeDescriptionProvider))]
    public partial class Settings
    {
        #region Variables

        /// <summary>
        /// The printer setters below write through printManager.Driver, so this manager must be
        /// non-null before any printer property is assigned.
        /// </summary>
        private PrintersDeviceManager printManager;
        private ScalesDeviceManager scalesManager;
        private DisplaysDeviceManager displaysManager;

        /// Localization Settings
        private string language;
        private string country;

        /// Printer 
        private Item devicePrinter;
        private string port;
        private string baudRate;
        private string ip;
        private string ipPort;
        private string user;
        private string password;
        private string serial;
        private string encoding;
        private string upperCase;
        private Item template;

        ///Custom fields
        private Dictionary<string, object> customFieldValues = new Dictionary<string, object>();
        /// <summary>
        /// The DevicePrinter setter sets this list to null whenever a listed printer is chosen, so
        /// any code that reads it must allow for null after a device change.
        /// </summary>
        public List<CustomField> customFields;

        /// Scale
        private Item deviceScale;
        private string scalePort;
        private string scaleBaudRate;
        private string scaleIP;
        private string scaleIPPort;
        private string scaleUser;
        private string scalePassword;
        private string scaleSerial;
        private string scaleEncoding;
        private string scaleUpperCase;

        /// Display
        private Item deviceDisplay;
        private string displayPort;
        private string displayBaudRate;
        private string displayIP;
        private string displayIPPort;
        private string displayUser;
        private string displayPassword;
        private string displaySerial;
        private string displayEncoding;
        private string displayUpperCase;
        #endregion

        #region Constructors
        public Settings(PrintersDeviceManager printManager, DisplaysDeviceManager displaysManager, ScalesDeviceManager scalesManager)
        {
            this.printManager = printManager;
            this.displaysManager = displaysManager;
            this.scalesManager = scalesManager;
            // The stored Language ID must match an entry in Languages; otherwise Find returns null
            // and reading Name throws NullReferenceException. The same applies to Country below.
            this.language = Program.Setup.Languages
                                        .Find(s => s.ID == Program.Setup.Settings.Language)
                                        .Name;
            this.country = Program.Setup.Countries
                                        .Find(s => s.ID == Program.Setup.Settings.Country)
                                        .Name;
            // The name strings must match the property names exactly, such as "Language", because
            // they pick the property whose default is recorded.
            SetAttributeDefaultValue("Language", this.language);
            SetAttributeDefaultValue("Country", this.country);

            // The null checks below read devicePrinter, deviceDisplay and deviceScale after these
            // calls, so these calls must run before the defaults are recorded.
            GetSelectedDrivers();
            InitializePrinterProperties();
            InitializeDisplayProperties();
            InitializeScaleProperties();
            VisualizeActiveProperties();

            // Defaults are recorded only for a device that is set; with no printer, the printer
            // properties keep their declared empty-string default.
            if (this.devicePrinter != null)
            {
                SetAttributeDefaultValue("DevicePrinter", this.devicePrinter.Name);
                SetAttributeDefaultValue("Port", this.port);
                SetAttributeDefaultValue("BaudRate", this.baudRate);
                SetAttributeDefaultValue("IP", this.ip);
                SetAttributeDefaultValue("IPPort", this.ipPort);
                SetAttributeDefaultValue("User", this.user);
                SetAttributeDefaultValue("Password", this.password);
                SetAttributeDefaultValue("Serial", this.serial);
                // Printer and File are read through their properties, while the neighbouring
                // entries read the backing fields directly.
                SetAttributeDefaultValue("Printer", this.Printer);
                SetAttributeDefaultValue("File", this.File);
                SetAttributeDefaultValue("Encoding", this.encoding);
                SetAttributeDefaultValue("UpperCase", this.upperCase);
            }

            if (this.deviceDisplay != null)
            {
                SetAttributeDefaultValue("DeviceDisplay", this.deviceDisplay.Name);
                SetAttributeDefaultValue("DisplayPort", this.displayPort);
                SetAttributeDefaultValue("DisplayBaudRate", this.displayBaudRate);
                SetAttributeDefaultValue("DisplayIP", this.displayIP);
                SetAttributeDefaultValue("DisplayIPPort", this.displayIPPort);
                SetAttributeDefaultValue("DisplayUser", this.displayUser);
                SetAttributeDefaultValue("DisplayPassword", this.displayPassword);
                SetAttributeDefaultValue("DisplaySerial", this.displaySerial);
                SetAttributeDefaultValue("DisplayFile", this.DisplayFile);
                SetAttributeDefaultValue("DisplayEncoding", this.displayEncoding);
                SetAttributeDefaultValue("DisplayUpperCase", this.displayUpperCase);
            }

            if (this.deviceScale != null)
            {
                SetAttributeDefaultValue("DeviceScale", this.deviceScale.Name);
                SetAttributeDefaultValue("ScalePort", this.scalePort);
                SetAttributeDefaultValue("ScaleBaudRate", this.scaleBaudRate);
                SetAttributeDefaultValue("ScaleIP", this.scaleIP);
                SetAttributeDefaultValue("ScaleIPPort", this.scaleIPPort);
                SetAttributeDefaultValue("ScaleUser", this.scaleUser);
                SetAttributeDefaultValue("ScalePassword", this.scalePassword);
                SetAttributeDefaultValue("ScaleSerial", this.scaleSerial);
                SetAttributeDefaultValue("ScaleFile", this.ScaleFile);
                SetAttributeDefaultValue("ScaleEncoding", this.scaleEncoding);
                SetAttributeDefaultValue("ScaleUpperCase", this.scaleUpperCase);
            }
        }

        #endregion

        #region Properties
        #region Localization

        /// <summary>Gets or sets the localization language</summary>
        [DefaultValue("")]
        [LocalizedDisplayName("strLanguage", 0)]
        [TypeConverter(typeof(LanguagePropertyConverter))]
        [CustomSortedCategory("Localization", 1)]
        [System.ComponentModel.Browsable(true)]
        public string Language
        {
            get { return language; }
            set
            {
                // Names not found in Languages are ignored without error, so both the local name
                // and the stored ID stay unchanged. A valid name updates both, with the ID looked
                // up again by that name.
                if (Program.Setup.Languages.Find(s => s.Name == value) != null)
                {
                    this.language = value;
                    Program.Setup.Settings.Language = Program.Setup.Languages.Find(s => s.Name == this.language).ID;
                }
            }
        }

        /// <summary>Gets or sets the localization country</summary>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Localization", 1)]
        [LocalizedDisplayName("strCountry", 0)]
        [TypeConverter(typeof(CountryPropertyConverter))]
        public string Country
        {
            get { return country; }
            set
            {
                // Works like Language: an unknown country name is ignored, and a known one stores
                // its name here and its ID in the shared setup settings.
                if (Program.Setup.Countries.Find(s => s.Name == value) != null)
                {
                    this.country = value;
                    Program.Setup.Settings.Country = Program.Setup.Countries.Find(s => s.Name == this.country).ID;
                }
            }
        }
        #endregion
        #region Printer

        /// <summary>Gets or sets the printer name</summary>
        [LocalizedDisplayName("strDevices", 0)]
        [PropertyOrder(1)]
        [Browsable(true)]
        [DefaultValue("")]
        [CustomSortedCategory("Printer", 2)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DevicePrinterPropertyConverter))]
        public string DevicePrinter
        {
            get
            {
                // Returns an empty string rather than null when no printer is selected, which
                // matches the declared default of "".
                if (this.devicePrinter == null)
                {
                    return string.Empty;
                }

                return this.devicePrinter.Name;
            }

            set
            {
                // The device is looked up by its display name and restricted to printers; a name
                // with no match leaves the current selection untouched.
                Item printer = Program.Setup.FindDevice(value, DeviceType.Printer);

                if (printer != null)
                {
                    this.devicePrinter = printer;
                    // Convert.ToInt16 throws OverflowException for numeric IDs outside
                    // -32768..32767 and FormatException for non-numeric string IDs.
                    short deviceID = Convert.ToInt16(this.devicePrinter.ID);

                    // The driver's Device property is reassigned only when the selected ID differs
                    // from the driver's current one, so picking the same printer again does not
                    // replace it.
                    if (printManager.Driver.Device.ID != deviceID)
                    {
                        Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "Device", Microsoft.VisualBasic.CallType.Let, printManager.Driver.FindDeviceByID(deviceID));
                    }

                    // Custom fields are cleared before the visible properties are recalculated, so
                    // they are built again for the new device.
                    this.customFields = null;
                    VisualizeActiveProperties();

                    // Printer properties are reloaded only for positive IDs. For example,
                    // selecting a device with ID 0 updates the selection and the visible
                    // properties but skips InitializePrinterProperties.
                    if (deviceID > 0)
                    {
                        this.InitializePrinterProperties();
                    }
                }
            }
        }

        /// <summary>Gets or sets the printer port</summary>
        [CustomSortedCategory("Printer", 2)]
        [PropertyOrder(2)]
        [Browsable(true)]
        [DefaultValue("")]
        [LocalizedDisplayName("strFPPort", 0)]
        [TypeConverter(typeof(SerialPortPropertyConverter))]
        public string Port
        {
            get { return port; }
            set 
            {
                // Only ports currently reported by SerialPort.GetPortNames are accepted. The
                // driver receives the port without its "COM" prefix, so "COM3" is passed as "3".
                if (SerialPort.GetPortNames().Contains(value))
                {
                    this.port = value;
                    Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "Port", Microsoft.VisualBasic.CallType.Let, port.Replace("COM", string.Empty));
                }
            }
        }

        /// <summary>Gets or sets the printer baudrate</summary>
        [CustomSortedCategory("Printer", 2)]
        [LocalizedDisplayName("strFPBaudRate", 0)]
        [PropertyOrder(3)]
        [Browsable(true)]
        [DefaultValue("")]
        [TypeConverter(typeof(BaudRatePropertyConverter))]
        public string BaudRate
        {
            get { return this.baudRate; }
            set
            {
                // The value must be a name listed in Setup.BaudRates. If the empty string is
                // listed, it is stored here but not sent to the driver.
                if (Program.Setup.BaudRates.Find(s => s.Name == value) != null) 
                {
                    this.baudRate = value;

                    if (value != string.Empty)
                    {
                        Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "BaudRate", Microsoft.VisualBasic.CallType.Let, this.baudRate);
                    }
                }
            }
        }

        /// <summary>Gets or sets the printer IP</summary>
        [CustomSortedCategory("Printer", 2)]
        [LocalizedDisplayName("strIP", 0)]
        [PropertyOrder(4)]
        [Browsable(true)]
        [DefaultValue("")]
        public string IP 
        {
            get { return this.ip; }
            set 
            {
                // The IP is not checked; every value, including an empty one, is stored and sent
                // to the driver.
                this.ip = value;
                Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "IP", Microsoft.VisualBasic.CallType.Let, this.ip);
            } 
        }


        /// <summary>Gets or sets the printer IP port</summary>
        [PropertyOrder(5)] 
        [CustomSortedCategory("Printer", 2)]
        [Browsable(true)]
        [DefaultValue("")]
        [LocalizedDisplayName("strIPPort", 0)]
        public string IPPort
        {
            get { return this.ipPort; }
            set 
            {
                // The port is always stored, but an empty string is not sent, so the driver keeps
                // its previous IPPort in that case.
                this.ipPort = value; 

                if (this.ipPort != string.Empty)
                {
                   Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "IPPort", Microsoft.VisualBasic.CallType.Let, this.ipPort);
                }
            }
        }

        /// <summary>Gets or sets the printer user</summary>
        [Browsable(true)]
        [CustomSortedCategory("Printer", 2)]
        [PropertyOrder(6)]
        [DefaultValue("")]
        [LocalizedDisplayName("strFPOperator", 0)]
        public string User 
        {
            get            
            {
                return this.user;
            }

            set
            {
                // The user name is written to the driver's "Operator" property, not to one named
                // "User".
                this.user = value;
                Microsoft.VisualBasic.Interaction.CallByName(printManager.Driver, "Operator", Microsoft.VisualBasic.CallType.Let, this.user);
            }
        }

        #endregion
        #endregion
    }
}
