/*
 * Rewrites numbering in a Word document in place before parsing. Each paragraph is tested in a
 * fixed order: Chinese-numeral type heading, main question number in the current style, sub
 * number, then option labels. Only the first kind found is rewritten, using the text the rule
 * returns for that number or letter, and the same DocX is returned.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Novacode;
using NORNELOR.WordImport.Config;
using NORNELOR.WordImport.DocParse.Rules;

namespace NORNELOR.WordImport.DocParse
{
    /// <summary>
    /// 文档格式化：把题型标题、当前样式的题号、小题号和各样式的选项标号改写为标准格式
    /// </summary>
    public static class DocParser
    {
        private static readonly Regex _typeTitle = new Regex(@"(?<=^[\s\u3000]*)(?<n>[一二三四五六七八九十]+)[ \u3000]*[、.．]");
        /// <summary>
        /// Builds one alternation over every option style's pattern, not just the current one. Each
        /// label must follow the paragraph start or whitespace.
        /// </summary>
        private static readonly Regex _option = new Regex(@"(?<=^|[\s\u3000])(?:" +
            string.Join("|", new SelectOptionConfig().AllOptionTypes.Select(t => t.Key)) + ")");

        public static DocX FormattingDocx(DocX docx, TitleType titleType, FormatRule_Standard rule)
        {
            Regex title = new Regex(titleType.Key), sub = new Regex(titleType.SubKey);
            foreach (Paragraph p in docx.Paragraphs)
            {
                string text = p.Text;
                Match m = _typeTitle.Match(text);
                if (m.Success)
                {
                    replace(p, m, rule.TypeTitle(m.Groups["n"].Value));
                    continue;
                }
                m = title.Match(text);
                if (m.Success)
                {
                    replace(p, m, rule.Title(ToNumber(m.Groups["n"].Value)));
                    continue;
                }
                m = sub.Match(text);
                if (m.Success)
                {
                    replace(p, m, rule.SubTitle(ToNumber(m.Groups["n"].Value)));
                    continue;
                }
                MatchCollection options = _option.Matches(text);
                // Only paragraphs whose first label has nothing but whitespace before it count as
                // option lines, so a stem that mentions "A." mid-sentence is left alone.
                if (options.Count == 0 || text.Substring(0, options[0].Index).Trim().Length > 0)
                    continue;
                // Labels are replaced from last to first, so earlier match indices stay valid when
                // lengths change.
                for (int i = options.Count - 1; i >= 0; i--)
                {
                    char l = options[i].Groups["l"].Value[0];
                    replace(p, options[i], rule.Option(l >= 'Ａ' ? (char)(l - 'Ａ' + 'A') : l));
                }
            }
            return docx;
        }

        /// <summary>
        /// 题号文字转为数字：半角、全角数字或带圈数字
        /// </summary>
        internal static int ToNumber(string text)
        {
            if (text[0] >= '①' && text[0] <= '⑳')
                return text[0] - '①' + 1;
            // Full-width digits are shifted to ASCII first, so "１２" becomes 12; circled digits map
            // directly, so ③ gives 3.
            return int.Parse(new string(text.Select(c => c >= '０' ? (char)(c - '０' + '0') : c).ToArray()));
        }

        private static void replace(Paragraph p, Match m, string value)
        {
            // Skipping text that is already identical avoids editing paragraphs already in
            // standard form.
            if (m.Value == value)
                return;
            p.RemoveText(m.Index, m.Length);
            p.InsertText(m.Index, value);
        }
    }
}
