/*
 * Holds the host's settings in a form that XmlSerializer writes and reads as a Settings element.
 * Most getters treat zero, null or blank as unset, replace it with a default from
 * ProductIdentifiers and store that default in the field. A read therefore also fills the field,
 * so a later serialization writes the default out. Country and Language have no fallback and stay
 * zero until set.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Telbebex.RemotePrintServicesHost.Common;

namespace Telbebex.PrintServiceHost.Helpers
{
    [Serializable]
    [XmlType("Settings")]
    public class SerializableSettings
    {
        /// <summary>
        /// Backing fields start at zero or null. For every property except Country and Language,
        /// that state means the default is used on the next read.
        /// </summary>
        private int country;
        private int language;
        private string serviceIP;
        private int servicePortHttps;
        private int servicePortHttp;
        private string addressType;
        private int strength;
        private string outputCertFileName;
        private string signatureAlgorithm;
        private int certValidYears;
        private string certPFXPassword;
        private string localhost;
        private string thumbprint;

        public int Country
        {
            get => country;
            set => country = value;
        }

        public int Language
        {
            get => language;
            set => language = value;
        }

        public string ServiceIP
        {
            get
            {
                // Uses IsNullOrEmpty, unlike the other string properties, so a whitespace-only
                // address is returned as given rather than replaced by
                // ProductIdentifiers.Localhost.
                if (string.IsNullOrEmpty(serviceIP))
                {
                    serviceIP = ProductIdentifiers.Localhost;
                }
                return serviceIP;
            }
            set
            {
                serviceIP = value;
            }
        }

        public int ServicePortHttps
        {
            get
            {
                // Zero is the unset marker: assigning 0 brings the default back on the next read,
                // while a negative port is returned unchanged.
                if (servicePortHttps == 0)
                {
                    servicePortHttps = ProductIdentifiers.DefaultServiceHostIPPortHttps;
                }
                return servicePortHttps;
            }
            set
            {
                servicePortHttps = value;
            }
        }

        public int ServicePortHttp
        {
            get
            {
                // Same rule as the https port: only 0 falls back to DefaultServiceHostIPPortHttp.
                if (servicePortHttp == 0)
                {
                    servicePortHttp = ProductIdentifiers.DefaultServiceHostIPPortHttp;
                }
                return servicePortHttp;
            }
            set
            {
                servicePortHttp = value;
            }
        }

        public int Strength
        {
            get
            {
                // Only 0 selects DefaultKeyStrength; any other value, including a negative one,
                // passes through.
                if (strength == 0)
                {
                    strength = ProductIdentifiers.DefaultKeyStrength;
                }
                return strength;
            }
            set
            {
                strength = value;
            }
        }

        public string OutputCertFileName
        {
            get
            {
                // A blank name becomes a full path that joins the machine-wide
                // CommonApplicationData folder with the default directory and file name. A value
                // that has been set is returned unchanged, whether relative or not.
                if (string.IsNullOrWhiteSpace(outputCertFileName))
                {
                    string directory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    outputCertFileName = Path.Combine(directory,
                        ProductIdentifiers.DefaultOutputCertFileDir,
                        ProductIdentifiers.DefaultOutputCertFileName);
                }
                return outputCertFileName;
            }
            set
            {
                outputCertFileName = value;
            }
        }

        public string SignatureAlgorithm
        {
            get
            {
                if (string.IsNullOrWhiteSpace(signatureAlgorithm))
                {
                    signatureAlgorithm = ProductIdentifiers.DefaultSignatureAlgorithm;
                }
                return signatureAlgorithm;
            }
            set
            {
                signatureAlgorithm = value;
            }
        }

        public int CertValidYears
        {
            get
            {
                // Zero years falls back to DefaultCertValidYears; other values pass through
                // unchecked.
                if (certValidYears == 0)
                {
                    certValidYears = ProductIdentifiers.DefaultCertValidYears;
                }
                return certValidYears;
            }
            set
            {
                certValidYears = value;
            }
        }

        public string CertPFXPassword
        {
            get
            {
                // An empty or whitespace password is replaced by DefaultCertPFXPassword, so a
                // blank value is never kept once read.
                if (string.IsNullOrWhiteSpace(certPFXPassword))
                {
                    certPFXPassword = ProductIdentifiers.DefaultCertPFXPassword;
                }
                return certPFXPassword;
            }
            set
            {
                certPFXPassword = value;
            }
        }

        public string Localhost
        {
            get
            {
                if (string.IsNullOrWhiteSpace(localhost))
                {
                    localhost = ProductIdentifiers.Localhost;
                }
                return localhost;
            }
            set
            {
                localhost = value;
            }
        }

        public string Thumbprint
        { 
            get
            {
                // Program checks this thumbprint against existing certificates at startup, so
                // while it is blank the default thumbprint is the one checked.
                if (string.IsNullOrWhiteSpace(thumbprint))
                {
                    thumbprint = ProductIdentifiers.DefaultThumbprint;
                }
                return thumbprint;
            }
            set
            {
                thumbprint = value;
            }
        }
    }
}
