/*
 * Runs a tray-resident status window for a print service. The form hides itself on its first
 * activation, comes back from the tray icon or the status menu item, and hides instead of closing
 * unless exit or restart sets closeApplication. Results come from the print service's StateChanged
 * event and from the form's own report and cash buttons. UpdateTextBox formats each one and
 * appends it to the log box on the UI thread. The buttons call a PrintersDeviceManager directly,
 * then read its ECRID, ReceiptID and ReceiptDate to fill the log entry. The Settings and About
 * dialogs are modal, use flags to ignore a second request, and disable the other menu items while
 * open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Telbebex.PrintServiceHost.Forms;
using Telbebex.PrintServiceHost.Helpers;
using Telbebex.PrintServiceHost.Properties;
using static Telbebex.PrintServiceHost.Program;
using Telbebex.RemotePrintServices;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServicesHost.Common;
using Telbebex.Resources;
using Telbebex.RemotePrintServices.Helpers;
using Telbebex.RemotePrintServices.Models;
using System.Text;
using Telbebex.RemotePrinter.SplashScreen;
using Microsoft.VisualBasic;


namespace Telbebex.RemotePrintServicesHost
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set by the first Layout event so the form activates and closes the splash screen only
        /// once.
        /// </summary>
        private bool layoutCalled;
        private DateTime firstLayoutTime;
        /// <summary>
        /// Set on the first Activated event and not cleared in this class, so later activations
        /// leave the form visible. ShowPopUp only shows balloons once it is set.
        /// </summary>
        private bool isHidden;

        /// <summary>
        /// Guards that ignore a second request for the same dialog while it is already open.
        /// </summary>
        private bool settingsIsOpen;
        private bool aboutIsOpen;

        private PrintService printService;
        private PrintersDeviceManager printManager;
        /// <summary>
        /// FormClosing cancels and hides unless this is true. The exit menu item and
        /// RestartApplication set it.
        /// </summary>
        private bool closeApplication;
        /// <summary>
        /// Set by RestartApplication before closing, so the code that created the form can read
        /// ToRestart afterwards.
        /// </summary>
        private bool toRestart;

        public bool ToRestart
        {
            get { return toRestart; }
            set { toRestart = value; }
        }

       
        /// <summary>
        /// Subscribing to StateChanged lets print jobs handled by the service show up in the log.
        /// The device manager gets the country from Setup.Settings as it is at construction time.
        /// </summary>
        public MainForm(PrintService printService)
        {
            InitializeComponent();
            Setup.SetLanguage(this, mnuContextMenu);

            this.printService = printService;
            this.printService.StateChanged += printService_StateChanged;

            Text = ProductIdentifiers.ProductName;
            printManager = new PrintersDeviceManager((TCountry)Setup.Settings.Country);
        }

        /// <summary>
        /// The first Layout calls Activate, which lands here and hides the form. The designer
        /// places the form off-screen, so it is not seen before this hide.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            if (!isHidden)
            {
                Hide();
                isHidden = true;
            }
        }
        /// <summary>
        /// mnuSettings is disabled while the About dialog is open, so a double-click then does
        /// nothing.
        /// </summary>
        private void MainForm_DoubleClick(object sender, EventArgs e)
        {
            if (mnuSettings.Enabled)
            {
                mnuSettings_Click(sender, new EventArgs());
            }
        }
        /// <summary>
        /// The window's close box only hides the form while closeApplication is false.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closeApplication)
            {
                e.Cancel = true;
                Hide();
            }
        }
        /// <summary>
        /// KeyPreview is on, so these keys arrive here before the focused control sees them.
        /// Letters typed into an editable text box are left to it.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (ActiveControl is TextBox box && !box.ReadOnly && e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                return;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.Escape: Hide(); break;
                // Modifiers are not checked, so a plain F, X or Z outside an editable text box
                // also triggers these actions, not only the Ctrl combinations shown in the
                // tooltips.
                case Keys.F:  btnClear_Click(sender, new EventArgs()); break;
                case Keys.X: btnXReport_Click(sender, new EventArgs()); break;
                case Keys.Z:  btnZReport_Click(sender, new EventArgs()); break;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            StringBuilder tooltipText = new StringBuilder();
            // Reloads settings so the tooltip and address boxes show the current IP and ports.
            Setup.Load();

            tooltipText.AppendFormat("{0} ver. {1}\n{2}\n{3}",
                ProductIdentifiers.ProductName,
                ProductIdentifiers.ProductVersion,
                string.Format("http://{0}:{1}", Setup.Settings.ServiceIP, Setup.Settings.ServicePortHttp),
                string.Format("https://{0}:{1}", Setup.Settings.ServiceIP, Setup.Settings.ServicePortHttps));

            // Cuts the tooltip to 127 characters. For example, 130 characters become 126 plus the
            // ellipsis. The private field written below bypasses the length check of the public
            // Text setter.
            if (tooltipText.Length > 127)
            {
                tooltipText.Length = 126;
                tooltipText.Append("…");
            }

            Type notifyIconType = typeof(NotifyIcon);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

            // If the private field is not found, GetField returns null and SetValue throws a
            // NullReferenceException.
            notifyIconType.GetField("text", flags)
           .SetValue(ntfIconProgram, tooltipText.ToString());

            ntfIconProgram.ContextMenuStrip = mnuContextMenu;
            ntfIconProgram.Icon = this.Icon;
            ntfIconProgram.Visible = true;
            // Clicking a balloon tip opens the settings dialog.
            ntfIconProgram.BalloonTipClicked += new EventHandler(this.mnuSettings_Click);
            tbAddressHttp.Text = string.Format("http://{0}:{1}", Setup.Settings.ServiceIP, Setup.Settings.ServicePortHttp);
            tbAddressHttps.Text = string.Format("https://{0}:{1}", Setup.Settings.ServiceIP, Setup.Settings.ServicePortHttps);

            // The order matters: btnPrint_Click maps SelectedIndex 0 to 3 onto the four report
            // kinds in this same order.
            cbPrintType.Items.Add(Telbebex.Resources.Dictionary.GetResource("btnReportbyDateShort"));
            cbPrintType.Items.Add(Telbebex.Resources.Dictionary.GetResource("btnReportbyDateFull"));
            cbPrintType.Items.Add(Telbebex.Resources.Dictionary.GetResource("btnReportbyNumberShort"));
            cbPrintType.Items.Add(Telbebex.Resources.Dictionary.GetResource("btnReportbyNumberFull"));
            // DropDownList style means the user cannot clear the selection, so btnPrint_Click
            // starts with a valid index.
            cbPrintType.SelectedIndex = 0;
            double sum = 0;
            tbSum.Text = sum.ToString("N2");

        }

        private void btnPayOut_Click(object sender, EventArgs e)
        {
            // Conversion.Val reads a leading number with '.' as the decimal point in any culture.
            // For example, "12.50" gives 12.5 and "" gives 0.
            printManager.PayOut(Conversion.Val(tbSum.Text));
            // The amount is read again from the text box after the device call. Passing the button
            // text as the description skips the type-based label in UpdateTextBox, so ReceiptType
            // 0 is not used for the label.
            UpdateTextBox(new ReceiptResult() { Total = Conversion.Val(tbSum.Text), ReceiptType = 0, ECRID = printManager.ECRID, ReceiptID = printManager.ReceiptID.ToString(), ReceiptDate = printManager.ReceiptDate }, btnPayOut.Text);
            tbSum.Text = string.Empty;
            // With the text now empty, this sets "0" and then reformats it to two decimals.
            tbSum_Leave(sender, e);
        }

        private void btnPayIn_Click(object sender, EventArgs e)
        {
            // Same flow as btnPayOut_Click, calling PayIn on the device manager instead.
            printManager.PayIn(Conversion.Val(tbSum.Text));
            UpdateTextBox(new ReceiptResult() { Total = Conversion.Val(tbSum.Text), ReceiptType = 0, ECRID = printManager.ECRID, ReceiptID = printManager.ReceiptID.ToString(), ReceiptDate = printManager.ReceiptDate }, btnPayIn.Text);
            tbSum.Text = string.Empty;
            tbSum_Leave(sender, e);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            double total = 0;
            string description = string.Empty;
            // An index outside 0 to 3 leaves total at 0 and description empty.
            switch (cbPrintType.SelectedIndex)
            {
                case 0: total = printManager.PrintReport(TReports.PeriodReportShort, tbPeriodStart.Text, tbPeriodEnd.Text); description = "btnReportbyDateShort"; break;
                case 1: total = printManager.PrintReport(TReports.PeriodReportLong, tbPeriodStart.Text, tbPeriodEnd.Text); description = "btnReportbyDateFull"; break;
                case 2: total = printManager.PrintReport(TReports.NumberReportShort, tbPeriodStart.Text, tbPeriodEnd.Text); description = "btnReportbyNumberShort"; break;
                case 3: total = printManager.PrintReport(TReports.NumberReportLong, tbPeriodStart.Text, tbPeriodEnd.Text); description = "btnReportbyNumberFull"; break;
            }

            // Every period and number report is logged with the ZReport type. Because a
            // description is passed, UpdateTextBox does not use the type to pick the label.
            ReceiptResult receiptResult = new ReceiptResult()
            {
                Total = total,
                ReceiptType = (int)ReceiptTypes.ZReport,
                ECRID = printManager.ECRID,
                ReceiptID = printManager.ReceiptID.ToString(),
                ReceiptDate = printManager.ReceiptDate,
            };

            // For example, with start "1" and end "5" the label reads "<report name>: 1 : 5". With
            // a blank start the separator is dropped and only the end follows the colon.
            UpdateTextBox(receiptResult,
                Telbebex.Resources.Dictionary.GetResource(description) +
                ": " + tbPeriodStart.Text + (string.IsNullOrWhiteSpace(tbPeriodStart.Text) ? "" : " : ") + tbPeriodEnd.Text);
        }

        /// <summary>
        /// Z and X reports go through PrintReport with empty period arguments.
        /// </summary>
        private void btnZReport_Click(object sender, EventArgs e)
        {
            PrintReport(TReports.ZReport, ReceiptTypes.ZReport);
        }
        private void btnXReport_Click(object sender, EventArgs e)
        {
            PrintReport(TReports.XReport, ReceiptTypes.XReport);
        }

        /// <summary>
        /// Character code 8 (backspace) always passes. Because &amp; binds tighter than |, the test
        /// reads ((not a digit) &amp; (not '.')) | (a '.' while the text already has one and the
        /// selection holds none). Both operators evaluate every operand.
        /// </summary>
        private void tbSum_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Strings.Asc(e.KeyChar) != 8)
            {
                if ((Strings.Asc(e.KeyChar) < 48 | Strings.Asc(e.KeyChar) > 57) & e.KeyChar != '.' |
                    (e.KeyChar == '.' &
                     (sender as TextBox).Text.Count(c => c == '.') > 0 &
                     (sender as TextBox).SelectedText.Count(c => c == '.') == 0)
                    )
                {
                    // Drops the character. For example, with "12.5" and nothing selected a second
                    // '.' is refused, but with ".5" selected it is accepted because it replaces
                    // the old dot. Text pasted into the box does not pass through this filter.
                    e.Handled = true;
                }
            }
        }

        private void tbSum_Leave(object sender, EventArgs e)
        {
            // Empty or dot-only text such as "." or ".." becomes "0". Text that parses is then
            // reformatted with two decimals and no group separator, so "3" becomes "3.00" in a
            // culture that uses '.' as the separator and Conversion.Val reads "1234.00" whole.
            if (tbSum.Text.Trim(new char[] { '.' }).Equals(string.Empty))
            {
                tbSum.Text = "0";
            }

            double sum;
            // Text that does not parse in the current culture is left as it is.
            if (double.TryParse(tbSum.Text, out sum))
            { tbSum.Text = sum.ToString("F2"); }
        }
        /// <summary>
        /// The flag has to be set before Exit, or FormClosing would cancel the close and only hide
        /// the form.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            closeApplication = true;
            Application.Exit();
        }
        private void mnuStatus_Click(object sender, EventArgs e)
        {
            // Places and restores the window before showing it. The DoEvents calls let pending
            // window messages run before and after the form is brought forward.
            WindowsManagment.SetWindowLocation(this);
            WindowState = FormWindowState.Normal;
            Application.DoEvents();
            Show();

            // Switching TopMost on and off brings the window in front of others without leaving it
            // always on top.
            TopMost = true;
            TopMost = false;
            Focus();
            Application.DoEvents();
        }

        private void mnuSettings_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            // The form hides first. While the modal dialog runs, the tray menu can still open, so
            // the settings and status items are disabled until it closes.
            Hide();

            if (!aboutIsOpen)
            {
                aboutIsOpen = true;
                mnuSettings.Enabled = false;
                mnuReports.Enabled = false;

                using (AboutForm frmAbout = new AboutForm())
                {
                    frmAbout.ShowDialog();
                }

                mnuSettings.Enabled = true;
                mnuReports.Enabled = true;
                aboutIsOpen = false;
            }
        }

        private void mnuTest_Click(object sender, EventArgs e)
        {
            // Settings are reloaded so the test address uses the current Localhost value and HTTPS
            // port, and the resulting URL is started as a process.
            Setup.Load();
            string address = string.Format("https://{0}:{1}/Test", Setup.Settings.Localhost, Setup.Settings.ServicePortHttps);
            ProcessStartInfo info = new ProcessStartInfo(address);
            Process.Start(info);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            tbState.Text = string.Empty;
        }
        private void ntfIconProgram_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mnuStatus_Click(sender, new EventArgs());
        }

        /// <summary>
        /// The first Layout activates the form, which triggers the hide in MainForm_Activated, and
        /// closes the splash screen.
        /// </summary>
        private void MainForm_Layout(object sender, LayoutEventArgs e)
        {
            if (!layoutCalled)
            {
                layoutCalled = true;
                firstLayoutTime = DateTime.Now;
                
                Activate();
                SplashScreen.CloseForm();
            }

        }

        #region Support Methods

        /// <summary>
        /// fromButton is true only from the form's own settings button, so the form reappears after
        /// the dialog. Other entry points leave it hidden. The dialog receives RestartApplication
        /// as its callback.
        /// </summary>
        public void ShowSettings(bool fromButton = false)
        {
            Hide();

            if (!settingsIsOpen)
            {
                settingsIsOpen = true;
                mnuAbout.Enabled = false;
                mnuReports.Enabled = false;
                using (SettingsForm settings = new SettingsForm(RestartApplication))
                {
                    settings.ShowDialog();
                }

                mnuAbout.Enabled = true;
                mnuReports.Enabled = true;
                settingsIsOpen = false;
                if (fromButton)
                {
                    Show();
                }
                // Copies the saved country and language into the print service after the dialog
                // closes. The device manager keeps the country it was given in the constructor.
                printService.Country = (TCountry)Setup.Settings.Country;
                printService.Language = (TLanguages)Setup.Settings.Language;
            }
        }

        /// <summary>
        /// Invoke runs the body on the form's UI thread, so handlers raised elsewhere can log
        /// safely. This requires the form's window handle to exist.
        /// </summary>
        public void UpdateTextBox(ReceiptResult result, string description = "")
        {
            this.Invoke((MethodInvoker) delegate
            {
                string formattedReceipt = string.Empty;
                const string ERROR_TEMPLATE = " ---------- {0}  ---------- \r\n Error: {1} \r\n \r\n";
                const string RECEIPT_TEMPLATE = " ---------- {0}  ----------\r\n Receipt Type: {1} \r\n Receipt No:   {2} \r\n ECR No:       {3} \r\n Receipt Date: {4} \r\n Total:        {5} \r\n \r\n";

                // When Error is set, only the time and the error text are logged and every other
                // field is ignored.
                if (string.IsNullOrEmpty(result.Error))
                {
                    // A caller-supplied description wins. Otherwise the label comes from
                    // ReceiptType, and for ExtendedReport from ExtendedReportType. Unmatched types
                    // leave the label empty.
                    if (string.IsNullOrEmpty(description))
                    {
                        switch ((ReceiptTypes)result.ReceiptType)
                        {
                            case ReceiptTypes.ZReport: description = Dictionary.GetResource("btnZReport"); break;
                            case ReceiptTypes.XReport: description = Dictionary.GetResource("btnXReport"); break;
                            case ReceiptTypes.RefundReceipt: description = Dictionary.GetResource("strPOSRefund"); break;
                            case ReceiptTypes.FiscalReceipt: description = Dictionary.GetResource("btnPrintFiscal"); break;
                            case ReceiptTypes.NonFiscalReceipt: description = Dictionary.GetResource("btnNonFiscalUnofficial"); break;
                            case ReceiptTypes.PayIn: description = Dictionary.GetResource("btnPayIn"); break;
                            case ReceiptTypes.Payout: description = Dictionary.GetResource("btnPayOut"); break;
                            case ReceiptTypes.ExtendedReport:
                                {
                                    switch ((TReports)result.ExtendedReportType)
                                    {
                                        case TReports.EJReport: description = Dictionary.GetResource("btnEJReport"); break;
                                        case TReports.PeriodReportShort: description = Dictionary.GetResource("btnReportbyDateShort"); break;
                                        case TReports.PeriodReportLong: description = Dictionary.GetResource("btnReportbyDateFull"); break;
                                        case TReports.NumberReportShort: description = Dictionary.GetResource("btnReportbyNumberShort"); break;
                                        case TReports.NumberReportLong: description = Dictionary.GetResource("btnReportbyNumberFull"); break;
                                        default: break;
                                    }
                                }
                                break;
                            default: { break; }
                        }
                    }

                    formattedReceipt = string.Format(
                        RECEIPT_TEMPLATE,
                        DateTime.Now.ToLongTimeString(),
                        description,
                        result.ReceiptID,
                        result.ECRID,
                        result.ReceiptDate,
                        result.Total,
                        description);
                }
                else
                {
                    formattedReceipt = string.Format(ERROR_TEMPLATE, DateTime.Now.ToLongTimeString(), result.Error);
                }

                tbState.AppendText(formattedReceipt);
                // Each template adds characters, so Text is never empty here and Length - 1 is at
                // least 0.
                tbState.SelectionStart = tbState.Text.Length - 1;
            });

        }

        /// <summary>
        /// Passes no description, so the label is derived from the result's type.
        /// </summary>
        private void printService_StateChanged(object sender, StateChangedEventArgs e)
        {
            UpdateTextBox(e.Result);
        }

        private void ShowPopUp(string message, ToolTipIcon toolTipIcon)
        {
            // Balloons show only after the first hide. Their timeout is 10000 ms.
            if (isHidden)
            {
                ntfIconProgram.BalloonTipTitle = ProductIdentifiers.ProductName;
                ntfIconProgram.BalloonTipText = message;
                ntfIconProgram.BalloonTipIcon = toolTipIcon;
                ntfIconProgram.ShowBalloonTip(10000); //10s 
            }
        }

        /// <summary>
        /// SettingsForm calls this callback. When restart is true, it sets closeApplication so
        /// FormClosing lets the close through, and sets ToRestart for the caller.
        /// </summary>
        private void RestartApplication(bool restart)
        {
            if (restart)
            {
                MessageBox.Show(
                     this,
                     Dictionary.GetResource("strNeedRestart"),
                     Dictionary.GetResource("strAttention"),
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Warning);

                closeApplication = true;
                ToRestart = true;
                Close();
            }
        }

        /// <summary>
        /// Uses the same normalization as tbSum_Leave, so the amount stays in a parseable
        /// two-decimal form whenever the box is validated.
        /// </summary>
        private void tbSum_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbSum.Text.Trim(new char[] { '.' }).Equals(string.Empty))
            {
                tbSum.Text = "0";
            }

            double sum;
            if (double.TryParse(tbSum.Text, out sum))
            { tbSum.Text = sum.ToString("F2"); }
        }

        /// <summary>
        /// Report totals come back from the device manager. ECRID, ReceiptID and ReceiptDate are
        /// read from it afterwards for the log entry.
        /// </summary>
        private void PrintReport(TReports reportType, ReceiptTypes receiptType)
        {
            double total = printManager.PrintReport(reportType, string.Empty, string.Empty);
            UpdateTextBox(new ReceiptResult() { Total = total, ReceiptType = (int)receiptType, ECRID = printManager.ECRID, ReceiptID = printManager.ReceiptID.ToString(), ReceiptDate = printManager.ReceiptDate });
        }
        #endregion

        /// <summary>
        /// Passing fromButton makes the form visible again after the settings dialog closes.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            this.ShowSettings(fromButton: true);
        }

    }
}
