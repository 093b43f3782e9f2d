using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORNELOR.Utils.Common
{
    /// <summary>
    /// 窗体间（或工作线程向窗体）发送自定义消息
    /// </summary>
    public static class TrafficMsg
    {
        /// <summary>
        /// 随消息传递的数据，接收方用 Message.GetLParam(typeof(COPYDATASTRUCT)) 读回
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }

        /// <summary>
        /// WndProc is protected, so it is reached through reflection.
        /// </summary>
        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// 同步发送：消息在窗体的界面线程上交给其窗口过程，处理完才返回；窗体已关闭时返回 0
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            // Only handles of controls created in this process are found. Any other handle returns
            // 0.
            Control control = Control.FromHandle(hWnd);
            if (control == null || control.IsDisposed)
            {
                return 0;
            }
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(lParam, data, false);
                // Message is a struct. Boxed in args, WndProc's ref parameter writes Result back
                // into args[0], which is read below.
                object[] args = { Message.Create(hWnd, msg, new IntPtr(wParam), data) };
                // Invoke blocks until the control's UI thread has run the handler.
                control.Invoke(new Action(() => wndProc.Invoke(control, args)));
                return ((Message)args[0]).Result.ToInt32();
            }
            finally
            {
                // Frees the string copy of lpData before the block itself. The receiver must not
                // keep the pointer after returning.
                Marshal.DestroyStructure(data, typeof(COPYDATASTRUCT));
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
