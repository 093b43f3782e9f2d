using System;
using System.Windows.Forms;
using NORNELOR.Utils;
using NORNELOR.WordImport.DAL;

namespace AddinUI.forms
{
    /// <summary>
    /// 检测更新：比较加载项的版本与资源服务器上的最新版本
    /// </summary>
    public class UpdateFrm : Form
    {
        private Label lbInfo;
        private Button btnOk;

        public UpdateFrm()
        {
            InitializeComponent();
            Version current = typeof(UpdateFrm).Assembly.GetName().Version;
            try
            {
                Version latest = new Version(new RestHelper().GetLatestAddinVersion());
                lbInfo.Text = latest > current
                    ? string.Format("发现新版本：{0}\r\n当前版本：{1}", latest, current)
                    : string.Format("当前已是最新版本：{0}", current);
            }
            catch (Exception ex)
            {
                Logger.ErrorWriteLog("检测更新出错：" + ex);
                lbInfo.Text = "检测更新失败，请检查网络连接！";
            }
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
            // UpdateFrm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 120);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "检测更新";
            this.ResumeLayout(false);
        }
    }
}
