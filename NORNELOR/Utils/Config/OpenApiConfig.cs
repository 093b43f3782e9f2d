using System;
using System.IO;

namespace NORNELOR.Utils.Config
{
    /// <summary>
    /// 资源服务的访问配置
    /// </summary>
    public static class OpenApiConfig
    {
        /// <summary>
        /// 资源服务的账号，登录成功后写入
        /// </summary>
        public static string ResourceUserName { get; set; }

        /// <summary>
        /// Copied by OpenApiHelper's parameterless constructor, so a later change does not reach
        /// helpers that already exist.
        /// </summary>
        public static string ResourceUserPwd { get; set; }

        /// <summary>
        /// 资源服务地址：环境变量 RESOURCE_SERVER，否则为加载项目录下 openapi.config 中的 ServerAddress
        /// </summary>
        public static string ServerAddress { get; set; } = LoadServerAddress();

        private static string LoadServerAddress()
        {
            // The environment variable wins over the file.
            string address = Environment.GetEnvironmentVariable("RESOURCE_SERVER");
            if (!string.IsNullOrEmpty(address))
            {
                return address;
            }
            // Runs once, when the class is initialised. Without the variable, a missing file
            // throws and leaves every member of this class unusable.
            foreach (string line in File.ReadAllLines(Path.Combine(AppPath.StartupPath, "openapi.config")))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == "ServerAddress")
                {
                    return pair[1].Trim();
                }
            }
            return null;
        }
    }
}
