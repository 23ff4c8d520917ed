using System;
using System.Collections.Generic;
using System.IO;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServices.Models;
using Xunit;
using static Telbebex.RemotePrintServices.CommonEnums;

namespace Tests
{
    /// <summary>
    /// The device managers with the driver's stand-in, which writes each device's work to its file.
    /// </summary>
    public class DeviceManagerTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets the folder
        /// this call returns.
        /// </summary>
        private readonly string folder = Machine.NewFolder();

        /// <summary>
        /// Configures the manager through Machine.Configure for the model ID and file, then returns
        /// the file's path so the test can read what the device wrote there.
        /// </summary>
        private string Device(DriverDeviceManager manager, int model, string name)
        {
            string file = Path.Combine(folder, name);
            Machine.Configure(manager, model, file);
            return file;
        }

        /// <summary>
        /// The default total of 10 is paid as 8 cash and 2 card. The one priced item makes 1.99 x 3
        /// = 5.97, so the items fall short of the total. The free-text item carries no sum.
        /// </summary>
        public static Receipt Sale(double total = 10)
        {
            Receipt receipt = new Receipt { Acct = 77, Total = total, Payment = new ReceiptPayment { Cash = 8, Card = total - 8 } };
            receipt.Items.Add(new ReceiptItem { Code = "1", Name = "Bread", Price = 1.99, Quantity = 3, TaxGroup = "B", TaxPercent = 20 });
            receipt.Items.Add(new ReceiptItem { FreeText = "Free text" });
            return receipt;
        }

        [Fact]
        public void ReceiptLandsInThePrinterFileWithItsSums()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");
            PrintersDeviceManager printer = new PrintersDeviceManager(TCountry.Bulgaria);

            Assert.True(printer.PrintReceipt(Sale()));

            string text = File.ReadAllText(file);
            Assert.Contains("1 Bread 3.000 x 1.99 = 5.97 B\nFree text\n", text.Replace("\r", ""));
            // The items make 5.97 of the total of 10: the difference is printed as "Addition".
            Assert.Contains("Addition 1.000 x 4.03 = 4.03 B", text);
            Assert.Contains("TOTAL 10.00", text);
            Assert.Contains("CASH 8.00", text);
            Assert.Contains("CARD 2.00", text);
            // The journal starts empty, so the first receipt is number 0 + 1 = 1. ECRID formats
            // the model ID 1 as ECR000001.
            Assert.Equal(1, printer.ReceiptID);
            Assert.Equal("ECR000001", printer.ECRID);
        }

        [Fact]
        public void AnAdvanceInASaleIsPaidOnceInItsOwnSlot()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");
            Receipt receipt = Sale();
            // The cash of 8 and the advance of 2 together make the total of 10.
            receipt.Payment = new ReceiptPayment { Cash = 8, Advanced = 2 };

            Assert.True(new PrintersDeviceManager(TCountry.Bulgaria).PrintReceipt(receipt));

            string text = File.ReadAllText(file);
            Assert.Contains("ADVANCE 2.00", text);
            Assert.DoesNotContain("CASH 2.00", text);
        }

        [Fact]
        public void ItemsThatMakeTheTotalGetNoAddition()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");

            // The total equals the items' 5.97, so no addition line is needed.
            Assert.True(new PrintersDeviceManager(TCountry.Bulgaria).PrintReceipt(Sale(5.97)));

            Assert.DoesNotContain("Addition", File.ReadAllText(file));
        }

        [Fact]
        public void WithoutADeviceNothingIsPrinted()
        {
            Device(new PrintersDeviceManager(TCountry.Bulgaria), 0, "printer.txt");

            Assert.False(new PrintersDeviceManager(TCountry.Bulgaria).PrintReceipt(Sale()));
        }

        [Fact]
        public void XAndZReportsTotalTheReceiptsSinceTheLastZ()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");
            PrintersDeviceManager printer = new PrintersDeviceManager(TCountry.Bulgaria);
            printer.PrintReceipt(Sale());
            Receipt refund = Sale(9);
            // In the journal this receipt counts as -9, as the REFUND TOTAL line below shows.
            refund.Opertype = 34;
            printer.PrintReceipt(refund);

            // Since the last Z, the receipts sum to 10 - 9 = 1. The Z report totals the same 1 and
            // then closes the period, so the next X report finds no receipts and gives 0.
            Assert.Equal(1, printer.PrintReport(TReports.XReport, string.Empty, string.Empty));
            Assert.Equal(1, printer.PrintReport(TReports.ZReport, string.Empty, string.Empty));
            Assert.Equal(0, printer.PrintReport(TReports.XReport, string.Empty, string.Empty));
            Assert.Contains("REFUND TOTAL 9.00", File.ReadAllText(file));
        }

        [Fact]
        public void PayInAndPayOutSkipSumsOfZeroOrLess()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");
            PrintersDeviceManager printer = new PrintersDeviceManager(TCountry.Bulgaria);

            printer.PayIn(0);
            printer.PayOut(-5);
            // No file exists yet, so nothing was written for a sum of 0 or less.
            Assert.False(File.Exists(file));

            printer.PayIn(12.5);
            printer.PayOut(2);
            printer.PrintReport(TReports.XReport, string.Empty, string.Empty);
            string text = File.ReadAllText(file);
            Assert.Contains("PAY IN 12.50\n", text);
            Assert.Contains("PAY OUT 2.00\n", text);
        }

        [Fact]
        public void DisplayTextIsSplitAtTheDisplayWidthAndCutAtTwoLines()
        {
            string file = Device(new DisplaysDeviceManager(TCountry.Bulgaria), 4, "display.txt");
            DisplaysDeviceManager display = new DisplaysDeviceManager(TCountry.Bulgaria);

            // Model 4 is 20 symbols wide. The first 20 a's fill line one and the first 20 b's fill
            // line two, while the last 5 b's are dropped.
            display.SendText(new string('a', 20) + new string('b', 25));
            Assert.Equal(new string('a', 20) + "\r\n" + new string('b', 20), File.ReadAllText(file));

            // The same text again is not sent again.
            File.WriteAllText(file, "changed");
            display.SendText(new string('a', 20) + new string('b', 25));
            Assert.Equal("changed", File.ReadAllText(file));

            display.Clear();
            Assert.Equal(string.Empty, File.ReadAllText(file));

            // After Clear the same text is sent again.
            display.SendText(new string('a', 20) + new string('b', 25));
            Assert.Equal(new string('a', 20) + "\r\n" + new string('b', 20), File.ReadAllText(file));
        }

        [Fact]
        public void ScaleWeightIsReadAndItemsProgrammed()
        {
            string file = Device(new ScalesDeviceManager(TCountry.Bulgaria), 5, "scale.txt");
            ScalesDeviceManager scale = new ScalesDeviceManager(TCountry.Bulgaria);

            // The file does not exist yet, and the manager gives 0 rather than failing.
            Assert.Equal(0, scale.GetQuantity(2, "Apples"));

            File.WriteAllText(file, "1.235\n");
            Assert.Equal(1.235, scale.GetQuantity(2, "Apples"));
            scale.ItemPrograming("7", "Apples", 1, 2.5, "123", "Red");
            // The quantity 1 and the price 2.5 are written in invariant format, with no trailing
            // zeros.
            Assert.Contains("PLU;7;Apples;1;2.5;123;Red", File.ReadAllText(file));
        }

        [Fact]
        public void ReceiptIDAndDateFallBackOnAPrinterWithoutFiscalMemory()
        {
            Device(new PrintersDeviceManager(TCountry.Bulgaria), 3, "printer.txt");
            PrintersDeviceManager printer = new PrintersDeviceManager(TCountry.Bulgaria);

            Assert.Equal(0, printer.ReceiptID);
            Assert.True(printer.PrintReceipt(Sale()));

            // The ID after printing is the receipt's Acct of 77, and ReceiptDate is close to now.
            Assert.Equal(77, printer.ReceiptID);
            Assert.True(printer.ReceiptDate > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void ReceiptTemplateLinesAreSetForTheReceiptThenReset()
        {
            string file = Device(new PrintersDeviceManager(TCountry.Bulgaria), 1, "printer.txt");
            PrintersDeviceManager printer = new PrintersDeviceManager(TCountry.Bulgaria);
            Receipt receipt = Sale();
            receipt.Owner = new ReceiptOwner { Name = "Shop Ltd" };
            receipt.Scripts = new ScriptLines
            {
                Headers = new List<string> { "&lt;Owner&gt; welcomes you" },
                Details = new List<string>(),
                Totals = new List<string>(),
                Footers = new List<string> { "Bye" }
            };

            Assert.True(printer.PrintReceipt(receipt));

            Assert.StartsWith("Shop Ltd welcomes you", File.ReadAllText(file));
            Assert.Contains("Bye", File.ReadAllText(file));
            // After printing, the driver no longer holds the receipt's template lines. Its counts
            // differ from the one header and the empty totals set above, and its first header line
            // is empty.
            Assert.Equal(8, printer.Driver.Headers);
            Assert.Equal(10, printer.Driver.Totals);
            Assert.Equal(string.Empty, printer.Driver.GetHeaderLine(0));
        }
    }
}
