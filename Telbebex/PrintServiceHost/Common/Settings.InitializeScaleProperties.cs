/*
 * Copies the scales driver's settings into the settings' scale fields, turning numeric driver
 * values (port number, baud rate, encoding, uppercase flag) into display names from the
 * Program.Setup lookup lists.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Xml.Serialization;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        private void InitializeScaleProperties()
        {
            // The driver port is matched by number, so port 3 selects "COM3"; if no listed port
            // matches, Find returns null.
            if(SerialPort.GetPortNames().Count() > 0)
                scalePort = SerialPort.GetPortNames().ToList().Find(a => a.Replace("COM", string.Empty) == Convert.ToString(scalesManager.Driver.Port));

            // An undefined baud rate leaves scaleBaudRate unchanged.
            if (Enum.IsDefined(typeof(TBaudRates), (TBaudRates)scalesManager.Driver.BaudRate))
                scaleBaudRate = Program.Setup.BaudRates.Find(s => s.ID == scalesManager.Driver.BaudRate).Name;

            scaleIP  = scalesManager.Driver.IP;
            scaleIPPort = scalesManager.Driver.IPPort.ToString();
            scaleUser = scalesManager.Driver.Operator;
            scalePassword = scalesManager.Driver.Password;
            scaleSerial = scalesManager.Driver.Serial;

            scaleEncoding = Program.Setup.Encodings.Find(s => s.ID == scalesManager.Driver.Encoding).Name;
            // The uppercase flag selects the entry with ID 1 when true and ID 0 when false.
            scaleUpperCase = Program.Setup.UpperCase.Find(s => s.ID == (scalesManager.Driver.uppercase ? 1 : 0)).Name;
        }
    }
}
