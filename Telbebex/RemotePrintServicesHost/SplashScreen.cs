using System.Drawing;
using System.Windows.Forms;
using Telbebex.RemotePrintServicesHost.Common;

namespace Telbebex.RemotePrinter.SplashScreen
{
    /// <summary>
    /// The window shown while the program starts: the product, its version and the current step.
    /// It runs on the starting thread, which pumps it with Application.DoEvents.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen splash;
        private readonly Label lblStatus;

        private SplashScreen(string version)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 120);
            Text = ProductIdentifiers.ProductName;
            lblStatus = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lblStatus);
            Controls.Add(new Label
            {
                Dock = DockStyle.Top,
                Height = 60,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Font.FontFamily, 11F, FontStyle.Bold),
                Text = string.Format("{0}\nver. {1}", ProductIdentifiers.ProductName, version)
            });
        }

        public static void ShowSplashScreen(string version)
        {
            if (splash == null)
            {
                splash = new SplashScreen(version);
                splash.Show();
            }
        }

        /// <summary>
        /// Shows the current step; does nothing while no splash screen is shown.
        /// </summary>
        public static void SetStatus(string status)
        {
            if (splash != null)
            {
                splash.lblStatus.Text = status;
                splash.lblStatus.Refresh();
            }
        }

        public static void CloseForm()
        {
            if (splash != null)
            {
                splash.Close();
                splash = null;
            }
        }
    }
}
