/*
 * Starts the print service host as a single instance. It loads settings, waits for a closing copy
 * of itself, shows a splash screen and makes sure a certificate exists. It then hosts one
 * PrintService object on an https and an http REST endpoint and runs MainForm until that closes.
 * Exceptions raised after the host is built are logged rather than shown, and the host is disposed
 * on every way out of Main.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using ErrorHandling;
using Telbebex.PrintServiceHost.Common;
using Telbebex.PrintServiceHost.CertificateService;
using Telbebex.PrintServiceHost.Extensions;
using Telbebex.RemotePrinter.SplashScreen;
using Telbebex.RemotePrintServices;
using Telbebex.RemotePrintServicesHost;
using Telbebex.RemotePrintServicesHost.Common;
using MessageForTestConnection;
using Telbebex.Resources;
using System.Diagnostics;

namespace Telbebex.PrintServiceHost
{
    internal class Program
    {        
        #region Fields
        private static Setup setup;
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Setup.Load();
            // An instance that is still closing, as after a restart, is given five seconds to exit.
            for (int wait = 0; wait < 20 && Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1; wait++)
                Thread.Sleep(250);
            // Counts every process with this executable's name, this one included, so more than
            // one means another copy is still running. Main then returns before any splash screen
            // or host is created.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                MessageBox.Show(
                    string.Format(Dictionary.GetResource("strApplicationAlreadyStarted"), ProductIdentifiers.ProductName),
                    Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
                return;
            }
            SplashScreen.ShowSplashScreen(TestConnection.GetVersion());
            Application.DoEvents();
            
            SplashScreen.SetStatus(Dictionary.GetResource("strInitialize"));
            // Each status stays visible for 750 ms. With these two sleeps and one before MainForm,
            // startup pauses 2.25 s, or 3 s when a certificate has to be made.
            Thread.Sleep(750);
            SplashScreen.SetStatus(Dictionary.GetResource("strLoadDrivers"));
            Thread.Sleep(750);
            CertificateServices certificateServices = new CertificateServices();
            // If no certificate matches the configured thumbprint, a new one is generated before
            // the https host is built and opened.
            if (!certificateServices.CheckForExistingCertificate(Setup.Settings.Thumbprint))
            {
                LoggerHandler.LogFileWrite(DateTime.Now.ToString(), false);
                LoggerHandler.LogFileWrite("Подготовка за създаване на сертификат...", false);
                certificateServices.GenerateCert();
                SplashScreen.SetStatus(Dictionary.GetResource("strLoadCertificate"));
                Thread.Sleep(750);
            }
            PrintService printService = new PrintService();
            // The stored integers are cast to the enums without a range check, so an undefined
            // number is kept as is and an unset setting becomes the enum's zero value.
            printService.Country = (CommonEnums.TCountry)Setup.Settings.Country;
            printService.Language = (CommonEnums.TLanguages)Setup.Settings.Language;
            // Passing an object rather than a type makes the host serve every request with this
            // one PrintService, the same instance MainForm receives later.
            WebServiceHost webServiceHost = new WebServiceHost(printService, new Uri(string.Format("https://{0}:{1}", Setup.Settings.Localhost, setup.Settings.ServicePortHttps)));

            try
            {
                // Https binding configuration
                WebHttpBinding httpsBinding = new WebHttpBinding(WebHttpSecurityMode.Transport);
                httpsBinding.CrossDomainScriptAccessEnabled = true;
                httpsBinding.Security.Mode = WebHttpSecurityMode.Transport;
                httpsBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                httpsBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                // By default, a WCF transport channel limits message sizes
                // to a max size of 65 KB to prevent denial of service
                // attacks. If you need to send larger messages (e.g. large
                // data sets), then you should override this value to an
                // appropriate value.
                SetBufferSize(httpsBinding);

                // Http binding configuration
                WebHttpBinding httpBinding = new WebHttpBinding();
                httpBinding.CrossDomainScriptAccessEnabled = true;
                httpBinding.Security.Mode = WebHttpSecurityMode.None;
                SetBufferSize(httpBinding);

                // Behavior configuration
                WebHttpBehavior behavior = new WebHttpBehavior();

                // Endpoint for https.
                ServiceEndpoint httpsEndpoint = webServiceHost.AddServiceEndpoint(
                    typeof(IPrintService),
                    httpsBinding,
                    string.Empty);

                // Set Endpoint for https
                EndpointAddress defaultAddress = new EndpointAddress(
                        new Uri(string.Format("https://{0}:{1}", Setup.Settings.Localhost, setup.Settings.ServicePortHttps)));
                // The https endpoint is added with an empty relative address and then pointed
                // explicitly at the same https URI as the host's base address.
                httpsEndpoint.Address = defaultAddress;

                // Endpoint for http
                ServiceEndpoint httpEndpoint = webServiceHost.AddServiceEndpoint(
                    typeof(IPrintService),
                    httpBinding,
                    string.Format("http://{0}:{1}", Setup.Settings.Localhost, setup.Settings.ServicePortHttp));

                // Select the response format automatically.
                behavior.AutomaticFormatSelectionEnabled = true;

                // Add behavior for https
                httpsEndpoint.Behaviors.Add(behavior);
                httpsEndpoint.Behaviors.Add(new EnableCorsEndpointBehavior());

                // Find returns null when the description has no ServiceDebugBehavior; this line
                // would then throw, and the catch would log it before the host is opened.
                webServiceHost.Description.Behaviors.Find<ServiceDebugBehavior>().HttpsHelpPageEnabled = false;

                webServiceHost.Open();

                Application.EnableVisualStyles();
                SplashScreen.SetStatus(Dictionary.GetResource("strStartService"));
                Thread.Sleep(750);
                MainForm form = new MainForm(printService);
                // Run blocks until MainForm closes; the host stays open all that time and is
                // disposed afterwards in finally.
                Application.Run(form);
                if (form.ToRestart)
                {
                    // Restart launches a new copy while this one is still exiting. The wait loop
                    // at the top of Main lets that copy get past the single-instance check.
                    Application.Restart();
                }
            }
            catch (Exception ex)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                string errTxt = LoggerHandler.CreateErrorMessage(ex, "", "", "", executingAssembly);
                LoggerHandler.LogFileWrite(errTxt, true);
            }
            finally
            {
                ((IDisposable)webServiceHost)?.Dispose();
            }
        }

        /// <summary>
        /// The setting of the buffer size and message buffers in the service.
        /// </summary>
        /// <param name="binding">network protocol configuration</param>
        private static void SetBufferSize(WebHttpBinding binding)
        {
            // Set transfer mode.
            binding.TransferMode = TransferMode.Buffered;
            // Set buffer size.
            binding.MaxBufferSize = ProductIdentifiers.MaxMessageSize;
            // In buffered mode WCF requires MaxBufferSize and MaxReceivedMessageSize to be equal,
            // so both take the same limit.
            binding.MaxReceivedMessageSize = ProductIdentifiers.MaxMessageSize;
            binding.MaxBufferPoolSize = ProductIdentifiers.MaxMessageSize;
            // Set quotas.
            binding.ReaderQuotas.MaxArrayLength = ProductIdentifiers.MaxMessageSize;
            binding.ReaderQuotas.MaxStringContentLength = ProductIdentifiers.MaxMessageSize;
        }

        /// <summary>
        /// Gets the setup parameters.
        /// </summary>
        public static Setup Setup
        {
            get
            {
                // The Setup object is created on first read and kept for the life of the process,
                // so Main and the converters all share one instance.
                if (setup == null)
                {
                    setup = new Setup();
                    // Load the devices in the application's language.
                    _ = setup.Printers;
                }
                return setup;
            }
        }
    }
}
