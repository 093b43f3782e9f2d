/*
 * Stores the answer and analysis titles and the chosen question-number and option style IDs as
 * JSON in the temp root, and loads them back into a template. Read runs while a math template is
 * built, before SearchKey's constructor looks those IDs up. Update first copies the current styles
 * from a SearchKey into the template, then writes all four values.
 */
using System.IO;
using Newtonsoft.Json;
using NORNELOR.Utils;

namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 标识配置文件：保存答案、解析标题和选定的题号、选项样式
    /// </summary>
    public class MarkupConfigFile
    {
        /// <summary>
        /// Only these four values go into the file, so no other template member is saved.
        /// </summary>
        private class Saved
        {
            public string AnswerContentTitle;
            public string AnswerDiscribeTitle;
            public string TitleMode;
            public string OptionMode;
        }

        private static string FilePath
        {
            get { return Path.Combine(AppPath.TempRootPath, "MarkupConfig.json"); }
        }

        /// <summary>
        /// 写入模板和样式
        /// </summary>
        public void Update(MarkupTemplate template, SearchKey key)
        {
            template.TitleMode = key.TitleTypeConfig.CurrentTitleMode.ID;
            template.OptionMode = key.SelectOptionConfig.Current.Type;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(new Saved
            {
                AnswerContentTitle = template.AnswerContentTitle,
                AnswerDiscribeTitle = template.AnswerDiscribeTitle,
                TitleMode = template.TitleMode,
                OptionMode = template.OptionMode
            }));
        }

        /// <summary>
        /// 读出保存的模板和样式，没有配置文件时保持默认值
        /// </summary>
        internal void Read(MarkupTemplate template)
        {
            if (!File.Exists(FilePath))
                return;
            Saved saved = JsonConvert.DeserializeObject<Saved>(File.ReadAllText(FilePath));
            if (!string.IsNullOrEmpty(saved.AnswerContentTitle))
                template.AnswerContentTitle = saved.AnswerContentTitle;
            if (!string.IsNullOrEmpty(saved.AnswerDiscribeTitle))
                template.AnswerDiscribeTitle = saved.AnswerDiscribeTitle;
            // These are copied even when null or unknown; SearchKey's constructor then falls back
            // to the first style of each list.
            template.TitleMode = saved.TitleMode;
            template.OptionMode = saved.OptionMode;
        }
    }
}
