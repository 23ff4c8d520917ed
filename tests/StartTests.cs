/*
 * Tests the program's start-up pieces: certificate creation and lookup, localized texts, and the
 * program itself run under Mono answering https requests. Program.Setup.Settings is static and is
 * saved to disk, so tests that change the port or the language set it back and save in finally.
 * The process tests start Telbebex.exe, then poll its Test address until it answers before
 * checking anything else.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Telbebex.PrintServiceHost;
using Telbebex.PrintServiceHost.CertificateService;
using Telbebex.Resources;
using Xunit;
using static Telbebex.RemotePrintServices.CommonEnums;

namespace Tests
{
    /// <summary>
    /// The program's start: its certificate, its texts, and the program itself serving https.
    /// </summary>
    public class StartTests
    {
        private static string MonoFile(string name)
        {
            // The certificate test expects the listener's per-port certificate and key files to be
            // written under this folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", name);
        }

        [Fact]
        public void CertificateIsMadeStoredAndBound()
        {
            int port = Program.Setup.Settings.ServicePortHttps;
            // A fixed port makes the .cer and .pvk file names checked below predictable, for
            // example 18443.cer.
            Program.Setup.Settings.ServicePortHttps = 18443;
            try
            {
                CertificateServices certificates = new CertificateServices();

                // After this call, Settings.Thumbprint holds the thumbprint of the certificate
                // just made.
                certificates.GenerateCert();

                string thumbprint = Program.Setup.Settings.Thumbprint;
                // Loads the PFX from OutputCertFileName with the password in the settings. It must
                // match the stored thumbprint and carry a private key.
                X509Certificate2 pfx = new X509Certificate2(Program.Setup.Settings.OutputCertFileName, Program.Setup.Settings.CertPFXPassword);
                Assert.Equal(thumbprint, pfx.Thumbprint);
                Assert.True(pfx.HasPrivateKey);
                // BouncyCastle parses the raw DER to reach the authority key identifier extension,
                // whose first issuer name must be a directory name.
                AuthorityKeyIdentifier authority = AuthorityKeyIdentifier.GetInstance(X509ExtensionUtilities.FromExtensionValue(
                    new X509CertificateParser().ReadCertificate(pfx.RawData).GetExtensionValue(X509Extensions.AuthorityKeyIdentifier)));
                Assert.Equal(GeneralName.DirectoryName, authority.AuthorityCertIssuer.GetNames()[0].TagNo);
                Assert.True(certificates.CheckForExistingCertificate(thumbprint));
                // The listener's .cer file must be byte-for-byte the DER of the PFX's certificate.
                Assert.Equal(pfx.RawData, File.ReadAllBytes(MonoFile("httplistener/18443.cer")));
                Assert.True(File.Exists(MonoFile("httplistener/18443.pvk")));
                // The program's configuration file under common application data must contain the
                // new thumbprint.
                Assert.Contains(thumbprint, File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Telbebex", "Device Test Tool", "DeviceManagerRemote.cfg")));
            }
            finally
            {
                Program.Setup.Settings.ServicePortHttps = port;
                // Saving persists the restored port for the later tests and for the program they
                // launch.
                Program.Setup.Save();
            }
        }

        [Fact]
        public void UnknownThumbprintIsNoCertificate()
        {
            // A thumbprint that matches no certificate yields false, not an exception.
            Assert.False(new CertificateServices().CheckForExistingCertificate("00"));
        }

        [Fact]
        public void TextsInBothLanguages()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("BG");
                Assert.Equal("Изход", Dictionary.GetResource("mnuExit"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("EN");
                Assert.Equal("Exit", Dictionary.GetResource("mnuExit"));
                // The key is "str" plus the enum member's name, here "strEnglishLanguage".
                Assert.Equal("English", Dictionary.GetResource("str" + TLanguages.EnglishLanguage));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("RU");
                // RU has no texts of its own here, so the expected result is the Bulgarian text.
                Assert.Equal("Изход", Dictionary.GetResource("mnuExit"));
                // A missing key gives an empty string.
                Assert.Equal(string.Empty, Dictionary.GetResource("noSuchKey"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        private static Process Start(string runtime = "mono")
        {
            // Without the shell, the returned Process is the runtime itself, so Kill stops the
            // program directly.
            return Process.Start(new ProcessStartInfo(runtime, "Telbebex.exe") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false });
        }

        /// <summary>
        /// The answer of the program's Test operation, or null when it does not answer within a minute.
        /// </summary>
        private static string Test(WebClient client, string address)
        {
            // Accepts any server certificate so the program's generated certificate passes
            // validation.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            string test = null;
            // Makes up to 120 tries 500 ms apart, about one minute. Connection failures while the
            // program starts are ignored, and the loop stops at the first answer.
            for (int i = 0; i < 120 && test == null; i++)
            {
                Thread.Sleep(500);
                try
                {
                    test = client.DownloadString(address + "Test");
                }
                catch (WebException)
                {
                }
            }
            return test;
        }

        [Theory]
        [InlineData(TLanguages.BulgarianLanguage, "bg")]
        [InlineData(TLanguages.EnglishLanguage, "en")]
        public void ProgramServesHttpsAndItsHelpInTheLanguageOfTheSettings(TLanguages language, string code)
        {
            // The language is saved before the start so the new process reads it.
            Program.Setup.Settings.Language = (int)language;
            Program.Setup.Save();
            string address = string.Format("https://localhost:{0}/", Program.Setup.Settings.ServicePortHttps);
            using (Process program = Start())
            using (WebClient client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                try
                {
                    Assert.Contains("Connection OK", Test(client, address));
                    // ResponseHeaders holds the headers of the last request, the Test call.
                    Assert.Equal("*", client.ResponseHeaders["Access-Control-Allow-Origin"]);
                    Assert.Contains("<html lang=\"" + code + "\">", client.DownloadString(address + "Help"));
                }
                finally
                {
                    // WaitForExit frees the port before the next test. The language is then set to
                    // Bulgarian, not to its earlier value.
                    program.Kill();
                    program.WaitForExit();
                    Program.Setup.Settings.Language = (int)TLanguages.BulgarianLanguage;
                    Program.Setup.Save();
                }
            }
        }

        [Fact]
        public void ProgramStartsWhileTheInstanceBeforeItIsStillClosing()
        {
            // Runs as start.sh runs it, from a copy of the Mono runtime named after the program, so
            // that each instance sees the other.
            string runtime = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Telbebex");
            // Overwrites any copy left from an earlier run.
            File.Copy("/usr/bin/mono", runtime, true);
            string address = string.Format("https://localhost:{0}/", Program.Setup.Settings.ServicePortHttps);
            Process later = null;
            using (Process earlier = Start(runtime))
            using (WebClient client = new WebClient())
            {
                try
                {
                    // The earlier instance must be answering before the later one is started.
                    Assert.NotNull(Test(client, address));
                    later = Start(runtime);
                    // As after a restart, the earlier instance ends after the later one has started.
                    Thread.Sleep(1000);
                    // After the earlier instance is killed, the later one must take over the port
                    // and answer.
                    earlier.Kill();
                    Assert.Contains("Connection OK", Test(client, address));
                }
                finally
                {
                    // later is null if a failure came before it started. Only processes still
                    // running are killed.
                    foreach (Process program in new[] { earlier, later })
                    {
                        if (program != null && !program.HasExited)
                        {
                            program.Kill();
                            program.WaitForExit();
                        }
                    }
                }
            }
        }
    }
}
