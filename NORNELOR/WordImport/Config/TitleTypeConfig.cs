/*
 * Defines the three question-number styles, each with regexes for main and sub numbers, and tracks
 * the current one, which defaults to "1.".
 */
using System.Collections.Generic;

namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 题号样式配置：题号可用半角或全角的数字与标点
    /// </summary>
    public class TitleTypeConfig
    {
        /// <summary>
        /// This is a lookbehind, so a match starts after any leading whitespace and replacing it
        /// keeps that indentation.
        /// </summary>
        private const string Start = @"(?<=^[\s\u3000]*)";
        private const string Digits = @"(?<n>[0-9０-９]+)";
        /// <summary>
        /// Bracketed numbers serve as the sub-number pattern for the first two styles and as the
        /// main pattern for the third, whose sub numbers are the circled ①–⑳.
        /// </summary>
        private const string Bracket = Start + @"[（(][ \u3000]*" + Digits + @"[ \u3000]*[）)]";

        public TitleTypeConfig()
        {
            AllTitleTypes = new List<TitleType>
            {
                new TitleType("1.", "1. 2. 3.", Start + Digits + @"[ \u3000]*[.．]", Bracket),
                new TitleType("1、", "1、2、3、", Start + Digits + @"[ \u3000]*、", Bracket),
                new TitleType("（1）", "（1）（2）（3）", Bracket, Start + @"(?<n>[①-⑳])")
            };
            CurrentTitleMode = AllTitleTypes[0];
        }

        /// <summary>
        /// 当前题号样式
        /// </summary>
        public TitleType CurrentTitleMode { get; set; }

        /// <summary>
        /// 全部题号样式
        /// </summary>
        public List<TitleType> AllTitleTypes { get; private set; }

        public TitleType Get(string id)
        {
            return AllTitleTypes.Find(t => t.ID == id);
        }
    }
}
