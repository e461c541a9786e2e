/*
 * Mirrors COPYDATASTRUCT, so SendMessage can pass it by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelbevex.APIEncase
{
    /// <summary>
    /// 类说明：WM_COPYDATA 消息所携带的数据（COPYDATASTRUCT），filePath 为命令字符串
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MessageOrder
    {
        public IntPtr dwData;
        public int cbData;
        /// <summary>
        /// Marshalled as a pointer to a null-terminated ANSI string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string filePath;
    }
}
