/*
 * A dialog that lets the user pick a grade, a textbook version and a volume, tick chapter nodes in
 * a tree, and insert them as marked-up text into the active Word document. Each combo box choice
 * drives the next: Load fills grades from the study section, a grade loads versions through
 * resSynBLL.GetIssuerChild, a version asynchronously loads volumes through GetJCXXChild, and a
 * volume roots the tree and loads it through GetDirectoryChild. The fields _nj, _jcbbId and _jcid
 * hold the current selections and are written into every inserted entry. The insert button writes
 * at SectionDirectoryRangeStart.
 */
using System;
using System.Windows.Forms;
using NORNELOR.Entity;

namespace DocxParse.frm
{
    /// <summary>
    /// 插入章节目录窗体
    /// </summary>
    public partial class FmSectionDirectory : NORNELOR.Controls.WinControls.FormBase
    {
        /// <summary>
        /// These delegates match the signatures of the business-layer and local methods so they can
        /// be queued through BeginInvoke.
        /// </summary>
        private delegate void AddDirectory_Invoke(string id, TreeNode node);
        private delegate void AddSection_Invoke(JsVersion jsVersion, ComboBox cbxSection);
        private delegate void GetBookVersionChild_Invoke(string studysection, string grade, string subject, ComboBox combox);
        private delegate JsVersion GetSectionDirectory_Invoke(string id);

        private const string DefaultText = "---请选择---";

        /// <summary>
        /// Kept as a field so AsyncCallbackGetSection can call EndInvoke on the same delegate
        /// instance that started the call.
        /// </summary>
        private GetSectionDirectory_Invoke _getSectionHandler;
        /// <summary>
        /// Grows by concatenation across the tree walk. It starts null, which string concatenation
        /// treats as empty.
        /// </summary>
        private string _addSectionDirectory;
        private string _jcbbId;
        private string _jcid;
        private string _nj;
        private NORNELOR.WordImport.DAL.RestResSynBLL resSynBLL = new NORNELOR.WordImport.DAL.RestResSynBLL();

        /// <summary>
        /// 章节目录插入位置
        /// </summary>
        public long SectionDirectoryRangeStart = -1L;

        private NORNELOR.WordImport.Config.MarkupTemplate _markupTemplate = new NORNELOR.WordImport.Config.MarkupTemplate();

        public FmSectionDirectory()
        {
            InitializeComponent();
            Control.CheckForIllegalCrossThreadCalls = false;
            this.Title = "插入章节目录";
            tvwDiectory.CheckBoxes = true;
            EventLoad();
        }

        private void EventLoad()
        {
            cbxGrade.SelectedIndexChanged += cbxGrade_SelectedIndexChanged;
            cbxBookVersion.SelectedIndexChanged += cbxBookVersion_SelectedIndexChanged;
            cbxSection.SelectedIndexChanged += cbxSection_SelectedIndexChanged;
            btnCancle.Click += btnCancle_Click;
            btnInserDirectory.Click += btnInserDirectory_Click;
            this.Load += FmSectionDirectory_Load;
        }

        private void cbxGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxGrade.SelectedItem as ComBoxItem;
            // ID "0" marks the placeholder item, so picking it counts as no selection.
            if (item != null && item.ID != "0")
            {
                _nj = item.ID;
                // Control.BeginInvoke queues GetIssuerChild on the UI thread, so cbxBookVersion is
                // filled after this handler returns.
                InitVersionLoad();
                cbxBookVersion.Text = DefaultText;
                return;
            }
            _nj = string.Empty;
            // After Clear, SelectedIndex moves from -1 to 0 inside ComBoxDefaultState. That raises
            // the version box's own SelectedIndexChanged, which clears _jcbbId and resets the
            // volume box in turn.
            ComBoxDefaultState(cbxBookVersion);
        }

        private void FmSectionDirectory_Load(object sender, EventArgs e)
        {
            AddGradeByStudySection(DocxParse.common.GlobalPaper.StudySectionId, cbxGrade);
        }

        /// <summary>
        /// 根据学段加载年级
        /// </summary>
        private void AddGradeByStudySection(string id, ComboBox cbxGrad)
        {
            cbxGrad.Items.Clear();
            switch (id)
            {
                // Only the study section codes "02", "03" and "04" produce grade lists. Any other
                // id leaves the box empty.
                case "02":
                    cbxGrad.Items.Add(new ComBoxItem("0", DefaultText));
                    cbxGrad.Items.Add(new ComBoxItem("01", "一年级"));
                    cbxGrad.Items.Add(new ComBoxItem("02", "二年级"));
                    cbxGrad.Items.Add(new ComBoxItem("03", "三年级"));
                    cbxGrad.Items.Add(new ComBoxItem("04", "四年级"));
                    cbxGrad.Items.Add(new ComBoxItem("05", "五年级"));
                    cbxGrad.Items.Add(new ComBoxItem("06", "六年级（六三制）"));
                    break;
                case "03":
                    cbxGrad.Items.Add(new ComBoxItem("0", DefaultText));
                    cbxGrad.Items.Add(new ComBoxItem("07", "六年级（五四制）"));
                    cbxGrad.Items.Add(new ComBoxItem("08", "七年级"));
                    cbxGrad.Items.Add(new ComBoxItem("09", "八年级"));
                    cbxGrad.Items.Add(new ComBoxItem("10", "九年级"));
                    break;
                case "04":
                    cbxGrad.Items.Add(new ComBoxItem("0", DefaultText));
                    cbxGrad.Items.Add(new ComBoxItem("11", "高一"));
                    cbxGrad.Items.Add(new ComBoxItem("12", "高二"));
                    cbxGrad.Items.Add(new ComBoxItem("13", "高三"));
                    break;
            }
        }

        private void InitVersionLoad()
        {
            this.BeginInvoke(new GetBookVersionChild_Invoke(resSynBLL.GetIssuerChild),
                new object[] { DocxParse.common.GlobalPaper.StudySectionId, _nj, DocxParse.common.GlobalPaper.SubjectId, cbxBookVersion });
        }

        private void cbxBookVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxBookVersion.SelectedItem as ComBoxItem;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                tvwDiectory.Nodes.Clear();
                cbxSection.Items.Clear();
                cbxSection.Text = DefaultText;
                _jcbbId = item.ID;
                _getSectionHandler = new GetSectionDirectory_Invoke(resSynBLL.GetJCXXChild);
                // A delegate's BeginInvoke runs GetJCXXChild off the UI thread. The handler is
                // passed as state, and the callback fires when the call ends.
                _getSectionHandler.BeginInvoke(item.ID, new AsyncCallback(AsyncCallbackGetSection), _getSectionHandler);
                return;
            }
            _jcbbId = string.Empty;
            ComBoxDefaultState(cbxSection);
        }

        private void ComBoxDefaultState(ComboBox combox)
        {
            combox.Items.Clear();
            combox.Items.Add(new ComBoxItem("0", DefaultText));
            combox.Text = DefaultText;
            combox.SelectedIndex = 0;
        }

        private void cbxSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            tvwDiectory.Nodes.Clear();
            ComBoxItem item = (ComBoxItem)cbxSection.SelectedItem;
            // Clearing the tree first means the placeholder or an empty selection leaves no stale
            // chapters behind.
            if (item == null || item.ID == "0")
            {
                return;
            }
            _jcid = item.ID;
            TreeNode root = new TreeNode(item.Name);
            // The root's Tag is the volume id string, while the child nodes carry Directory
            // objects in their Tag, as GetNode's cast requires.
            root.Tag = item.ID;
            tvwDiectory.Nodes.Add(root);
            // The volume id and the new root node are handed to GetDirectoryChild, queued on the
            // UI thread, which fills the tree under that root.
            this.BeginInvoke(new AddDirectory_Invoke(resSynBLL.GetDirectoryChild), new object[] { item.ID, root });
        }

        private void AsyncCallbackGetSection(IAsyncResult asyncResult)
        {
            try
            {
                // EndInvoke rethrows any exception from GetJCXXChild, and the catch below only
                // logs it.
                JsVersion version = _getSectionHandler.EndInvoke(asyncResult);
                if (version != null && version.content != null && version.content.Count > 0)
                {
                    // This callback runs off the UI thread, so filling the combo box is marshalled
                    // back with BeginInvoke.
                    this.BeginInvoke(new AddSection_Invoke(AddSection), new object[] { version, cbxSection });
                }
                else
                {
                    MessageBox.Show("未搜索到匹配的教材册别", "教材册别查询", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                NORNELOR.Utils.Logger.SysWriteLog("查询教材册别有错误，错误原因：" + ex.Message);
            }
        }

        private void AddSection(JsVersion listResource, ComboBox cbxSection)
        {
            cbxSection.Items.Add(new ComBoxItem("0", DefaultText));
            foreach (NORNELOR.Entity.Version version in listResource.content)
            {
                ComBoxItem item = new ComBoxItem(version.id, version.jccb);
                if (!cbxSection.Items.Contains(item))
                {
                    cbxSection.Items.Add(item);
                }
            }
            cbxSection.Sorted = true;
        }

        private void GetNode(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Checked)
                {
                    // The full-width comma is the field separator, so it is stripped from the node
                    // text. An entry reads start marker + text + "，" + grade + "，" + directory id
                    // + "，" + version id + "，" + volume id + end marker + separator. For example,
                    // text "第一章" with grade "08" gives SectionSplitStart + "第一章，08，…" +
                    // SectionSplitEnd.
                    _addSectionDirectory = _addSectionDirectory + _markupTemplate.SectionSplitStart + child.Text.Replace("，", "") + "，" + _nj + "，" + ((Directory)child.Tag).id + "，" + _jcbbId + "，" + _jcid + _markupTemplate.SectionSplitEnd + _markupTemplate.SectionSplit;
                }
                // The recursion runs whether or not the child is checked, so a checked grandchild
                // under an unchecked parent is still included.
                GetNode(child);
            }
        }

        private void btnInserDirectory_Click(object sender, EventArgs e)
        {
            if (tvwDiectory.Nodes.Count == 0)
            {
                return;
            }
            if (tvwDiectory.Nodes[0].Checked)
            {
                // The root entry has fewer fields: text, grade and the volume id taken from the
                // root's Tag.
                _addSectionDirectory = _addSectionDirectory + _markupTemplate.SectionSplitStart + tvwDiectory.Nodes[0].Text.Replace("，", "") + "，" + _nj + "，" + tvwDiectory.Nodes[0].Tag + _markupTemplate.SectionSplitEnd + _markupTemplate.SectionSplit;
            }
            GetNode(tvwDiectory.Nodes[0]);
            // Range takes its bounds by ref object, hence the boxing. With start equal to end the
            // range is empty, so InsertAfter places the text at that position.
            object start = SectionDirectoryRangeStart;
            object end = SectionDirectoryRangeStart;
            IAddin.OfficeCache.WordApplication.ActiveDocument.Range(ref start, ref end).InsertAfter(_addSectionDirectory);
            this.Close();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
