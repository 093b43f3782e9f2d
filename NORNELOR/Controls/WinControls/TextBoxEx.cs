using System.Drawing;
using System.Windows.Forms;

namespace NORNELOR.Controls.WinControls
{
    /// <summary>
    /// 带水印提示文字的文本框
    /// </summary>
    public class TextBoxEx : TextBox
    {
        private const int WM_PAINT = 0xF;

        public string WaterMarkText { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(WaterMarkText) && !Focused)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    TextRenderer.DrawText(g, WaterMarkText, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left);
                }
            }
        }
    }
}
