/*
 * Settings for a scale device, shown in a property grid. Each setter stores the value in its
 * backing field and then sets a property of the same meaning on `this.scalesManager.Driver` by
 * name, through late binding. Baud rate, encoding and upper-case values are first checked against
 * lookup lists in `Program.Setup`, and values not in those lists are silently dropped. `ScaleFile`
 * has no field of its own and shares the serial field. Every setter except `ScaleFile` reads
 * `this.scalesManager.Driver` directly, and `ScaleFile` goes through `ScaleSerial`, so the scales
 * manager must exist before any setter runs.
 */
using System.Text;
using System.ComponentModel;
using Telbebex.PrintServiceHost.Converters;
using Telbebex.PrintServiceHost.Helpers;
using Telbebex.RemotePrintServices.DeviceManager;
namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        #region  Scales device methods

        /// <summary>
        /// gets or sets a scale baud rate
        /// </summary>
        [DefaultValue("")]
        [LocalizedDisplayName("strFPBaudRate")]
        [PropertyOrder(3)]
        [TypeConverter(typeof(BaudRatePropertyConverter))]
        [Browsable(true)]
        [CustomSortedCategory("Scale", 4)]
        public string ScaleBaudRate
        {
            get
            {

                return this.scaleBaudRate;
            }

            set
            {
                // Only a value whose text matches the Name of an entry in
                // `Program.Setup.BaudRates` is accepted. Anything else leaves both the field and
                // the driver unchanged, with no error.
                if (Program.Setup.BaudRates.Find(
                    delegate(Item s) { return s.Name == value; }) != null)
                {
                    this.scaleBaudRate = value;
                    // An empty string passes the check only if the list has an entry with an empty
                    // Name. It is then stored but not sent, so the driver keeps its previous baud
                    // rate.
                    if (value != string.Empty)
                    {

                        // `CallByName` with `CallType.Let` assigns the driver's "BaudRate"
                        // property by name at run time, so the driver's type need not be known at
                        // compile time. A missing property fails only when this line runs.
                        Microsoft.VisualBasic.Interaction.CallByName(
                            this.scalesManager.Driver,
                            "BaudRate",
                            Microsoft.VisualBasic.CallType.Let,
                            this.scaleBaudRate);
                    }
                }
            }
        }

        /// <summary>
        /// gets or sets a value of connection scale
        /// </summary>
        [PropertyOrder(4)]
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [LocalizedDisplayName("strIP")]
        [Browsable(true)]  
        public string ScaleIP
        {
            get
            {
                return this.scaleIP;
            }
            set
            {
                // There is no empty check here, unlike the baud rate and port, so an empty IP is
                // passed on to the driver.
                this.scaleIP = value;

                Microsoft.VisualBasic.Interaction.CallByName(
                    this.scalesManager.Driver,
                    "IP",
                    Microsoft.VisualBasic.CallType.Let,
                    this.scaleIP);
            }
        }

        /// <summary>
        /// gets or sets a ip port scale number
        /// </summary>
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [PropertyOrder(5)]
        [LocalizedDisplayName("strIPPort")]
        [Browsable(true)]  
        public string ScaleIPPort
        {
            get
            {
                return this.scaleIPPort;
            }

            set
            {
                this.scaleIPPort = value;
                // An empty port is kept in the setting but not pushed. The driver goes on using
                // whatever port it last received.
                if (this.scaleIPPort != string.Empty)
                {
                    Microsoft.VisualBasic.Interaction.CallByName(
                        this.scalesManager.Driver,
                        "IPPort",
                        Microsoft.VisualBasic.CallType.Let,
                        this.scaleIPPort);
                }
            }
        }

        /// <summary>
        /// gets or sets a scale user
        /// </summary>
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [PropertyOrder(6)]
        [LocalizedDisplayName("strFPOperator")]
        [Browsable(true)]  
        public string ScaleUser
        {
            get
            {
                return this.scaleUser;
            }

            set
            {
                this.scaleUser = value;

                // The setting is named for a user, but the driver property it sets is "Operator".
                Microsoft.VisualBasic.Interaction.CallByName(
                    this.scalesManager.Driver,
                    "Operator",
                    Microsoft.VisualBasic.CallType.Let,
                    this.scaleUser);
            }
        }

        /// <summary>
        /// gets or sets a user password
        /// </summary>
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [PropertyOrder(7)]
        [LocalizedDisplayName("strFPPassword")]
        [Browsable(true)]  
        public string ScalePassword
        {
            get
            {
                return this.scalePassword;
            }

            set
            {
                this.scalePassword = value;

                Microsoft.VisualBasic.Interaction.CallByName(
                    this.scalesManager.Driver,
                    "Password",
                    Microsoft.VisualBasic.CallType.Let,
                    this.scalePassword);
            }
        }

        /// <summary>
        /// gets or sets a Scale serial
        /// </summary>
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [PropertyOrder(8)]
        [LocalizedDisplayName("strFPSerial")]
        [Browsable(true)]  
        public string ScaleSerial
        {
            get
            {
                return this.scaleSerial;
            }

            set
            {
                this.scaleSerial = value;
                Microsoft.VisualBasic.Interaction.CallByName(
                    this.scalesManager.Driver,
                    "Serial",
                    Microsoft.VisualBasic.CallType.Let,
                    this.scaleSerial);
            }
        }

        /// <summary>
        /// gets or sets a Scale path to interface file
        /// </summary>
        [PropertyOrder(10)]
        [DefaultValue("")]
        [CustomSortedCategory("Scale", 4)]
        [LocalizedDisplayName("strFile")]
        [Browsable(true)]  
        public string ScaleFile
        {
            get {
                // This reads the serial field, so `ScaleFile` and `ScaleSerial` always show the
                // same value.
                return this.scaleSerial;
            }

            set
            {
                // This goes through the `ScaleSerial` property, not the field. The path is
                // therefore also sent to the driver's "Serial" property.
                this.ScaleSerial = value;
            }
        }

        [DefaultValue("")]
        [PropertyOrder(20)]
        [CustomSortedCategory("Scale", 4)]
        [LocalizedDisplayName("strFPEncoding")]
        [TypeConverter(typeof(EncodingPropertyConverter))]
        [Browsable(true)]  
        public string ScaleEncoding
        {
            get
            {
                return this.scaleEncoding;
            }

            set
            {
                // The value must match an encoding's Name, as with the baud rate. Unknown names
                // are ignored.
                if (Program.Setup.Encodings.Find(
                    delegate(Item s) { return s.Name == value; }) != null)
                {
                    this.scaleEncoding = value;
                    // The driver receives the matching item's ID, not its name. For example,
                    // choosing an entry whose ID is 3 sends 3. The second `Find` returns the same
                    // item as the check above, because `scaleEncoding` now equals `value`.
                    Microsoft.VisualBasic.Interaction.CallByName(
                        this.scalesManager.Driver,
                        "Encoding",
                        Microsoft.VisualBasic.CallType.Let,
                        Program.Setup.Encodings.Find(s => s.Name == scaleEncoding).ID);
                }
            }
        }

        [DefaultValue("")]
        [PropertyOrder(21)]
        [CustomSortedCategory("Scale", 4)]
        [LocalizedDisplayName("strFPUpperCase")]
        [Browsable(true)]
        [TypeConverter(typeof(UpperCasePropertyConverter))]
        public string ScaleUpperCase
        {
            get
            {

                return this.scaleUpperCase;
            }

            set
            {
                // Only names from `Program.Setup.UpperCase` are accepted. Others leave the setting
                // and the driver as they were.
                if (Program.Setup.UpperCase.Find(
                    delegate(Item s) { return s.Name == value; }) != null)
                {
                    this.scaleUpperCase = value;
                    // The driver gets a boolean, not the name: an entry with ID 0 sends false, and
                    // an entry with any other ID sends true.
                    Microsoft.VisualBasic.Interaction.CallByName(
                        this.scalesManager.Driver,
                        "UpperCase",
                        Microsoft.VisualBasic.CallType.Let,
                        Program.Setup.UpperCase.Find(s => s.Name == scaleUpperCase).ID != 0);
                }
            }
        }

        #endregion
    }

}
