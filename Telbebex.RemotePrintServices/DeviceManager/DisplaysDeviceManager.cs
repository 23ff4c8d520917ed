/*
 * Sends text to a customer display, and clears it, through the base class's driver. SendText fits
 * the text into two rows and skips resending text that matches the last text sent. Clear resets
 * that memory. When no driver is present, both methods do nothing. Driver exceptions are logged
 * and not rethrown.
 */
using System;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServices.Models;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    public class DisplaysDeviceManager : DriverDeviceManager
    {
        /// <summary>
        /// Last text this instance sent to the display. It is null at first and after Clear, so the
        /// next SendText always writes.
        /// </summary>
        private string antiFlicker;

        public DisplaysDeviceManager(CommonEnums.TCountry country)
            : base("Display_00", country)
        {
        }

        public DisplaysDeviceManager(CommonEnums.TCountry country, string configFile, string dictionaryFile)
            : base("Display_00", country, configFile, dictionaryFile)
        {
        }

        public void SendText(string text)
        {
            if (driver != null)
            {
                try
                {
                    int symbols = driver.DisplaySymbols;
                    // symbols is the width of one row. With 20 symbols, a 50-character text is cut
                    // to 40 characters, then gets "\r\n" after character 20, giving two rows of
                    // 20.
                    if (text.Length > 2 * symbols)
                    {
                        text = text.Substring(0, 2 * symbols);
                    }
                    if (text.Length > symbols)
                    {
                        text = text.Insert(symbols, "\r\n");
                    }
                    // The check runs after the cut and wrap, so two inputs that differ only past
                    // the cut count as equal. A null text throws on Length and ends up in the log.
                    if (!text.Equals(antiFlicker))
                    {
                        driver.DisplaySetText(text);
                        antiFlicker = text;
                    }
                }
                catch (Exception ex)
                {
                    var errMsg = ErrorHandling.LoggerHandler.CreateErrorMessage(ex, string.Empty, string.Empty, string.Empty, Thisasm, MessageForTestConnection.TestConnection.GetVersion(), Module);
                    ErrorHandling.LoggerHandler.LogFileWrite(errMsg, true);
                }
            }
        }

        public void Clear()
        {
            if (driver != null)
            {
                try
                {
                    driver.DisplayClearText();
                    antiFlicker = null;
                }
                catch (Exception ex)
                {
                    var errMsg = ErrorHandling.LoggerHandler.CreateErrorMessage(ex, string.Empty, string.Empty, string.Empty, Thisasm, MessageForTestConnection.TestConnection.GetVersion(), Module);
                    ErrorHandling.LoggerHandler.LogFileWrite(errMsg, true);
                }
            }
        }
    }
}
