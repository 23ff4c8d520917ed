using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Telbebex.RemotePrintServices.DeviceManager;
using Xunit;

// The tests share this machine's settings files, devices and ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Test helpers: a fresh folder for the devices' files, devices set up as the settings dialog
    /// sets them, and message boxes answered.
    /// </summary>
    public static class Machine
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backend-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Chooses the model for the manager's device, points it at the file and saves it in the driver.
        /// Models of the driver stand-in: 1 and 2 fiscal printers, 3 receipt printer, 4 display, 5 scale.
        /// </summary>
        public static void Configure(DriverDeviceManager manager, int model, string file)
        {
            Interaction.CallByName(manager.Driver, "Device", CallType.Let, manager.Driver.FindDeviceByID(model));
            Interaction.CallByName(manager.Driver, "Serial", CallType.Let, file);
            manager.SaveSettings();
        }

        /// <summary>
        /// A private field of a form or of the settings.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action and closes each message box (or each dialog that fits) that it shows;
        /// returns the titles of the windows closed.
        /// </summary>
        public static string Answering(Action action, Func<Form, bool> dialog = null)
        {
            string titles = string.Empty;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(dialog ?? (f => f.GetType().Name.Contains("MessageBox"))).ToList())
                    {
                        titles += box.Text + ";";
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return titles;
        }
    }
}
