/*
 * Describes one question or sub-question and builds up its text paragraph by paragraph. The parser
 * calls Append with the field currently being filled, and join puts a newline between non-empty
 * pieces. Stem starts empty, while Answer and Analysis stay null until something is first appended
 * to them.
 */
using System.Collections.Generic;

namespace NORNELOR.WordImport.DocParse.Entities
{
    /// <summary>
    /// 试题内容的部分
    /// </summary>
    public enum QuestionField
    {
        Stem,
        Answer,
        Analysis
    }

    /// <summary>
    /// 试题（或综合题的小题）
    /// </summary>
    public class Question
    {
        public Question()
        {
            Stem = "";
            Options = new List<string>();
            Points = new List<string>();
            SubQuestions = new List<Question>();
        }

        /// <summary>
        /// 试卷内的序号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 文档中的题号
        /// </summary>
        public int Number { get; set; }

        public string Type { get; set; }
        /// <summary>
        /// The parser sets IsChoice and IsComplex only on top-level questions; sub-questions keep
        /// false.
        /// </summary>
        public bool IsChoice { get; set; }
        public bool IsComplex { get; set; }

        /// <summary>
        /// 题干
        /// </summary>
        public string Stem { get; set; }

        public List<string> Options { get; private set; }
        public string Answer { get; set; }
        public string Analysis { get; set; }

        /// <summary>
        /// 知识点、章节标注
        /// </summary>
        public List<string> Points { get; private set; }

        public List<Question> SubQuestions { get; private set; }

        /// <summary>
        /// 追加一段文字到题干、答案或解析
        /// </summary>
        internal void Append(QuestionField field, string text)
        {
            // Text is trimmed before joining, so a whitespace-only paragraph adds nothing.
            text = text.Trim();
            if (field == QuestionField.Stem)
                Stem = join(Stem, text);
            else if (field == QuestionField.Answer)
                Answer = join(Answer ?? "", text);
            else
                Analysis = join(Analysis ?? "", text);
        }

        private static string join(string a, string b)
        {
            // For example, "x" plus "y" gives "x\ny", while an empty side returns the other side
            // unchanged, so no leading or trailing newline appears.
            return a.Length == 0 || b.Length == 0 ? a + b : a + "\n" + b;
        }
    }
}
