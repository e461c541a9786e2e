/*
 * Opens a file or link through the operating system and reports the result as a ShellExecute-style
 * integer, where success is above 32. On Unix, the shell start is replaced by running xdg-open
 * directly on the file path.
 */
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
            // On Unix, operation and parameters are dropped. Double quotes inside the path are
            // escaped so it stays one quoted argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                //此处 Mono 的 UseShellExecute 调用 Windows 的 Kernel32 而失败：直接交给 xdg-open
                info = new ProcessStartInfo("xdg-open", "\"" + file.ToString().Replace("\"", "\\\"") + "\"");
                info.UseShellExecute = false;
            }
            info.WorkingDirectory = directory.ToString();
            // A showCmd of 0 hides the window, and any other value shows it normally.
            info.WindowStyle = showCmd == 0 ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal;
            try
            {
                // The started process is disposed at once and is not waited on.
                using (Process.Start(info))
                {
                    // 33 is the smallest value above 32, so callers read it as success.
                    return 33;
                }
            }
            catch (Win32Exception)
            {
                // Start failures, such as a missing file or executable, map to 2, which callers
                // read as failure.
                return 2;
            }
            catch (InvalidOperationException)
            {
                return 2;
            }
        }
    }
}
