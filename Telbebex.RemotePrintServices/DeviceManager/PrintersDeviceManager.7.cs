using Telbebex.RemotePrintServices.Models;
using Telbebex.RemotePrintServices.Helpers;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    public partial class PrintersDeviceManager : DriverDeviceManager
    {
    }
}
