/*
 * Bundles the template, the question-number and option style lists, and the regex and words the
 * parser uses to recognise type headings. Subclasses set the three keyword properties, and the
 * base constructor picks the current styles from the template's saved IDs.
 */
namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 试题解析的关键字配置
    /// </summary>
    public abstract class SearchKey
    {
        protected SearchKey(MarkupTemplate markup)
        {
            Markup = markup;
            TitleTypeConfig = new TitleTypeConfig();
            SelectOptionConfig = new SelectOptionConfig();
            // Get returns null for a null or unknown ID. For example, a saved "1、" selects the
            // second style, while a missing ID keeps "1.".
            TitleTypeConfig.CurrentTitleMode = TitleTypeConfig.Get(markup.TitleMode) ?? TitleTypeConfig.CurrentTitleMode;
            SelectOptionConfig.Current = SelectOptionConfig.Get(markup.OptionMode) ?? SelectOptionConfig.Current;
        }

        /// <summary>
        /// 标识模板
        /// </summary>
        public MarkupTemplate Markup { get; private set; }

        /// <summary>
        /// 题号样式
        /// </summary>
        public TitleTypeConfig TitleTypeConfig { get; private set; }

        /// <summary>
        /// 选项样式
        /// </summary>
        public SelectOptionConfig SelectOptionConfig { get; private set; }

        /// <summary>
        /// 题型标题的正则表达式，分组type为题型
        /// </summary>
        public string QuestionTypeKey { get; protected set; }

        /// <summary>
        /// 含小题的题型
        /// </summary>
        public string ComplexType { get; protected set; }

        /// <summary>
        /// 题型中含此文字的为选择题
        /// </summary>
        public string ChoiceTypeKey { get; protected set; }
    }
}
