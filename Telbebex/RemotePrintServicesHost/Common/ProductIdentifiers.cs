namespace Telbebex.RemotePrintServicesHost.Common
{
    /// <summary>
    /// The product's name and version, and the defaults of its settings.
    /// </summary>
    public static class ProductIdentifiers
    {
        public const string ProductName = "Telbebex Remote Print Services";
        public const string Localhost = "localhost";
        public const int MaxMessageSize = 4 * 1024 * 1024;
        public const int DefaultServiceHostIPPortHttp = 8080;
        public const int DefaultServiceHostIPPortHttps = 8443;
        public const int DefaultKeyStrength = 2048;
        public const string DefaultOutputCertFileDir = @"Telbebex\Device Test Tool";
        public const string DefaultOutputCertFileName = "DeviceManagerRemote.pfx";
        public const string DefaultSignatureAlgorithm = "SHA256WithRSA";
        public const int DefaultCertValidYears = 20;
        public const string DefaultCertPFXPassword = "Telbebex";
        public const string DefaultThumbprint = "";

        public static string ProductVersion
        {
            get { return typeof(ProductIdentifiers).Assembly.GetName().Version.ToString(); }
        }
    }
}
