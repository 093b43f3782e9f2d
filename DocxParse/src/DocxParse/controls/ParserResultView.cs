/*
 * Task pane for importing questions from the Word document. The user picks the title and option
 * styles and types the answer and explanation markers. They then start parsing, watch the check
 * status and question tree, and upload. All of this work goes to one ParserControl, which gets
 * this view, the tree and the two check-status labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DocxParse.common;
using DocxParse.control;
using NORNELOR.WordImport.Config;

namespace DocxParse.controls
{
    /// <summary>
    /// 试题导入面板：解析模板设置、开始导入、上传、检查结果和试题树
    /// </summary>
    public class ParserResultView : UserControl
    {
        private GroupBox gbxTemplate;
        private Label lblTitleMode;
        private ComboBox cbxTitleMode;
        private Label lblOptionMode;
        private ComboBox cbxOptionMode;
        private Label lblAnswer;
        private TextBox tbAnswer;
        private Label lblAnswerDiscribe;
        private TextBox tbAnswerDiscribe;
        private Button btnStart;
        private Button btnUpload;
        private Panel pnlTop;
        private Panel pnlCheck;
        private Label lbFlash;
        private Label lbCheckResult;
        private TreeView tvQuestions;

        /// <summary>
        /// 解析控制
        /// </summary>
        private ParserControl _parserControl;

        public ParserResultView()
        {
            InitializeComponent();
            // The cache is set up for the current subject before ParserControl is created and
            // before Load reads ComponentCache.Instance.
            ComponentCache.Init(GlobalPaper.SubjectId);
            _parserControl = new ParserControl(this, tvQuestions, new CheckFlashControl(lbFlash, lbCheckResult));
        }

        /// <summary>
        /// 绑定解析模板
        /// </summary>
        private void ParserResultView_Load(object sender, EventArgs e)
        {
            SearchKey key = ComponentCache.Instance.SearchKey;
            // The lists are bound before SelectedValue is set, so the stored template values have
            // items to match.
            _parserControl.BindTitleMode(cbxTitleMode);
            _parserControl.BindOptionMode(cbxOptionMode);
            cbxTitleMode.SelectedValue = key.TitleTypeConfig.CurrentTitleMode.ID;
            cbxOptionMode.SelectedValue = key.SelectOptionConfig.Current.Type;
            tbAnswer.Text = _parserControl.Markup.MarkupTemplate.AnswerContentTitle;
            tbAnswerDiscribe.Text = _parserControl.Markup.MarkupTemplate.AnswerDiscribeTitle;
        }

        /// <summary>
        /// 按当前模板开始导入
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // The current on-screen choices go to SetKeys before Start, so each run uses what the
            // user sees rather than what was loaded at Load.
            _parserControl.SetKeys(cbxTitleMode.SelectedValue.ToString(), cbxOptionMode.SelectedValue.ToString(), tbAnswer.Text, tbAnswerDiscribe.Text);
            _parserControl.Start(null);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            _parserControl.Upload();
        }

        /// <summary>
        /// Docked controls are laid out in reverse order of adding, so adding the tree first and
        /// pnlTop last gives: template panel on top, check bar below it, and the tree filling the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.gbxTemplate = new GroupBox();
            this.lblTitleMode = new Label();
            this.cbxTitleMode = new ComboBox();
            this.lblOptionMode = new Label();
            this.cbxOptionMode = new ComboBox();
            this.lblAnswer = new Label();
            this.tbAnswer = new TextBox();
            this.lblAnswerDiscribe = new Label();
            this.tbAnswerDiscribe = new TextBox();
            this.btnStart = new Button();
            this.btnUpload = new Button();
            this.pnlCheck = new Panel();
            this.lbFlash = new Label();
            this.lbCheckResult = new Label();
            this.tvQuestions = new TreeView();
            this.pnlTop.SuspendLayout();
            this.gbxTemplate.SuspendLayout();
            this.pnlCheck.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.gbxTemplate);
            this.pnlTop.Controls.Add(this.btnStart);
            this.pnlTop.Controls.Add(this.btnUpload);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Height = 176;
            this.pnlTop.Name = "pnlTop";
            // 
            // gbxTemplate
            // 
            this.gbxTemplate.Controls.Add(this.lblTitleMode);
            this.gbxTemplate.Controls.Add(this.cbxTitleMode);
            this.gbxTemplate.Controls.Add(this.lblOptionMode);
            this.gbxTemplate.Controls.Add(this.cbxOptionMode);
            this.gbxTemplate.Controls.Add(this.lblAnswer);
            this.gbxTemplate.Controls.Add(this.tbAnswer);
            this.gbxTemplate.Controls.Add(this.lblAnswerDiscribe);
            this.gbxTemplate.Controls.Add(this.tbAnswerDiscribe);
            this.gbxTemplate.Location = new Point(6, 4);
            this.gbxTemplate.Name = "gbxTemplate";
            this.gbxTemplate.Size = new Size(268, 132);
            this.gbxTemplate.Text = "解析模板";
            // 
            // lblTitleMode
            // 
            this.lblTitleMode.AutoSize = true;
            this.lblTitleMode.Location = new Point(8, 26);
            this.lblTitleMode.Text = "题号样式";
            // 
            // cbxTitleMode
            // 
            this.cbxTitleMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxTitleMode.Location = new Point(80, 22);
            this.cbxTitleMode.Name = "cbxTitleMode";
            this.cbxTitleMode.Size = new Size(178, 25);
            // 
            // lblOptionMode
            // 
            this.lblOptionMode.AutoSize = true;
            this.lblOptionMode.Location = new Point(8, 53);
            this.lblOptionMode.Text = "选项样式";
            // 
            // cbxOptionMode
            // 
            this.cbxOptionMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxOptionMode.Location = new Point(80, 49);
            this.cbxOptionMode.Name = "cbxOptionMode";
            this.cbxOptionMode.Size = new Size(178, 25);
            // 
            // lblAnswer
            // 
            this.lblAnswer.AutoSize = true;
            this.lblAnswer.Location = new Point(8, 80);
            this.lblAnswer.Text = "答案标识";
            // 
            // tbAnswer
            // 
            this.tbAnswer.Location = new Point(80, 76);
            this.tbAnswer.Name = "tbAnswer";
            this.tbAnswer.Size = new Size(178, 25);
            // 
            // lblAnswerDiscribe
            // 
            this.lblAnswerDiscribe.AutoSize = true;
            this.lblAnswerDiscribe.Location = new Point(8, 107);
            this.lblAnswerDiscribe.Text = "解析标识";
            // 
            // tbAnswerDiscribe
            // 
            this.tbAnswerDiscribe.Location = new Point(80, 103);
            this.tbAnswerDiscribe.Name = "tbAnswerDiscribe";
            this.tbAnswerDiscribe.Size = new Size(178, 25);
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(6, 142);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(130, 30);
            this.btnStart.Text = "开始导入";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new Point(144, 142);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new Size(130, 30);
            this.btnUpload.Text = "上传";
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // 
            // pnlCheck
            // 
            this.pnlCheck.Controls.Add(this.lbFlash);
            this.pnlCheck.Controls.Add(this.lbCheckResult);
            this.pnlCheck.Dock = DockStyle.Top;
            this.pnlCheck.Height = 30;
            this.pnlCheck.Name = "pnlCheck";
            // 
            // lbFlash
            // 
            this.lbFlash.BackColor = Color.Gray;
            this.lbFlash.Location = new Point(8, 8);
            this.lbFlash.Name = "lbFlash";
            this.lbFlash.Size = new Size(14, 14);
            // 
            // lbCheckResult
            // 
            this.lbCheckResult.AutoSize = true;
            this.lbCheckResult.Cursor = Cursors.Hand;
            this.lbCheckResult.ForeColor = Color.FromArgb(43, 87, 154);
            this.lbCheckResult.Location = new Point(28, 6);
            this.lbCheckResult.Name = "lbCheckResult";
            this.lbCheckResult.Text = "尚未检查";
            // 
            // tvQuestions
            // 
            this.tvQuestions.Dock = DockStyle.Fill;
            this.tvQuestions.HideSelection = false;
            this.tvQuestions.Name = "tvQuestions";
            this.tvQuestions.ShowNodeToolTips = true;
            // 
            // ParserResultView
            // 
            this.Controls.Add(this.tvQuestions);
            this.Controls.Add(this.pnlCheck);
            this.Controls.Add(this.pnlTop);
            this.Font = new Font("微软雅黑", 9F);
            this.Name = "ParserResultView";
            this.Size = new Size(280, 600);
            this.Load += new EventHandler(this.ParserResultView_Load);
            this.pnlTop.ResumeLayout(false);
            this.gbxTemplate.ResumeLayout(false);
            this.gbxTemplate.PerformLayout();
            this.pnlCheck.ResumeLayout(false);
            this.pnlCheck.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
