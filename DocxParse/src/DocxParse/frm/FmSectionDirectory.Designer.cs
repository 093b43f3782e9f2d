namespace DocxParse.frm
{
    partial class FmSectionDirectory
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlTvw = new System.Windows.Forms.Panel();
            this.tvwDiectory = new System.Windows.Forms.TreeView();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnInserDirectory = new NORNELOR.Controls.WinControls.ButtonEx();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.cbxSection = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxBookVersion = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxGrade = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.pnlMain.SuspendLayout();
            this.pnlTvw.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlMain.Controls.Add(this.pnlTvw);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.pnlMain.Location = new System.Drawing.Point(2, 35);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(489, 483);
            this.pnlMain.TabIndex = 3;
            // 
            // pnlTvw
            // 
            this.pnlTvw.Controls.Add(this.tvwDiectory);
            this.pnlTvw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTvw.Location = new System.Drawing.Point(0, 77);
            this.pnlTvw.Name = "pnlTvw";
            this.pnlTvw.Size = new System.Drawing.Size(489, 357);
            this.pnlTvw.TabIndex = 22;
            // 
            // tvwDiectory
            // 
            this.tvwDiectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwDiectory.Location = new System.Drawing.Point(0, 0);
            this.tvwDiectory.Name = "tvwDiectory";
            this.tvwDiectory.Size = new System.Drawing.Size(489, 357);
            this.tvwDiectory.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancle);
            this.pnlBottom.Controls.Add(this.btnInserDirectory);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 434);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(489, 49);
            this.pnlBottom.TabIndex = 21;
            // 
            // btnCancle
            // 
            this.btnCancle.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(188)))), ((int)(((byte)(188)))));
            this.btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancle.Location = new System.Drawing.Point(390, 10);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(82, 31);
            this.btnCancle.TabIndex = 21;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            // 
            // btnInserDirectory
            // 
            this.btnInserDirectory.BorderColor = System.Drawing.Color.Empty;
            this.btnInserDirectory.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(188)))), ((int)(((byte)(188)))));
            this.btnInserDirectory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInserDirectory.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnInserDirectory.Location = new System.Drawing.Point(259, 10);
            this.btnInserDirectory.Name = "btnInserDirectory";
            this.btnInserDirectory.Radius = 4;
            this.btnInserDirectory.Size = new System.Drawing.Size(113, 31);
            this.btnInserDirectory.TabIndex = 20;
            this.btnInserDirectory.Text = "插入章节目录";
            this.btnInserDirectory.UseVisualStyleBackColor = true;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.label3);
            this.pnlTop.Controls.Add(this.cbxGrade);
            this.pnlTop.Controls.Add(this.cbxSection);
            this.pnlTop.Controls.Add(this.label2);
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.cbxBookVersion);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(489, 77);
            this.pnlTop.TabIndex = 20;
            // 
            // cbxSection
            // 
            this.cbxSection.BorderColor = System.Drawing.Color.Empty;
            this.cbxSection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxSection.FormattingEnabled = true;
            this.cbxSection.Location = new System.Drawing.Point(81, 40);
            this.cbxSection.Name = "cbxSection";
            this.cbxSection.Size = new System.Drawing.Size(150, 27);
            this.cbxSection.TabIndex = 17;
            this.cbxSection.Text = "---请选择---";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 20);
            this.label2.TabIndex = 16;
            this.label2.Text = "选择册别";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(252, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 20);
            this.label1.TabIndex = 15;
            this.label1.Text = "教材版本";
            // 
            // cbxBookVersion
            // 
            this.cbxBookVersion.BorderColor = System.Drawing.Color.Empty;
            this.cbxBookVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxBookVersion.FormattingEnabled = true;
            this.cbxBookVersion.Location = new System.Drawing.Point(321, 7);
            this.cbxBookVersion.Name = "cbxBookVersion";
            this.cbxBookVersion.Size = new System.Drawing.Size(150, 27);
            this.cbxBookVersion.TabIndex = 14;
            this.cbxBookVersion.Text = "---请选择---";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 20);
            this.label3.TabIndex = 19;
            this.label3.Text = "年      级";
            // 
            // cbxGrade
            // 
            this.cbxGrade.BorderColor = System.Drawing.Color.Empty;
            this.cbxGrade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxGrade.FormattingEnabled = true;
            this.cbxGrade.Location = new System.Drawing.Point(81, 7);
            this.cbxGrade.Name = "cbxGrade";
            this.cbxGrade.Size = new System.Drawing.Size(150, 27);
            this.cbxGrade.TabIndex = 18;
            this.cbxGrade.Text = "---请选择---";
            // 
            // FmSectionDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(493, 520);
            this.CloseVisible = true;
            this.Controls.Add(this.pnlMain);
            this.Name = "FmSectionDirectory";
            this.Text = "FmSectionDirectory";
            this.Title = "插入章节目录";
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.pnlMain.ResumeLayout(false);
            this.pnlTvw.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlMain;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxBookVersion;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnCancle;
        private NORNELOR.Controls.WinControls.ButtonEx btnInserDirectory;
        private System.Windows.Forms.Panel pnlTvw;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView tvwDiectory;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxSection;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxGrade;
    }
}
