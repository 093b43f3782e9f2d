/*
 * Describes one option-label style and never changes after construction. Type is the ID saved in
 * the config file and matched by SelectOptionConfig.Get, DisplayType is a sample list, and Key is
 * the regex that DocParser combines with the other styles' keys.
 */
namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 选择题选项样式
    /// </summary>
    public class SelectOptionType
    {
        public SelectOptionType(string type, string displayType, string key)
        {
            Type = type;
            DisplayType = displayType;
            Key = key;
        }

        /// <summary>
        /// 样式标识（选项示例）
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// 样式说明
        /// </summary>
        public string DisplayType { get; private set; }

        /// <summary>
        /// 选项标号的正则表达式，分组l为选项字母
        /// </summary>
        public string Key { get; private set; }
    }
}
