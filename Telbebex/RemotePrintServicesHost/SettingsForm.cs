using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ErrorHandling;
using static Telbebex.RemotePrintServices.CommonEnums;
using Telbebex.RemotePrintServices.DeviceManager;
using Telbebex.PrintServiceHost;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Telbebex.PrintServiceHost.Helpers;
using Telbebex.PrintServiceHost.Properties;
using Telbebex.Resources;
using Telbebex.RemotePrintServicesHost.Common;

namespace Telbebex.RemotePrintServicesHost
{
    /// <summary>
    /// Configure Remote Print Services
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// The version of configurator.
        /// </summary>
        private static string version;

        /// <summary>
        /// The module of configurator.
        /// </summary>
        private static System.Reflection.Module module;

        /// <summary>
        /// Delegate method is used to restart the service and the application.
        /// </summary>
        private Action<bool> NeedRestart;

        /// <summary>
        /// SettingsForm settings variable used as main container for all device managers and data about this managers
        /// </summary>
        private Telbebex.PrintServiceHost.Common.Settings settings;

        /// <summary>
        /// Stores the value for selected language.
        /// </summary>
        private TLanguages currentLanguage;

        /// <summary>
        /// Save info about printer settings pages, data connections and driver.
        /// </summary>
        private PrintersDeviceManager printManager;

        /// <summary>
        /// Save info about display settings pages, data connections and driver.
        /// </summary>
        private DisplaysDeviceManager displayManager;

        /// <summary>
        /// Save info about scale settings pages, data connections and driver.
        /// </summary>
        private ScalesDeviceManager scaleManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsForm"/> class.
        /// </summary>
        /// <param name="needRestart">Restart method.</param>
        public SettingsForm(Action<bool> needRestart)
        {
            InitializeComponent();
            // The product version is kept in a static field shared by all instances and is added
            // to error log entries.
            version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            Module = typeof(SettingsForm).Assembly.GetModules()[0];
            // Adding to a null delegate simply assigns the handler.
            this.NeedRestart += needRestart;
            this.Text = Dictionary.GetResource("mnuSettings");
            printManager = new PrintersDeviceManager((TCountry)Program.Setup.Settings.Country);
            displayManager = new DisplaysDeviceManager((TCountry)Program.Setup.Settings.Country);
            scaleManager = new ScalesDeviceManager((TCountry)Program.Setup.Settings.Country);
            settings = new Telbebex.PrintServiceHost.Common.Settings(printManager, displayManager, scaleManager);

            GetLocalIPAddresses();

            tbHttp.Text = Program.Setup.Settings.ServicePortHttp.ToString();
            tbHttps.Text = Program.Setup.Settings.ServicePortHttps.ToString();

            // An old autorun entry under the Run key is moved to a logon task: the registry value
            // is removed, the task is created and the setup is saved. When no Run value is found,
            // nothing changes here.
            if (ReadStartWithWindows(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\", ProductIdentifiers.ProductName))
            {
                UpdateStartWithWindows(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\",
                    ProductIdentifiers.ProductName, "\"" + Application.ExecutablePath + "\"", false);
                UpdateTask(string.Format("{0} autorun", ProductIdentifiers.ProductName), true);
                Program.Setup.Save();
            }

            pgSettings.SelectedObject = settings;

            // The checkbox shows whether the scheduled task exists, not the registry value.
            chbAutoStart.Checked = IsTaskExisting(ProductIdentifiers.ProductName + " autorun");

            // The settings language must match a Name in Program.Setup.Languages, otherwise Find
            // returns null and reading ID throws.
            this.currentLanguage = (TLanguages)Program.Setup.Languages.Find(s => s.Name == this.settings.Language).ID;
        }
        
        /// <summary>
        /// Gets or sets the module of configurator.
        /// </summary>
        /// <value>The module of configurator.</value>
        public static System.Reflection.Module Module
        {
            get
            {
                return module;
            }

            set
            {
                if (module == value)
                {
                    return;
                }

                module = value;
            }
        }

        /// <summary>
        /// Set language.
        /// Restore window position if it has been changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Set language
            Program.Setup.SetLanguage(this);

            // Restore window position
            WindowsManagment.SetWindowLocation(this);
        }

        /// <summary>
        /// Restore the settings.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reloading discards unsaved edits on every close. After Save it reloads what was just
            // written, and after Cancel it runs a second time because Close raises this event.
            Program.Setup.Load();
        }

        /// <summary>
        /// Cancel button - if you click this button then settings does't change and form will be close
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Restore the settings
            Program.Setup.Load();
            Close();
        }

        /// <summary>
        /// Test Manager button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnTestDeviceManager_Click(object sender, EventArgs e)
        {
            // Any row other than the display or scale device, a category row or no row included,
            // prints a test receipt.
            switch (this.pgSettings.SelectedGridItem?.PropertyDescriptor?.Name.ToLowerInvariant())
            {
                case "devicedisplay":
                    displayManager.SendText("Test - " + Dictionary.GetResource("strDisplay"));
                    break;
                case "devicescale":
                    scaleManager.GetQuantity(0, string.Empty);
                    break;
                default:
                    printManager.PrintTestReceipt();
                    break;
            }
        }

        /// <summary>
        /// Save settings and close the form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // Check if there is restart and finally activate needRestart delegate method
            bool isRestart = false;

            int httpPort = 0;
            int httpsPort = 0;

            // Both ports must parse before anything is saved. If either fails, both boxes go back
            // to the stored values.
            if (!int.TryParse(this.tbHttp.Text, out httpPort) || !int.TryParse(this.tbHttps.Text, out httpsPort))
            {
                MessageBox.Show(Dictionary.GetResource("invalidPort"), Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.tbHttp.Text = Program.Setup.Settings.ServicePortHttp.ToString();
                this.tbHttps.Text = Program.Setup.Settings.ServicePortHttps.ToString();
                return;
            }

            // Save host IP address
            if (Program.Setup.Settings.ServiceIP != this.cbHostIP.SelectedItem.ToString())
            {
                Program.Setup.Settings.ServiceIP = this.cbHostIP.SelectedItem.ToString();
                isRestart = true;
            }

            // Save HTTP Listener port
            if (Program.Setup.Settings.ServicePortHttp != httpPort)
            {
                if (!this.PortIsValid(httpPort))
                {
                    MessageBox.Show(Dictionary.GetResource("invalidPort"), Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.tbHttp.Text = Program.Setup.Settings.ServicePortHttp.ToString();
                    return;
                }

                if (httpPort == httpsPort)
                {
                    MessageBox.Show(Dictionary.GetResource("samePortsError"), Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.tbHttp.Text = Program.Setup.Settings.ServicePortHttp.ToString();
                    return;
                }

                Program.Setup.Settings.ServicePortHttp = httpPort;
                isRestart = true;
            }

            // Save HTTPS Listener settings
            if (Program.Setup.Settings.ServicePortHttps != httpsPort)
            {
                if (!this.PortIsValid(httpsPort))
                {
                    MessageBox.Show(Dictionary.GetResource("invalidPort"), Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.tbHttps.Text = Program.Setup.Settings.ServicePortHttps.ToString();
                    return;
                }

                if (httpPort == httpsPort)
                {
                    MessageBox.Show(Dictionary.GetResource("samePortsError"), Dictionary.GetResource("strAttention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.tbHttps.Text = Program.Setup.Settings.ServicePortHttps.ToString();
                    return;
                }

                Program.Setup.Settings.ServicePortHttps = httpsPort;
                // The binding uses the port that was just stored, so it must follow the assignment
                // above.
                this.BindSslCertificateToNewPort();
                isRestart = true;
            }

            // Save driversettings
            printManager.SaveSettings();
            displayManager.SaveSettings();
            scaleManager.SaveSettings();

            // The driver settings and the autorun task are saved only after the ports have
            // passed, so a rejected save leaves them as they were.
            UpdateTask(string.Format("{0} autorun", ProductIdentifiers.ProductName), chbAutoStart.Checked);

            // Save the settings
            Program.Setup.Save();

            // A language change needs a restart even when nothing else changed.
            if ((int)this.currentLanguage != Program.Setup.Settings.Language)
            {
                isRestart = true;
            }

            // A failure in the restart callback is logged, and the form still closes.
            try
            {
                if (NeedRestart != null)
                {
                    NeedRestart(isRestart);
                }
            }
            catch (Exception ex)
            {
                // The sender is cast to Control, so this handler expects to be raised by a control
                // such as the Save button.
                string error = LoggerHandler.CreateErrorMessage(ex, e.ToString(), ((Control)sender).Name, this.FindForm().Name,
                    System.Reflection.Assembly.GetExecutingAssembly(), version, Module);
                LoggerHandler.LogFileWrite(error, true);
            }

            Close();
        }

        /// <summary>
        /// Binds the SSL certificate to the new port.
        /// </summary>
        private void BindSslCertificateToNewPort()
        {
            string deleteIpPort = string.Format(@"http delete sslcert ipport=0.0.0.0:{0}", Program.Setup.Settings.ServicePortHttps);
            string deleteUrlAcl = string.Format(@"http delete urlacl url=https://+:{0}/", Program.Setup.Settings.ServicePortHttps);
            string addUrlAcl = string.Format(@"http add urlacl url=https://+:{0}/ user=EVERYONE", Program.Setup.Settings.ServicePortHttps);
            string addSslCert = string.Format(@"http add sslcert ipport=0.0.0.0:{0} certhash={1} appid={{{2}}}", Program.Setup.Settings.ServicePortHttps, Program.Setup.Settings.Thumbprint, Guid.NewGuid());

            // The order matters: the old certificate binding and URL reservation for the port are
            // removed before they are added again. Exit codes are never read, so a delete that
            // finds nothing to remove does not stop the adds that follow.
            List<string> commands = new List<string> { deleteIpPort, deleteUrlAcl, addUrlAcl, addSslCert };

            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), @"netsh");
            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            // One Process object is reused, and each Start runs the next command only after the
            // previous one has exited.
            foreach (string command in commands)
            {
                process.StartInfo.Arguments = command;
                process.Start();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Get the local IP addresses.
        /// </summary>
        private void GetLocalIPAddresses()
        {
            // localhost is always at index 0 and the machine name at index 1. Only IPv4 addresses
            // are added after them.
            this.cbHostIP.Items.Add("localhost");
            this.cbHostIP.Items.Add(Environment.MachineName);
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    this.cbHostIP.Items.Add(ip.ToString());
                }
            }

            foreach (string item in this.cbHostIP.Items)
            {
                if (item == Program.Setup.Settings.ServiceIP)
                {
                    this.cbHostIP.SelectedItem = Program.Setup.Settings.ServiceIP;
                    return;
                }
            }

            // When the stored address is not in the list, the machine name is selected. This way
            // SelectedItem is never null when Save reads it.
            this.cbHostIP.SelectedIndex = 1;
        }

        /// <summary>
        /// Updates the start with windows registry key.
        /// </summary>
        /// <param name="baseKey">The base key.</param>
        /// <param name="subKeyPath">The sub key path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <param name="keyValue">The key value.</param>
        /// <param name="isOn">if set to <c>true</c> [is on].</param>
        /// <returns> True if the operation is success.</returns>
        private bool UpdateStartWithWindows(RegistryKey baseKey, string subKeyPath, string keyName, object keyValue, bool isOn)
        {
            try
            {
                using (RegistryKey parent = baseKey)
                {
                    // CreateSubKey opens the key or creates it, and it needs write access to HKLM.
                    // Failures are shown, logged and reported as false.
                    using (RegistryKey child = parent.CreateSubKey(subKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        // An existing value is never overwritten, even when it differs from
                        // keyValue. It is only added when missing and on, or removed when present
                        // and off.
                        if (child.GetValue(keyName) == null)
                        {
                            if (isOn)
                            {
                                child.SetValue(keyName, keyValue, RegistryValueKind.String);
                            }
                        }
                        else
                        {
                            if (!isOn)
                            {
                                child.DeleteValue(keyName, false);
                            }
                        }

                        // Returns true whether or not anything changed.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Writing to registry " + keyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                string error = LoggerHandler.CreateErrorMessage(ex, string.Empty, string.Empty, this.FindForm().Name,
                    System.Reflection.Assembly.GetExecutingAssembly(), version, Module);
                LoggerHandler.LogFileWrite(error, true);
                return false;
            }
        }

        /// <summary>
        /// Reads the start with windows registry key.
        /// </summary>
        /// <param name="baseKey">The base key.</param>
        /// <param name="subKeyPath">The sub key path.</param>
        /// <param name="keyName">Name of the key.</param>
        /// <returns>True is key value not null</returns>
        private bool ReadStartWithWindows(RegistryKey baseKey, string subKeyPath, string keyName)
        {
            try
            {
                using (RegistryKey parent = baseKey)
                {
                    using (RegistryKey child = parent.OpenSubKey(subKeyPath, RegistryKeyPermissionCheck.ReadSubTree))
                    {
                        // Returns true only when the named value exists. Any error is shown and
                        // logged, and the result is then false.
                        return child.GetValue(keyName) != null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Reading from registry " + keyName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                string error = LoggerHandler.CreateErrorMessage(ex, string.Empty, string.Empty, this.FindForm().Name,
                    System.Reflection.Assembly.GetExecutingAssembly(), version, Module);
                LoggerHandler.LogFileWrite(error, true);
                return false;
            }
        }

        // Task Manager Code
        private bool IsTaskExisting(string taskName)
        {
            // The query counts as found when the output repeats the task name.
            return this.TaskScheduler(string.Format("/query /FO LIST /TN \"{0}\"", taskName), taskName);
        }

        private bool CreateTask(string taskName)
        {
            // The task runs at logon with the highest privileges. The executable path is wrapped
            // in extra quote pairs, so C:\App\host.exe becomes /TR """"C:\App\host.exe"""".
            return this.TaskScheduler(string.Format("/create /SC ONLOGON /RL HIGHEST /TN \"{0}\" /TR \"\"\"\"{1}\"\"\"\"", taskName, Application.ExecutablePath), "SUCCESS");
        }

        private bool DeleteTask(string taskName)
        {
            return this.TaskScheduler(string.Format("/delete /F /TN \"{0}\"", taskName), "SUCCESS");
        }

        /// <summary>
        /// Only acts when the task's current state differs from the wanted one. The results of
        /// create and delete are ignored.
        /// </summary>
        private void UpdateTask(string taskName, bool isActive)
        {
            if (this.IsTaskExisting(taskName))
            {
                if (!isActive)
                {
                    this.DeleteTask(taskName);
                }
            }
            else
            {
                if (isActive)
                {
                    this.CreateTask(taskName);
                }
            }
        }

        /// <summary>
        /// Success is judged only by whether standard output contains the given text. The exit code
        /// is not read.
        /// </summary>
        private bool TaskScheduler(string arguments, string contains = "SUCCESS")
        {
            System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
            procStartInfo.FileName = "schtasks.exe";
            // Standard output can only be redirected when the shell is not used.
            procStartInfo.UseShellExecute = false;
            procStartInfo.CreateNoWindow = true;
            procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            procStartInfo.Arguments = arguments;
            procStartInfo.RedirectStandardOutput = true;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(procStartInfo))
            {
                using (System.IO.StreamReader reader = process.StandardOutput)
                {
                    string result = reader.ReadToEnd();
                    return result.Contains(contains);
                }
            }
        }

        // End Task Manager Code
        private bool PortIsValid(int port)
        {
            // The range is inclusive: 7999 is rejected, while 8000 and 65535 are accepted.
            if (port < 8000 || port > IPEndPoint.MaxPort)
            {
                return false;
            }

            return true;
        }

        private void pgSettings_Click(object sender, EventArgs e)
        {
        }

        private void pgSettings_SelectedObjectsChanged(object sender, EventArgs e)
        {
        }

        private void pgSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
        }

        private void pgSettings_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
        }
    }
}
