/*
 * Builds its message before the form exists by asking the server for the newest version and
 * comparing it with this assembly's version.
 */
using System;
using NORNELOR.Utils;
using NORNELOR.WordImport.DAL;

namespace AddinUI.forms
{
    /// <summary>
    /// 检测更新：比较加载项的版本与资源服务器上的最新版本
    /// </summary>
    public class UpdateFrm : InfoFrm
    {
        public UpdateFrm()
            : base("检测更新", CheckVersion())
        {
        }

        /// <summary>
        /// This runs inside the base constructor call, so it must be static. Versions compare part
        /// by part as numbers, so 1.10.0 is newer than 1.9.0. Any failure, including a malformed
        /// version string, gives the failure message.
        /// </summary>
        private static string CheckVersion()
        {
            Version current = typeof(UpdateFrm).Assembly.GetName().Version;
            try
            {
                Version latest = new Version(new RestHelper().GetLatestAddinVersion());
                return latest > current
                    ? string.Format("发现新版本：{0}\r\n当前版本：{1}", latest, current)
                    : string.Format("当前已是最新版本：{0}", current);
            }
            catch (Exception ex)
            {
                Logger.ErrorWriteLog("检测更新出错：" + ex);
                return "检测更新失败，请检查网络连接！";
            }
        }
    }
}
