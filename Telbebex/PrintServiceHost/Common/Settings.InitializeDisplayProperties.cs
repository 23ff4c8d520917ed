using Telbebex.PrintServiceHost.Common;
using System;
using System.Linq;
using System.Text;
using Telbebex.RemotePrintServices.DeviceManager;

namespace Telbebex.PrintServiceHost.Common
{
    public partial class Settings
    {
        private void InitializeDisplayProperties()
        {
            if (System.IO.Ports.SerialPort.GetPortNames().Count() > 0)
            {
                displayPort = System.IO.Ports.SerialPort.GetPortNames().ToList().Find(a => a.Replace("COM", string.Empty) == Convert.ToString(((DriverDeviceManager)displaysManager).Driver.Port));
            }
            if (Enum.IsDefined(typeof(Telbebex.RemotePrintServices.CommonEnums.TBaudRates), (Telbebex.RemotePrintServices.CommonEnums.TBaudRates)(((DriverDeviceManager)displaysManager).Driver.BaudRate)))
            {
                displayBaudRate = Program.Setup.BaudRates.Find(s => s.ID == ((DriverDeviceManager)displaysManager).Driver.BaudRate).Name;
            }
            displayIP = ((DriverDeviceManager)displaysManager).Driver.IP;
            displayIPPort = ((DriverDeviceManager)displaysManager).Driver.IPPort.ToString();
            displayUser = ((DriverDeviceManager)displaysManager).Driver.Operator;
            displayPassword = ((DriverDeviceManager)displaysManager).Driver.Password;
            displaySerial = ((DriverDeviceManager)displaysManager).Driver.Serial;
            displayEncoding = Program.Setup.Encodings.Find(s => s.ID == ((DriverDeviceManager)displaysManager).Driver.Encoding).Name;
            displayUpperCase = Program.Setup.UpperCase.Find(s => s.ID == (((DriverDeviceManager)displaysManager).Driver.uppercase ? 1 : 0)).Name;
        }
    }
}
