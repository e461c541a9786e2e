using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Pelbevex.APIEncase
{
    /// <summary>
    /// 类说明：外壳操作
    /// </summary>
    public sealed class API
    {
        /// <summary>
        /// 以系统外壳打开文件或链接（Mono 下由桌面的打开程序 xdg-open 打开）；成功时返回值大于 32
        /// </summary>
        public static int ShellExecute(IntPtr hwnd, StringBuilder operation, StringBuilder file, StringBuilder parameters, StringBuilder directory, int showCmd)
        {
            ProcessStartInfo info = new ProcessStartInfo(file.ToString(), parameters.ToString());
            info.UseShellExecute = true;
            info.Verb = operation.ToString();
            info.WorkingDirectory = directory.ToString();
            info.WindowStyle = showCmd == 0 ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal;
            try
            {
                Process.Start(info);
                return 33;
            }
            catch (Win32Exception)
            {
                return 2;
            }
            catch (InvalidOperationException)
            {
                return 2;
            }
        }
    }
}
