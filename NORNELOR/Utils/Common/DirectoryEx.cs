using System.IO;

namespace NORNELOR.Utils.Common
{
    public static class DirectoryEx
    {
        /// <summary>
        /// 目录不存在时创建
        /// </summary>
        public static void Check(string path)
        {
            // If path names an existing file, CreateDirectory throws IOException.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
