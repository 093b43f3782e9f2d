namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 标识文档内容模板：答案、解析标题，以及试题录入插入的知识点、章节标注
    /// </summary>
    public class MarkupTemplate
    {
        public MarkupTemplate()
        {
            AnswerContentTitle = "【答案】";
            AnswerDiscribeTitle = "【解析】";
        }

        /// <summary>
        /// 标注开始标识
        /// </summary>
        public string SectionSplitStart { get { return "【标注："; } }

        /// <summary>
        /// 标注结束标识
        /// </summary>
        public string SectionSplitEnd { get { return "】"; } }

        /// <summary>
        /// 标注之间的分隔符
        /// </summary>
        public string SectionSplit { get { return " "; } }

        /// <summary>
        /// 试题定位标识的前缀
        /// </summary>
        public virtual string QuestionID { get { return "Q"; } }

        /// <summary>
        /// 答案标题
        /// </summary>
        public string AnswerContentTitle { get; set; }

        /// <summary>
        /// 解析标题
        /// </summary>
        public string AnswerDiscribeTitle { get; set; }

        /// <summary>
        /// 配置文件中保存的题号样式
        /// </summary>
        internal string TitleMode { get; set; }

        /// <summary>
        /// 配置文件中保存的选项样式
        /// </summary>
        internal string OptionMode { get; set; }
    }
}
