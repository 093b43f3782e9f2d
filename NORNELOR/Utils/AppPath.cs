using System.IO;
using IAddin;

namespace NORNELOR.Utils
{
    /// <summary>
    /// 加载项使用的目录
    /// </summary>
    public static class AppPath
    {
        /// <summary>
        /// 临时文件根目录（记住的登录信息、日志）
        /// </summary>
        public static string TempRootPath
        {
            // Each read creates the folder if it is missing, so callers can write into it
            // directly.
            get { return DirectoryCheck(Path.Combine(TempFileManager.RootPath, "Temp")); }
        }

        /// <summary>
        /// 加载项所在目录
        /// </summary>
        public static string StartupPath
        {
            // Folder of this assembly's file. openapi.config and resupload.db3 are looked up here.
            get { return Path.GetDirectoryName(typeof(AppPath).Assembly.Location); }
        }

        private static string DirectoryCheck(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
