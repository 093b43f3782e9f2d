using System.IO;
using System.Text;

namespace NORNELOR.Tools
{
    /// <summary>
    /// 文件读写
    /// </summary>
    public static class FileOperate
    {
        public static void WriteFile(string path, string content)
        {
            // Missing parent folders are created first, so writing into a new subfolder does not
            // fail.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content, Encoding.UTF8);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        public static void FileCopy(string sourcePath, string destPath)
        {
            // An existing destination file is overwritten.
            File.Copy(sourcePath, destPath, true);
        }
    }
}
