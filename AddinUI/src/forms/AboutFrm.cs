/*
 * An InfoFrm titled 关于 that shows the product name and this assembly's version.
 */
namespace AddinUI.forms
{
    /// <summary>
    /// 关于：加载项的名称和版本
    /// </summary>
    public class AboutFrm : InfoFrm
    {
        public AboutFrm()
            : base("关于", string.Format("资源工具\r\n版本：{0}", typeof(AboutFrm).Assembly.GetName().Version))
        {
        }
    }
}
