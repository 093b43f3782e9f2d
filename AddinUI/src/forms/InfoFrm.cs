/*
 * Fixed-size dialog with a title, one block of text and an OK button that closes it with
 * DialogResult.OK.
 */
using System.Windows.Forms;

namespace AddinUI.forms
{
    /// <summary>
    /// 只显示一段信息和“确定”按钮的对话框（关于、检测更新）
    /// </summary>
    public class InfoFrm : Form
    {
        private Label lbInfo;
        private Button btnOk;

        public InfoFrm(string title, string info)
        {
            InitializeComponent();
            Text = title;
            lbInfo.Text = info;
        }

        private void InitializeComponent()
        {
            this.lbInfo = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(20, 20);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(240, 50);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(100, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 26);
            this.btnOk.Text = "确定";
            // 
            // InfoFrm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 120);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
