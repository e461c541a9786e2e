/*
 * Shares a 64-bit window handle between processes through a memory-mapped file in the temp
 * directory. A writer calls CreateMMF and then WriteHandle, and keeps the object alive. A reader
 * calls ReadHandle, which maps the same path read-only and reads the value at offset 0. Both sides
 * turn the name into a path the same way, so equal names reach the same file.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Pelbevex.APIEncase
{
    /// <summary>
    /// 类说明：进程间共享的内存映射文件，用于存放主窗体的句柄。
    /// 映射建立在临时目录下以名称命名的文件上，Windows 与 Mono 下均可用。
    /// </summary>
    public class MemoryMappedFile : IDisposable
    {
        /// <summary>
        /// 访问方式
        /// </summary>
        public enum FileAccess
        {
            Read,
            Write,
            ReadWrite
        }

        private System.IO.MemoryMappedFiles.MemoryMappedFile mmf;
        private MemoryMappedViewAccessor accessor;

        private MemoryMappedFile(string name, FileAccess access, int size)
        {
            MemoryMappedFileAccess mode = access == FileAccess.Read ? MemoryMappedFileAccess.Read : MemoryMappedFileAccess.ReadWrite;
            // Read uses FileMode.Open, so reading fails if no writer has created the file yet.
            FileMode fileMode = access == FileAccess.Read ? FileMode.Open : FileMode.OpenOrCreate;
            mmf = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(GetPath(name), fileMode, null, size, mode);
            accessor = mmf.CreateViewAccessor(0, size, mode);
        }

        private static string GetPath(string name)
        {
            // Invalid characters become underscores, so "Global\App" becomes "Global_App".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // The backslash is replaced as well, because Unix does not count it as invalid.
            return Path.Combine(Path.GetTempPath(), name.Replace('\\', '_'));
        }

        /// <summary>
        /// 创建名为 name 的共享内存
        /// </summary>
        public static MemoryMappedFile CreateMMF(string name, FileAccess access, int size)
        {
            return new MemoryMappedFile(name, access, size);
        }

        /// <summary>
        /// 读取名为 name 的共享内存中存放的句柄
        /// </summary>
        public static IntPtr ReadHandle(string name)
        {
            using (MemoryMappedFile file = new MemoryMappedFile(name, FileAccess.Read, 8))
            {
                // A size of 8 matches the Int64 that WriteHandle stores.
                return new IntPtr(file.accessor.ReadInt64(0));
            }
        }

        /// <summary>
        /// 将句柄写入共享内存
        /// </summary>
        public void WriteHandle(IntPtr handle)
        {
            accessor.Write(0, handle.ToInt64());
            // Flushing pushes the handle to the file, so other processes mapping it can read it.
            accessor.Flush();
        }

        public void Dispose()
        {
            // The view is released before the mapping that backs it.
            accessor.Dispose();
            mmf.Dispose();
        }
    }
}
