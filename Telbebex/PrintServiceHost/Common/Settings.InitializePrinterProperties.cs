using System;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;
using System.IO.Ports;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        /// <summary>
        /// Copies the driver's current connection and fiscal settings into the editable fields.
        /// printManager must be a DriverDeviceManager, or every cast throws.
        /// </summary>
        private void InitializePrinterProperties()
        {
            // The port name without "COM" must equal the driver's port, as the Port setter stores
            // it, so driver port 1 picks COM1 and not COM10; no match leaves null.
            if (SerialPort.GetPortNames().Count() > 0)
                port = SerialPort.GetPortNames().ToList().Find(name => name.Replace("COM", string.Empty) == Convert.ToString(printManager.Driver.Port));
            // Baud rate is copied only when TBaudRates defines it; otherwise the previous value
            // stays.
            if (Enum.IsDefined(typeof(TBaudRates), (TBaudRates)(printManager.Driver.BaudRate)))
                baudRate = Program.Setup.BaudRates.Find(s => s.ID == printManager.Driver.BaudRate).Name;

            ip = printManager.Driver.IP;
            ipPort = printManager.Driver.IPPort.ToString();
            user = printManager.Driver.Operator;
            password = printManager.Driver.Password;
            serial = printManager.Driver.Serial;
            encoding = Program.Setup.Encodings.Find(s => s.ID == printManager.Driver.Encoding).Name;
            // The boolean is mapped to ID 1 or 0 in the UpperCase list.
            upperCase = Program.Setup.UpperCase.Find(s => s.ID == (printManager.Driver.uppercase ? 1 : 0)).Name;

            InitializeTemplateLines();
        }
    }
}
