/*
 * Base class for paged resource lists. The Load event fills page 1, and the previous and next
 * buttons reload the neighbouring page. A double-click passes the selected row's Tag to the
 * subclass. Subclasses supply PageSize, GetPage and OpenItem, and add their own columns to lvList.
 * _pageIndex is the only paging state, and it changes only after GetPage succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORNELOR.Controls.WinControls;
using NORNELOR.Utils.Common;

namespace DocxParse.controls
{
    /// <summary>
    /// 资源库列表面板：分页列出资源（上一页、下一页），双击一行时打开该资源
    /// </summary>
    public abstract class UCBankList : UserControl
    {
        /// <summary>
        /// This field is protected so that a subclass's InitializeComponent can add columns to it.
        /// That method runs after the base constructor has already created the list.
        /// </summary>
        protected ListView lvList;
        private Panel pnlPage;
        private ButtonEx btnPrev;
        private ButtonEx btnNext;
        private Label lblPage;

        /// <summary>
        /// 当前页，从 1 开始
        /// </summary>
        private int _pageIndex = 1;

        protected UCBankList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 每页条数
        /// </summary>
        protected abstract int PageSize { get; }

        /// <summary>
        /// 获取一页的行（Tag 为资源）和总条数，失败时返回 null
        /// </summary>
        protected abstract ListViewItem[] GetPage(int pageIndex, out int total);

        /// <summary>
        /// 打开双击的资源
        /// </summary>
        protected abstract void OpenItem(object resource);

        private void UCBankList_Load(object sender, EventArgs e)
        {
            LoadPage(1);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            LoadPage(_pageIndex - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            LoadPage(_pageIndex + 1);
        }

        private void lvList_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected. A double-click on empty space,
            // with nothing selected, does nothing.
            if (lvList.SelectedItems.Count > 0)
            {
                OpenItem(lvList.SelectedItems[0].Tag);
            }
        }

        /// <summary>
        /// 加载一页并刷新翻页按钮
        /// </summary>
        private void LoadPage(int pageIndex)
        {
            int total;
            ListViewItem[] rows = GetPage(pageIndex, out total);
            // On failure the rows, the label, the buttons and _pageIndex are left unchanged, so a
            // failed Next keeps the user on the current page.
            if (rows == null)
            {
                WDMessageBox.ShowError("获取列表失败，请稍后重试！");
                return;
            }
            _pageIndex = pageIndex;
            lvList.BeginUpdate();
            lvList.Items.Clear();
            lvList.Items.AddRange(rows);
            lvList.EndUpdate();
            // This is ceiling division, clamped to 1. For example, total 11 with PageSize 10 gives
            // (11+9)/10 = 2 pages. Total 0 gives 0, which is raised to 1, so the label reads 第1/1页
            // 共0条 and both buttons are disabled.
            int pageCount = Math.Max(1, (total + PageSize - 1) / PageSize);
            lblPage.Text = string.Format("第{0}/{1}页  共{2}条", pageIndex, pageCount, total);
            // Disabling the buttons at the first and last page keeps button-driven page numbers
            // within 1..pageCount.
            btnPrev.Enabled = pageIndex > 1;
            btnNext.Enabled = pageIndex < pageCount;
        }

        private void InitializeComponent()
        {
            lvList = new ListView();
            pnlPage = new Panel();
            btnPrev = new ButtonEx();
            btnNext = new ButtonEx();
            lblPage = new Label();
            pnlPage.SuspendLayout();
            SuspendLayout();
            // 
            // lvList
            // 
            lvList.Dock = DockStyle.Fill;
            lvList.FullRowSelect = true;
            lvList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvList.HideSelection = false;
            lvList.MultiSelect = false;
            lvList.Name = "lvList";
            lvList.TabIndex = 0;
            lvList.View = View.Details;
            lvList.DoubleClick += lvList_DoubleClick;
            // 
            // pnlPage
            // 
            pnlPage.Controls.Add(btnPrev);
            pnlPage.Controls.Add(lblPage);
            pnlPage.Controls.Add(btnNext);
            pnlPage.Dock = DockStyle.Bottom;
            pnlPage.Name = "pnlPage";
            pnlPage.Size = new Size(330, 44);
            // 
            // btnPrev
            // 
            btnPrev.FlatStyle = FlatStyle.Flat;
            btnPrev.ForeColor = Color.White;
            btnPrev.Location = new Point(8, 8);
            btnPrev.Name = "btnPrev";
            btnPrev.Radius = 4;
            btnPrev.Size = new Size(70, 28);
            btnPrev.TabIndex = 1;
            btnPrev.Text = "上一页";
            btnPrev.Click += btnPrev_Click;
            // 
            // lblPage
            // 
            lblPage.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lblPage.Location = new Point(82, 12);
            lblPage.Name = "lblPage";
            lblPage.Size = new Size(166, 20);
            lblPage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnNext
            // 
            btnNext.Anchor = AnchorStyles.Right;
            btnNext.FlatStyle = FlatStyle.Flat;
            btnNext.ForeColor = Color.White;
            btnNext.Location = new Point(252, 8);
            btnNext.Name = "btnNext";
            btnNext.Radius = 4;
            btnNext.Size = new Size(70, 28);
            btnNext.TabIndex = 2;
            btnNext.Text = "下一页";
            btnNext.Click += btnNext_Click;
            // 
            // UCBankList
            // 
            BackColor = Color.White;
            Controls.Add(lvList);
            Controls.Add(pnlPage);
            Font = new Font("微软雅黑", 9F);
            Name = "UCBankList";
            Size = new Size(330, 500);
            Load += UCBankList_Load;
            pnlPage.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
