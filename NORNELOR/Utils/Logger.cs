using System;
using System.IO;

namespace NORNELOR.Utils
{
    /// <summary>
    /// 日志：按天写入临时目录下的log文件夹，可在多个线程中调用
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();

        public static void ErrorWriteLog(string message)
        {
            Write("ERROR", message);
        }

        public static void SysWriteLog(string message)
        {
            Write("INFO", message);
        }

        private static void Write(string level, string message)
        {
            // The lock orders writes from threads in this process only. Other processes may
            // interleave lines.
            lock (_lock)
            {
                string folder = Path.Combine(AppPath.TempRootPath, "log");
                Directory.CreateDirectory(folder);
                // One file per day, named yyyyMMdd.log. The folder is recreated if it was deleted.
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    string.Format("{0:HH:mm:ss} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
