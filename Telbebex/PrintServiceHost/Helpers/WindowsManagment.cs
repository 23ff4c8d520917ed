/*
 * Positions a control in a corner of the primary screen next to the taskbar, choosing the corner
 * from the taskbar edge that WindowsTaskbar reports.
 */
namespace Telbebex.PrintServiceHost.Helpers
{
    using Telbebex.RemotePrintServicesHost;
    using System.Drawing;
    using System.Windows.Forms;

    public class WindowsManagment
    {
        /// <summary>
        /// size is a horizontal gap in pixels: with a 1920 working width, a 300-wide control and
        /// size 10, Left becomes 1610.
        /// </summary>
        public static void SetWindowLocation(Control target, int size = 0)
        {
            WindowsTaskbar windowsTaskbar = new WindowsTaskbar();
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            switch (windowsTaskbar.Position)
            {
                // Taskbar on the left: the control goes to the bottom, just past the taskbar width
                // plus size.
                case TaskbarPosition.Left:
                    target.Top = workingArea.Height - target.Height;
                    target.Left = windowsTaskbar.Size.Width + size;
                    break;
                // Taskbar on top: the control goes below the taskbar at the right.
                case TaskbarPosition.Top:
                    target.Top = windowsTaskbar.Size.Height;
                    target.Left = workingArea.Width - target.Width - size;
                    break;
                case TaskbarPosition.Right:
                    target.Top = workingArea.Height - target.Height;
                    target.Left = workingArea.Width - target.Width - size;
                    break;
                case TaskbarPosition.Bottom:
                    target.Top = workingArea.Height - target.Height;
                    target.Left = workingArea.Width - target.Width - size;
                    break;
                default:
                    target.Top = workingArea.Height - target.Height;
                    target.Left = workingArea.Width - target.Width - size;
                    break;
            }
        }
    }
}
