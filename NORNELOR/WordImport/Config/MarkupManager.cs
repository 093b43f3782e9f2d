/*
 * Holds the markup template given at construction; because the setter is private, it cannot be
 * replaced afterwards.
 */
namespace NORNELOR.WordImport.Config
{
    /// <summary>
    /// 标识文档内容模板管理
    /// </summary>
    public class MarkupManager
    {
        public MarkupManager(MarkupTemplate template)
        {
            MarkupTemplate = template;
        }

        /// <summary>
        /// 当前使用的模板
        /// </summary>
        public MarkupTemplate MarkupTemplate { get; private set; }
    }
}
