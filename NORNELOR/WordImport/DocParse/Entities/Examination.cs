/*
 * Holds the questions parsed from one paper and where its files are kept, and flattens the
 * questions into rows of a QuestionData. Each row carries the type, a short label, the full stem,
 * a key and a parent key.
 */
using System.Collections.Generic;
using NORNELOR.WordImport.DocParse.Models;

namespace NORNELOR.WordImport.DocParse.Entities
{
    /// <summary>
    /// 解析出的试卷
    /// </summary>
    public class Examination
    {
        /// <summary>
        /// 文件标识
        /// </summary>
        public string SaveID;
        /// <summary>
        /// 图片所在目录
        /// </summary>
        public string SaveDirectory;
        /// <summary>
        /// 上传压缩包所在目录
        /// </summary>
        public string ZipSaveDirectory;
        /// <summary>
        /// 学科
        /// </summary>
        public string KM;
        /// <summary>
        /// 学段
        /// </summary>
        public string XD;

        public Examination()
        {
            Questions = new List<Question>();
        }

        public List<Question> Questions { get; private set; }

        /// <summary>
        /// 试题树数据，综合题的小题紧跟在所属试题之后，ParentID为所属试题的Tag
        /// </summary>
        public QuestionData GetQuestions()
        {
            QuestionData data = new QuestionData();
            foreach (Question q in Questions)
            {
                // A top-level row uses the question ID as its key and an empty parent. A
                // sub-question row uses "ID-Number", so question 3's second sub-question is "3-2"
                // with parent "3".
                data.Tables[0].Rows.Add(q.Type, q.Number + ". " + shorten(q.Stem), q.Stem, q.ID.ToString(), "");
                foreach (Question s in q.SubQuestions)
                    data.Tables[0].Rows.Add("小题", "（" + s.Number + "）" + shorten(s.Stem), s.Stem, q.ID + "-" + s.Number, q.ID.ToString());
            }
            return data;
        }

        private static string shorten(string text)
        {
            text = text.Replace("\n", " ");
            // Newlines become spaces, and text longer than 20 characters is cut to 20 plus an
            // ellipsis.
            return text.Length > 20 ? text.Substring(0, 20) + "…" : text;
        }
    }
}
