/*
 * Exposes printer and scale settings as property-grid entries, each setter saving the value in a
 * backing field and pushing it to the print or scale driver through late-bound
 * Interaction.CallByName. Printer, File and Serial all share one serial field, so setting Printer
 * or File goes through Serial and updates the driver too. Encoding, UpperCase, Template,
 * DeviceScale and ScalePort accept only values found in their lookup lists and silently ignore
 * anything else. The string indexer keeps custom field values in a dictionary and forwards each
 * one to the template.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;

using Telbebex.RemotePrintServices;
using Telbebex.RemotePrintServices.DeviceManager;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.PrintServiceHost.Converters;
using Telbebex.PrintServiceHost.Helpers;
using Telbebex.PrintServiceHost.Properties;
using Microsoft.VisualBasic;
using System.IO.Ports;
using System.Drawing.Printing;
using System.IO;

namespace Telbebex.PrintServiceHost.Common
{
	/// <summary>
	/// Class, used for storing the settings related to this smart printer
	/// </summary>
	public partial class Settings
	{
		#region Printer Settings
		
		#region Password
		[DefaultValue("")]
		[CustomSortedCategory("Printer", 2)]
		[PropertyOrder(7)]
		[LocalizedDisplayName("strFPPassword")]
		[Browsable(true)]
		public string Password {
			get {
                return this.password;
			}
			set {
                this.password = value;
                // The property name is resolved at run time, so the driver's concrete type is not
                // needed here; the stored password is what gets sent.
                Interaction.CallByName(printManager.Driver, "Password", CallType.Let, password);
			}
		}
		#endregion
		
		#region Serial
		[DefaultValue("")]
		[CustomSortedCategory("Printer", 2)]
		[PropertyOrder(8)]
		[LocalizedDisplayName("strFPSerial")]
		[Browsable(true)]
		public string Serial {
			get {
                return this.serial;
			}
			set {
                this.serial = value;
                Interaction.CallByName(printManager.Driver, "Serial", CallType.Let, serial);
			}
		}
		
		[TypeConverter(typeof(PrinterPropertyConverter))]
		[CustomSortedCategory("Printer", 2)]
		[PropertyOrder(9)]
		[LocalizedDisplayName("strPrinter")]
		[Browsable(true)]
		[DefaultValue("")]
		public string Printer
		{
			get {
				return serial;
			}
			set {
				// Only names of installed printers are accepted; any other name leaves serial
				// unchanged.
				if (PrinterSettings.InstalledPrinters.Count > 0 && PrinterSettings.InstalledPrinters.Cast<string>().Contains(value))
					Serial = value;
			}
		}
		
		[CustomSortedCategory("Printer", 2)]
		[PropertyOrder(10)]
		[LocalizedDisplayName("strFile")]
		[Browsable(true)]
		[DefaultValue("")]
		public string File
		{
			get {
				// Returns the same serial field as Printer and Serial, so all three always show
				// the same text.
				return serial;
			}
			set {
				// Unlike Printer, any text is accepted without checking.
				Serial = value;
			}
		}
		#endregion
		#region Encoding
		
		[LocalizedDisplayName("strFPEncoding")]
		[TypeConverter(typeof(EncodingPropertyConverter))]
		[CustomSortedCategory("Printer", 2)]
		[Browsable(true)]
		[DefaultValue("")]
		[PropertyOrder(20)]
		public string Encoding {
			get {
                return encoding;
			}
			set {
				// Looks up the value by Name; an unknown name leaves the current encoding in
				// place.
				if(Program.Setup.Encodings.Find(s=>s.Name == value)!=null)
				{
					encoding = value;
                    // The driver gets the matching entry's ID, not its name.
                    Interaction.CallByName(printManager.Driver, "Encoding", CallType.Let, Program.Setup.Encodings.Find(s => s.Name == encoding).ID);
				}
			}
		}
		#endregion
		#region Upper case
		
		[PropertyOrder(21)]
		[DefaultValue("")]
		[LocalizedDisplayName("strFPUpperCase")]
		[Browsable(true)]
		[CustomSortedCategory("Printer", 2)]
		[TypeConverter(typeof(UpperCasePropertyConverter))]
		public string UpperCase {
			get {
                return upperCase;
			}
			set {
				if(Program.Setup.UpperCase.Find(s=>s.Name == value)!=null)
				{
					upperCase = value;
                    // The driver receives a bool, true when the chosen entry's ID is nonzero; for
                    // example, ID 0 sends false.
                    Interaction.CallByName(printManager.Driver, "UpperCase", CallType.Let, Program.Setup.UpperCase.Find(s => s.Name == upperCase).ID != 0);
				}
			}
		}
		#endregion
		
		#region Template settings
		
		[CustomSortedCategory("Printer", 2)]
		[DefaultValue("")]
		[LocalizedDisplayName("strFPTemplates")]
		[PropertyOrder(22)]
		[RefreshPropertiesAttribute(RefreshProperties.All)]
		[Browsable(true)]
		[TypeConverter(typeof(TemplatePropertyConverter))]
		public string Template {
			get {
				// An unset template shows as an empty string, not null.
				if(template == null)
					return string.Empty;
				return template.Name;
			}
			set {
				if(Program.Setup.Templates.Find(s=>s.Name == value)!=null)
				{
					template = Program.Setup.Templates.Find(t => t.Name == value);
					// ApplySelectedTemplate runs only once the new template is stored.
					if(template!=null)
						ApplySelectedTemplate();
				}
			}
		}
		[Browsable(false)]
		public List<CustomField> CustomFields
		{
			get {
				// Created on first read, so callers never get null.
				if(customFields == null)
					customFields = new List<CustomField>();
				return customFields;
			}
		}
		
		#region KeyValue
		public object this[string fieldName]
		{
			get
			{
				object result = null;
				// A missing key leaves result null, so unknown fields read as null.
				customFieldValues.TryGetValue(fieldName, out result);
				return result;
			}
			set
			{
				customFieldValues[fieldName] = value;
				// Convert.ToString turns a null value into an empty string before it reaches the
				// template line.
				SetTemplateLineValueInternal(fieldName, Convert.ToString(value));
			}
		}
		#endregion
		#endregion

		#endregion

		#region Device Scale Settings
		#region Device
		
		[TypeConverter(typeof(DeviceScalePropertyConverter))]
		[Browsable(true)]
		[RefreshPropertiesAttribute(RefreshProperties.All)]
		[PropertyOrder(1)]
		[CustomSortedCategory("Scale", 4)]
		[DefaultValue("")]
		[LocalizedDisplayName("strDevices", 1)]
		public string DeviceScale {
			get {
				if(deviceScale == null)
					return string.Empty;
				return deviceScale.Name;
			}
			set {
				// The device is looked up by name among scale devices; an unknown name changes
				// nothing.
				Item device = Program.Setup.FindDevice(value, DeviceType.Scale);
				if(device!=null)
				{
					deviceScale = device;
					// Convert.ToInt16 throws if the ID falls outside the short range.
					short deviceId = Convert.ToInt16(deviceScale.ID);
                    // The driver's device is replaced only when the ID differs, so reselecting the
                    // same device does not reset it.
                    if (scalesManager.Driver.Device.ID != deviceId)
					{
                        Interaction.CallByName(scalesManager.Driver, "Device", CallType.Let, scalesManager.Driver.FindDeviceByID(deviceId));
					}
					VisualizeActiveProperties();
					// Scale properties are initialized only for positive IDs; ID 0 skips this
					// step.
					if(deviceId > 0)
						InitializeScaleProperties();
				}
            }
		}
		#endregion
		#region Port
		[DefaultValue("")]
		[CustomSortedCategory("Scale", 4)]
		[Browsable(true)]
		[TypeConverter(typeof(SerialPortPropertyConverter))]
		[LocalizedDisplayName("strFPPort")]
		[PropertyOrder(2)]
		public string ScalePort {
			get {
				return scalePort;
			}
			set {
				// Only ports present on the machine right now are accepted.
				if(SerialPort.GetPortNames().Contains(value))
				{
					scalePort = value;
                    // Removes "COM" so the driver gets just the number text; for example, "COM3"
                    // becomes "3".
                    Interaction.CallByName(scalesManager.Driver, "Port", CallType.Let, scalePort.Replace("COM", string.Empty));
				}
			}
		}
		#endregion
		#endregion
	}
}
