using System;
using System.IO;

namespace IAddin
{
    /// <summary>
    /// 临时文件的分组
    /// </summary>
    public enum GroupType
    {
        all,
        OtherTemp,
        NewUpLoad
    }

    /// <summary>
    /// 使用临时文件的模块
    /// </summary>
    public enum Module
    {
        CloudResource,
        ExamAnalyse,
        ExamUpload,
        Paper
    }

    /// <summary>
    /// 临时文件夹管理：每个分组、模块一个文件夹，调用方在写入前自行创建
    /// </summary>
    public static class TempFileManager
    {
        /// <summary>
        /// 加载项在本机的数据根目录
        /// </summary>
        public static string RootPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZYZX"); }
        }

        public static string GetPath(GroupType group, Module module)
        {
            return Path.Combine(RootPath, "Temp", group.ToString(), module.ToString());
        }
    }
}
