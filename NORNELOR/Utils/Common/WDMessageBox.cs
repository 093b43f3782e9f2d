using System.Windows.Forms;

namespace NORNELOR.Utils.Common
{
    /// <summary>
    /// 加载项统一的提示框
    /// </summary>
    public static class WDMessageBox
    {
        /// <summary>
        /// Modal: blocks the calling thread until the user closes the box.
        /// </summary>
        public static void ShowInformation(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string text)
        {
            MessageBox.Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
