using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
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
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", name);
        }

        [Fact]
        public void CertificateIsMadeStoredAndBound()
        {
            int port = Program.Setup.Settings.ServicePortHttps;
            Program.Setup.Settings.ServicePortHttps = 18443;
            try
            {
                CertificateServices certificates = new CertificateServices();

                certificates.GnerateCert();

                string thumbprint = Program.Setup.Settings.Thumbprint;
                X509Certificate2 pfx = new X509Certificate2(Program.Setup.Settings.OutputCertFileName, Program.Setup.Settings.CertPFXPassword);
                Assert.Equal(thumbprint, pfx.Thumbprint);
                Assert.True(pfx.HasPrivateKey);
                Assert.True(certificates.CheckForExistingCertificate(thumbprint));
                Assert.Equal(pfx.RawData, File.ReadAllBytes(MonoFile("httplistener/18443.cer")));
                Assert.True(File.Exists(MonoFile("httplistener/18443.pvk")));
                Assert.Contains(thumbprint, File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Telbebex", "Device Test Tool", "DeviceManagerRemote.cfg")));
            }
            finally
            {
                Program.Setup.Settings.ServicePortHttps = port;
                Program.Setup.Save();
            }
        }

        [Fact]
        public void UnknownThumbprintIsNoCertificate()
        {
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
                Assert.Equal("English", Dictionary.GetResource("str" + TLanguages.EnglishLanguage));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("RU");
                Assert.Equal("Изход", Dictionary.GetResource("mnuExit"));
                Assert.Equal(string.Empty, Dictionary.GetResource("noSuchKey"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Theory]
        [InlineData(TLanguages.BulgarianLanguage, "bg")]
        [InlineData(TLanguages.EnglishLanguage, "en")]
        public void ProgramServesHttpsAndItsHelpInTheLanguageOfTheSettings(TLanguages language, string code)
        {
            Program.Setup.Settings.Language = (int)language;
            Program.Setup.Save();
            string address = string.Format("https://localhost:{0}/", Program.Setup.Settings.ServicePortHttps);
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            ProcessStartInfo start = new ProcessStartInfo("mono", "Telbebex.exe") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
            using (Process program = Process.Start(start))
            using (WebClient client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                try
                {
                    string test = null;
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

                    Assert.Contains("Connection OK", test);
                    Assert.Equal("*", client.ResponseHeaders["Access-Control-Allow-Origin"]);
                    Assert.Contains("<html lang=\"" + code + "\">", client.DownloadString(address + "Help"));
                }
                finally
                {
                    program.Kill();
                    program.WaitForExit();
                    Program.Setup.Settings.Language = (int)TLanguages.BulgarianLanguage;
                    Program.Setup.Save();
                }
            }
        }
    }
}
