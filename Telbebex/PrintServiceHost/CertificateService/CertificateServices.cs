/*
 * Creates a self-signed RSA server-authentication certificate for the local machine with Bouncy
 * Castle, then installs it and binds it to the configured HTTPS port. GenerateCert drives the
 * whole sequence. It collects the machine name and one IPv4 address, and builds and signs the
 * certificate. It converts that certificate to an X509Certificate2 through an in-memory PKCS#12
 * store, writes a PFX file and adds it to the current user's My store. It imports the file with
 * certutil and runs netsh to reserve the URL and bind the certificate. Finally it saves the
 * thumbprint in the settings. Most steps log a message and update the splash screen, then pause
 * briefly. Any exception inside GenerateCert is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Asn1;
using Telbebex.RemotePrinter.SplashScreen;
using Telbebex.Resources;
using Telbebex.RemotePrintServicesHost.Common;
using ErrorHandling;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Telbebex.PrintServiceHost.CertificateService
{
    public class CertificateServices
    {
        #region General

        /// <summary>
        /// Passed to GenerateCertificate and from there to AddBasicConstraints, so the certificate
        /// is marked as an end entity that cannot sign other certificates.
        /// </summary>
        const bool isCertificateAuthority = false;
        /// <summary>
        /// These static fields are shared by every instance and filled by the constructor. They
        /// feed LoggerHandler.CreateErrorMessage, so an error formatted before any instance exists
        /// gets null assembly details.
        /// </summary>
        static Assembly thisasm;
        static System.Reflection.Module module;
        static string version;
        public static Assembly Thisasm
        {
            get { return thisasm; }
            // Assigning the same assembly returns early; otherwise the field is replaced. No other
            // state is touched.
            set
            {
                if (thisasm == value)
                    return;

                thisasm = value;
            }
        }

        public static System.Reflection.Module Module
        {
            get { return module; }
            set
            {
                if (module == value)
                    return;

                module = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each new instance overwrites the shared statics. The version is the ProductVersion of
        /// the executing assembly's file on disk, and the module is the assembly's first module.
        /// </summary>
        public CertificateServices()
        {
            thisasm = Assembly.GetExecutingAssembly();
            version = FileVersionInfo.GetVersionInfo(thisasm.Location).ProductVersion;
            Module = typeof(CertificateServices).Assembly.GetModules()[0];
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The order matters. ImportPfx and BindSSLCertificateToPort both reload the PFX from
        /// OutputCertFileName, so WriteCertificate must run first. The thumbprint is saved only if
        /// every earlier step completed without throwing.
        /// </summary>
        public void GenerateCert()
        {
            try
            {
                string computerName = GetComputerName();
                string subjectName = string.Format("CN={0}", computerName);

                // If the host has no IPv4 address this is an empty string, which is still passed
                // on as a subject alternative name.
                string ipv4Address = GetLocalIPAddresses();
                LoggerHandler.LogFileWrite(ipv4Address, false);

                // The certificate's alternative names are the machine name, the configured
                // localhost name and the IPv4 address. Its only extended usage is server
                // authentication.
                X509Certificate2 certificate = CreateSelfSignedCertificate(
                                                                            subjectName,
                                                                            new[] { computerName, Program.Setup.Settings.Localhost, ipv4Address },
                                                                            new[] { KeyPurposeID.IdKPServerAuth }
                                                                            );

                WriteCertificate(certificate, Program.Setup.Settings.OutputCertFileName);
                AddCertToStore(certificate, StoreName.My, StoreLocation.CurrentUser);

                ImportPfx(Program.Setup.Settings.OutputCertFileName, Program.Setup.Settings.CertPFXPassword);
                BindSSLCertificateToPort(Program.Setup.Settings.OutputCertFileName, Program.Setup.Settings.CertPFXPassword);

                // Persisting the thumbprint lets a later CheckForExistingCertificate call locate
                // this certificate.
                Program.Setup.Settings.Thumbprint = certificate.Thumbprint;
                Program.Setup.Save();

                LoggerHandler.LogFileWrite("Изтриване на сертификата от директорията...", false);
                LoggerHandler.LogFileWrite("Успешно създаден сертификат!", false);
            }
            catch (Exception exc)
            {
                string exception = LoggerHandler.CreateErrorMessage(exc, "", "", "", Thisasm, version, Module);
                LoggerHandler.LogFileWrite(exception, true);
            }
        }

        /// <summary>
        /// Looks in the current user's My store, where AddCertToStore writes. An empty result
        /// returns false.
        /// </summary>
        public bool CheckForExistingCertificate(string thumbprint)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection cers = store.Certificates;
                // validOnly is false, so a self-signed or expired certificate still matches as
                // long as the thumbprint is equal.
                X509Certificate2Collection currentCerts = cers.Find(X509FindType.FindByThumbprint, thumbprint, false);

                // No matching certificate was found
                if (currentCerts.Count == 0 || currentCerts == null)
                {
                    return false;
                }
                return true;
            }
            finally
            {
                // The finally block closes the store even when Find throws.
                store.Close();
            }
        }

        /// <summary>
        /// Reloads the certificate from the PFX only to read its thumbprint. It then runs four
        /// netsh commands in order. The two deletes clear any previous binding and URL reservation
        /// for the port before the adds run. Exit codes are not inspected, so a delete with nothing
        /// to remove does not stop the sequence.
        /// </summary>
        private void BindSSLCertificateToPort(string certPFXFilePath, string certPFXFilePathPassword)
        {
            LoggerHandler.LogFileWrite("Конфигуриране на сертификата...", false);

            int port = Program.Setup.Settings.ServicePortHttps;
            X509Certificate2 cert = new X509Certificate2(certPFXFilePath, certPFXFilePathPassword);

            string deletessl = string.Format(@"http delete sslcert ipport=0.0.0.0:{0}", port);
            string deleteacl = string.Format(@"http delete urlacl url=https://+:{0}/", port);
            string urlacl = string.Format(@"http add urlacl url=https://+:{0}/ user=EVERYONE", port);
            string ssl = string.Format(@"http add sslcert ipport=0.0.0.0:{0} certhash={1} appid={{{2}}}", port, cert.Thumbprint, Guid.NewGuid());

            List<string> commands = new List<string>() { deletessl, deleteacl, urlacl, ssl };

            // One Process object is reused. Its Arguments are replaced before each Start, and
            // WaitForExit keeps the commands strictly sequential.
            Process netshProcess = new Process();
            netshProcess.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "netsh");
            netshProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            foreach (string command in commands)
            {
                netshProcess.StartInfo.Arguments = command;
                netshProcess.Start();
                netshProcess.WaitForExit();
            }

            SplashScreen.SetStatus(Dictionary.GetResource("strConfigCertificate"));
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Runs certutil with -f and -p followed by -importpfx on the written PFX file. It waits
        /// for the process to exit but does not check its exit code.
        /// </summary>
        private void ImportPfx(string certFileName, string certPFXPassword)
        {
            LoggerHandler.LogFileWrite("Импортиране на сертификата...", false);
            // -f -p <password> -importpfx certFileName
            string parameters = string.Format(@"-f -p {0} -importpfx {1}", QuoteArgument(certPFXPassword), QuoteArgument(certFileName));

            Process procInstallCert = new Process();
            procInstallCert.StartInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "certutil.exe");
            procInstallCert.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            procInstallCert.StartInfo.Arguments = parameters;
            procInstallCert.Start();
            procInstallCert.WaitForExit();

            SplashScreen.SetStatus(Dictionary.GetResource("strImportCertificate"));
            Thread.Sleep(700);
        }

        /// <summary>
        /// Path.ChangeExtension only rewrites the path string, for example "cert.pfx" to
        /// "cert.p12". A file must already exist at that path, because nothing here renames or
        /// creates it.
        /// </summary>
        private void ImportPfxIntoPersonalStore(string certFileName, string certPFXPassword)
        {
            LoggerHandler.LogFileWrite("Импортиране на сертификата в Personal store...", false);
            // certFileName is .pfx file, but ImportPFX console app expects a .p12 file
            certFileName = Path.ChangeExtension(certFileName, ".p12");
            string parameters = string.Format(@"-f {0} -p {1} -t USER -s MY",
            QuoteArgument(certFileName), QuoteArgument(certPFXPassword));

            Process procInstallCert = new Process();
            procInstallCert.StartInfo.FileName = @"C:\ProgramData\Telbebex\Device Test Tool\importpfx.exe";
            procInstallCert.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            procInstallCert.StartInfo.Arguments = parameters;
            procInstallCert.Start();
            procInstallCert.WaitForExit();
        }

        /// <summary>
        /// Quotes a value using the Windows command-line convention. Backslashes are literal unless
        /// they precede a quote. A run of n backslashes before a quote becomes 2n+1 so the quote is
        /// escaped, and a trailing run is doubled so it does not escape the closing quote.
        /// Examples: a\"b becomes "a\\\"b" and C:\dir\ becomes "C:\dir\\". A null value becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                // Backslashes are only counted here. How many to emit depends on the character
                // that follows the run.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }

            builder.Append('\\', backslashes * 2);
            return builder.Append('"').ToString();
        }

        /// <summary>
        /// Resolves the machine's own host name and scans its addresses. Each IPv4 match overwrites
        /// the previous one, so the last IPv4 entry in AddressList wins. IPv6 entries are skipped,
        /// and the result is empty when there is no IPv4 address.
        /// </summary>
        private string GetLocalIPAddresses()
        {
            LoggerHandler.LogFileWrite("Взимане IP-то на компютъра...", false);
            string ipv4 = string.Empty;
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName()); 
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipv4 = ip.ToString();
                }
            }
            SplashScreen.SetStatus(Dictionary.GetResource("strRetrieveIP"));
            Thread.Sleep(400);
            return ipv4;
        }

        /// <summary>
        /// Uses the same name, key pair and serial for subject and issuer. The certificate is
        /// therefore signed with its own private key, and its authority key identifier points back
        /// at itself.
        /// </summary>
        private X509Certificate2 CreateSelfSignedCertificate(string subjectName, string[] subjectAlternativeNames, KeyPurposeID[] usages)
        {
            string issuerName = subjectName;

            SecureRandom random = GetSecureRandom();

            AsymmetricCipherKeyPair subjectKeyPair = GenerateKeyPair(random, ProductIdentifiers.DefaultKeyStrength);
            AsymmetricCipherKeyPair issuerKeyPair = subjectKeyPair;

            BigInteger subjectSerialNumber = GenerateSerialNumber(random);
            BigInteger issuerSerialNumber = subjectSerialNumber;

            LoggerHandler.LogFileWrite("Подготвяне на допълнителни данни за създаването на сертификата...", false);

            X509Certificate generatedCertificate = GenerateCertificate(random, subjectName, subjectKeyPair, subjectSerialNumber, subjectAlternativeNames, issuerName, issuerKeyPair, issuerSerialNumber, isCertificateAuthority, usages);
            X509Certificate2 x509 = ConvertCertificate(generatedCertificate, subjectKeyPair, random);

            return x509;
        }

        private string GetComputerName()
        {
            LoggerHandler.LogFileWrite("Взимане на името на компютъра...", false);
            SplashScreen.SetStatus(Dictionary.GetResource("strRetrieveName"));
            Thread.Sleep(300);
            return Environment.MachineName;
        }

        private SecureRandom GetSecureRandom()
        {
            // Since we're on Windows,
            // we can use the CAPI random number generator, which is seeded by the operating system
            // and is better than the Bouncy Castle default.
            CryptoApiRandomGenerator randomGenerator = new CryptoApiRandomGenerator();
            SecureRandom random = new SecureRandom(randomGenerator);
            return random;
        }

        /// <summary>
        /// Returns a random serial between 1 and Int64.MaxValue, so it is always positive and fits
        /// in 63 bits.
        /// </summary>
        private BigInteger GenerateSerialNumber(SecureRandom random)
        {
            // GenerateSerialNumber
            BigInteger serialNumber = BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(Int64.MaxValue), random);

            return serialNumber;
        }

        /// <summary>
        /// Configures a version 3 generator and signs the certificate with the issuer's private
        /// key. The signature algorithm comes from the settings as a name string that Bouncy Castle
        /// must recognise, such as "SHA256WithRSA". Basic constraints are always added. Extended
        /// key usages and alternative names are added only when their arrays are non-empty.
        /// </summary>
        private X509Certificate GenerateCertificate(SecureRandom random, string subjectName, AsymmetricCipherKeyPair subjectKeyPair, BigInteger subjectSerialNumber, string[] subjectAlternativeNames, string issuerName, AsymmetricCipherKeyPair issuerKeyPair, BigInteger issuerSerialNumber, bool isCertificateAuthority, KeyPurposeID[] usages)
        {
            var certificateGenerator = new X509V3CertificateGenerator();

            certificateGenerator.SetSerialNumber(subjectSerialNumber);

            certificateGenerator.SetSignatureAlgorithm(Program.Setup.Settings.SignatureAlgorithm);

            var issuerDN = new X509Name(issuerName);
            certificateGenerator.SetIssuerDN(issuerDN);

            var subjectDN = new X509Name(subjectName);
            certificateGenerator.SetSubjectDN(subjectDN);

            // Note: The certificate will be valid in the past.
            DateTime notBefore = DateTime.UtcNow.Date;
            // Validity starts at midnight UTC of the current day. If generated at 15:00 UTC,
            // notBefore is 00:00 of that date and notAfter is the same date DefaultCertValidYears
            // later. A 29 February start rolls back to 28 February in a non-leap target year.
            DateTime notAfter = notBefore.AddYears(ProductIdentifiers.DefaultCertValidYears);

            certificateGenerator.SetNotBefore(notBefore);
            certificateGenerator.SetNotAfter(notAfter);

            certificateGenerator.SetPublicKey(subjectKeyPair.Public);

            AddAuthorityKeyIdentifier(certificateGenerator, issuerDN, issuerKeyPair, issuerSerialNumber);
            AddSubjectKeyIdentifier(certificateGenerator, subjectKeyPair);
            AddBasicConstraints(certificateGenerator, isCertificateAuthority);

            if (usages != null && usages.Any())
            {
                AddExtendedKeyUsages(certificateGenerator, usages);
            }

            if (subjectAlternativeNames != null && subjectAlternativeNames.Any())
            {
                AddSubjectAlternativeNames(certificateGenerator, subjectAlternativeNames);
            }

            LoggerHandler.LogFileWrite("Подписване на сертификата...", false);
            SplashScreen.SetStatus(Dictionary.GetResource("strSignCertificate"));
            Thread.Sleep(1000);

            var certificate = certificateGenerator.Generate(issuerKeyPair.Private, random);

            return certificate;
        }

        /// <summary>
        /// Builds the key identifier from the issuer's public key info, and adds the issuer's
        /// directory name and serial number. The extension is marked non-critical.
        /// </summary>
        private void AddAuthorityKeyIdentifier(X509V3CertificateGenerator certificateGenerator, X509Name issuerDN, AsymmetricCipherKeyPair issuerKeyPair, BigInteger issuerSerialNumber)
        {
            LoggerHandler.LogFileWrite("Добавяне на Authority Key Identifier...", false);
            AuthorityKeyIdentifier authorityKeyIdentifier = new AuthorityKeyIdentifier(
                                                                                        SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(issuerKeyPair.Public),
                                                                                        new GeneralNames(new GeneralName(GeneralName.DirectoryName, issuerDN)),
                                                                                        issuerSerialNumber);

            certificateGenerator.AddExtension(
                                                X509Extensions.AuthorityKeyIdentifier.Id, false, authorityKeyIdentifier);

            SplashScreen.SetStatus(Dictionary.GetResource("strAuthorityKeydentifier"));
            Thread.Sleep(400);
        }

        /// <summary>
        /// Derived from the subject's public key. Because subject and issuer share one key pair, it
        /// matches the key identifier in the authority extension.
        /// </summary>
        private void AddSubjectKeyIdentifier(X509V3CertificateGenerator certificateGenerator, AsymmetricCipherKeyPair subjectKeyPair)
        {
            LoggerHandler.LogFileWrite("Добавяне на Subject Key Identifier...", false);
            SubjectKeyIdentifier subjectKeyIdentifier = new Org.BouncyCastle.Asn1.X509.SubjectKeyIdentifier(
                                                                                                             SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(subjectKeyPair.Public));

            certificateGenerator.AddExtension(
                                                X509Extensions.SubjectKeyIdentifier.Id, false, subjectKeyIdentifier);

            SplashScreen.SetStatus(Dictionary.GetResource("strSubjectKeyIdentifier"));
            Thread.Sleep(400);
        }

        /// <summary>
        /// Marked critical, with the CA flag taken from the parameter.
        /// </summary>
        private void AddBasicConstraints(X509V3CertificateGenerator certificateGenerator, bool isCertificateAuthority)
        {
            LoggerHandler.LogFileWrite("Добавяне на Basic Constraints...", false);
            certificateGenerator.AddExtension(
                                                X509Extensions.BasicConstraints.Id, true, new BasicConstraints(isCertificateAuthority));

            SplashScreen.SetStatus(Dictionary.GetResource("strBasicConstraints"));
            Thread.Sleep(400);
        }

        /// <summary>
        /// Non-critical extension listing every supplied key purpose.
        /// </summary>
        private void AddExtendedKeyUsages(X509V3CertificateGenerator certificateGenerator, KeyPurposeID[] usages)
        {
            LoggerHandler.LogFileWrite("Добавяне на Exteded Key Usages...", false);
            certificateGenerator.AddExtension(
                                                X509Extensions.ExtendedKeyUsage.Id, false, new ExtendedKeyUsage(usages));

            SplashScreen.SetStatus(Dictionary.GetResource("strExtededKeyUsages"));
            Thread.Sleep(400);
        }

        private void AddSubjectAlternativeNames(X509V3CertificateGenerator certificateGenerator, IEnumerable<string> subjectAlternativeNames)
        {
            LoggerHandler.LogFileWrite("Добавяне на Subject Alternative Names...", false);
            Asn1EncodableVector subjectAlternativeNamesExtension = new Asn1EncodableVector();
            try
            {
                if (subjectAlternativeNames != null)
                {
                    foreach (var subjectAlternativeName in subjectAlternativeNames)
                    {
                        if (subjectAlternativeName.Contains(" "))
                        {
                            subjectAlternativeName.Replace(" ", "");
                        }

                        // IPv4 format and DNS - (this is the logic!)
                        if (subjectAlternativeName.Any(c => char.IsDigit(c)))
                        {
                            try
                            {
                                subjectAlternativeNamesExtension.Add(
                                new GeneralName(GeneralName.IPAddress, subjectAlternativeName));
                            }
                            catch (Exception ex)
                            {
                                // A string that is not a valid IP address is logged here, and the
                                // loop continues with its DNS entry.
                                LoggerHandler.LogFileWrite(LoggerHandler.CreateErrorMessage(ex,"","","", Thisasm, version, Module), true);
                            }
                            
                            subjectAlternativeNamesExtension.Add(
                            new GeneralName(GeneralName.DnsName, subjectAlternativeName));
                        }
                        else
                        {
                            subjectAlternativeNamesExtension.Add(
                            new GeneralName(GeneralName.DnsName, subjectAlternativeName));
                        }
                    }
                }

                // The collected entries are wrapped in a DER SEQUENCE, the GeneralNames form, and
                // added as a non-critical extension.
                var subjectAlternativeNamesExtensionSeq =
                    new DerSequence(subjectAlternativeNamesExtension);
                certificateGenerator.AddExtension(
                    X509Extensions.SubjectAlternativeName.Id, false, subjectAlternativeNamesExtensionSeq);

                SplashScreen.SetStatus(Dictionary.GetResource("strSubjectAlternativeNames"));
                Thread.Sleep(700); 
            }
            catch (Exception exc)
            {
                //If any error occurs it will be logged
                LoggerHandler.LogFileWrite(LoggerHandler.CreateErrorMessage(exc, "", "", "", Thisasm, version, Module), true);
            }
        }

        /// <summary>
        /// Puts the certificate and its private key into an in-memory PKCS#12 store, under one
        /// alias taken from the subject DN such as "CN=PC01". The store is saved with the
        /// configured password and loaded back as an X509Certificate2. Exportable is required
        /// because WriteCertificate later exports the private key. PersistKeySet keeps the key
        /// container after this object is released, so the store copy added in GenerateCert keeps
        /// its key.
        /// </summary>
        private X509Certificate2 ConvertCertificate(X509Certificate certificate, AsymmetricCipherKeyPair subjectKeyPair, SecureRandom random)
        {
            LoggerHandler.LogFileWrite("Създаване на X50Certificat2...", false);
            // Now to convert the Bouncy Castle certificate to a .NET certificate.
            // ...but, basically, we create a PKCS12 store (a .PFX file) in memory, and add the public and private key to that.
            var store = new Pkcs12Store();
 
            string friendlyName = certificate.SubjectDN.ToString();
            var certificateEntry = new X509CertificateEntry(certificate);
            
            store.SetCertificateEntry(
                friendlyName, certificateEntry);

            store.SetKeyEntry(
                friendlyName, new AsymmetricKeyEntry(subjectKeyPair.Private), new[] { certificateEntry });

            var stream = new MemoryStream();
            store.Save(stream, Program.Setup.Settings.CertPFXPassword.ToCharArray(), random);

           var convertedCertificate =
                new X509Certificate2(
                                        stream.ToArray(),
                                        Program.Setup.Settings.CertPFXPassword,
                                        X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet                                   
                                    );

            SplashScreen.SetStatus(Dictionary.GetResource("strX50Certificat2"));
            Thread.Sleep(1300);

            return convertedCertificate;
        }

        /// <summary>
        /// Exports the certificate with its private key as a PFX protected by the configured
        /// password. Any existing file at the path is replaced.
        /// </summary>
        private void WriteCertificate(X509Certificate2 certificate, string outputFileName)
        {
            LoggerHandler.LogFileWrite("Записване на сертификата в директория...", false);
            // Write the .PFX file to disk
            byte[] certificateBytes = certificate.Export(X509ContentType.Pfx, Program.Setup.Settings.CertPFXPassword);

            File.WriteAllBytes(outputFileName, certificateBytes);
        }

        /// <summary>
        /// Generates an RSA key pair whose modulus size in bits is the given strength, using the
        /// supplied random source.
        /// </summary>
        private AsymmetricCipherKeyPair GenerateKeyPair(SecureRandom random, int strength)
        {
            var keyGenerationParameters = new KeyGenerationParameters(random, strength);
            var keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(keyGenerationParameters);
            var subjectKeyPair = keyPairGenerator.GenerateKeyPair();
            return subjectKeyPair;
        }

        /// <summary>
        /// Opens the store for writing and adds the certificate. Any exception is swallowed, so
        /// GenerateCert goes on to the certutil import regardless.
        /// </summary>
        private void AddCertToStore(X509Certificate2 cert, StoreName sn, StoreLocation sl)
        {
            try
            {
                var store = new X509Store(sn, sl);
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                store.Close();
            }
            catch
            {
            }
        } 
        #endregion
    }
}
