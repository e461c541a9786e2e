/*
 * Replaces SmartUp.exe in the startup folder with SmartUp.exe.new when that file exists. The old
 * file is deleted first because File.Move does not overwrite an existing file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 类说明：更新升级程序 SmartUp.exe 本身。
    /// 升级程序不能替换正在运行的自己：它把新版本下载为 SmartUp.exe.new，由本程序在其不运行时替换。
    /// </summary>
    public sealed class UpdateUpgrader
    {
        public static void Update()
        {
            string upgrader = Path.Combine(Application.StartupPath, "SmartUp.exe");
            string newUpgrader = upgrader + ".new";
            if (!File.Exists(newUpgrader))
            {
                return;
            }
            // If the delete or move fails because the file is in use or access is denied, the .new
            // file stays and the swap is retried on the next call.
            try
            {
                if (File.Exists(upgrader))
                {
                    File.Delete(upgrader);
                }
                File.Move(newUpgrader, upgrader);
            }
            catch (IOException)
            {
                //升级程序正在运行，下次再替换
            }
            catch (UnauthorizedAccessException)
            {
                //Windows 上删除正在运行的程序时拒绝访问：下次再替换
            }
        }
    }
}
