/*
 * Loads saved settings from an XML config file in the machine-wide application data folder and
 * sets the current thread's culture from the saved language, falling back to Bulgarian. Pick lists
 * of Item for languages, countries, upper-case modes, encodings, baud rates, templates and devices
 * are built on first use and cached in fields. Device and template lists come from late-bound COM
 * objects created by ProgID. For devices, each entry is selected on the driver, given the country
 * from Program.Setup, and kept only if the driver reports it available. SetLanguage replaces
 * control and menu text with resource strings keyed by control name, and Save writes the settings
 * back to the same file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Xml.Serialization;
using Telbebex.Resources;
using Telbebex.RemotePrintServices;
using Telbebex.PrintServiceHost.Helpers;
using ErrorHandling;
using Microsoft.VisualBasic;

namespace Telbebex.PrintServiceHost.Common
{
    public class Setup
    {
        private string xmlFilePath;
        private static Assembly thisasm;
        private dynamic fpTemplates;

        private List<Item> printerDevices;
        private List<Item> scaleDevices;
        private List<Item> displayDevices;

        private SerializableSettings settings;
        private List<Item> languages;
        private List<Item> countries;
        private List<Item> upperCase;
        private List<Item> encodings;
        private List<Item> baudRates;
        private List<Item> templates;

        /// <summary>
        /// Because the constructor calls Load, creating a Setup reads the config file and changes
        /// the calling thread's culture as a side effect.
        /// </summary>
        public Setup()
        {
            // Thisasm is static, so every new Setup overwrites the one assembly reference that
            // Save passes to the error logger.
            Thisasm = Assembly.GetExecutingAssembly();

            // CommonApplicationData resolves to a per-machine folder, so all users of the machine
            // share this single config file.
            xmlFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        @"Telbebex\Device Test Tool\" + "DeviceManagerRemote.cfg");

            this.Load();
        }

        public static Assembly Thisasm { get => thisasm; set { if (thisasm == value) { return; } thisasm = value; } }

        public SerializableSettings Settings
        {
            get
            {
                // This getter never returns null: it creates default settings when Load found no
                // file or deserialization returned null.
                if (this.settings == null)
                {
                    this.settings = new SerializableSettings();
                }

                return this.settings;
            }

            set
            {
                this.settings = value;
            }
        }

        public List<Item> Languages
        {
            get
            {
                if (this.languages == null)
                {
                    // Names are resolved through resources only on this first access and then
                    // cached; the same applies to Countries and UpperCase.
                    this.languages = Setup.GetLocalizedEnumList<CommonEnums.TLanguages>();
                }

                // Each call sorts the cache by display name and returns a new list, so callers can
                // reorder or edit the result without touching the cache.
                return this.languages.OrderBy(c => c.Name).ToList();
            }
        }

        public List<Item> Countries
        {
            get
            {
                if (this.countries == null)
                {
                    this.countries = Setup.GetLocalizedEnumList<CommonEnums.TCountry>();
                }

                return this.countries.OrderBy(c => c.Name).ToList();
            }
        }

        public List<Item> Printers
        {
            get
            {
                // The first access to any of Printers, Scales or Displays fills all three lists.
                // Later calls return the same cached instances rather than copies.
                this.LoadDevicesList();

                return this.printerDevices; 
            }
        }

        public List<Item> Scales
        {
            get
            {
                this.LoadDevicesList();

                return this.scaleDevices;
            }
        }

        public List<Item> Displays
        {
            get
            {
                this.LoadDevicesList();

                return this.displayDevices;
            }
        }

        public List<Item> UpperCase
        {
            get
            {
                if (this.upperCase == null)
                {
                    this.upperCase = Setup.GetLocalizedEnumList<CommonEnums.TUpperCase>();
                }

                return this.upperCase.OrderBy(c => c.Name).ToList();
            }
        }

        public List<Item> Encodings
        {
            get
            {
                if (this.encodings == null)
                {
                    this.encodings = new List<Item>();
                    foreach (CommonEnums.TEncoding te in Enum.GetValues(typeof(CommonEnums.TEncoding)))
                    {
                        // Display names are the raw enum identifiers in declaration order, not
                        // localized and not sorted.
                        this.encodings.Add(new Item() { ID = (int)te, Name = te.ToString() });
                    }
                }

                return this.encodings;
            }
        }

        public List<Item> BaudRates
        {
            get
            {
                if (this.baudRates == null)
                {
                    this.baudRates = new List<Item>();
                    // The leading entry with ID -1 and an empty name gives a selector a blank
                    // choice. The other entries use the numeric enum value as both ID and text, so
                    // a member whose value is 9600 appears as "9600".
                    this.baudRates.Add(new Item() { ID = -1, Name = string.Empty });
                    foreach (CommonEnums.TBaudRates tbr in Enum.GetValues(typeof(CommonEnums.TBaudRates)))
                    {
                        this.baudRates.Add(new Item() { ID = (int)tbr, Name = ((int)tbr).ToString() });
                    }
                }

                return this.baudRates;
            }
        }

        public List<Item> Templates
        {
            get
            {
                if (this.templates == null)
                {
                    this.templates = new List<Item>();
                    if (this.FPTemplates != null)
                    {
                        for (int i = 0; i < this.FPTemplates.Count; i++)
                        {
                            // Template IDs are zero-based positions in the COM collection, so they
                            // line up with Name(i) only while that collection keeps its order.
                            this.templates.Add(new Item() { ID = i, Name = this.FPTemplates.Name(i) });
                        }
                    }
                }

                return this.templates;
            }
        }

        public dynamic FPTemplates
        {
            get
            {
                if (this.fpTemplates == null)
                {
                    // The object is created once by ProgID and cached. Because it is dynamic,
                    // Count and Name(i) are bound at run time.
                    this.fpTemplates = Interaction.CreateObject("DeviceManager.FPTempales", "");
                }

                return this.fpTemplates;
            }
        }

        public void Load()
        {
            // Bulgarian stays in effect when the file is missing or deserializes to null.
            CommonEnums.TLanguages lang = CommonEnums.TLanguages.BulgarianLanguage;

            if (File.Exists(xmlFilePath))
            {
                this.settings = MI_XMLSerializerGeneric.DeSerializeObject<SerializableSettings>(xmlFilePath);

                if (this.settings != null)
                {
                    // The stored integer is cast to the enum without a range check. Any value the
                    // switch below does not list falls to default and keeps the Bulgarian culture
                    // set just before it.
                    lang = (CommonEnums.TLanguages)this.settings.Language;
                }
            }

            CultureInfo ci = new CultureInfo("BG");
            switch (lang)
            {
                case CommonEnums.TLanguages.BulgarianLanguage:
                    ci = new CultureInfo("BG");
                    break;
                case CommonEnums.TLanguages.EnglishLanguage:
                    ci = new CultureInfo("EN");
                    break;
                case CommonEnums.TLanguages.RussianLanguage:
                    ci = new CultureInfo("RU");
                    break;
                default:
                    break;
            }

            // Both cultures are set, so number and date formatting and UI resource lookups follow
            // the chosen language, but only on the thread that called Load.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        public void Save()
        {
            try
            {
                MI_XMLSerializerGeneric.SerializeObject(this.settings, this.xmlFilePath);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller gets no sign that saving
                // failed.
                LoggerHandler.LogFileWrite(LoggerHandler.CreateErrorMessage(e, string.Empty, string.Empty, string.Empty, Setup.Thisasm), true);
            }
        }

        public void SetLanguage(Form targetForm, ContextMenuStrip contextMenu = null)
        {
            // Resources are looked up by each control's Name, so control names must match resource
            // keys.
            this.SetControlsLanguage(targetForm.Controls);

            // Settings context menu
            if (contextMenu != null)
            {
                foreach (ToolStripItem item in contextMenu.Items)
                {
                    // Only top-level menu items are translated; drop-down sub-items are not
                    // visited.
                    item.Text = Telbebex.Resources.Dictionary.GetResource(item.Name);
                }
            }
        }

        public void SetControlsLanguage(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                // Only Labels, Buttons and CheckBoxes, or types derived from them, get new text.
                if (c is Label || c is Button || c is CheckBox)
                {
                    c.Text = Telbebex.Resources.Dictionary.GetResource(c.Name);
                }
                else if (c is Panel)
                {
                    // Recursion only enters Panel and its subclasses. Children of other
                    // containers, such as a GroupBox, keep their text.
                    this.SetControlsLanguage(c.Controls);
                }
            }
        }
        
        public Item FindDevice(string name, CommonEnums.DeviceType deviceType = CommonEnums.DeviceType.Printer)
        {
            // Any device type other than Display or Scale searches the printer list, which holds
            // both fiscal and non-fiscal printers. The result is null when nothing matches, and an
            // empty name matches the blank placeholder.
            switch (deviceType)
            {
                case CommonEnums.DeviceType.Display: 
                    return this.Displays.Find(s => s.Name == name);
                case CommonEnums.DeviceType.Scale:
                    return this.Scales.Find(s => s.Name == name);
                default:
                    return this.Printers.Find(s => s.Name == name);
            }
        }

        /// <summary>
        /// An id of 0 returns the blank placeholder entry that heads each device list.
        /// </summary>
        public Item FindDevice(int id, CommonEnums.DeviceType deviceType = CommonEnums.DeviceType.Printer)
        {
            switch (deviceType)
            {
                case CommonEnums.DeviceType.Display:
                    return this.Displays.Find(s => s.ID == id);
                case CommonEnums.DeviceType.Scale:
                    return this.Scales.Find(s => s.ID == id);
                default:
                    return this.Printers.Find(s => s.ID == id);
            }
        }

        public static List<Item> GetLocalizedEnumList<TEnum>() where TEnum : struct, IConvertible, IFormattable
        {
            // The resource key is "str" plus the member name, so EnglishLanguage is looked up as
            // "strEnglishLanguage". ID is the member's underlying integer value.
            return ((TEnum[])Enum.GetValues(typeof(TEnum))).Select(v => new Item { ID = v.ToInt32(null), Name = Telbebex.Resources.Dictionary.GetResource("str" + v.ToString()) }).ToList();
        }

        private void LoadDevicesList()
        {
            // The lists are assigned only after the loop finishes. If a COM call throws partway
            // through, the fields stay null and the next access retries the whole scan.
            if (printerDevices == null || scaleDevices == null || displayDevices == null)
            {
                short deviceCount = 0;
                dynamic driver = null;
                dynamic deviceTypes = null;
                List<Item> fiscalPrinters = new List<Item>();
                List<Item> nonFiscalPrinters = new List<Item>();
                List<Item> displays = new List<Item>();
                List<Item> scales = new List<Item>();

                driver = Interaction.CreateObject("DeviceManager.FPMain", "");
                deviceTypes = Interaction.CreateObject("DeviceManager.eDeviceTypes", "");

                // The short counter runs from 0 to DevicesCount - 1 inclusive.
                for (deviceCount = 0; deviceCount <= driver.DevicesCount - 1; deviceCount++)
                {
                    // Entries whose ID is 0 or less are skipped, which keeps them from colliding
                    // with the ID 0 placeholder added below.
                    if (driver.AvailableDevices(deviceCount).ID > 0)
                    {
                        if (driver.AvailableDevices[deviceCount].DeviceType == deviceTypes.FiscalPrinter)
                        {
                            // Assigning Device with Let semantics selects this entry on the
                            // driver, so isAvailable, device.id and devicename refer to it. The
                            // country must be set before isAvailable is read.
                            Interaction.CallByName(driver, "Device", CallType.Let, driver.AvailableDevices[deviceCount]);
                            // The country comes from the shared Program.Setup instance, not from
                            // this object's own settings.
                            driver.country = Program.Setup.Settings.Country;

                            if (driver.isAvailable)
                            {
                                fiscalPrinters.Add(new Item { ID = driver.device.id, Name = driver.devicename });
                            }
                        }

                        if (driver.AvailableDevices[deviceCount].DeviceType == deviceTypes.NonFiscalPrinter)
                        {
                            Interaction.CallByName(driver, "Device", CallType.Let, driver.AvailableDevices[deviceCount]);
                            driver.country = Program.Setup.Settings.Country;
                            if (driver.isAvailable)
                            {
                                nonFiscalPrinters.Add(new Item { ID = driver.device.id, Name = driver.devicename });
                            }
                        }

                        if (driver.AvailableDevices[deviceCount].DeviceType == deviceTypes.Display)
                        {
                            Interaction.CallByName(driver, "Device", CallType.Let, driver.AvailableDevices[deviceCount]);
                            driver.country = Program.Setup.Settings.Country;
                            if (driver.isAvailable)
                            {
                                displays.Add(new Item { ID = driver.device.id, Name = driver.devicename });
                            }
                        }

                        if (driver.AvailableDevices[deviceCount].DeviceType == deviceTypes.ElectronicScale)
                        {
                            Interaction.CallByName(driver, "Device", CallType.Let, driver.AvailableDevices[deviceCount]);
                            driver.country = Program.Setup.Settings.Country;
                            if (driver.isAvailable)
                            {
                                scales.Add(new Item { ID = driver.device.id, Name = driver.devicename });
                            }
                        }
                    }
                }

                this.printerDevices = new List<Item>();
                // Each device list starts with an ID 0 entry with an empty name, so a selector can
                // show "no device".
                this.printerDevices.Add(new Item { ID = 0, Name = string.Empty });
                // Fiscal printers are sorted by name and placed before the separately sorted
                // non-fiscal printers. A fiscal printer named "Z" therefore still comes before a
                // non-fiscal one named "A".
                this.printerDevices.AddRange(fiscalPrinters.OrderBy(d => d.Name));
                this.printerDevices.AddRange(nonFiscalPrinters.OrderBy(d => d.Name));
                this.displayDevices = new List<Item>();
                this.displayDevices.Add(new Item { ID = 0, Name = string.Empty });
                this.displayDevices.AddRange(displays.OrderBy(d => d.Name));

                this.scaleDevices = new List<Item>();
                // Scales are sorted by name after the placeholder, the same way as displays above.
                this.scaleDevices.Add(new Item { ID = 0, Name = string.Empty });
                this.scaleDevices.AddRange(scales.OrderBy(d => d.Name));
            }
        }
    }
}
