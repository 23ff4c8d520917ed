/*
 * Hosts the print service on localhost port 18080 and calls its HTTP methods with WebClient. The
 * constructor saves a printer, a display and a scale model, each tied to a file in a fresh folder.
 * It also records every result the service raises through StateChanged, then opens the host.
 * Dispose closes the host, which frees the port for the next test. Each answer is an XML element
 * whose text is itself a serialized ReceiptResult, and Result unwraps it.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.Linq;
using Telbebex.RemotePrintServices;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServices.Helpers;
using Telbebex.RemotePrintServices.Models;
using Xunit;
using static Telbebex.RemotePrintServices.CommonEnums;

namespace Tests
{
    /// <summary>
    /// The service's API over a WebServiceHost on a loopback port, with the driver's stand-in.
    /// </summary>
    public sealed class PrintServiceTests : IDisposable
    {
        /// <summary>
        /// Public so that the status window tests can call the same host.
        /// </summary>
        public const string Address = "http://localhost:18080/";
        /// <summary>
        /// One item of 4 at 2.50 makes the total of 10 that is paid in cash; the Acct of 5 comes
        /// back in the result.
        /// </summary>
        private const string SaleXml = "<Receipt><ReceiptType>0</ReceiptType><Acct>5</Acct><Total>10</Total>"
            + "<Items><Item><Code>1</Code><Name>Bread</Name><Price>2.5</Price><Quantity>4</Quantity><TaxGroup>B</TaxGroup></Item></Items>"
            + "<Payment><Cash>10</Cash></Payment></Receipt>";

        private readonly string folder = Machine.NewFolder();
        private readonly PrintService service = new PrintService();
        private readonly WebServiceHost host;
        /// <summary>
        /// The last result passed to StateChanged, which the tests read after the request has
        /// returned.
        /// </summary>
        private ReceiptResult raised;

        public PrintServiceTests()
        {
            Machine.Configure(new PrintersDeviceManager(TCountry.Bulgaria), 1, Path.Combine(folder, "printer.txt"));
            Machine.Configure(new DisplaysDeviceManager(TCountry.Bulgaria), 4, Path.Combine(folder, "display.txt"));
            Machine.Configure(new ScalesDeviceManager(TCountry.Bulgaria), 5, Path.Combine(folder, "scale.txt"));
            service.StateChanged += (s, e) => raised = e.Result;
            host = Open(service);
        }

        /// <summary>
        /// Also used by the status window tests. The endpoint's relative address is empty, so each
        /// method sits directly under Address.
        /// </summary>
        public static WebServiceHost Open(PrintService service)
        {
            WebServiceHost host = new WebServiceHost(service, new Uri(Address));
            host.AddServiceEndpoint(typeof(IPrintService), new WebHttpBinding(), string.Empty);
            host.Open();
            return host;
        }

        public void Dispose()
        {
            host.Close();
        }

        private string Printed => File.ReadAllText(Path.Combine(folder, "printer.txt"));

        private static string Get(string path)
        {
            // UTF-8 decoding, so any non-ASCII text in the answers is read correctly.
            using (WebClient client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                return client.DownloadString(Address + path);
            }
        }

        public static ReceiptResult Result(string answer)
        {
            // Parse reads the outer element, and its Value is the serialized ReceiptResult inside
            // it.
            return MI_XMLSerializerGeneric.DeSerializeObjectFromString<ReceiptResult>(XElement.Parse(answer).Value);
        }

        private static ReceiptResult Send(string receipt)
        {
            // The receipt is escaped because it travels in the query string.
            return Result(Get("GetMessage?inputMessage=" + Uri.EscapeDataString(receipt)));
        }

        [Fact]
        public void FiscalReceiptByPost()
        {
            string answer;
            using (WebClient client = new WebClient())
            {
                // Sent as plain text with a declaration that names the ANSI encoding, which the
                // service must accept.
                client.Headers[HttpRequestHeader.ContentType] = "text/plain";
                answer = client.UploadString(Address + "PostMessage", "<?xml version=\"1.0\" encoding=\"ANSI\"?>" + SaleXml);
            }

            ReceiptResult result = Result(answer);
            Assert.Equal(string.Empty, result.Error);
            Assert.Equal(10, result.Total);
            Assert.Equal("1", result.ReceiptID);
            Assert.Equal("ECR000001", result.ECRID);
            Assert.Contains("TOTAL 10.00", Printed);
            // StateChanged had already stored the result by the time the answer came back.
            Assert.Equal("1", raised.ReceiptID);
        }

        [Fact]
        public void FiscalReceiptByGet()
        {
            ReceiptResult result = Send(SaleXml);

            Assert.Equal(string.Empty, result.Error);
            Assert.Equal(5, result.Acct);
            Assert.Contains("1 Bread 4.000 x 2.50 = 10.00 B", Printed);
        }

        [Fact]
        public void TextThatIsNotAReceiptIsAnError()
        {
            // Well-formed XML whose root is not Receipt is answered with this error, and the same
            // error reaches StateChanged.
            Assert.Equal("String is incorrect format!", Send("<Order/>").Error);
            Assert.Equal("String is incorrect format!", raised.Error);
        }

        [Fact]
        public void ReportsAnswerTheirTotals()
        {
            // A sale first, so that the type 3 and type 7 requests have a total of 10 to report.
            Send(SaleXml);

            Assert.Equal(10, Send("<Receipt><ReceiptType>3</ReceiptType></Receipt>").Total);
            ReceiptResult journal = Send("<Receipt><ReceiptType>7</ReceiptType><ExtendedReport><Report>2</Report></ExtendedReport></Receipt>");
            Assert.Equal(10, journal.Total);
            // Report 2 inside ExtendedReport comes back as the EJReport type, and the electronic
            // journal is printed.
            Assert.Equal((int)TReports.EJReport, journal.ExtendedReportType);
            Assert.Contains("ELECTRONIC JOURNAL", Printed);
        }

        [Fact]
        public void PayIn()
        {
            ReceiptResult result = Send("<Receipt><ReceiptType>5</ReceiptType><Total>25</Total></Receipt>");

            Assert.Equal(string.Empty, result.Error);
            Assert.Contains("PAY IN 25.00", Printed);
        }

        [Fact]
        public void DisplayText()
        {
            // The answer echoes the text and the display file holds exactly that text; clearing
            // empties the file.
            Assert.Contains("Text=Hello", Get("DisplaySetText?text=Hello"));
            Assert.Equal("Hello", File.ReadAllText(Path.Combine(folder, "display.txt")));

            Get("DisplayClearText");
            Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(folder, "display.txt")));
        }

        [Fact]
        public void ScaleQuantity()
        {
            // The scale reads its weight from this file, so 0.750 comes back as 0.75.
            File.WriteAllText(Path.Combine(folder, "scale.txt"), "0.750\n");

            Assert.Equal("0.75", XElement.Parse(Get("ScaleGetQuantity?price=3&description=Apples")).Value);
        }

        [Fact]
        public void TestAnswersTheVersion()
        {
            Assert.Contains("Connection OK. Version 1.0.0.0", Get("Test"));
        }
    }
}
