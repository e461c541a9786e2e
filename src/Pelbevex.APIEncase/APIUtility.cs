/*
 * Sends a string to a window in another process as a WM_COPYDATA message, by passing a
 * MessageOrder to user32's SendMessage.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelbevex.APIEncase
{
    /// <summary>
    /// 类说明：向其它进程的窗体发送消息
    /// </summary>
    public sealed class APIUtility
    {
        private const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref MessageOrder lParam);

        /// <summary>
        /// 以 WM_COPYDATA 将 message 发送给窗体 hWnd（需要 user32，Mono 在 Linux 下没有：调用方捕获其异常）
        /// </summary>
        public static void SendMessages(IntPtr hWnd, string message)
        {
            MessageOrder order = new MessageOrder();
            order.dwData = IntPtr.Zero;
            // The byte count uses the system default ANSI encoding, plus one for the terminating
            // zero that LPStr marshalling adds.
            order.cbData = System.Text.Encoding.Default.GetByteCount(message) + 1;
            order.filePath = message;
            // The call blocks until the target window has handled the message, and its result is
            // ignored.
            SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref order);
        }
    }
}
