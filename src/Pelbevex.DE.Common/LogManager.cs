/*
 * Appends timestamped error entries to DEAdjuvant.log in the application's startup folder. Each
 * entry is one line of time, type name and message, followed by the exception's full text when one
 * is given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 类说明：错误日志，写入程序所在目录下的 DEAdjuvant.log
    /// </summary>
    public sealed class LogManager
    {
        private static readonly object locker = new object();

        public static void Log(Type type, string message, Exception ex)
        {
            try
            {
                // The lock keeps entries written from several threads of this process from
                // interleaving.
                lock (locker)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, "DEAdjuvant.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + (type == null ? "" : type.FullName) + "] " + message + Environment.NewLine
                        + (ex == null ? "" : ex.ToString() + Environment.NewLine));
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
