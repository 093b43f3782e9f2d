using System.IO;
using Newtonsoft.Json;

namespace IAddin.Stage
{
    /// <summary>
    /// 学段、年级或学科
    /// </summary>
    public class StageItem
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// 用户配置的学段、年级、学科，保存在文件中，下次启动时读回
    /// </summary>
    public static class StageConfig
    {
        private class Saved
        {
            public StageItem Stage;
            public StageItem Grade;
            public StageItem Course;
        }

        private static string FilePath
        {
            get { return Path.Combine(TempFileManager.RootPath, "StageConfig.json"); }
        }

        static StageConfig()
        {
            if (File.Exists(FilePath))
            {
                var saved = JsonConvert.DeserializeObject<Saved>(File.ReadAllText(FilePath));
                if (saved != null)
                {
                    Stage = saved.Stage;
                    Grade = saved.Grade;
                    Course = saved.Course;
                }
            }
        }

        public static StageItem Stage { get; set; }
        public static StageItem Grade { get; set; }
        public static StageItem Course { get; set; }

        /// <summary>
        /// 保存当前配置
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(TempFileManager.RootPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(new Saved { Stage = Stage, Grade = Grade, Course = Course }));
        }
    }
}
