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
                displayPort = System.IO.Ports.SerialPort.GetPortNames().ToList().Find(a => a.Replace("COM", string.Empty) == Convert.ToString(displaysManager.Driver.Port));
            }
            if (Enum.IsDefined(typeof(Telbebex.RemotePrintServices.CommonEnums.TBaudRates), (Telbebex.RemotePrintServices.CommonEnums.TBaudRates)(displaysManager.Driver.BaudRate)))
            {
                displayBaudRate = Program.Setup.BaudRates.Find(s => s.ID == displaysManager.Driver.BaudRate).Name;
            }
            displayIP = displaysManager.Driver.IP;
            displayIPPort = displaysManager.Driver.IPPort.ToString();
            displayUser = displaysManager.Driver.Operator;
            displayPassword = displaysManager.Driver.Password;
            displaySerial = displaysManager.Driver.Serial;
            displayEncoding = Program.Setup.Encodings.Find(s => s.ID == displaysManager.Driver.Encoding).Name;
            displayUpperCase = Program.Setup.UpperCase.Find(s => s.ID == (displaysManager.Driver.uppercase ? 1 : 0)).Name;
        }
    }
}
