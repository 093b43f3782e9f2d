using ICSharpCode.SharpZipLib.Zip;

namespace NORNELOR.Tools
{
    /// <summary>
    /// 基于 SharpZipLib 的压缩
    /// </summary>
    public static class SharpZipHelper
    {
        /// <summary>
        /// 将文件夹（含子文件夹）压缩为 zip 文件，条目路径相对于该文件夹
        /// </summary>
        /// <param name="zipFilePath">生成的 zip 文件</param>
        /// <param name="sourceFolder">要压缩的文件夹</param>
        /// <param name="password">压缩密码，为 null 时不加密</param>
        public static void ZipFiles(string zipFilePath, string sourceFolder, string password)
        {
            FastZip zip = new FastZip();
            zip.Password = password;
            zip.CreateZip(zipFilePath, sourceFolder, true, null);
        }
    }
}
