/*
 * Collects the messages of one result category and renders them as one block of text.
 * ResultChecker fills one instance per category.
 */
using System.Collections.Generic;
using System.Text;

namespace NORNELOR.WordImport.DocParse.Regulation
{
    /// <summary>
    /// 解析后的一类检查结果
    /// </summary>
    public class AfterParserAbstractResult
    {
        public AfterParserAbstractResult(string title)
        {
            Title = title;
            Content = new List<string>();
        }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 各条结果
        /// </summary>
        public List<string> Content { get; private set; }

        /// <summary>
        /// 结果文字：类别名称和编号的各条结果
        /// </summary>
        public string ResultText
        {
            get
            {
                StringBuilder text = new StringBuilder(Title);
                for (int i = 0; i < Content.Count; i++)
                    text.AppendFormat("\r\n{0}. {1}", i + 1, Content[i]);
                return text.ToString();
            }
        }
    }
}
