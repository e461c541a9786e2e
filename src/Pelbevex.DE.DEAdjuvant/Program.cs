/*
 * Starts the application as a single instance per session, using a named mutex based on the entry
 * assembly name. The first instance creates an 8-byte shared memory mapping named after appKey and
 * runs FrmMain. A later instance reads a handle from that mapping, sends it the activation key and
 * then ends.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using Pelbevex.APIEncase;

namespace Pelbevex.DE.DEAdjuvant
{
    static class Program
    {
        /// <summary>
        /// Static, so the mapping stays referenced for the life of the process.
        /// </summary>
        public static MemoryMappedFile sharedMemory;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationStart("DEAdjuvant");
        }

        public static void ApplicationStart(string appKey)
        {
            bool ret = false;
            Mutex mutex = null;
            string sMMName = "Local" + "\\" + "sharedMemory_" + appKey;
            string handleName = "Local" + "\\" + Assembly.GetEntryAssembly().GetName().Name;
            try
            {
                // ret is true only when this call created the mutex; false means another process
                // in the session already holds the name.
                mutex = new Mutex(false, handleName, out ret);
            }
            catch (Exception)
            {
                Application.Exit();
                return;
            }
            if (ret)
            {
                lock (typeof(FrmMain))
                {
                    sharedMemory = MemoryMappedFile.CreateMMF(sMMName, MemoryMappedFile.FileAccess.ReadWrite, 8);
                }
                FrmMain fm = new FrmMain();
                if (fm.FrmClose == true)
                {
                    Application.Exit();
                    return;
                }
                Application.Run(fm);
                // Keeps the mutex referenced until Run returns, so it is not collected and its
                // name freed while the first instance is running.
                GC.KeepAlive(mutex);
            }
            else
            {
                IntPtr handle = IntPtr.Zero;
                try
                {
                    lock (typeof(FrmMain))
                    {
                        handle = MemoryMappedFile.ReadHandle(sMMName);
                    }
                    APIUtility.SendMessages(handle, DEConfigs.Keys_ApplicationActived);
                }
                catch (Exception) { }
                try
                {
                    // The mutex was created with initiallyOwned false, so this thread does not own
                    // it. ReleaseMutex then throws ApplicationException, which is caught here.
                    mutex.ReleaseMutex();
                }
                catch (ApplicationException)
                {
                    GC.Collect();
                }
            }
        }
    }
}
