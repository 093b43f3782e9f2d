/*
 * A small fixed, topmost tool window with a message label above a progress bar; callers update
 * both together through ShowProgress.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NORNELOR.Utils.form
{
    /// <summary>
    /// 进度窗口
    /// </summary>
    public class ProgressView : Form
    {
        private ProgressBar pbProgress;
        private Label lbMessage;

        public ProgressView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="percent">0-100</param>
        /// <param name="message">当前步骤</param>
        public void ShowProgress(int percent, string message)
        {
            // The bar keeps its default 0–100 range, so a percent outside it makes this setter
            // throw.
            pbProgress.Value = percent;
            lbMessage.Text = message;
        }

        private void InitializeComponent()
        {
            this.pbProgress = new ProgressBar();
            this.lbMessage = new Label();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new Point(12, 12);
            this.lbMessage.Size = new Size(336, 20);
            this.lbMessage.Text = "正在上传...";
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new Point(12, 38);
            this.pbProgress.Size = new Size(336, 22);
            // 
            // ProgressView
            // 
            this.ClientSize = new Size(360, 74);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.pbProgress);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "上传进度";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
