/*
 * Holds the fixed markers of the standard format: regex patterns that read type, title, sub-title
 * and option markers, and methods that write the same markers, so that text formatted with the
 * methods is parsed by KeysFinder.
 */
namespace NORNELOR.WordImport.DocParse.Rules
{
    /// <summary>
    /// 标准格式：格式化后的题型标题、题号、小题号和选项标号，以及读取它们的正则表达式
    /// </summary>
    public class FormatRule_Standard
    {
        /// <summary>
        /// 标准题号，如“1.”
        /// </summary>
        internal const string TitleKey = @"^[\s\u3000]*(?<n>\d+)\.";

        /// <summary>
        /// 标准小题号，如“（1）”
        /// </summary>
        internal const string SubTitleKey = @"^[\s\u3000]*（(?<n>\d+)）";

        /// <summary>
        /// 标准选项标号，如“A.”
        /// </summary>
        internal const string OptionKey = @"(?<=^|[\s\u3000])(?<l>[A-H])\.";

        /// <summary>
        /// For example, TypeTitle("一") gives "一、".
        /// </summary>
        public string TypeTitle(string numeral)
        {
            return numeral + "、";
        }

        public string Title(int number)
        {
            // For example, Title(3) gives "3.", which TitleKey reads back with n = 3.
            return number + ".";
        }

        public string SubTitle(int number)
        {
            // The full-width parentheses must stay as they are, because SubTitleKey matches only
            // those characters.
            return "（" + number + "）";
        }

        public string Option(char letter)
        {
            // OptionKey reads back only the letters A to H, and only at the start of the text or
            // after whitespace, so an option written with a later letter is not found.
            return letter + ".";
        }
    }
}
