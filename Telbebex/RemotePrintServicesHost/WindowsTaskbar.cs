using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Telbebex.RemotePrintServicesHost
{
    /// <summary>
    /// Where the Windows taskbar is and how large it is. Where there is no Windows shell, its
    /// position is Unknown.
    /// </summary>
    public class WindowsTaskbar
    {
        public WindowsTaskbar()
        {
            Position = TaskbarPosition.Unknown;
            try
            {
                APPBARDATA data = new APPBARDATA();
                data.cbSize = (uint)Marshal.SizeOf(typeof(APPBARDATA));
                data.hWnd = User32.FindWindow("Shell_TrayWnd", null);
                if (Shell32.SHAppBarMessage(ABM.GetTaskbarPos, ref data) != IntPtr.Zero)
                {
                    Position = (TaskbarPosition)data.uEdge;
                    Size = new Size(data.rc.right - data.rc.left, data.rc.bottom - data.rc.top);
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        public TaskbarPosition Position { get; private set; }

        public Size Size { get; private set; }
    }
}
