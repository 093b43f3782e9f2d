/*
 * Finds the markers in paragraph text that is already in the standard format. The question-type
 * pattern comes from the SearchKey. The title, sub-title and option patterns are the fixed ones in
 * FormatRule_Standard. The section pattern is built from the key's Markup strings. The regexes are
 * built once in the constructor. The answer and analysis titles, the complex type and the choice
 * key are read from Key on every call. When a marker is absent, each finder returns null, false or
 * -1. The number and rest outputs let a caller strip one marker and go on parsing what remains.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NORNELOR.WordImport.Config;
using NORNELOR.WordImport.DocParse.Entities;
using NORNELOR.WordImport.DocParse.Rules;

namespace NORNELOR.WordImport.DocParse
{
    /// <summary>
    /// 在格式化后的段落文字中查找题型、题号、小题号、选项、答案、解析和标注
    /// </summary>
    public class KeysFinder
    {
        /// <summary>
        /// These are compiled once from the key and the standard rules, so the patterns stay fixed
        /// for the life of this finder.
        /// </summary>
        private readonly Regex _type, _title, _sub, _option, _section;

        public KeysFinder(SearchKey key)
        {
            Key = key;
            _type = new Regex(key.QuestionTypeKey);
            _title = new Regex(FormatRule_Standard.TitleKey);
            _sub = new Regex(FormatRule_Standard.SubTitleKey);
            _option = new Regex(FormatRule_Standard.OptionKey);
            MarkupTemplate m = key.Markup;
            // The lazy group takes the shortest content between a start and an end marker, and a
            // trailing split marker is removed with it. For example, with start "[", end "]" and
            // split ";", the text "a[x];b" yields the section "x" and leaves "ab".
            _section = new Regex(Regex.Escape(m.SectionSplitStart) + "(.*?)" + Regex.Escape(m.SectionSplitEnd) + "(?:" + Regex.Escape(m.SectionSplit) + ")?");
        }

        /// <summary>
        /// 关键字配置
        /// </summary>
        public SearchKey Key { get; private set; }

        /// <summary>
        /// 题型标题中的题型，不是题型标题时为null
        /// </summary>
        internal string FindQuestionType(string text)
        {
            Match m = _type.Match(text);
            // The configured pattern has to define a group named "type". A pattern that matches
            // without that group gives an empty string, not null.
            return m.Success ? m.Groups["type"].Value : null;
        }

        internal bool FindTitle(string text, out int number, out string rest)
        {
            return find(_title, text, out number, out rest);
        }

        internal bool FindSubTitle(string text, out int number, out string rest)
        {
            return find(_sub, text, out number, out rest);
        }

        /// <summary>
        /// 以选项开头的段落中的各选项内容，其他段落为null
        /// </summary>
        internal List<string> FindOptions(string text)
        {
            MatchCollection ms = _option.Matches(text);
            // The option letters must open the paragraph, apart from blanks. Text such as "Q A. x"
            // is not an option line, because non-blank text comes before the first match.
            if (ms.Count == 0 || text.Substring(0, ms[0].Index).Trim().Length > 0)
                return null;
            List<string> options = new List<string>();
            for (int i = 0; i < ms.Count; i++)
            {
                // Each option runs from the end of its own label to the start of the next label.
                // For example, "A. 1 B. 2" gives "1" (from index 2 up to the "B" at 5) and then
                // "2".
                int start = ms[i].Index + ms[i].Length;
                int end = i + 1 < ms.Count ? ms[i + 1].Index : text.Length;
                options.Add(text.Substring(start, end - start).Trim());
            }
            return options;
        }

        /// <summary>
        /// 文字中第一个答案或解析标题的位置，没有时为-1
        /// </summary>
        internal int FindFieldTitle(string text, out QuestionField field, out int length)
        {
            // When both titles occur, the earlier one wins, and a tie goes to the answer. When
            // neither occurs, the result is -1, and field and length describe the analysis title.
            int a = indexOf(text, Key.Markup.AnswerContentTitle), d = indexOf(text, Key.Markup.AnswerDiscribeTitle);
            bool answer = a >= 0 && (d < 0 || a <= d);
            field = answer ? QuestionField.Answer : QuestionField.Analysis;
            length = answer ? Key.Markup.AnswerContentTitle.Length : Key.Markup.AnswerDiscribeTitle.Length;
            return answer ? a : d;
        }

        /// <summary>
        /// 取出文字中的标注内容，并从文字中去掉标注
        /// </summary>
        internal List<string> TakeSections(ref string text)
        {
            // Group 1 is read from the matches before Replace runs, because Replace strips the
            // same matches from the text that is passed back by reference.
            List<string> sections = _section.Matches(text).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            text = _section.Replace(text, "");
            return sections;
        }

        internal bool IsComplex(string type)
        {
            // This is an exact match with the configured complex type. IsChoice, by contrast,
            // accepts any type name that contains the choice key.
            return type == Key.ComplexType;
        }

        internal bool IsChoice(string type)
        {
            return type.Contains(Key.ChoiceTypeKey);
        }

        private static int indexOf(string text, string title)
        {
            // An empty or null title counts as not found. This keeps FindFieldTitle from matching
            // an empty title at index 0.
            return string.IsNullOrEmpty(title) ? -1 : text.IndexOf(title);
        }

        private static bool find(Regex regex, string text, out int number, out string rest)
        {
            Match m = regex.Match(text);
            // The "n" group holds only digits, but a number too long for an int makes int.Parse
            // throw OverflowException.
            number = m.Success ? int.Parse(m.Groups["n"].Value) : 0;
            // The title and sub-title patterns are anchored at the start of the text, so cutting
            // off m.Length characters removes the marker and its leading blanks.
            rest = m.Success ? text.Substring(m.Length).Trim() : null;
            return m.Success;
        }
    }
}
