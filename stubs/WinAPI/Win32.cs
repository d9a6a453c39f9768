// Replacement for the helper library "WinAPI" that the first commit uses but does not hold
// (no registry serves it). Only the members the project calls, as P/Invokes into user32.dll;
// on Linux the dllmap in WinAPI.dll.config sends them to stubs/win32 (libwin32stub.so).
using System;
using System.Runtime.InteropServices;

namespace WinAPI
{
    public static class Win32
    {
        private const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        private static extern IntPtr FindWindowNative(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public static int FindWindow(string lpClassName, string lpWindowName)
        {
            return FindWindowNative(lpClassName, lpWindowName).ToInt32();
        }

        public static int SendMessage(int hWnd, int Msg, int wParam, int lParam)
        {
            return SendMessageNative((IntPtr)hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam).ToInt32();
        }

        public static bool PostMessage(int hWnd, int Msg, int wParam, int lParam)
        {
            return PostMessageNative((IntPtr)hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        /// <summary>
        /// Hands a text to another window as WM_COPYDATA (ANSI, NUL-terminated).
        /// </summary>
        public static int SendArgs(IntPtr hWnd, string text)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(text + "\0");
            GCHandle pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                COPYDATASTRUCT cds = new COPYDATASTRUCT();
                cds.cbData = bytes.Length;
                cds.lpData = pinned.AddrOfPinnedObject();
                return SendMessageNative(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds).ToInt32();
            }
            finally
            {
                pinned.Free();
            }
        }
    }
}
