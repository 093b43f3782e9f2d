/*
 * Math template: building it loads the saved titles and style IDs, and its question locator prefix
 * is "SX" instead of "Q".
 */
namespace NORNELOR.WordImport.Config.Math
{
    /// <summary>
    /// 数学标识模板，创建时读出配置文件中保存的设置
    /// </summary>
    public class MarkupTemplateMath : MarkupTemplate
    {
        public MarkupTemplateMath()
        {
            new MarkupConfigFile().Read(this);
        }

        /// <summary>
        /// 试题定位标识的前缀
        /// </summary>
        public override string QuestionID { get { return "SX"; } }
    }
}
