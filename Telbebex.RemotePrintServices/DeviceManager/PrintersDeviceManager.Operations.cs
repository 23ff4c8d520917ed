/*
 * Extends the printer device manager with receipt and cash operations that mostly hand work to the
 * shared driver. Two helpers round or cut values to a number of decimal places. SetTemplateLines
 * copies a receipt's header, detail, total and footer scripts into the driver's numbered line
 * slots, after turning &lt; and &gt; back into angle brackets.
 */
using System;
using ErrorHandling;
using Telbebex.RemotePrintServices.Models;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    public partial class PrintersDeviceManager : DriverDeviceManager
    {
        private string ValidateScript(string scriptRow)
        {
            // Template rows can arrive with angle brackets entity-encoded, so they are restored
            // before being passed to the driver. Only &lt; and &gt; are converted.
            scriptRow = scriptRow.Replace("&lt;", "<");
            scriptRow = scriptRow.Replace("&gt;", ">");
            return scriptRow;
        }

        /// <summary>
        /// A negative digit count is treated as zero. For example, 3.789 with 2 digits gives shift
        /// 100, then 378.9 truncates to 378, and 378 / 100 returns 3.78.
        /// </summary>
        private decimal Truncate(double value, int numDigitsAfterDecimal)
        {
            int shift = (int)Math.Pow(10, Math.Max(0, numDigitsAfterDecimal));
            return (decimal)(Math.Truncate(Convert.ToDecimal(value * shift)) / shift);
        }

        private double MIRound(double number, int numDigitsAfterDecimal)
        {
            // Adding half with the sign of the number, then casting to int (which drops the
            // fraction toward zero), rounds halves away from zero. For example, 1.25 with 1 digit
            // gives 12.5 + 0.5 = 13, so 1.3, and -1.25 gives -13, so -1.3.
            return (int)(number * Math.Pow(10, numDigitsAfterDecimal) + 0.5 * Math.Sign(number)) / Math.Pow(10, numDigitsAfterDecimal);
        }

        #region Reports

        public double PrintReport(CommonEnums.TReports reportType, string from, string to)
        {
            return driver.Report(reportType, from, to);
        }

        /// <summary>
        /// Print receipt with dummy items and included cash payment.
        /// </summary>
        public void PrintTestReceipt()
        {
            // The four lines add up to 0.01 + 0.04 + 0.09 + 0.16 = 0.30, paid with a cash amount
            // of 1.
            Receipt receipt = new Receipt();

            receipt.Items.Add(new ReceiptItem() { Code = "11", Name = "Item 1", Quantity = 1, Price = 0.01, TaxGroup = "1", TaxPercent = 20.00, Description = string.Empty });
            receipt.Items.Add(new ReceiptItem() { Code = "12", Name = "Item 2", Quantity = 2, Price = 0.02, TaxGroup = "1", TaxPercent = 20.00, Description = string.Empty });
            receipt.Items.Add(new ReceiptItem() { Code = "13", Name = "Item 3", Quantity = 3, Price = 0.03, TaxGroup = "1", TaxPercent = 20.00, Description = string.Empty });
            receipt.Items.Add(new ReceiptItem() { Code = "14", Name = "Item 4", Quantity = 4, Price = 0.04, TaxGroup = "1", TaxPercent = 20.00, Description = string.Empty });
            receipt.Payment = new ReceiptPayment() { Cash = 1 };

            this.PrintReceipt(receipt);
        }

        #endregion

        #region Money Operations

        public void PayOut(Double sum)
        {
            // A zero or negative sum is ignored without any error, so nothing reaches the driver.
            if (sum > 0)
                driver.PayOut(sum);
        }

        public void PayIn(double sum)
        {
            if (sum > 0)
                driver.PayIn(sum);
        }
        #endregion

        #region Functions
        private string GetOperationDescription(CommonEnums.OperType operType)
        {
            // Any operation type other than these three gives an empty string.
            switch (operType)
            {
                case CommonEnums.OperType.Sale:
                    return "Sale";

                case (CommonEnums.OperType.Refund):
                    return "Refund";

                case (CommonEnums.OperType.AdvancePayment):
                    return "Advance Payment";

                default:
                    return string.Empty;
            }
        }

        private void SetTemplateLines(Receipt receipt)
        {
            // With no driver or no scripts, the method returns and the driver's template state is
            // left as it was.
            if (driver == null)
                return;

            if (receipt.Scripts == null)
                return;

            try
            {
                // The driver is told the size of each section before any line is written. Lines
                // are then numbered from 0 within each section.
                driver.Headers = receipt.Scripts.Headers.Count;
                driver.Footers = receipt.Scripts.Footers.Count;
                driver.Details = receipt.Scripts.Details.Count;
                driver.Totals = receipt.Scripts.Totals.Count;

                int count = 0;
                foreach (string header in receipt.Scripts.Headers)
                {
                    driver.SetHeaderLine(count, ValidateScript(header));
                    count++;
                }

                count = 0;
                foreach (string detail in receipt.Scripts.Details)
                {
                    driver.SetDetailLine(count, ValidateScript(detail));
                    count++;
                }

                count = 0;
                foreach (string total in receipt.Scripts.Totals)
                {
                    driver.SetTotalLine(count, ValidateScript(total));
                    count++;
                }

                count = 0;
                foreach (string footer in receipt.Scripts.Footers)
                {
                    driver.SetFooterLine(count, ValidateScript(footer));
                    count++;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, and lines already written stay set. A null
                // section list also ends up here, because reading its Count throws.
                ErrorHandling.LoggerHandler.LogFileWrite(ErrorHandling.LoggerHandler.CreateErrorMessage(e, string.Empty, string.Empty, string.Empty, DriverDeviceManager.Thisasm, MessageForTestConnection.TestConnection.GetVersion(), DriverDeviceManager.Module), true);
            }
        }
        #endregion
    }
}
