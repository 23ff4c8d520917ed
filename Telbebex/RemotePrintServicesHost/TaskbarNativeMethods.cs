/*
 * Win32 interop declarations for finding the taskbar window and querying app bars through
 * SHAppBarMessage. Before a call, APPBARDATA.cbSize must hold the struct's marshalled size.
 * TaskbarPosition's Left to Bottom map to 0 to 3 and line up with ABE, with Unknown added as -1.
 */
using System;
using System.Runtime.InteropServices;

namespace Telbebex.RemotePrintServicesHost
{
    public enum TaskbarPosition
    {
        Unknown = -1,
        Left,
        Top,
        Right,
        Bottom,
    }

    public static class User32
    {
	  /// <summary>
	  /// SetLastError lets callers read Marshal.GetLastWin32Error when the returned handle is
	  /// IntPtr.Zero.
	  /// </summary>
	  [DllImport("user32.dll", SetLastError = true)]
	  public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    }

    public static class Shell32
    {
        [DllImport("shell32.dll", SetLastError = true)]
        public static extern IntPtr SHAppBarMessage(ABM dwMessage, [In] ref APPBARDATA pData);

    }

    public struct APPBARDATA
    {
        public uint cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public ABE uEdge;
        public RECT rc;
        public int lParam;
    }

    public struct RECT
    {
        public int left, top, right, bottom;
    }

    /// <summary>
    /// Message codes for SHAppBarMessage. GetTaskbarPos fills the struct's rc and uEdge fields.
    /// </summary>
    public enum ABM : uint
    {
        New = 0x00000000,
        Remove = 0x00000001,
        QueryPos = 0x00000002,
        SetPos = 0x00000003,
        GetState = 0x00000004,
        GetTaskbarPos = 0x00000005,
        Activate = 0x00000006,
        GetAutoHideBar = 0x00000007,
        SetAutoHideBar = 0x00000008,
        WindowPosChanged = 0x00000009,
        SetState = 0x0000000a,
    }
    /// <summary>
    /// Bit flags in the state value returned by GetState; they can be combined.
    /// </summary>
    public static class ABS
    {
        public const int Autohide = 0x0000001;
        public const int AlwaysOnTop = 0x0000002;
    }

    public enum ABE : uint
    {
        Left = 0,
        Top,
        Right,
        Bottom
    }
}
