/*
 * Lists the three option-label styles, each with a regex that captures the letter, and tracks the
 * current one; the first style, "A.", is the default.
 */
using System.Collections.Generic;

namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 选项样式配置：选项字母可用半角或全角
    /// </summary>
    public class SelectOptionConfig
    {
        /// <summary>
        /// Matches letters A–H in half- or full-width form; DocParser maps the full-width ones back
        /// to ASCII.
        /// </summary>
        private const string Letter = @"(?<l>[A-HＡ-Ｈ])";

        public SelectOptionConfig()
        {
            AllOptionTypes = new List<SelectOptionType>
            {
                new SelectOptionType("A.", "A. B. C. D.", Letter + @"[ \u3000]*[.．]"),
                new SelectOptionType("A、", "A、B、C、D、", Letter + @"[ \u3000]*、"),
                new SelectOptionType("(A)", "(A) (B) (C) (D)", @"[（(][ \u3000]*" + Letter + @"[ \u3000]*[）)]")
            };
            Current = AllOptionTypes[0];
        }

        /// <summary>
        /// 当前选项样式
        /// </summary>
        public SelectOptionType Current { get; set; }

        /// <summary>
        /// 全部选项样式
        /// </summary>
        public List<SelectOptionType> AllOptionTypes { get; private set; }

        public SelectOptionType Get(string type)
        {
            // Returns null when no style has this Type, including when type is null.
            return AllOptionTypes.Find(t => t.Type == type);
        }
    }
}
