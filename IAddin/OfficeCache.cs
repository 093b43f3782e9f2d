using System.Drawing;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;

namespace IAddin
{
    /// <summary>
    /// 加载项启动时缓存的Word对象，加载项与插件共用
    /// </summary>
    public static class OfficeCache
    {
        public static Microsoft.Office.Interop.Word.Application WordApplication { get; set; }
        public static RibbonBase MainRibbon { get; set; }
        public static CustomTaskPaneCollection CustomTaskPanes { get; set; }
        /// <summary>
        /// 弹出窗口的边框颜色
        /// </summary>
        public static Color PopWindowBorderColor { get; set; } = Color.FromArgb(43, 87, 154);
    }
}
