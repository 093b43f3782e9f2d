using System.Windows.Forms;

namespace IAddin
{
    /// <summary>
    /// 功能区回调类的基类：保存当前登录用户的信息，并在任务窗格中显示面板
    /// </summary>
    public abstract class AbstractAddin
    {
        public static string pwd;
        public static string zh;
        public static string loginid;
        public static string photoaddress;
        public static string username;
        public static string localip;

        /// <summary>
        /// 在Word的任务窗格中显示面板，宽度与标题由调用方给出
        /// </summary>
        protected void ViewActivePane(UserControl control, int width, string title)
        {
            var pane = OfficeCache.CustomTaskPanes.Add(control, title);
            pane.Width = width;
            pane.Visible = true;
        }
    }
}
