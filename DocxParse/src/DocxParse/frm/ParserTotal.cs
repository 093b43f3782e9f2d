/*
 * Dialog that shows a ResultChecker's four result groups as a tree. Each group is a top node whose
 * lines are coloured by kind, and the whole tree is expanded on open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORNELOR.WordImport.DocParse.Regulation;

namespace DocxParse.frm
{
    /// <summary>
    /// 解析统计窗体：列出检查结果、检查说明、错误列表和警告列表
    /// </summary>
    public class ParserTotal : NORNELOR.Controls.WinControls.FormBase
    {
        private TreeView tvwResult;
        private Panel pnlBottom;
        private Button btnClose;

        public ParserTotal(ResultChecker checker)
        {
            InitializeComponent();
            this.Title = "解析统计";
            // The call order sets the node order: evaluation, description, errors, then warnings.
            addResult(checker.Evaluate, Color.Black);
            addResult(checker.Discribe, Color.Black);
            addResult(checker.Error, Color.Red);
            addResult(checker.Warning, Color.DarkGoldenrod);
            tvwResult.ExpandAll();
        }

        /// <summary>
        /// 添加一类检查结果
        /// </summary>
        private void addResult(AfterParserAbstractResult result, Color color)
        {
            TreeNode node = tvwResult.Nodes.Add(result.Title);
            foreach (string text in result.Content)
            {
                // The colour is set per child line, so group titles keep the default colour.
                node.Nodes.Add(text).ForeColor = color;
            }
            // An empty group gets one grey "无" child, so every expanded group still shows a line.
            if (result.Content.Count == 0)
            {
                node.Nodes.Add("无").ForeColor = Color.Gray;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.tvwResult = new TreeView();
            this.pnlBottom = new Panel();
            this.btnClose = new Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwResult
            // 
            this.tvwResult.Dock = DockStyle.Fill;
            this.tvwResult.Name = "tvwResult";
            this.tvwResult.ShowNodeToolTips = true;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.FromArgb(230, 230, 230);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Size = new Size(430, 44);
            this.pnlBottom.Name = "pnlBottom";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(340, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // ParserTotal
            // 
            this.ClientSize = new Size(434, 420);
            this.Controls.Add(this.tvwResult);
            this.Controls.Add(this.pnlBottom);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ParserTotal";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "解析统计";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
