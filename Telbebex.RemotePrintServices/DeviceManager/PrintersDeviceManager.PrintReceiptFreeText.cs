using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;

using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServices.Models;

using MessageForTestConnection;
using ErrorHandling;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    /// <summary>
    /// This device manager helps to print documents to any
    /// printer having a printer driver installed on the OS
    /// on witch it is used
    /// </summary>
    public partial class PrintersDeviceManager : DriverDeviceManager
    {

        /*----------------------------------------------------------------------------------------------------*/
        ///<summary>
        /// Print receipt with free text.
        /// </summary>
        public bool PrintReceiptFreeText(Receipt receipt)
        {
            try
            {
                // With no driver loaded nothing can be printed, so the method reports failure
                // without touching the template.
                if (driver == null)
                {
                    return false;
                }

                SetTemplateLines(receipt);
                InitScriptInfo(receipt);

                
                // Clearing the template after the print keeps this receipt's lines out of the next
                // one. If an earlier step throws, this is skipped.
                ResetTemplateLines();
               

                return true;
            }
            catch (Exception err)
            {
                // Errors are logged and reported as false, so a printing fault never reaches the
                // caller as an exception.
                string msg = LoggerHandler.CreateErrorMessage(err, "", "", "", Thisasm, MessageForTestConnection.TestConnection.GetVersion(), Module);
                LoggerHandler.LogFileWrite(msg, true);
                return false;
            }
        }

    }
}
