using System;
using System.Reflection;
using Microsoft.VisualBasic;
using ErrorHandling;
using MessageForTestConnection;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    /// <summary>
    /// The base of the device managers. It creates the late-bound device driver and sets up the
    /// named device from the settings that the driver saved for it. Without a driver, driver stays
    /// null and the managers do nothing.
    /// </summary>
    public class DriverDeviceManager
    {
        private static Assembly thisasm;
        private static Module module;

        protected dynamic driver;
        private string deviceName;
        private string configFile;

        public DriverDeviceManager(string deviceName, CommonEnums.TCountry country)
            : this(deviceName, country, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// An empty configFile is the driver's own settings file.
        /// </summary>
        public DriverDeviceManager(string deviceName, CommonEnums.TCountry country, string configFile, string dictionaryFile)
        {
            Thisasm = Assembly.GetExecutingAssembly();
            Module = typeof(DriverDeviceManager).Assembly.GetModules()[0];
            this.deviceName = deviceName;
            this.configFile = configFile;
            try
            {
                driver = Interaction.CreateObject("DeviceManager.FPMain", "");
                driver.country = (int)country;
                driver.LoadSettings(deviceName, configFile);
            }
            catch (Exception ex)
            {
                driver = null;
                LoggerHandler.LogFileWrite(LoggerHandler.CreateErrorMessage(ex, string.Empty, string.Empty, string.Empty, Thisasm, TestConnection.GetVersion(), Module), true);
            }
        }

        public static Assembly Thisasm
        {
            get { return thisasm; }
            set
            {
                if (thisasm != value)
                {
                    thisasm = value;
                }
            }
        }

        public static Module Module
        {
            get { return module; }
            set
            {
                if (module != value)
                {
                    module = value;
                }
            }
        }

        public dynamic Driver
        {
            get { return driver; }
        }

        /// <summary>
        /// Saves the device's settings in the driver, so that the next manager of this name gets them.
        /// </summary>
        public void SaveSettings()
        {
            if (driver != null)
            {
                driver.SaveSettings(deviceName, configFile);
            }
        }
    }
}
