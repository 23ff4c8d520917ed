/*
 * Web-facing WCF service for point-of-sale devices: fiscal printers, a customer display and a
 * scale, plus HTML help pages. Each operation logs the caller and its arguments with
 * SaveLastRequest, undoes UTF-8 mis-decoding for certain GET clients, creates a fresh device
 * manager for the call and returns a short result. GetMessage is the main path: it deserializes a
 * Receipt from XML, dispatches on its type, fills a ReceiptResult, raises StateChanged and returns
 * the result as XML. PostMessage reads the request body and hands it to GetMessage. The display
 * and scale operations use the service's Country, while GetMessage uses the receipt's own country.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Text;
using System.Windows.Forms;
using static Telbebex.RemotePrintServices.CommonEnums;
using MessageForTestConnection;
using static ErrorHandling.LoggerHandler;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServices.Helpers;
using Telbebex.RemotePrintServices.Models;

namespace Telbebex.RemotePrintServices
{
    /// <summary>
    /// One shared instance serves every call, one call at a time. Country, Language and the event
    /// are shared by all clients, and device operations from this service never overlap.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PrintService : IPrintService
    {
        public event EventHandler<StateChangedEventArgs> StateChanged;

        private static Assembly thisasm;
        private static Module module;

        /// <summary>
        /// Starts with Bulgaria as the country. It also stores this assembly and its first module
        /// in statics, which the error-logging calls below pass to CreateErrorMessage.
        /// </summary>
        public PrintService()
        {
            country = TCountry.Bulgaria;
            Thisasm = Assembly.GetExecutingAssembly();
            Module = typeof(PrintService).Assembly.GetModules()[0];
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

        private TCountry country;

        /// <summary>
        /// Selects the country for the display and scale device managers. GetMessage ignores it and
        /// builds its manager from the receipt's Country value.
        /// </summary>
        public TCountry Country
        {
            get {
                return country;
            }
            set
            {
                country = value;
            }
        }

        private TLanguages language;

        /// <summary>
        /// Info reads this to choose the "bg" or "en" documentation folder. Nothing in this class
        /// assigns it, so it keeps the enum default unless set from outside.
        /// </summary>
        public TLanguages Language
        {
            get
            {
                return language;
            }
            set
            {
                language = value;
            }
        }

        /// <summary>
        /// Raised for both successful and failed GetMessage calls. On failure, only Error is
        /// filled.
        /// </summary>
        private void RaiseStateChanged(ReceiptResult result)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new StateChangedEventArgs() { Result = result });
            }
        }

        #region Support methods
        /// <summary>
        /// Decodes the string from UTF-8 string.
        /// </summary>
        /// <param name="utf8String">The UTF-8 string.</param>
        public string DecodeFromUtf8(string utf8String)
        {
            // copy the string as UTF-8 bytes.
            byte[] utf8Bytes = new byte[utf8String.Length];
            // Each char is narrowed to one byte, which reverses text whose UTF-8 bytes were read
            // one char per byte. Example: the chars 0xC3 0xA9 become bytes C3 A9, which decode to
            // "é". Invalid byte sequences decode to replacement characters.
            for (int i = 0; i < utf8String.Length; ++i)
            {
                utf8Bytes[i] = (byte)utf8String[i];
            }

            string decoded = Encoding.UTF8.GetString(utf8Bytes, 0, utf8Bytes.Length);
            // If decoding leaves only whitespace or nothing, the input is returned unchanged
            // instead.
            if (string.IsNullOrWhiteSpace(decoded))
            {
                decoded = utf8String;
            }
            return decoded;
        }
        #endregion

        /// <summary>
        /// Decoding happens only for GET requests inside a web operation context. Calls outside
        /// such a context, and all POST bodies, including those routed through PostMessage, pass
        /// through unchanged. The referer test is case-insensitive. The User-Agent tests are
        /// case-sensitive.
        /// </summary>
        private string DecodeInputMessage(string inputMessage)
        {
            var webctx = WebOperationContext.Current;
            bool decode = false;
            if (webctx != null)
            {
                var userAgent = webctx.IncomingRequest.Headers["User-Agent"];

                var referer = webctx.IncomingRequest.Headers["Referer"];

                if (webctx.IncomingRequest.Method == "GET")
                {
                    if (!string.IsNullOrEmpty(referer) && userAgent != null)
                    {
                        if (referer.ToLowerInvariant().Contains("pos-portal.example") || referer.ToLowerInvariant().Contains("pos-shop.example"))
                        {
                            decode = userAgent.Contains("Trident");
                        }
                    }

                    // A User-Agent containing "VB6.0" triggers decoding whatever the referer is.
                    if (!decode && userAgent != null && userAgent.Contains("VB6.0"))
                    {
                        decode = true;
                    }
                }
            }

            if (decode)
            {
                inputMessage = DecodeFromUtf8(inputMessage);
            }

            return inputMessage;
        }

        private string CallerAddress()
        {
            // Mono's GET requests carry no remote endpoint property.
            object property;
            // If the property is missing or of another type, the address is logged as an empty
            // string.
            OperationContext.Current.IncomingMessageProperties.TryGetValue(RemoteEndpointMessageProperty.Name, out property);
            string host = property is RemoteEndpointMessageProperty ? ((RemoteEndpointMessageProperty)property).Address : string.Empty;
            return host;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="inputMessage">The input message.</param>
        public string GetMessage(string inputMessage)
        {
            // A null message is treated as empty, which then fails deserialization and yields the
            // format error below.
            if (inputMessage == null)
            {
                inputMessage = string.Empty;
            }
          
            string strLog = string.Format("inputMessage={0}", inputMessage);

            SaveLastRequest(this.CallerAddress(), "GetMessage", strLog, TestConnection.GetVersion());


            ReceiptResult ret;
            try
            {
                
                ret = new ReceiptResult();
                // The XML is first decoded for qualifying GET clients. A result of null means it
                // could not be read as a Receipt.
                Receipt receipt = MI_XMLSerializerGeneric.DeSerializeObjectFromString<Receipt>(DecodeInputMessage(inputMessage));
                // In this case only Error is set. The other result fields keep their defaults, and
                // no device is touched.
                if (receipt == null)
                {
                    ret.Error = "String is incorrect format!";
                }
                else
                {
                    bool printedSuccessful = false;

                    // The manager's country comes from the receipt. The identifying fields are
                    // echoed into the result so callers can match the reply to their request.
                    DeviceManager.PrintersDeviceManager deviceManager = new DeviceManager.PrintersDeviceManager((TCountry)receipt.Country);
                    ret.Country = receipt.Country;
                    ret.Acct = receipt.Acct;
                    ret.Opertype = receipt.Opertype;
                    ret.ReceiptType = receipt.ReceiptType;
                    ret.Error = string.Empty;
                    ret.Total = receipt.Total;
                    // A receipt type not listed here leaves printedSuccessful false and Error
                    // empty. The reply then has no ECRID or receipt data, but reports no error
                    // either.
                    switch ((ReceiptTypes)ret.ReceiptType)
                    {
                        case ReceiptTypes.FiscalReceipt:
                        case ReceiptTypes.NonFiscalReceipt:
                        case ReceiptTypes.RefundReceipt:

                            if (deviceManager.PrintReceipt(receipt))
                            {
                                printedSuccessful = true;
                            }
                            else
                            {
                                ret.Error = "Receipt not printed!";
                            }
                            break;

                        case ReceiptTypes.XReport:

                            // For reports, Total in the reply is replaced with the value
                            // PrintReport returns, not the one sent in the receipt.
                            ret.Total = deviceManager.PrintReport(TReports.XReport, string.Empty, string.Empty);
                            printedSuccessful = true;

                            break;

                        case ReceiptTypes.ZReport:

                            ret.Total = deviceManager.PrintReport(TReports.ZReport, string.Empty, string.Empty);
                            printedSuccessful = true;

                            break;

                        // Pay-in and pay-out take the amount from the receipt's Total. These
                        // branches count as successful once the call returns without throwing.
                        case ReceiptTypes.PayIn:

                            deviceManager.PayIn(receipt.Total);
                            printedSuccessful = true;

                            break;

                        case ReceiptTypes.Payout:

                            deviceManager.PayOut(receipt.Total);
                            printedSuccessful = true;

                            break;

                        case ReceiptTypes.ExtendedReport:

                            // ExtendedReport must be present for this type. A missing one throws
                            // and returns the error reply. An unlisted report kind behaves like an
                            // unknown receipt type.
                            switch ((TReports)receipt.ExtendedReport.Report)
                            {
                                case TReports.EJReport:
                                    ret.Total = deviceManager.PrintReport(TReports.EJReport, string.Empty, string.Empty);
                                    ret.ExtendedReportType = receipt.ExtendedReport.Report;
                                    printedSuccessful = true;
                                    break;
                                case TReports.PeriodReportShort:
                                    // From and To are OLE Automation date numbers. The fractional
                                    // part is the time of day, so .5 is noon. They are passed as
                                    // strings formatted with the current culture.
                                    ret.Total = deviceManager.PrintReport(TReports.PeriodReportShort, DateTime.FromOADate(receipt.ExtendedReport.From).ToString(), DateTime.FromOADate(receipt.ExtendedReport.To).ToString());
                                    ret.ExtendedReportType = receipt.ExtendedReport.Report;
                                    printedSuccessful = true;
                                    break;
                                case TReports.PeriodReportLong:
                                    ret.Total = deviceManager.PrintReport(TReports.PeriodReportLong, DateTime.FromOADate(receipt.ExtendedReport.From).ToString(), DateTime.FromOADate(receipt.ExtendedReport.To).ToString());
                                    ret.ExtendedReportType = receipt.ExtendedReport.Report;
                                    printedSuccessful = true;
                                    break;
                                case TReports.NumberReportShort:
                                    // Number-range reports pass From and To unchanged as number
                                    // strings, with no date conversion.
                                    ret.Total = deviceManager.PrintReport(TReports.NumberReportShort, receipt.ExtendedReport.From.ToString(), receipt.ExtendedReport.To.ToString());
                                    ret.ExtendedReportType = receipt.ExtendedReport.Report;
                                    printedSuccessful = true;
                                    break;
                                case TReports.NumberReportLong:
                                    ret.Total = deviceManager.PrintReport(TReports.NumberReportLong, receipt.ExtendedReport.From.ToString(), receipt.ExtendedReport.To.ToString());
                                    ret.ExtendedReportType = receipt.ExtendedReport.Report;
                                    printedSuccessful = true;
                                    break;
                                default:
                                    break;
                            }

                            break;
                    }

                    // Device identifiers and the receipt number and date are copied only after a
                    // successful operation, and are read from the same manager that did the work.
                    if (printedSuccessful)
                    {
                        ret.ECRID = deviceManager.ECRID;
                        ret.ReceiptID = deviceManager.ReceiptID.ToString();
                        ret.ReceiptDate = deviceManager.ReceiptDate;
                    }
                }

                // The event fires before serialization. Only this path records the response with
                // SaveLastResponse.
                this.RaiseStateChanged(ret);
                string result = MI_XMLSerializerGeneric.SerializeObjectToString(ret);
                // Save last response content

                SaveLastResponse("GetMessage", result, TestConnection.GetVersion());
                return result;
            }
            catch (Exception ex)
            {
                // Any exception, including from deserialization or a missing ExtendedReport, is
                // logged. The caller then gets a fresh ReceiptResult carrying only the exception
                // message, so receipt fields are not echoed back.
                LogFileWrite(CreateErrorMessage(ex, string.Empty, string.Empty, string.Empty, Thisasm, TestConnection.GetVersion(), Module), true);
                ReceiptResult error = new ReceiptResult();
                error.Error = ex.Message;
                this.RaiseStateChanged(error);
                return MI_XMLSerializerGeneric.SerializeObjectToString(error);
            }
        }

        /// <summary>
        /// Posts the message.
        /// </summary>
        /// <param name="data">The data.</param>
        public string PostMessage(Stream data)
        {
            StreamReader reader = new StreamReader(data);
            // The whole body is read as text before the declaration is rewritten. Since the
            // request is POST, GetMessage's decoding step leaves it untouched.
            string inputMessage = reader.ReadToEnd();
            // Replace the ANSI encoding declaration with UTF-8
            inputMessage = inputMessage.Replace("encoding=\"ANSI\"", "encoding=\"UTF-8\"");
            return this.GetMessage(inputMessage);
        }

        /// <summary>
        /// Test service function.
        /// </summary>
        public string Test()
        {
            // Logs the call like the others and returns the fixed connection-test message.
            SaveLastRequest(this.CallerAddress(), "Test", string.Empty, TestConnection.GetVersion());

            return TestConnection.GetMessageForTestConnection();
        }

        /// <summary>
        /// Clears the display text.
        /// </summary>
        public string DisplayClearText()
        {
            string strLog = "DisplayClearText";
            SaveLastRequest(this.CallerAddress(), "DisplayClearText", strLog, TestConnection.GetVersion());
            // A new manager is made per call, so the last-sent-text memory in
            // DisplaysDeviceManager does not carry over between requests. The returned string is
            // the same text that was logged.
            DeviceManager.DisplaysDeviceManager deviceManager = new DeviceManager.DisplaysDeviceManager(this.Country);

            deviceManager.Clear();
            return strLog;
        }

        /// <summary>
        /// Shows the text.
        /// </summary>
        /// <param name="text">The text.</param>
        public string DisplaySetText(string text)
        {
            // Decoding happens before logging, so the log shows the repaired text. SendText then
            // cuts and wraps it to two display rows.
            text = DecodeInputMessage(text);
            string strLog = string.Format("Text={0}", text);
            SaveLastRequest(this.CallerAddress(), "DisplaySetText", strLog, TestConnection.GetVersion());
            DeviceManager.DisplaysDeviceManager deviceManager = new DeviceManager.DisplaysDeviceManager(this.Country);

            deviceManager.SendText(text);
            return strLog;
        }

        /// <summary>
        /// Gets the quantity.
        /// </summary>
        /// <param name="price">The price.</param>
        /// <param name="description">The description.</param>
        public double ScaleGetQuantity(double price, string description)
        {
            description = DecodeInputMessage(description);
            string strLog = string.Format("Price={0}, Description={1}", price, description);
            SaveLastRequest(this.CallerAddress(), "ScaleGetQuantity", strLog, TestConnection.GetVersion());
            // Returns the scale manager's value directly, with no error handling in this method.
            DeviceManager.ScalesDeviceManager deviceManager = new DeviceManager.ScalesDeviceManager(this.Country);

            return deviceManager.GetQuantity(price, description);
        }

        /// <summary>
        /// Items programing
        /// </summary>
        public string ScaleItemPrograming(string code, string name, double quantity, double price, string barcode, string description)
        {
            // Only the four string arguments are decoded. Quantity and price pass through as
            // received.
            code = DecodeInputMessage(code);
            name = DecodeInputMessage(name);
            barcode = DecodeInputMessage(barcode);
            description = DecodeInputMessage(description);
            string strLog = string.Format("Code={0}, Name={1}, Quantity={2}, Price={3}, Barcode={4}, Description={5}",
                code, name, quantity, price, barcode, description);
            SaveLastRequest(this.CallerAddress(), "ScaleItemPrograming", strLog, TestConnection.GetVersion());
            DeviceManager.ScalesDeviceManager deviceManager = new DeviceManager.ScalesDeviceManager(this.Country);

            deviceManager.ItemPrograming(code, name, quantity, price, barcode, description);
            return strLog;
        }

        /// <summary>
        /// Receives the user documentation files
        /// </summary>
        public Stream Info(string name)
        {
            string htmlfile = "Index";
            Stream thefile = null;
            // Maps a request path to a help page name. Any name not listed, including null, serves
            // "Index".
            switch (name)
            {
                case "Help":
                    htmlfile = "ApiGroups";
                    break;
                case "Api/GetMessage_inputMessage":
                    htmlfile = "GetMessage";
                    break;
                case "Api/PostMessage":
                    htmlfile = "PostMessage";
                    break;
                case "Api/DisplayClearText":
                    htmlfile = "DisplayClearText";
                    break;
                case "Api/DisplaySetText_text":
                    htmlfile = "DisplaySetText";
                    break;
                case "Api/ScaleGetQuantity_price_description":
                    htmlfile = "ScaleGetQuantity";
                    break;
                case "Api/ScaleItemProgramming_code_name_quantity_price_barcode_description":
                    htmlfile = "ScaleItemProgramming";
                    break;
            }

            try
            {
                // The path is StartupPath\Documentation\bg or en\<page>.html, with "bg" only for
                // BulgarianLanguage.
                string startupPath = string.Format(Application.StartupPath+ "\\Documentation\\{0}\\", Language == TLanguages.BulgarianLanguage ? "bg" : "en");
                string fileName = string.Format("{0}{1}.html", startupPath, htmlfile);
                
                thefile = new FileStream(fileName, FileMode.Open);
            }
            catch (Exception)
            {
                // If the file cannot be opened, the reply is marked 404 and a null stream is
                // returned.
                WebOperationContext.Current.OutgoingResponse.SetStatusAsNotFound();
            }
            // The content type is set to HTML on both the found and not-found paths.
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
            return thefile;
        }
    }
}
