/*
 * Forwards weighing and item-programming requests to the scale driver inherited from
 * DriverDeviceManager, registered under the fixed device name "Scale_00" with the chosen country.
 * Both methods act only when the inherited driver field is non-null. They catch every exception
 * from the driver call, build an error message from it with the current version, Thisasm and
 * Module, and write that message to the log file, so no driver failure reaches the caller.
 */
using System;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    /// <summary>
    /// Methods to manage a Scales Device
    /// </summary>
    public class ScalesDeviceManager : DriverDeviceManager
    {

        #region Constructor and initialization

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="country">Sets the country</param>
        public ScalesDeviceManager(CommonEnums.TCountry country)
            : base("Scale_00", country)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country">Sets the country</param>
        /// <param name="configFile">Sets the configuration file</param>
        /// <param name="dictionaryFile">Sets the dictionary file</param>
        public ScalesDeviceManager(CommonEnums.TCountry country, string configFile, string dictionaryFile)
            :
            base("Scale_00", country, configFile, dictionaryFile)
        {
        }

        #endregion

        #region Scale METHODS

        /// <summary>
        /// Asks the driver for the quantity at the given price and description; the result is 0
        /// both when no driver is present and when the driver call throws.
        /// </summary>
        public double GetQuantity(double price, string description)
        {
            double quantity = 0;
            string errorMessage;

            if (driver != null)
            {
                try
                {
                    quantity = driver.ScaleGetQuantity(price, description);
                }
                catch (Exception ex)
                {
                    var version = MessageForTestConnection.TestConnection.GetVersion();
                    errorMessage = ErrorHandling.LoggerHandler.CreateErrorMessage(ex, "", "", "", 
                        Thisasm, version, Module);
                    ErrorHandling.LoggerHandler.LogFileWrite(errorMessage, true);
                    quantity = 0;
                }
            }
            return quantity;
        }

        /// <summary>
        /// Sends one item's code, name, quantity, price, barcode and description to the scale; with
        /// a null driver nothing happens, and a thrown error is only logged.
        /// </summary>
        public void ItemPrograming(string code, string name, double quantity, double price, string barcode, string description)
        {
            string errorMessage;

            if (driver != null)
            {
                try
                {
                    driver.ScaleItemPrograming(code, name, quantity, price, barcode, description);
                }
                catch (Exception ex)
                {
                    var version = MessageForTestConnection.TestConnection.GetVersion();
                    errorMessage = ErrorHandling.LoggerHandler.CreateErrorMessage(ex, "", "", "", Thisasm, version,
                        Module);
                    ErrorHandling.LoggerHandler.LogFileWrite(errorMessage, true);
                }
            }
        }
        #endregion
    }
}
