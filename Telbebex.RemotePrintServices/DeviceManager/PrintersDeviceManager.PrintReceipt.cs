/*
 * Sends a receipt to the fiscal driver. It stores the receipt, prepares template lines and script
 * info, then opens a new receipt and adds each item or free-text line. If the rounded item total
 * falls short of the receipt total, it adds an "Addition" line. It then registers payments by
 * slot, prints and resets the template lines. Any exception is logged and the method returns
 * false.
 */
using System;
using System.Windows.Forms;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.Models;
using ErrorHandling;

namespace Telbebex.RemotePrintServices.DeviceManager
{
    public partial class PrintersDeviceManager : DriverDeviceManager
    {
        /// <summary>
        /// Returns false when no driver is set or any step throws, and true once printing
        /// completes; the value ReceiptPrint returns is not used for this result.
        /// </summary>
        public bool PrintReceipt(Receipt receipt)
        {
            this.receipt = receipt;
            int count = 0;
            double sum = 0;
            double TaxRate = 0;
            object TaxGroup = null;
            bool BookingControl = false;

            try
            {
                if (driver == null)
                    return false;

                SetTemplateLines(receipt);
                InitScriptInfo(receipt);
                OperType operType = receipt.OperationType;

                driver.ReceiptNew();

                //print items 
                foreach (ReceiptItem item in receipt.Items)
                {
                    //if item is free text print it
                    if (!string.IsNullOrEmpty(item.FreeText))
                        driver.ReceiptAddText(item.FreeText);
                    else {
                        // The rounded quantity is written back into the caller's item, so the
                        // receipt itself is changed.
                        item.Quantity = MIRound(item.Quantity, 3);

                        // A null tax group becomes an empty string before it reaches the driver.
                        if (item.TaxGroup == null)
                            item.TaxGroup = string.Empty;

                        driver.ReceiptAddItem(item.Code,
                                            item.Name,
                                            item.Price,
                                            item.Quantity,
                                            item.TaxGroup,
                                            item.TaxPercent,
                                            item.Description,
                                            0);

                        // Each line is rounded to 2 places before it is added; for example, price
                        // 2.5 × quantity 1.2 adds 3.00.
                        sum += MIRound(item.Price * item.Quantity, 2);
                        // The tax rate and group of the last priced item are kept for the Addition
                        // line; with no priced items they stay 0 and null.
                        TaxRate = item.TaxPercent / 100;
                        TaxGroup = item.TaxGroup;
                    }

                    count++;
                }

                //if receipt sum smaller than total sum, print difference with sign
                if ((sum < receipt.Total) & (Math.Abs(MIRound((receipt.Total - sum), 2)) > 0))
                {
                    // For example, a total of 10.00 with items summing to 9.97 prints an Addition
                    // of 0.03 at quantity 1.
                    sum = Math.Abs(MIRound((receipt.Total - sum), 2));
                    driver.ReceiptAddItem(string.Empty, "Addition", sum, 1, TaxGroup, TaxRate * 100, string.Empty, 0);
                }
                // count is reused as the payment slot index: cash 0, card 1, account 2, voucher 3,
                // advance 4.
                count = 0;

                driver.ReceiptAddPayment(receipt.Payment.Cash, count,false);
                // In an advance-payment operation a positive advance is registered in slot 0
                // alongside cash.
                if (operType == OperType.AdvancePayment)
                    if (receipt.Payment.Advanced > 0)
                        driver.ReceiptAddPayment(receipt.Payment.Advanced, count, false);
                count++;
                driver.ReceiptAddPayment(receipt.Payment.Card, count, false);
                count++;
                driver.ReceiptAddPayment(receipt.Payment.Account, count, false);
                count++;
                driver.ReceiptAddPayment(receipt.Payment.Voucher, count, false);
                count++;
                // Outside advance-payment operations, the advance is registered in slot 4 with the
                // last flag set.
                if (operType != OperType.AdvancePayment)
                    if (receipt.Payment.Advanced > 0)
                        driver.ReceiptAddPayment(receipt.Payment.Advanced, count, true);

                // The first flag is set when the advance exceeds the total, and the second for
                // refunds or negative totals; BookingControl is always false here.
                sum = driver.ReceiptPrint((receipt.Payment.Advanced > receipt.Total), operType == OperType.Refund || receipt.Total < 0, false, 0, BookingControl);
                // Runs only when every earlier step succeeds.
                ResetTemplateLines();
                return true;
            }
            catch (Exception exc)
            {
                // The message combines the exception with assembly, version and module details,
                // and the next line writes it to the log file.
                string message = ErrorHandling.LoggerHandler.CreateErrorMessage(exc,
                                                                                String.Empty,
                                                                                String.Empty,
                                                                                String.Empty,
                                                                                Thisasm,
                                                                                MessageForTestConnection.TestConnection.GetVersion(),
                                                                                Module);
                LoggerHandler.LogFileWrite(message,true);
                return false;
            }           
        }
    }
}
