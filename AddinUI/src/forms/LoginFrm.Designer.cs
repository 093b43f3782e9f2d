namespace AddinUI.forms
{
    partial class LoginFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbZHErr = new System.Windows.Forms.Label();
            this.lbPassErr = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.btnLogin = new NORNELOR.Controls.WinControls.ButtonEx();
            this.lbLogining = new System.Windows.Forms.Label();
            this.lblHint = new System.Windows.Forms.Label();
            this.cbAuLogin = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbPassWord = new AddinUI.controls.CLAccountTextBox();
            this.tbZH = new AddinUI.controls.CLAccountTextBox();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbZHErr
            // 
            this.lbZHErr.AutoSize = true;
            this.lbZHErr.Font = new System.Drawing.Font("宋体", 9F);
            this.lbZHErr.ForeColor = System.Drawing.Color.Red;
            this.lbZHErr.Location = new System.Drawing.Point(91, 168);
            this.lbZHErr.Name = "lbZHErr";
            this.lbZHErr.Size = new System.Drawing.Size(0, 12);
            this.lbZHErr.TabIndex = 11;
            // 
            // lbPassErr
            // 
            this.lbPassErr.AutoSize = true;
            this.lbPassErr.Font = new System.Drawing.Font("宋体", 9F);
            this.lbPassErr.ForeColor = System.Drawing.Color.Red;
            this.lbPassErr.Location = new System.Drawing.Point(91, 229);
            this.lbPassErr.Name = "lbPassErr";
            this.lbPassErr.Size = new System.Drawing.Size(0, 12);
            this.lbPassErr.TabIndex = 12;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.BackgroundImage = global::AddinUI.Properties.Resources.logonbg2;
            this.panelMain.Controls.Add(this.tbPassWord);
            this.panelMain.Controls.Add(this.tbZH);
            this.panelMain.Controls.Add(this.btnLogin);
            this.panelMain.Controls.Add(this.lbLogining);
            this.panelMain.Controls.Add(this.lbZHErr);
            this.panelMain.Controls.Add(this.lblHint);
            this.panelMain.Controls.Add(this.lbPassErr);
            this.panelMain.Controls.Add(this.cbAuLogin);
            this.panelMain.Controls.Add(this.btnCancel);
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(500, 383);
            this.panelMain.TabIndex = 13;
            // 
            // btnLogin
            // 
            this.btnLogin.BorderColor = System.Drawing.Color.Empty;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLogin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLogin.Location = new System.Drawing.Point(120, 318);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Radius = 4;
            this.btnLogin.Size = new System.Drawing.Size(90, 38);
            this.btnLogin.TabIndex = 15;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lbLogining
            // 
            this.lbLogining.AutoSize = true;
            this.lbLogining.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbLogining.ForeColor = System.Drawing.Color.Crimson;
            this.lbLogining.Location = new System.Drawing.Point(251, 251);
            this.lbLogining.Name = "lbLogining";
            this.lbLogining.Size = new System.Drawing.Size(104, 17);
            this.lbLogining.TabIndex = 14;
            this.lbLogining.Text = "正在进行自动登录";
            this.lbLogining.Visible = false;
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblHint.Location = new System.Drawing.Point(90, 273);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(284, 17);
            this.lblHint.TabIndex = 13;
            this.lblHint.Text = "取消勾选自动登录，下次打开时，将不进行自动登录\r\n";
            this.lblHint.Visible = false;
            // 
            // cbAuLogin
            // 
            this.cbAuLogin.AutoSize = true;
            this.cbAuLogin.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbAuLogin.Location = new System.Drawing.Point(90, 247);
            this.cbAuLogin.Name = "cbAuLogin";
            this.cbAuLogin.Size = new System.Drawing.Size(75, 21);
            this.cbAuLogin.TabIndex = 3;
            this.cbAuLogin.Text = "自动登录";
            this.cbAuLogin.UseVisualStyleBackColor = true;
            this.cbAuLogin.CheckedChanged += new System.EventHandler(this.cbAuLogin_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = global::AddinUI.Properties.Resources.u131;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.Location = new System.Drawing.Point(265, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 38);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseLeave += new System.EventHandler(this.btnCancel_MouseLeave);
            this.btnCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnCancel_MouseMove);
            // 
            // tbPassWord
            // 
            this.tbPassWord.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbPassWord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbPassWord.Location = new System.Drawing.Point(90, 192);
            this.tbPassWord.Name = "tbPassWord";
            this.tbPassWord.Size = new System.Drawing.Size(300, 34);
            this.tbPassWord.TabIndex = 2;
            this.tbPassWord.Tag = "";
            this.tbPassWord.UseSystemPasswordChar = true;
            this.tbPassWord.WaterColor = System.Drawing.Color.DarkGray;
            this.tbPassWord.WaterText = "密码";
            // 
            // tbZH
            // 
            this.tbZH.BackColor = System.Drawing.SystemColors.Window;
            this.tbZH.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbZH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbZH.Location = new System.Drawing.Point(90, 131);
            this.tbZH.MaximumSize = new System.Drawing.Size(300, 34);
            this.tbZH.MinimumSize = new System.Drawing.Size(300, 34);
            this.tbZH.Name = "tbZH";
            this.tbZH.Size = new System.Drawing.Size(300, 34);
            this.tbZH.TabIndex = 1;
            this.tbZH.WaterColor = System.Drawing.Color.DarkGray;
            this.tbZH.WaterText = "账号/昵称/手机号/邮箱";
            // 
            // LoginFrm
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 383);
            this.Controls.Add(this.panelMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new System.EventHandler(this.LoginFrm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginFrm_FormClosed);
            this.Shown += new System.EventHandler(this.LoginFrm_Shown);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbZHErr;
        private System.Windows.Forms.Label lbPassErr;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.CheckBox cbAuLogin;
        private AddinUI.controls.CLAccountTextBox tbPassWord;
        private AddinUI.controls.CLAccountTextBox tbZH;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Label lbLogining;
        private NORNELOR.Controls.WinControls.ButtonEx btnLogin;
        private System.Windows.Forms.Button btnCancel;
    }
}
