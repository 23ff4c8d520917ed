/*
 * Drives the status window against a printer model whose output goes to a text file in a fresh
 * folder. Before each test the constructor saves that printer and prints one sale, whose total of
 * 10 the report asserts expect. It then shows the form over a PrintService and clicks the reports
 * menu item. The tests press buttons, raise protected Control handlers through reflection, and
 * read both the private tbState log box and the printer file. Dispose disposes the form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telbebex.RemotePrintServices;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServicesHost;
using Telbebex.Resources;
using Xunit;
using static Telbebex.RemotePrintServices.CommonEnums;

namespace Tests
{
    /// <summary>
    /// The status window under Xvfb, with the driver's stand-in.
    /// </summary>
    public sealed class MainFormTests : IDisposable
    {
        private readonly string printerFile = Path.Combine(Machine.NewFolder(), "printer.txt");
        private readonly PrintService service = new PrintService();
        private readonly MainForm form;

        public MainFormTests()
        {
            // Configure saves the model and file in the driver's settings, and both the manager
            // created on the next line and the form then use them.
            Machine.Configure(new PrintersDeviceManager(TCountry.Bulgaria), 1, printerFile);
            new PrintersDeviceManager(TCountry.Bulgaria).PrintReceipt(DeviceManagerTests.Sale());
            form = new MainForm(service);
            form.Show();
            // DoEvents lets the newly shown form process its pending messages before the menu item
            // is clicked.
            Application.DoEvents();
            Private<ToolStripMenuItem>("mnuReports").PerformClick();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Private<T>(string name)
        {
            return Machine.Field<T>(form, name);
        }

        /// <summary>
        /// Invokes a protected On* method of Control, such as OnKeyPress or OnValidating, so that
        /// events fire without real input.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// The private box where the form writes the result of each operation.
        /// </summary>
        private string Log => Private<TextBox>("tbState").Text;

        [Fact]
        public void ReportButtonWritesItsLineInTheLog()
        {
            form.btnXReport.PerformClick();

            Assert.Contains("Receipt Type: " + Dictionary.GetResource("btnXReport"), Log);
            Assert.Contains("ECR No:       ECR000001", Log);
            Assert.Contains("Total:        10", Log);
        }

        [Fact]
        public void PrintButtonPrintsTheChosenReportOverTheBoxes()
        {
            // Index 2 with a start and an end of 1 selects the report by number from 1 to 1, as
            // the log and printer asserts show.
            form.cbPrintType.SelectedIndex = 2;
            form.tbPeriodStart.Text = "1";
            form.tbPeriodEnd.Text = "1";

            form.btnPrint.PerformClick();

            Assert.Contains(Dictionary.GetResource("btnReportbyNumberShort") + ": 1 : 1", Log);
            Assert.Contains("Total:        10", Log);
            Assert.Contains("REPORT BY NUMBER 1 - 1", File.ReadAllText(printerFile));
        }

        [Fact]
        public void PayInWithATypedSum()
        {
            form.tbSum.Text = "12.5";

            // After the payment, the sum box is reset to 0 formatted with N2.
            form.btnPayIn.PerformClick();

            Assert.Contains("PAY IN 12.50", File.ReadAllText(printerFile));
            Assert.Contains(form.btnPayIn.Text, Log);
            Assert.Contains("Total:        " + 12.5, Log);
            Assert.Equal(0d.ToString("N2"), form.tbSum.Text);

            // A sum of a thousand or more, as the box shows it when it is left.
            form.tbSum.Text = "1234";
            // Validating formats the box as it does when the box is left, so 1234 may now hold a
            // group separator, and the pay-in must still read it as 1234.00.
            Raise(form.tbSum, "OnValidating", new CancelEventArgs());
            form.btnPayIn.PerformClick();

            Assert.Contains("PAY IN 1234.00", File.ReadAllText(printerFile));
        }

        [Fact]
        public void SumBoxTakesDigitsAndOnePoint()
        {
            form.tbSum.Text = "1.5";
            // The text already holds a point, so 'a' and a second '.' are refused (Handled is
            // true), while the digit and backspace pass.
            foreach (char key in new[] { 'a', '.', '5', '\b' })
            {
                KeyPressEventArgs press = new KeyPressEventArgs(key);
                Raise(form.tbSum, "OnKeyPress", press);
                Assert.Equal(key == 'a' || key == '.', press.Handled);
            }

            // A lone point is no number, so validating turns it into 0 in N2 format.
            form.tbSum.Text = ".";
            Raise(form.tbSum, "OnValidating", new CancelEventArgs());
            Assert.Equal(0d.ToString("N2"), form.tbSum.Text);
        }

        [Fact]
        public void KeysClearReportAndHide()
        {
            form.btnXReport.PerformClick();

            // F clears the log, and Z then runs the Z report, which puts its receipt type line
            // into the log.
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F));
            Assert.Equal(string.Empty, Log);
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Z));
            Assert.Contains("Receipt Type: " + Dictionary.GetResource("btnZReport"), Log);

            // Letters typed into a text box are no shortcuts.
            form.ActiveControl = form.tbPeriodStart;
            // With the box active, F does not clear the Z line and X adds no X report line.
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F));
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.X));
            Assert.DoesNotContain(Dictionary.GetResource("btnXReport"), Log);
            Assert.Contains(Dictionary.GetResource("btnZReport"), Log);
            Assert.True(form.Visible);
            // Escape still hides the form while a text box is active.
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.False(form.Visible);
        }

        [Fact]
        public void ServiceResultAppearsInTheLog()
        {
            using (WebServiceHost host = PrintServiceTests.Open(service))
            {
                // The request runs on a worker task so that this thread can keep pumping messages
                // for up to 300 rounds of 50 ms while it waits for the answer.
                Task<string> answer = Task.Run(() => new WebClient().DownloadString(PrintServiceTests.Address + "GetMessage?inputMessage="
                    + Uri.EscapeDataString("<Receipt><ReceiptType>0</ReceiptType><Total>3</Total><Payment><Cash>3</Cash></Payment></Receipt>")));
                for (int i = 0; i < 300 && !answer.IsCompleted; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                Assert.Equal(string.Empty, PrintServiceTests.Result(answer.Result).Error);
                Assert.Contains("Receipt Type: " + Dictionary.GetResource("btnPrintFiscal"), Log);
                // Receipt number 2, because the constructor had already printed one sale.
                Assert.Contains("Receipt No:   2", Log);
            }
        }

        [Fact]
        public void TrayMenuOpensAboutAndSettings()
        {
            // Answering closes the window that matches the predicate and returns its title
            // followed by ';'.
            string about = Machine.Answering(() => Private<ToolStripMenuItem>("mnuAbout").PerformClick(), f => f is Telbebex.PrintServiceHost.Forms.AboutForm);
            string settings = Machine.Answering(() => Private<ToolStripMenuItem>("mnuSettings").PerformClick(), f => f is SettingsForm);

            Assert.Equal(Telbebex.RemotePrintServicesHost.Common.ProductIdentifiers.ProductName + ";", about);
            Assert.Equal(Dictionary.GetResource("mnuSettings") + ";", settings);
            Assert.True(Private<ToolStripMenuItem>("mnuSettings").Enabled);
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            // Exit disposes the form.
            Private<ToolStripMenuItem>("mnuExit").PerformClick();

            Assert.True(form.IsDisposed);
        }
    }
}
