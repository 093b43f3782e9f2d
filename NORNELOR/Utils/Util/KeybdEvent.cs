using System;
using System.Runtime.InteropServices;

namespace NORNELOR.Utils.Util
{
    /// <summary>
    /// 模拟按键：依次按下并松开每个虚拟键。Windows下用user32的keybd_event，X11下用XTest扩展
    /// </summary>
    public static class KeybdEvent
    {
        private const int KEYEVENTF_KEYUP = 2;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libX11.so.6")]
        private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, IntPtr delay);

        public static void KeyBoardDo(int[] keys)
        {
            // Any platform other than Win32NT is treated as X11.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Each key is pressed and released before the next, so modifiers are never held:
                // Ctrl then C is not Ctrl+C.
                foreach (int key in keys)
                {
                    // Codes above 255 are cut to their low byte.
                    keybd_event((byte)key, 0, 0, 0);
                    keybd_event((byte)key, 0, KEYEVENTF_KEYUP, 0);
                }
                return;
            }
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            // With no X display, for example when DISPLAY is unset, nothing is sent and no error
            // is raised.
            if (display == IntPtr.Zero)
            {
                return;
            }
            try
            {
                foreach (int key in keys)
                {
                    byte code = XKeysymToKeycode(display, (IntPtr)ToKeysym(key));
                    // A zero delay sends the event at once.
                    XTestFakeKeyEvent(display, code, true, IntPtr.Zero);
                    XTestFakeKeyEvent(display, code, false, IntPtr.Zero);
                }
                // Pushes the queued fake events to the server before the display is closed.
                XFlush(display);
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        /// <summary>
        /// 虚拟键码转为X11的keysym
        /// </summary>
        private static int ToKeysym(int key)
        {
            switch (key)
            {
                case 8: return 0xFF08;   // Back
                case 9: return 0xFF09;   // Tab
                case 13: return 0xFF0D;  // Enter
                case 16: return 0xFFE1;  // Shift
                case 17: return 0xFFE3;  // Ctrl
                case 18: return 0xFFE9;  // Alt
                case 27: return 0xFF1B;  // Esc
                // Letters map to lowercase keysyms: 'A' (65) becomes 97. Other codes pass
                // unchanged, which is right only where the keysym equals the code, such as digits
                // 48–57 and space 32.
                default: return key >= 'A' && key <= 'Z' ? key + 32 : key;
            }
        }
    }
}
