/*
 * Exercises the settings dialog: its property grid, port boxes, autostart box and buttons. The
 * devices are saved with their files in a fresh folder. The constructor saves a printer, a display
 * and a scale model, then opens the dialog, whose grid edits a Settings object that wraps the
 * printer manager. Open can be called again to reread what was saved. Saves go through
 * Machine.Answering, which closes any warning box and returns its title, and the restart callback
 * records what the dialog reports. Dispose writes the default ports, language and country back and
 * saves them, because these settings persist into the next test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telbebex.PrintServiceHost;
using Telbebex.PrintServiceHost.CertificateService;
using Telbebex.PrintServiceHost.Common;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.RemotePrintServicesHost;
using Telbebex.Resources;
using Xunit;
using static Telbebex.RemotePrintServices.CommonEnums;

namespace Tests
{
    /// <summary>
    /// The settings dialog under Xvfb, with the stand-ins for the driver, schtasks.exe and netsh.
    /// </summary>
    public sealed class SettingsTests : IDisposable
    {
        private readonly string folder = Machine.NewFolder();
        /// <summary>
        /// Stays null until the dialog calls back, so a null value shows that no save reached the
        /// callback.
        /// </summary>
        private bool? restart;
        private SettingsForm form;
        private Settings settings;

        public SettingsTests()
        {
            Machine.Configure(new PrintersDeviceManager(TCountry.Bulgaria), 1, Path.Combine(folder, "printer.txt"));
            Machine.Configure(new DisplaysDeviceManager(TCountry.Bulgaria), 4, Path.Combine(folder, "display.txt"));
            Machine.Configure(new ScalesDeviceManager(TCountry.Bulgaria), 5, Path.Combine(folder, "scale.txt"));
            Open();
        }

        public void Dispose()
        {
            form.Dispose();
            // Each test starts from 8080 and 8443, which the refused-save cases expect to find
            // again afterwards.
            Program.Setup.Settings.ServicePortHttp = 8080;
            Program.Setup.Settings.ServicePortHttps = 8443;
            Program.Setup.Settings.Language = 0;
            Program.Setup.Settings.Country = 0;
            Program.Setup.Save();
        }

        private void Open()
        {
            // The callback stores the restart flag that the dialog passes when it saves.
            form = new SettingsForm(r => restart = r);
            form.Show();
            Application.DoEvents();
            // The grid's selected object is the Settings instance that the tests change directly.
            settings = (Settings)Private<PropertyGrid>("pgSettings").SelectedObject;
        }

        private T Private<T>(string name)
        {
            return Machine.Field<T>(form, name);
        }

        private string Save()
        {
            return Machine.Answering(() => form.btnSaveSettings.PerformClick());
        }

        private static bool Shown(string property)
        {
            // Rows are shown or hidden through the Browsable state that TypeDescriptor reports for
            // each property, and that state changes with the chosen model.
            return TypeDescriptor.GetProperties(typeof(Settings))[property].IsBrowsable;
        }

        [Fact]
        public void DialogShowsTheSavedDevicesAndPorts()
        {
            Assert.Equal("Fiscal printer (serial)", settings.DevicePrinter);
            Assert.Equal(Path.Combine(folder, "printer.txt"), settings.File);
            Assert.Equal("Customer display 2x20", settings.DeviceDisplay);
            Assert.Equal(Path.Combine(folder, "scale.txt"), settings.ScaleFile);
            Assert.Equal(Program.Setup.Settings.ServicePortHttps.ToString(), form.tbHttps.Text);
            // The serial printer shows the Port and Template rows but neither IP row.
            Assert.True(Shown("Port") && Shown("Template") && !Shown("IP") && !Shown("DisplayIP"));
        }

        [Fact]
        public void AChangeOfModelShowsItsConnectionRows()
        {
            settings.DevicePrinter = "Fiscal printer (LAN)";

            // Choosing the LAN printer by its display name sets the driver to model 2 and swaps
            // the serial rows for the network rows.
            Assert.Equal(2, (int)settings.Driver().Device.ID);
            Assert.True(Shown("IP") && Shown("IPPort") && !Shown("Port") && !Shown("BaudRate"));
        }

        [Fact]
        public void EachConnectionRowIsPassedToTheDriver()
        {
            // FirstOrDefault gives null when the machine lists no serial port, which the
            // comparison below allows.
            settings.Port = System.IO.Ports.SerialPort.GetPortNames().FirstOrDefault();
            settings.BaudRate = "19200";
            settings.IP = "127.0.0.1";
            settings.IPPort = "4999";
            settings.User = "operator";
            settings.Password = "secret";
            settings.File = Path.Combine(folder, "other.txt");
            settings.Encoding = TEncoding.UTF8.ToString();
            // UpperCase takes the display name of the list entry, and the driver stores it as a
            // bool.
            settings.UpperCase = Program.Setup.UpperCase.Find(u => u.ID == (int)TUpperCase.Upper).Name;

            dynamic driver = settings.Driver();
            // Port comes back from the dynamic driver, so null is checked before the cast.
            Assert.Equal(settings.Port, driver.Port == null ? null : (string)driver.Port);
            Assert.Equal(19200, (int)driver.BaudRate);
            Assert.Equal("127.0.0.1", (string)driver.IP);
            Assert.Equal(4999, (int)driver.IPPort);
            Assert.Equal("operator", (string)driver.Operator);
            Assert.Equal("secret", (string)driver.Password);
            Assert.Equal(Path.Combine(folder, "other.txt"), (string)driver.Serial);
            Assert.Equal((int)TEncoding.UTF8, (int)driver.Encoding);
            Assert.True((bool)driver.uppercase);
        }

        [Fact]
        public void EachDeviceShowsItsOwnPortAndNotOneWhoseNameHoldsIt()
        {
            // Serial ports as Mono lists them: the files /dev/ttyS*.
            string[] ports = { "/dev/ttyS71", "/dev/ttyS710" };
            // The second port's name begins with the first's, so finding a port by a name that
            // merely holds it would pick the wrong one. The files are created so that they are
            // listed as ports.
            try
            {
                foreach (string port in ports)
                {
                    File.WriteAllText(port, string.Empty);
                }
                foreach (DriverDeviceManager manager in new DriverDeviceManager[] { new PrintersDeviceManager(TCountry.Bulgaria), new DisplaysDeviceManager(TCountry.Bulgaria), new ScalesDeviceManager(TCountry.Bulgaria) })
                {
                    // Each of the three drivers gets the shorter port and saves it.
                    Microsoft.VisualBasic.Interaction.CallByName(manager.Driver, "Port", Microsoft.VisualBasic.CallType.Let, ports[0]);
                    manager.SaveSettings();
                }

                // The dialog is reopened so that it reads the newly saved ports.
                form.Dispose();
                Open();

                Assert.Equal(ports[0], settings.Port);
                Assert.Equal(ports[0], settings.DisplayPort);
                Assert.Equal(ports[0], settings.ScalePort);
            }
            finally
            {
                // The port files are removed even when an assert fails.
                foreach (string port in ports)
                {
                    File.Delete(port);
                }
            }
        }

        [Fact]
        public void UnknownNamesAreIgnored()
        {
            string language = settings.Language;
            int encoding = settings.Driver().Encoding;

            // Names missing from the lists are dropped, and the old language, printer and driver
            // encoding stay.
            settings.Language = "Klingon";
            settings.DevicePrinter = "No such printer";
            settings.Encoding = "KOI8";

            Assert.Equal(language, settings.Language);
            Assert.Equal("Fiscal printer (serial)", settings.DevicePrinter);
            Assert.Equal(encoding, (int)settings.Driver().Encoding);
        }

        [Fact]
        public void TemplateAndItsLinesAreWrittenToTheDriver()
        {
            settings.Template = "Standard";
            // The Standard template gives the driver 4 header lines, and its second row holds
            // placeholders in angle brackets.
            Assert.Equal(4, (int)settings.Driver().Headers);
            PropertyDescriptor header2 = TypeDescriptor.GetProperties(settings)["Header2"];
            Assert.Equal("<OwnerAddress> <OwnerCity>", header2.GetValue(settings));

            // The Header2 row is written to the driver's header line at index 1: the rows count
            // from 1, the driver from 0.
            header2.SetValue(settings, "Main street 1");

            Assert.Equal("Main street 1", (string)settings.Driver().GetHeaderLine(1));

            // A null row is stored as an empty line.
            header2.SetValue(settings, null);

            Assert.Equal(string.Empty, (string)settings.Driver().GetHeaderLine(1));
        }

        /// <summary>
        /// Each case is refused with the attention box: a port that is not a number, the port 7999,
        /// or equal HTTP and HTTPS ports.
        /// </summary>
        [Theory]
        [InlineData("abc", "8443", "invalidPort")]
        [InlineData("7999", "8443", "invalidPort")]
        [InlineData("8443", "8443", "samePortsError")]
        [InlineData("8080", "8080", "samePortsError")]
        public void BadPortsWarnAndSaveNothing(string port, string httpsPort, string warning)
        {
            form.tbHttps.Text = httpsPort;
            form.tbHttp.Text = port;

            Assert.Equal(Dictionary.GetResource("strAttention") + ";", Save());

            // Both boxes go back to the saved ports, nothing is written to the settings and the
            // restart callback is never called.
            Assert.Equal("8080", form.tbHttp.Text);
            Assert.Equal("8443", form.tbHttps.Text);
            Assert.Equal(8080, Program.Setup.Settings.ServicePortHttp);
            Assert.Equal(8443, Program.Setup.Settings.ServicePortHttps);
            Assert.Null(restart);
            // Only checks that the named warning text exists in the resources; the text of the box
            // is not compared.
            Assert.NotEmpty(Dictionary.GetResource(warning));
        }

        [Fact]
        public void SaveKeepsTheSettingsAndTheReopenedDialogShowsThem()
        {
            string display = Path.Combine(folder, "display2.txt");
            settings.DisplayFile = display;
            settings.Country = Program.Setup.Countries.Find(c => c.ID == (int)TCountry.Russia).Name;
            // A new display file, a country and an HTTP port, changed together before one save.
            form.tbHttp.Text = "18081";

            Save();

            // The save asks for a restart and writes the port into the settings file in the shared
            // application data folder.
            Assert.True(restart);
            Assert.Contains("<ServicePortHttp>18081</ServicePortHttp>", File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Telbebex", "Device Test Tool", "DeviceManagerRemote.cfg")));
            // A new display manager reads the file path that the save passed to the driver.
            Assert.Equal(display, (string)new DisplaysDeviceManager(TCountry.Bulgaria).Driver.Serial);
            Open();
            Assert.Equal("18081", form.tbHttp.Text);
            Assert.Equal(display, settings.DisplayFile);
            Assert.Equal((int)TCountry.Russia, Program.Setup.Settings.Country);
        }

        [Fact]
        public void LanguageChangeAsksForRestart()
        {
            settings.Language = Program.Setup.Languages.Find(l => l.ID == (int)TLanguages.EnglishLanguage).Name;

            Save();

            Assert.True(restart);
            Assert.Equal((int)TLanguages.EnglishLanguage, Program.Setup.Settings.Language);
        }

        [Fact]
        public void CancelKeepsTheSavedSettings()
        {
            settings.Country = Program.Setup.Countries.Find(c => c.ID == (int)TCountry.Russia).Name;

            form.btnCancel.PerformClick();

            Assert.Equal((int)TCountry.Bulgaria, Program.Setup.Settings.Country);
        }

        [Fact]
        public void StartWithTheSystemKeepsItsTask()
        {
            // On this machine the autorun task is kept as a file in the user's .config/schtasks
            // folder.
            string task = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "schtasks", "Telbebex Remote Print Services autorun");
            Private<CheckBox>("chbAutoStart").Checked = true;
            Save();
            Assert.True(File.Exists(task));

            // Reopened, the dialog shows the box checked because the task exists; unchecking it
            // and saving removes the task.
            Open();
            Assert.True(Private<CheckBox>("chbAutoStart").Checked);
            Private<CheckBox>("chbAutoStart").Checked = false;
            Save();
            Assert.False(File.Exists(task));
        }

        [Fact]
        public void TestButtonTestsTheSelectedDevice()
        {
            Select("DeviceDisplay");
            form.btnTestDeviceManager.PerformClick();
            // The display test writes "Test - " and the localized display name, read back with
            // code page 1251.
            Assert.Equal("Test - " + Dictionary.GetResource("strDisplay"), File.ReadAllText(Path.Combine(folder, "display.txt"), System.Text.Encoding.GetEncoding(1251)));

            // Selecting a printer row tests the printer, whose test receipt totals 0.30.
            Select("Port");
            form.btnTestDeviceManager.PerformClick();
            Assert.Contains("TOTAL 0.30", File.ReadAllText(Path.Combine(folder, "printer.txt")));

            // A category row prints the test receipt too.
            File.Delete(Path.Combine(folder, "printer.txt"));
            // The parent of the selected row is its category, and testing with it selected also
            // prints the test receipt.
            Private<PropertyGrid>("pgSettings").SelectedGridItem.Parent.Select();
            form.btnTestDeviceManager.PerformClick();
            Assert.Contains("TOTAL 0.30", File.ReadAllText(Path.Combine(folder, "printer.txt")));
        }

        [Fact]
        public void NewHttpsPortRebindsTheCertificate()
        {
            // A certificate is made only when none with the saved thumbprint exists.
            if (!new CertificateServices().CheckForExistingCertificate(Program.Setup.Settings.Thumbprint))
            {
                new CertificateServices().GenerateCert();
            }
            // The HTTPS binding is kept as 18444.cer in the .mono httplistener folder; deleting it
            // first shows that this save created it.
            string binding = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener", "18444.cer");
            File.Delete(binding);
            form.tbHttps.Text = "18444";

            Save();

            Assert.True(File.Exists(binding));
            Assert.Equal(18444, Program.Setup.Settings.ServicePortHttps);
        }

        [Fact]
        public void TabMovesToTheNextRowAndShiftTabBack()
        {
            PropertyGrid grid = Private<PropertyGrid>("pgSettings");
            // ProcessDialogKey is protected, so it is called through reflection; it returns true
            // when it handled the key.
            MethodInfo key = typeof(PropertyGrid).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
            Select("Country");
            GridItem country = grid.SelectedGridItem;

            Assert.True((bool)key.Invoke(grid, new object[] { Keys.Tab }));
            // Language is the row after Country.
            Assert.Equal("Language", grid.SelectedGridItem.PropertyDescriptor.Name);
            Assert.True((bool)key.Invoke(grid, new object[] { Keys.Tab | Keys.Shift }));
            // Shift+Tab goes back to the very same Country item.
            Assert.Same(country, grid.SelectedGridItem);
        }

        /// <summary>
        /// Climbs from the selected row up to the root, then searches the whole tree for the
        /// property's row.
        /// </summary>
        private void Select(string property)
        {
            GridItem root = Private<PropertyGrid>("pgSettings").SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            Find(root, property).Select();
        }

        /// <summary>
        /// Searches depth first. Rows without a descriptor, such as categories, are only searched
        /// through, and null is returned when no row has the name.
        /// </summary>
        private static GridItem Find(GridItem parent, string property)
        {
            foreach (GridItem item in parent.GridItems)
            {
                GridItem found = item.PropertyDescriptor != null && item.PropertyDescriptor.Name == property ? item : Find(item, property);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Lets tests reach the driver behind the private printManager field of Settings, so that a
    /// change made in the grid can be checked where it lands.
    /// </summary>
    internal static class SettingsDriver
    {
        /// <summary>
        /// The printer driver that the settings write to.
        /// </summary>
        public static dynamic Driver(this Settings settings)
        {
            return Machine.Field<PrintersDeviceManager>(settings, "printManager").Driver;
        }
    }
}
