namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 试题题号样式
    /// </summary>
    public class TitleType
    {
        public TitleType(string id, string discribe, string key, string subKey)
        {
            ID = id;
            Discribe = discribe;
            Key = key;
            SubKey = subKey;
        }

        /// <summary>
        /// 样式标识（题号示例）
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// 样式说明
        /// </summary>
        public string Discribe { get; private set; }

        /// <summary>
        /// 段首题号的正则表达式，分组n为题号
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// 段首小题号的正则表达式，分组n为小题号
        /// </summary>
        public string SubKey { get; private set; }
    }
}
