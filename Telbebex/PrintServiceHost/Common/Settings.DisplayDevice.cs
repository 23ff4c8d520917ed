/*
 * Exposes the display device's settings as grid-editable properties; the attributes give each one
 * its converter, category, localized label and order. Each setter stores its value in a backing
 * field and pushes it to `displaysManager.Driver` through `Interaction.CallByName` with
 * `CallType.Let`, which sets a driver property by its name at run time. `DeviceDisplay` picks the
 * device and switches the driver to it. The other setters send their values to whichever device
 * the driver currently holds. Several setters ignore values that fail a lookup, so the previous
 * value stays.
 */
namespace Telbebex.PrintServiceHost.Common
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Helpers;
    using Telbebex.PrintServiceHost.Converters;
    using static Telbebex.RemotePrintServices.CommonEnums;
    using Telbebex.RemotePrintServices.DeviceManager;
    using Microsoft.VisualBasic;

    /// <summary>
    /// The Settings Model
    /// </summary>
    public partial class Settings
    {
        /// <summary>
        /// Gets or sets the display device
        /// </summary>
        /// <value>The display device</value>
        [DefaultValue("")]
        [Browsable(true)]
        [TypeConverter(typeof(DeviceDisplayPropertyConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strDisplayDevices", 2)]
        [PropertyOrder(1)]
        public string DeviceDisplay
        {
            get
            {
                // Before any device has been chosen, the getter returns an empty string, so the
                // field shows blank instead of failing on a null reference.
                if (this.deviceDisplay == null)
                {
                    return string.Empty;
                }

                return this.deviceDisplay.Name;
            }

            set
            {
                // The value is looked up by name among display devices. When nothing matches, the
                // setter does nothing: the previous device, the driver state and the visible
                // properties all stay as they were.
                Item device = Program.Setup.FindDevice(value, DeviceType.Display);
                if (device != null)
                {
                    this.deviceDisplay = device;
                    // `Convert.ToInt16` throws if the ID lies outside the Int16 range, so a device
                    // with such an ID cannot be applied here.
                    var id = Convert.ToInt16(this.deviceDisplay.ID);
                    // The driver's device is reassigned only when its ID differs, so picking the
                    // current device again does not reset the driver.
                    if (this.displaysManager.Driver.Device.ID != id)
                    {
                        // The driver resolves the device object itself from the ID, and that
                        // object is assigned to its `Device` property by name.
                        Interaction.CallByName(this.displaysManager.Driver, "Device", CallType.Let, this.displaysManager.Driver.FindDeviceByID(id));
                    }

                    // This refresh runs for every device that is found, including ID 0. Display
                    // properties are initialized only for positive IDs, so a zero-ID device
                    // refreshes the view without loading defaults.
                    this.VisualizeActiveProperties();
                    if (id > 0)
                    {
                        this.InitializeDisplayProperties();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Port
        /// </summary>
        /// <value>The Port</value>
        [DefaultValue("")]
        [Browsable(true)]
        [TypeConverter(typeof(SerialPortPropertyConverter))]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFPPort", 0)]
        [PropertyOrder(2)]
        public string DisplayPort
        {
            get
            {
                return this.displayPort;
            }

            set
            {
                // Only port names the system reports at this moment are accepted. A name that is
                // unknown or disconnected, or null or empty, leaves the stored port unchanged.
                if (System.IO.Ports.SerialPort.GetPortNames().Contains(value))
                {
                    this.displayPort = value;
                    // The driver receives only the part left after removing "COM", so "COM3" is
                    // sent as "3". Every occurrence of "COM" is removed.
                    Interaction.CallByName(this.displaysManager.Driver, "Port", CallType.Let, this.displayPort.Replace("COM", string.Empty));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Baud Rate
        /// </summary>
        /// <value>The Baud Rate</value>
        [DefaultValue("")]
        [Browsable(true)]
        [TypeConverter(typeof(BaudRatePropertyConverter))]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFPBaudRate", 0)]
        [PropertyOrder(3)]
        public string DisplayBaudRate
        {
            get
            {
                return this.displayBaudRate;
            }

            set
            {
                // The value must equal the `Name` of an entry in the setup's baud-rate list. Any
                // other value is ignored.
                if (Program.Setup.BaudRates.Find(s => s.Name == value) != null)
                {
                    this.displayBaudRate = value;
                    // If the list contains an empty-named entry, an empty value is stored but not
                    // sent, and the driver keeps its previous rate.
                    if (value != string.Empty)
                    {
                        Interaction.CallByName(this.displaysManager.Driver, "BaudRate", CallType.Let, this.displayBaudRate);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Display's IP
        /// </summary>
        /// <value>The Display's IP</value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strIP", 0)]
        [PropertyOrder(4)]
        public string DisplayIP
        {
            get
            {
                return this.displayIP;
            }

            set
            {
                // The address is stored and sent to the driver as given, without any format check,
                // including when it is empty.
                this.displayIP = value;
                Interaction.CallByName(this.displaysManager.Driver, "IP", CallType.Let, this.displayIP);
            }
        }

        /// <summary>
        /// Gets or sets the Display's IP port
        /// </summary>
        /// <value>The Display's IP port</value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strIPPort", 0)]
        [PropertyOrder(5)]
        public string DisplayIPPort
        {
            get
            {
                return this.displayIPPort;
            }

            set
            {
                this.displayIPPort = value;
                // An empty port is kept locally but not pushed, so the driver retains its last IP
                // port.
                if (this.displayIPPort != string.Empty)
                {
                    Interaction.CallByName(this.displaysManager.Driver, "IPPort", CallType.Let, this.displayIPPort);
                }
            }
        }

        /// <summary>
        /// Gets or sets the display user name
        /// </summary>
        /// <value>The display's user name</value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFPOperator", 0)]
        [PropertyOrder(6)]
        public string DisplayUser
        {
            get
            {
                return this.displayUser;
            }

            set
            {
                this.displayUser = value;
                // The driver-side property for the user is named "Operator".
                Interaction.CallByName(this.displaysManager.Driver, "Operator", CallType.Let, this.displayUser);
            }
        }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        /// <value>The password</value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFPPassword", 0)]
        [PropertyOrder(7)]
        public string DisplayPassword
        {
            get
            {
                return this.displayPassword;
            }

            set
            {
                this.displayPassword = value;
                // The password is sent to the driver on every assignment, even when it is empty.
                Interaction.CallByName(this.displaysManager.Driver, "Password", CallType.Let, this.displayPassword);
            }
        }

        /// <summary>
        /// Gets or sets the serial
        /// </summary>
        /// <value>The serial</value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFPSerial", 0)]
        [PropertyOrder(8)]
        public string DisplaySerial
        {
            get
            {
                return this.displaySerial;
            }

            set
            {
                this.displaySerial = value;
                Interaction.CallByName(this.displaysManager.Driver, "Serial", CallType.Let, this.displaySerial);
            }
        }

        /// <summary>
        /// Gets or sets the display's file
        /// </summary>
        /// <value>
        /// The serial.
        /// </value>
        [DefaultValue("")]
        [Browsable(true)]
        [CustomSortedCategory("Display", 3)]
        [LocalizedDisplayName("strFile", 0)]
        [PropertyOrder(10)]
        public string DisplayFile
        {
            get
            {
                // `DisplayFile` has no field of its own and returns the same value as
                // `DisplaySerial`.
                return this.displaySerial;
            }

            set
            {
                // Assigning the file through the `DisplaySerial` setter also pushes the value to
                // the driver's `Serial` property, so setting either property changes both.
                this.DisplaySerial = value;
            }
        }
    }
}
