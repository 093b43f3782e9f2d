/*
 * Task pane with two buttons, each opening a modal form to insert a knowledge point or a chapter
 * directory at the cursor in the Word document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DocxParse.frm;
using IAddin;
using NORNELOR.Controls.WinControls;

namespace DocxParse.controls
{
    /// <summary>
    /// 试题录入面板：在光标处插入知识点或章节目录标注
    /// </summary>
    public class CreateExamination : UserControl
    {
        private ButtonEx btnKnowledgePoint;
        private ButtonEx btnSectionDirectory;

        public CreateExamination()
        {
            InitializeComponent();
            btnKnowledgePoint.Click += btnKnowledgePoint_Click;
            btnSectionDirectory.Click += btnSectionDirectory_Click;
        }

        /// <summary>
        /// 插入知识点
        /// </summary>
        private void btnKnowledgePoint_Click(object sender, EventArgs e)
        {
            FmKnowledgePoint form = new FmKnowledgePoint();
            // The selection's character position at click time becomes the form's insert position.
            form.KnowledgePointRangeStart = OfficeCache.WordApplication.Selection.Start;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowDialog();
        }

        /// <summary>
        /// 插入章节目录
        /// </summary>
        private void btnSectionDirectory_Click(object sender, EventArgs e)
        {
            FmSectionDirectory form = new FmSectionDirectory();
            // As for knowledge points, the selection start read now is where the form inserts.
            form.SectionDirectoryRangeStart = OfficeCache.WordApplication.Selection.Start;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowDialog();
        }

        /// <summary>
        /// Builds two white flat buttons with rounded corners, side by side, 12 px apart, on a
        /// white 280×500 panel.
        /// </summary>
        private void InitializeComponent()
        {
            btnKnowledgePoint = new ButtonEx();
            btnSectionDirectory = new ButtonEx();
            SuspendLayout();
            // 
            // btnKnowledgePoint
            // 
            btnKnowledgePoint.FlatStyle = FlatStyle.Flat;
            btnKnowledgePoint.ForeColor = Color.White;
            btnKnowledgePoint.Location = new Point(20, 20);
            btnKnowledgePoint.Name = "btnKnowledgePoint";
            btnKnowledgePoint.Radius = 4;
            btnKnowledgePoint.Size = new Size(113, 31);
            btnKnowledgePoint.TabIndex = 0;
            btnKnowledgePoint.Text = "插入知识点";
            // 
            // btnSectionDirectory
            // 
            btnSectionDirectory.FlatStyle = FlatStyle.Flat;
            btnSectionDirectory.ForeColor = Color.White;
            btnSectionDirectory.Location = new Point(145, 20);
            btnSectionDirectory.Name = "btnSectionDirectory";
            btnSectionDirectory.Radius = 4;
            btnSectionDirectory.Size = new Size(113, 31);
            btnSectionDirectory.TabIndex = 1;
            btnSectionDirectory.Text = "插入章节目录";
            // 
            // CreateExamination
            // 
            BackColor = Color.White;
            Controls.Add(btnKnowledgePoint);
            Controls.Add(btnSectionDirectory);
            Font = new Font("微软雅黑", 10F);
            Name = "CreateExamination";
            Size = new Size(280, 500);
            ResumeLayout(false);
        }
    }
}
