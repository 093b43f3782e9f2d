namespace CloudResource.Forms
{
    partial class FmDirectory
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmDirectory));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvwDirectory = new System.Windows.Forms.TreeView();
            this.treeImage = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tvwDirectory);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 35);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(298, 463);
            this.panel1.TabIndex = 0;
            // 
            // tvwDirectory
            // 
            this.tvwDirectory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvwDirectory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwDirectory.Location = new System.Drawing.Point(24, 0);
            this.tvwDirectory.Name = "tvwDirectory";
            this.tvwDirectory.Size = new System.Drawing.Size(274, 463);
            this.tvwDirectory.TabIndex = 0;
            // 
            // treeImage
            // 
            this.treeImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImage.ImageStream")));
            this.treeImage.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImage.Images.SetKeyName(0, "file.png");
            this.treeImage.Images.SetKeyName(1, "content.png");
            // 
            // FmDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 500);
            this.CloseVisible = true;
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FmDirectory";
            this.Text = "章节目录";
            this.Title = "章节目录";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView tvwDirectory;
        private System.Windows.Forms.ImageList treeImage;
    }
}
