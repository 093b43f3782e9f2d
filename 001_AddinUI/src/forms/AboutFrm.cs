using System.Windows.Forms;

namespace AddinUI.forms
{
    /// <summary>
    /// 关于：加载项的名称和版本
    /// </summary>
    public class AboutFrm : Form
    {
        private Label lbInfo;
        private Button btnOk;

        public AboutFrm()
        {
            InitializeComponent();
            lbInfo.Text = string.Format("资源工具\r\n版本：{0}", typeof(AboutFrm).Assembly.GetName().Version);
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
            // AboutFrm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 120);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "关于";
            this.ResumeLayout(false);
        }
    }
}
