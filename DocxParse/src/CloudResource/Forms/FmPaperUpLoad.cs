/*
 * Collects a paper's metadata in a dialog, writes it into a local SQLite database, zips that
 * database with the open Word or PowerPoint document and posts the zip to the resource server.
 * Cascading combos are filled through a REST helper, each fill queued onto the UI thread, and each
 * change handler stores the chosen ID in a field that the upload reads. After CheckDataInfo
 * passes, a thread-pool delegate runs deleteLocal, the three inserts, CopyDB, CopyDocFile,
 * CreateZipFile and the post, in that order, checking IsCancel between steps. The worker reports
 * progress and results through custom window messages that DefWndProc handles on the UI thread.
 */
using DocxParse.common;
using IAddin;
using IAddin.Stage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORNELOR.Controls.WinControls;
using NORNELOR.Entity;
using NORNELOR.Tools;
using NORNELOR.Utils;
using NORNELOR.Utils.Common;
using NORNELOR.WordImport.BLL;
using NORNELOR.WordImport.DAL;
using Directory = System.IO.Directory;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace CloudResource.Forms
{
    /// <summary>
    /// Upload dialog built on FormBase; it sets the Title, MaxVisible, MinVisible and CloseVisible
    /// members that FormBase provides, and keeps all upload state in the instance fields below.
    /// </summary>
    public class FmPaperUpLoad : FormBase
    {
        /// <summary>
        /// Message numbers shared by the senders setProgress and showInfor and by the receiver
        /// DefWndProc; a message with one of these numbers is handled there and never reaches
        /// base.DefWndProc.
        /// </summary>
        private const int WM_SETPROGRESS = 200;
        private const int WM_SHOWINFOR = 501;
        private const int WM_SHOWERROR = 502;

        /// <summary>
        /// Id of the main-table row, read back with GetMaxID after Addzlb; Addzlcb and Addzlbqx
        /// both write it as their link to that row.
        /// </summary>
        private int m_zlid;
        /// <summary>
        /// Nullable so that an empty points box can be told apart from a number; it is assigned
        /// only in CheckDataInfo and only when the box has text.
        /// </summary>
        private int? m_zyjf;
        /// <summary>
        /// Each application reference is set only by its own constructor, and the path-only
        /// constructor sets neither; CopyDocFile uses whichever is non-null when an unsaved
        /// document must be saved before copying.
        /// </summary>
        private Word.Application m_applicationWord;
        private PowerPoint.Application m_applicationPPT;

        /// <summary>
        /// Written from both threads: the UI thread sets it before queueing the worker and clears
        /// it on cancel, and the worker clears it after the post and again in its finally block.
        /// </summary>
        private bool IsUpLoad;
        /// <summary>
        /// Lookup helper for every combo list; its calls run inside the queued Get* fill methods,
        /// so they execute on the UI thread.
        /// </summary>
        private NORNELOR.WordImport.DAL.RestHelper resourceSearch = new RestHelper();
        /// <summary>
        /// One wrapper for each local table that deleteLocal empties, matched by the entity each
        /// one adds: the main table, the permission table and the secondary table.
        /// </summary>
        private zyzx_zlbBLL zlbBLL = new zyzx_zlbBLL();
        private zyzx_zlbqxBLL zlbqxBLL = new zyzx_zlbqxBLL();
        private zyzx_zlcbBLL zlcbBLL = new zyzx_zlcbBLL();
        /// <summary>
        /// The selection fields below hold ID strings, where string.Empty means nothing is chosen;
        /// CheckDataInfo tests the required ones for that value.
        /// </summary>
        private string m_zymc = string.Empty;
        private string m_zylm = string.Empty;
        /// <summary>
        /// Upper-case extension of the document name, such as "DOCX", written into the main row by
        /// Addzlb.
        /// </summary>
        private string m_zygs = string.Empty;
        private string m_xd = string.Empty;
        private string m_nj = string.Empty;
        private string m_km = string.Empty;
        /// <summary>
        /// Optional ids of the issuer, the textbook and the chapter; Addzlcb converts each one to
        /// long only when it is not empty.
        /// </summary>
        private string m_jcbbid = string.Empty;
        private string m_jcid = string.Empty;
        private string m_jcmlid = string.Empty;
        /// <summary>
        ///  试卷共享范围 01 不共享 02 校内共享 03 局内共享 04 全市共享
        /// </summary>
        private string m_zysyfwlx = string.Empty;
        /// <summary>
        /// Full path of the zip that CreateZipFile builds and that PostFile sends.
        /// </summary>
        private string m_zippath = string.Empty;
        /// <summary>
        /// File name and containing folder of the document; an empty folder means the document has
        /// never been saved, and CopyDocFile then saves it first.
        /// </summary>
        private string m_DocumentName = string.Empty;
        private string m_DocumentPath = string.Empty;
        /// <summary>
        /// Both flags are set to false after their first fill, so the default selections are
        /// applied only once per form.
        /// </summary>
        private bool _isFirstLoadCourse = true; //是否第一次加载教材
        private bool _isFirstLoadResType = true; //是否第一次加载资源分类
        /// <summary>
        /// Created just before the post and kept in a field so that btnCancle_Click can abort that
        /// request; it is null until the first upload reaches the post.
        /// </summary>
        private OpenApiHelper _apiHelper;
        /// <summary>
        /// Settings for reading the server response; null values in the JSON are skipped instead of
        /// being assigned to members.
        /// </summary>
        private JsonSerializerSettings _jSetting;
        private IntPtr _formPtr;
        /// <summary>
        /// Set only by btnCancle_Click and reset at the start of each worker run; the worker reads
        /// it at its checkpoints and in its catch block.
        /// </summary>
        private bool IsCancel;
        /// <summary>
        /// 资源分类categoryId
        /// </summary>
        private string _resTypeLevel1 = GlobalPaper.BasicResId;

        /// <summary>
        /// 资源分类categoryId
        /// </summary>
        private string _resTypeLevel2 = GlobalPaper.BasicPaperId;

        #region 构造函数
        /// <summary>
        /// Constructor for a document given only by path and name. Unlike the other two, it sets
        /// BackColor and does not append an extension when the path is empty.
        /// </summary>
        public FmPaperUpLoad(string documentPath, string documentName)
        {
            InitializeComponent();
            this.BackColor = OfficeCache.PopWindowBorderColor;

            m_DocumentName = documentName;
            m_DocumentPath = documentPath;
            // The extension is read from the name exactly as passed, so a name with no dot leaves
            // m_zygs empty.
            m_zygs = getExtendName(documentName);
            // Every constructor calls EventLoad exactly once, so each handler is attached exactly
            // once per form.
            EventLoad();
            this.Load += FmPaperUpLoad_Load;
            MaxVisible = false;
            MinVisible = true;
            // Creates the settings that the upload worker later passes to DeserializeObject.
            if (_jSetting == null)
            {
                _jSetting = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            }
        }

        /// <summary>
        /// An empty document path means the document has never been saved, so ".docx" is appended
        /// to give the file name that CopyDocFile will save under.
        /// </summary>
        public FmPaperUpLoad(Word.Application application, string documentPath, string documentName)
        {
            InitializeComponent();

            m_applicationWord = application;

            if (documentPath == string.Empty)
            {
                documentName += ".docx";
            }

            // The extension is read after ".docx" may have been appended, so an unsaved document
            // gives "DOCX".
            m_zygs = getExtendName(documentName);
            m_DocumentName = documentName;
            m_DocumentPath = documentPath;
            EventLoad();
            this.Load += FmPaperUpLoad_Load;
            MaxVisible = false;
            MinVisible = true;
            if (_jSetting == null)
            {
                _jSetting = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            }
        }

        /// <summary>
        /// An empty document path means the presentation has never been saved, so ".pptx" is
        /// appended to give the file name that CopyDocFile will save under.
        /// </summary>
        public FmPaperUpLoad(PowerPoint.Application application, string documentPath, string documentName)
        {
            InitializeComponent();
            m_applicationPPT = application;
            if (documentPath == string.Empty)
            {
                documentName += ".pptx";
            }
            m_DocumentName = documentName;
            m_DocumentPath = documentPath;
            // Same order as in the Word constructor: an unsaved presentation has ".pptx" appended
            // first and so gives "PPTX".
            m_zygs = getExtendName(documentName);
            EventLoad();
            this.Load += FmPaperUpLoad_Load;
            MaxVisible = false;
            MinVisible = true;
            if (_jSetting == null)
            {
                _jSetting = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            }
        }
        #endregion

        /// <summary>
        /// Returns the text after the last dot, upper-cased, e.g. "paper.docx" gives "DOCX"; a name
        /// with no dot gives an empty string.
        /// </summary>
        private string getExtendName(string filename)
        {
            int extendindex = filename.LastIndexOf(".");
            if (extendindex != -1)
            {
                // The length argument covers everything after the dot, so a name ending in a dot,
                // such as "a.", yields an empty extension: index 1, Substring(2, 0).
                return filename.Substring(extendindex + 1, filename.Length - extendindex - 1).ToUpper();
            }
            return "";
        }

        #region 窗体载入事件
        /// <summary>
        /// Runs after the constructor has attached all handlers, so the default selections made
        /// later on the UI thread fire the whole cascade.
        /// </summary>
        private void FmPaperUpLoad_Load(object sender, EventArgs e)
        {
            // The handle is read here on the UI thread and kept because setProgress and showInfor
            // run on a worker thread and post to it through SendMessage.
            _formPtr = this.Handle;
            //获取文档名
            tbxResName.Text = m_DocumentName;
            rbtNoShare.Checked = true;
            // The chapter button stays disabled until cbxVersion_SelectedIndexChanged sees a real
            // textbook.
            btnSelectDirectory.Enabled = false;

            this.Title = this.Text;

            // The lists are filled from a separate thread; each Add* helper marshals the actual
            // control work back to the UI thread with BeginInvoke.
            System.Threading.Thread thread = new System.Threading.Thread(InitAddCombox);
            thread.Start();
        }

        /// <summary>
        /// Fills the category combo and then selects the default first-level category; that
        /// selection fires the change handlers that fill the lower levels.
        /// </summary>
        private void InitAddCombox()
        {
            // The first level is requested with id "0". The callback runs on the UI thread after
            // the items have been added, so the item it selects already exists.
            AddResourceChild("0", this.cbxResType, () =>
            {
                foreach (ComBoxItem item in cbxResType.Items)
                {
                    if (item.ID == _resTypeLevel1)
                    {
                        // Setting SelectedItem raises cbxResType_SelectedIndexChanged at once, and
                        // that handler queues the fill of the second level.
                        cbxResType.SelectedItem = item;
                        break;
                    }
                }
            });
            // Both fills are only queued, so this worker thread ends at once; the UI thread runs
            // the posted calls in order, so the stage list is built after the category list.
            AddStudySectionChild();
        }
        #endregion

        #region 事件
        /// <summary>
        /// Attaches every handler in one place; a second call would attach them again and make each
        /// handler run twice per event.
        /// </summary>
        private void EventLoad()
        {
            this.btnCancle.Click += btnCancle_Click;
            this.btnUpLoad.Click += btnUpLoad_Click;
            this.btnSelectDirectory.Click += btnSelectDirectory_Click;
            this.cbxResType.SelectedIndexChanged += cbxResType_SelectedIndexChanged;
            this.cbxResTypeChild.SelectedIndexChanged += cbxResTypeChild_SelectedIndexChanged;
            this.cbxResTypeChildChild.SelectedIndexChanged += cbxResTypeChildChild_SelectedIndexChanged;
            this.cbxStudySection.SelectedIndexChanged += cbxStudySection_SelectedIndexChanged;
            this.cbxGrade.SelectedIndexChanged += cbxGrade_SelectedIndexChanged;
            this.cbxSubject.SelectedIndexChanged += cbxSubject_SelectedIndexChanged;
            this.cbxIssuer.SelectedIndexChanged += cbxIssuer_SelectedIndexChanged;
            this.cbxVersion.SelectedIndexChanged += cbxVersion_SelectedIndexChanged;
            this.tbxIntegral.KeyPress += tbxIntegral_KeyPress;
        }

        /// <summary>
        /// Lets only digits and backspace into the points box; CheckDataInfo still
        /// checks the parsed range.
        /// </summary>
        private void tbxIntegral_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Text pasted into the box raises no KeyPress, so non-digits can still reach
            // CheckDataInfo, where int.TryParse rejects them.
            if (Char.IsNumber(e.KeyChar) || (e.KeyChar == (char)Keys.Back))
            {

            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 资源分类改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxResType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxResType.SelectedItem as ComBoxItem;
            // An empty ID and "0" both count as no selection; the else branch resets the second
            // level through ComBoxDefaultState, whose handler then clears the third level.
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                AddResourceChild(item.ID, this.cbxResTypeChild, () =>
                {
                    // The default second-level category is picked only on the first fill, so later
                    // user changes of the first level are not overridden.
                    if (this._isFirstLoadResType)
                    {
                        foreach (ComBoxItem itemType in cbxResTypeChild.Items)
                        {
                            if (itemType.ID == _resTypeLevel2)
                            {
                                // This selection raises cbxResTypeChild_SelectedIndexChanged,
                                // which queues the fill of the third level.
                                cbxResTypeChild.SelectedItem = itemType;
                                break;
                            }
                        }
                    }
                    // Cleared after the first fill whether or not the default was found, so a
                    // missing default is never retried.
                    _isFirstLoadResType = false;
                });
                // The fill runs later through BeginInvoke, so this placeholder text is shown until
                // the new items arrive.
                this.cbxResTypeChild.Text = "---请选择---";
            }
            else
            {
                ComBoxDefaultState(this.cbxResTypeChild);
            }
        }

        /// <summary>
        /// 资源第一级分类改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxResTypeChild_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxResTypeChild.SelectedItem as ComBoxItem;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                // Filled without a callback, so no third-level default is ever preselected; the
                // user must pick one before m_zylm is set.
                AddResourceChild(item.ID, this.cbxResTypeChildChild);
                this.cbxResTypeChildChild.Text = "---请选择---";
            }
            else
            {
                ComBoxDefaultState(this.cbxResTypeChildChild);
            }
        }
        /// <summary>
        /// 资源第二级分类改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxResTypeChildChild_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxResTypeChildChild.SelectedItem as ComBoxItem;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                // m_zylm is set only from this third level, so CheckDataInfo refuses the upload
                // until a third-level category is chosen.
                m_zylm = item.ID;
            }
            else
            {
                m_zylm = string.Empty;
            }
        }
        /// <summary>
        /// 学段改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxStudySection_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxStudySection.SelectedItem as ComBoxItem;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                m_xd = item.ID;
                // AddGradeByStudySection fills the list directly rather than through BeginInvoke,
                // so the preselection loop below already sees the new items.
                AddGradeByStudySection(item.ID, this.cbxGrade);
                this.cbxGrade.Text = "---请选择---";
                // On the first load the grade from StageConfig is preselected, which in turn fills
                // the subject list.
                if (_isFirstLoadCourse)
                {
                    foreach (ComBoxItem itemGrade in cbxGrade.Items)
                    {
                        // If no grade matches, _isFirstLoadCourse stays true, so the first grade
                        // the user picks still gets the StageConfig subject preselected.
                        if (itemGrade.ID == StageConfig.Grade.ID)
                        {
                            cbxGrade.SelectedItem = itemGrade;
                            break;
                        }
                    }
                }
            }
            else
            {
                m_xd = string.Empty;
                // Example chain: resetting grade fires its handler with "0", which clears m_nj and
                // resets subject; that clears m_km and resets issuer, which clears m_jcbbid and
                // resets textbook, which clears m_jcid and the chapter.
                ComBoxDefaultState(this.cbxGrade);
            }
        }

        /// <summary>
        /// 根据学段添加年级
        /// </summary>
        /// <param name="id">学段</param>
        /// <param name="cbxGrad"></param>
        private void AddGradeByStudySection(string id, ComboBox cbxGrad)
        {
            // The list is rebuilt from fixed codes per stage: 02 primary, 03 junior, 04 senior;
            // any other id leaves the list empty.
            cbxGrad.Items.Clear();
            switch (id)
            {
                case "02":
                    cbxGrad.Items.Add(new ComBoxItem("0", "---请选择---"));
                    cbxGrad.Items.Add(new ComBoxItem("01", "一年级"));
                    cbxGrad.Items.Add(new ComBoxItem("02", "二年级"));
                    cbxGrad.Items.Add(new ComBoxItem("03", "三年级"));
                    cbxGrad.Items.Add(new ComBoxItem("04", "四年级"));
                    cbxGrad.Items.Add(new ComBoxItem("05", "五年级"));
                    // The primary and junior stages each list a sixth grade with its own code and
                    // label, 06 and 07, so the two are kept apart by code.
                    cbxGrad.Items.Add(new ComBoxItem("06", "六年级（六三制）"));
                    break;
                case "03":
                    cbxGrad.Items.Add(new ComBoxItem("0", "---请选择---"));
                    cbxGrad.Items.Add(new ComBoxItem("07", "六年级（五四制）"));
                    cbxGrad.Items.Add(new ComBoxItem("08", "七年级"));
                    cbxGrad.Items.Add(new ComBoxItem("09", "八年级"));
                    cbxGrad.Items.Add(new ComBoxItem("10", "九年级"));
                    break;
                case "04":
                    cbxGrad.Items.Add(new ComBoxItem("0", "---请选择---"));
                    cbxGrad.Items.Add(new ComBoxItem("11", "高一"));
                    cbxGrad.Items.Add(new ComBoxItem("12", "高二"));
                    cbxGrad.Items.Add(new ComBoxItem("13", "高三"));
                    break;
            }
        }

        /// <summary>
        /// 年级改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxGrade.SelectedItem as ComBoxItem;
            // Unlike the other handlers this one does not reject an empty ID, only the placeholder
            // "0".
            if (item != null && item.ID != "0")
            {
                m_nj = item.ID;
                // The subject list depends only on the grade id; the stage is not part of the
                // request.
                AddSubjectChild(item.ID, this.cbxSubject, () =>
                {
                    // The StageConfig subject is preselected once; the flag is cleared after the
                    // first subject fill so user choices are kept afterwards.
                    if (_isFirstLoadCourse)
                    {
                        foreach (ComBoxItem itemSubject in cbxSubject.Items)
                        {
                            if (itemSubject.ID == StageConfig.Course.ID)
                            {
                                // Selecting the subject raises cbxSubject_SelectedIndexChanged,
                                // which queues the issuer list.
                                cbxSubject.SelectedItem = itemSubject;
                                break;
                            }
                        }
                    }
                    _isFirstLoadCourse = false;
                });
                this.cbxSubject.Text = "---请选择---";
            }
            else
            {
                m_nj = string.Empty;
                ComBoxDefaultState(this.cbxSubject);
            }
        }

        /// <summary>
        /// 科目改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The issuer lookup needs stage, grade and subject together, so all three selections
            // are read here.
            ComBoxItem item = cbxStudySection.SelectedItem as ComBoxItem;
            ComBoxItem GradeItem = cbxGrade.SelectedItem as ComBoxItem;
            ComBoxItem SubjectItem = cbxSubject.SelectedItem as ComBoxItem;
            if (SubjectItem != null && SubjectItem.ID != string.Empty && SubjectItem.ID != "0")
            {
                m_km = SubjectItem.ID;
                // Stage and grade are used without null checks; the cascade fills subjects only
                // after a real grade is chosen, and a grade list exists only after a real stage.
                AddIssuerChild(item.ID, GradeItem.ID, SubjectItem.ID, this.cbxIssuer);
                this.cbxIssuer.Text = "---请选择---";
            }
            else
            {
                m_km = string.Empty;
                ComBoxDefaultState(this.cbxIssuer);
            }
        }

        /// <summary>
        /// 教材版本改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxIssuer.SelectedItem as ComBoxItem;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                m_jcbbid = item.ID;
                // Textbooks are requested by issuer id alone, and no default is preselected for
                // them.
                AddVersionChild(item.ID, this.cbxVersion, null);
                this.cbxVersion.Text = "---请选择---";
            }
            else
            {
                m_jcbbid = string.Empty;
                ComBoxDefaultState(this.cbxVersion);
            }
        }

        /// <summary>
        /// 教材改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComBoxItem item = cbxVersion.SelectedItem as ComBoxItem;
            // A chapter belongs to one textbook, so any change of textbook clears it.
            m_jcmlid = string.Empty;
            this.tbxDirectoryName.Text = string.Empty;
            if (item != null && item.ID != string.Empty && item.ID != "0")
            {
                m_jcid = item.ID;
                // Load disables the chapter button, and this branch is the only place that enables
                // it, so a chapter can be picked only after a textbook.
                btnSelectDirectory.Enabled = true;
            }
            else
            {
                m_jcid = string.Empty;
                btnSelectDirectory.Enabled = false;
            }
        }

        /// <summary>
        /// Resets a combo to just the placeholder; setting SelectedIndex to 0 fires its change
        /// handler with ID "0", which clears the next level down in the same way.
        /// </summary>
        private void ComBoxDefaultState(ComboBox combox)
        {
            combox.Items.Clear();
            ComBoxItem item = new ComBoxItem("0", "---请选择---");
            combox.Items.Add(item);
            combox.Text = "---请选择---";
            // Items.Clear leaves SelectedIndex at -1, so this assignment is always a real change
            // and the handler fires even if index 0 was selected before.
            combox.SelectedIndex = 0;
        }

        /// <summary>
        /// The button is only enabled once a textbook is selected, and the chosen chapter id is
        /// stored by fmDirectory_SelectNode_Event.
        /// </summary>
        private void btnSelectDirectory_Click(object sender, EventArgs e)
        {
            ComBoxItem Courseitem = cbxVersion.SelectedItem as ComBoxItem;
            if (Courseitem != null)
            {
                // The dialog receives the textbook id and name. The event is attached before
                // ShowDialog, which blocks until the dialog closes, and a chosen node arrives
                // through SelectNode_Event.
                FmDirectory fmDirectory = new FmDirectory(Courseitem.ID, Courseitem.Name);
                //订阅事件
                fmDirectory.SelectNode_Event += fmDirectory_SelectNode_Event;
                fmDirectory.StartPosition = FormStartPosition.CenterParent;
                fmDirectory.ShowDialog();
            }
        }

        /// <summary>
        /// The chapter id goes into m_jcmlid for the secondary table; the box shows name followed
        /// by number.
        /// </summary>
        private void fmDirectory_SelectNode_Event(NORNELOR.Entity.Directory selectDirectory)
        {
            m_jcmlid = selectDirectory.id;
            // Name and number are joined with no separator; for example, name "Unit" and number
            // "3" show as "Unit3".
            this.tbxDirectoryName.Text = selectDirectory.jczjmlmc + selectDirectory.jczjmlbh;
        }

        /// <summary>
        /// 点击上传事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpLoad_Click(object sender, EventArgs e)
        {
            // A second click while an upload runs is refused; IsUpLoad is set before the background
            // work is queued and cleared when it ends or is cancelled.
            if (IsUpLoad)
            {
                WDMessageBox.ShowInformation("正在上传试卷！");
                return;
            }

            // Declared outside the lambda so that the catch block can pass the raw response and
            // any partial result to GetError.
            List<UploadResponseJson> jsonobject = null;
            UploadResponseResult result = null;
            string response = "";
            // CheckDataInfo runs on the UI thread and sets m_zymc, m_zyjf and m_zysyfwlx before
            // the worker starts, so the worker reads values that are already settled.
            if (CheckDataInfo())
            {
                // The whole upload runs on a thread-pool thread through BeginInvoke, so the UI
                // stays responsive and the cancel button can be clicked; UI updates go only
                // through setProgress and showInfor.
                Action callback = new Action(() =>
                {
                    // Each run starts uncancelled, because an earlier cancel leaves IsCancel set
                    // to true.
                    IsCancel = false;
                    try
                    {
                        // IsCancel is tested between steps so a cancel takes effect at the next
                        // checkpoint rather than mid-step.
                        if (IsCancel)
                        {
                            return;
                        }
                        // The local tables and sqlite_sequence are emptied first so the database
                        // copied into the zip holds only this paper, and the autoincrement id starts
                        // again.
                        deleteLocal();      //清空本地表资源

                        // Progress follows a fixed scale: 10 after clearing, 20 after the three
                        // inserts, 40 after the copies, 50 after zipping and 100 after a valid
                        // response.
                        setProgress(10);
                        //上传资源
                        if (Addzlb() > 0)
                        {

                            if (IsCancel)
                            {
                                return;
                            }
                            //获取最大ID用于外键关联
                            m_zlid = zlbBLL.GetMaxID();

                            // Because deleteLocal emptied the table, the largest id read back is
                            // the row Addzlb just inserted. Failed inserts throw so that the catch
                            // reports them; a zero from Addzlb instead ends the run with no
                            // message.
                            if (!Addzlcb())
                            {
                                throw new Exception("写入试卷从表失败，上传中止！");
                            }

                            if (IsCancel)
                            {
                                return;
                            }

                            if (!Addzlbqx())
                            {
                                throw new Exception("写入试卷权限表失败，上传中止！");
                            }

                            setProgress(20);
                            if (IsCancel)
                            {
                                return;
                            }
                            // 将数据库及文档移动到指定文件夹而后需要压缩数据库文件及文档到指定文件夹以便压缩成文件进行上传
                            CopyDB();
                            // CopyDB must come first because it deletes and recreates the temp
                            // folder, and CopyDocFile then places the document beside the database
                            // copy. A false return ends the run after CopyDocFile's own error box.
                            if (CopyDocFile())
                            {
                                if (IsCancel)
                                {
                                    return;
                                }
                                setProgress(40);
                                //压缩文件后进行批量上传至资源服务器，返回后对已上传的资源进行反馈处理
                                CreateZipFile();
                                setProgress(50);
                                // A new helper is made for each upload and stored before PostFile,
                                // so btnCancle_Click aborts this request rather than an older one.
                                _apiHelper = new OpenApiHelper();
                                if (IsCancel)
                                {
                                    return;
                                }
                                // The zip of database plus document is posted in one request;
                                // CancelPostFile from the cancel button can abort it.
                                response = _apiHelper.PostFile("zyzx/client/saveZl", m_zippath, "resource.zip", null);
                                //上传完成
                                IsUpLoad = false;

                                // The response must be a JSON array; any other body makes
                                // DeserializeObject throw, and the catch reports it together with
                                // the raw text.
                                jsonobject = JsonConvert.DeserializeObject<List<UploadResponseJson>>(response, _jSetting);
                                result = new UploadResponseResult()
                                {
                                    Json = jsonobject
                                };
                                // Any exception raised while checking the response falls into the
                                // catch below and is reported with the server response.
                                result.Valid(response);

                                setProgress(100);
                                // SendMessage is synchronous, so this waits until the success box
                                // is dismissed and the form is told to close.
                                showInfor(Msg.infor, "试卷上传成功！");
                                System.Threading.Thread.Sleep(1000);
                                setProgress(0);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After a user cancel the aborted request also throws; the error is
                        // then neither logged nor shown.
                        if (!IsCancel)
                        {
                            // The log gets the full exception and the raw response, while the
                            // message box shows only the text that GetError extracts.
                            Logger.ErrorWriteLog("试卷上传失败，失败原因:" + ex.ToString() + "\r\n返回的结果信息：" + response);
                            var error = string.Format("试卷上传失败，失败原因为{0}", UploadResponseResult.GetError(response, result, ex));
                            setProgress(0);

                            showInfor(Msg.error, error);
                        }
                    }
                    finally
                    {
                        // Cleared in every exit path of the try, including the early returns
                        // on cancel.
                        IsUpLoad = false;
                    }
                });

                // IsUpLoad is set on the UI thread before queueing, so a second click that comes
                // before the worker starts is already refused.
                IsUpLoad = true;
                // Delegate BeginInvoke runs the lambda asynchronously on a thread-pool thread and
                // returns at once, so the click handler ends while the upload runs.
                callback.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// Sends a custom message to the form handle; DefWndProc runs it on the UI thread, which is
        /// where the progress bar may be touched.
        /// </summary>
        private void setProgress(int percent)
        {
            // cbData is 0 and lpData is empty because this message carries only the percentage,
            // which goes in WParam.
            TrafficMsg.COPYDATASTRUCT MyCopyData = default(TrafficMsg.COPYDATASTRUCT);
            MyCopyData.cbData = 0;
            MyCopyData.lpData = "";
            //发生变化
            TrafficMsg.SendMessage(_formPtr, WM_SETPROGRESS, percent, ref MyCopyData);
        }

        /// <summary>
        /// The text travels in lpData of the copy-data structure and is read back from LParam in
        /// DefWndProc.
        /// </summary>
        private void showInfor(Msg msg, string txt)
        {
            // Msg.infor maps to WM_SHOWINFOR and any other value to WM_SHOWERROR; the text travels
            // in the structure, not in WParam.
            TrafficMsg.COPYDATASTRUCT MyCopyData = default(TrafficMsg.COPYDATASTRUCT);
            MyCopyData.cbData = 0;
            MyCopyData.lpData = txt;
            //发生变化
            TrafficMsg.SendMessage(_formPtr, msg == Msg.infor ? WM_SHOWINFOR : WM_SHOWERROR, 0, ref MyCopyData);
        }

        /// <summary>
        /// Handles the three custom messages sent from the worker thread; all other messages go to
        /// the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SETPROGRESS:
                    // WParam carries the percentage, in the range 0 to 100 set by setProgress.
                    pbUploadProgressBar.Value = m.WParam.ToInt32();
                    break;

                case WM_SHOWINFOR:
                    // GetLParam reads the structure back from the pointer the sender passed; this
                    // works because SendMessage blocks the sender until this case returns.
                    TrafficMsg.COPYDATASTRUCT infoData = (TrafficMsg.COPYDATASTRUCT)m.GetLParam(typeof(TrafficMsg.COPYDATASTRUCT));
                    WDMessageBox.ShowInformation(infoData.lpData);
                    // Only the information message closes the form, so after an error the user can
                    // change the input and try again.
                    this.Close();
                    break;

                case WM_SHOWERROR:
                    TrafficMsg.COPYDATASTRUCT errorData = (TrafficMsg.COPYDATASTRUCT)m.GetLParam(typeof(TrafficMsg.COPYDATASTRUCT));
                    // The form stays open here; once this box is dismissed, SendMessage returns
                    // and the worker's finally clears IsUpLoad.
                    WDMessageBox.ShowError(errorData.lpData);
                    break;

                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// 提示用户输入错误，错误类型
        /// </summary>
        private enum Msg
        {
            /// <summary>
            /// Selects which of the two display messages showInfor sends.
            /// </summary>
            infor,
            error
        }
        #endregion

        #region 填充下拉列表数据

        /// <summary>
        /// 添加资源二级分类
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void AddResourceChild(string id, ComBoxEx combox, Action action = null)
        {
            // BeginInvoke queues the fill on the UI thread, so it is safe to call from
            // InitAddCombox's worker thread; the optional action runs after the items are added.
            BeginInvoke(new GetResourceChild_Invoke(GetResourceChild), id, combox, action);
        }

        /// <summary>
        /// Shared signature for the queued fills that take an id, a target combo and a callback.
        /// Its combo parameter is ComBoxEx, while the bound methods accept ComboBox, which
        /// parameter contravariance allows.
        /// </summary>
        private delegate void GetResourceChild_Invoke(string id, ComBoxEx combox, Action callback);

        /// <summary>
        /// 获取某个资源分类下的子类
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void GetResourceChild(string id, ComboBox combox, Action action)
        {
            //获取资源二级分类
            JsResourceType resourceTypeList = resourceSearch.GetResourceCategory(id);
            // The list always starts with the "0" placeholder, which every change handler treats
            // as no selection.
            combox.Items.Clear();
            ComBoxItem citem = new ComBoxItem("0", "---请选择---");
            combox.Items.Add(citem);
            foreach (ResourceTypeChild type in resourceTypeList.content)
            {
                // Each item keeps the server id as ID and zylmmc as display text; the change
                // handlers read only ID.
                ComBoxItem item = new ComBoxItem(type.id, type.zylmmc);
                combox.Items.Add(item);
            }

            if (action != null)
            {
                // The callback runs after the items exist, so it can select one, and that
                // selection raises the combo's change handler synchronously.
                action();
            }
        }

        /// <summary>
        /// 添加学段
        /// </summary>
        private void AddStudySectionChild()
        {
            // The stage list is built on the UI thread; selecting the StageConfig stage starts the
            // grade and subject cascade.
            BeginInvoke(new DefaultChild_Invoke(AddSectionChild));
        }

        private delegate void DefaultChild_Invoke();

        /// <summary>
        /// 获取学段
        /// </summary>
        private void AddSectionChild()
        {
            //获取学段
            ComBoxItem citem = new ComBoxItem("0", "---请选择---");
            // The stage list is fixed in code and uses the same codes, 02, 03 and 04, that
            // AddGradeByStudySection switches on.
            this.cbxStudySection.Items.Add(citem);

            //学段
            ComBoxItem itemXiaoxue = new ComBoxItem("02", "小学");
            this.cbxStudySection.Items.Add(itemXiaoxue);

            ComBoxItem itemChuzhong = new ComBoxItem("03", "初中");
            this.cbxStudySection.Items.Add(itemChuzhong);

            ComBoxItem itemGaozhong = new ComBoxItem("04", "高中");
            this.cbxStudySection.Items.Add(itemGaozhong);

            // Selecting the StageConfig stage fires cbxStudySection_SelectedIndexChanged, which
            // fills the grades and may preselect one; with no match the placeholder is shown and
            // nothing is selected.
            foreach (ComBoxItem item in cbxStudySection.Items)
            {
                if (item.ID == StageConfig.Stage.ID)
                {
                    cbxStudySection.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// 添加学段
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void AddStudySectionChild(string id, ComBoxEx combox, Action callback)
        {
            // Binds GetStudySectionChild to the shared three-argument delegate and queues it on
            // the UI thread.
            BeginInvoke(new GetResourceChild_Invoke(GetStudySectionChild), id, combox, callback);
        }

        /// <summary>
        /// 获取学段
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void GetStudySectionChild(string id, ComboBox combox, Action callback)
        {
            //获取学段
            JsCodeTable studySectionList = resourceSearch.GetStudySection();
            combox.Items.Clear();
            ComBoxItem citem = new ComBoxItem("0", "---请选择---");
            combox.Items.Add(citem);
            foreach (Code type in studySectionList.content)
            {
                // Code-table items use code as ID and codedesc as display text, the same as in the
                // grade and subject fills.
                ComBoxItem item = new ComBoxItem(type.code, type.codedesc);
                combox.Items.Add(item);
            }
        }

        /// <summary>
        /// 添加年级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void AddGradeChild(string id, ComBoxEx combox, Action callback)
        {
            // Binds GetGradeChild to the shared delegate and queues it on the UI thread.
            BeginInvoke(new GetResourceChild_Invoke(GetGradeChild), id, combox, callback);
        }

        /// <summary>
        /// 获取年级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void GetGradeChild(string id, ComboBox combox, Action callback)
        {
            //获取年级
            JsCodeTable gradeList = resourceSearch.GetGrade();
            combox.Items.Clear();
            ComBoxItem citem = new ComBoxItem("0", "---请选择---");
            combox.Items.Add(citem);
            foreach (Code type in gradeList.content)
            {
                ComBoxItem item = new ComBoxItem(type.code, type.codedesc);
                combox.Items.Add(item);
            }
        }

        /// <summary>
        /// 添加科目
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void AddSubjectChild(string id, ComBoxEx combox, Action callback)
        {
            // Queued like the other fills; the callback passed by cbxGrade_SelectedIndexChanged
            // applies the StageConfig subject preselection.
            BeginInvoke(new GetResourceChild_Invoke(GetSubjectChild), id, combox, callback);
        }

        /// <summary>
        /// 获取科目
        /// </summary>
        /// <param name="id"></param>
        /// <param name="combox"></param>
        private void GetSubjectChild(string id, ComboBox combox, Action callback)
        {
            // Subjects are requested by grade id, and the callback runs only after the placeholder
            // and all subjects have been added.
            JsCodeTable SubjectList = resourceSearch.GetSubjectByGrade(id);
            combox.Items.Clear();
            ComBoxItem citem = new ComBoxItem("0", "---请选择---");
            combox.Items.Add(citem);
            foreach (Code type in SubjectList.content)
            {
                ComBoxItem item = new ComBoxItem(type.code, type.codedesc);
                combox.Items.Add(item);
            }

            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// A separate signature because the issuer lookup needs three ids and takes no callback.
        /// </summary>
        private delegate void GetIssuerChild_Invoke(string studysection, string grade, string subject, ComboBox combox);

        /// <summary>
        /// 添加教材版本
        /// </summary>
        /// <param name="studysection"></param>
        /// <param name="grade"></param>
        /// <param name="subject"></param>
        /// <param name="combox"></param>
        private void AddIssuerChild(string studysection, string grade, string subject, ComboBox combox)
        {
            BeginInvoke(new GetIssuerChild_Invoke(GetIssuerChild), studysection, grade, subject, combox);
        }

        /// <summary>
        /// 获取教材版本
        /// </summary>
        /// <param name="studysection"></param>
        /// <param name="grade"></param>
        /// <param name="subject"></param>
        /// <param name="combox"></param>
        private void GetIssuerChild(string studysection, string grade, string subject, ComboBox combox)
        {
            JsIssuer JsIssuerList = resourceSearch.GetIssuerByCondition(studysection, grade, subject);
            // A null result leaves the previous items in place and only shows a message.
            if (JsIssuerList != null)
            {
                combox.Items.Clear();
                ComBoxItem citem = new ComBoxItem("0", "---请选择---");
                combox.Items.Add(citem);
                foreach (Issuer type in JsIssuerList.content)
                {
                    // ID is the issuer id that becomes m_jcbbid, which Addzlcb later converts with
                    // Convert.ToInt64.
                    ComBoxItem item = new ComBoxItem(type.id, type.jcbbmc);
                    combox.Items.Add(item);
                }
            }
            else
            {
                // The message box opens on the UI thread, since this fill was queued with
                // BeginInvoke.
                MessageBox.Show("获取教材版本信息失败！", "教材版本", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 添加教材
        /// </summary>
        /// <param name="issuerid"></param>
        /// <param name="combox"></param>
        private void AddVersionChild(string issuerid, ComBoxEx combox, Action callback)
        {
            BeginInvoke(new GetResourceChild_Invoke(GetVersionChild), issuerid, combox, callback);
        }

        /// <summary>
        /// 获取教材
        /// </summary>
        /// <param name="issuerid"></param>
        /// <param name="combox"></param>
        private void GetVersionChild(string issuerid, ComboBox combox, Action callback)
        {
            // Textbooks are requested by issuer id, and no callback follows this fill.
            JsVersion jsVersion = resourceSearch.GetVersionByIssuer(issuerid);
            // A null result leaves the previous items in place and only shows a message.
            if (jsVersion != null)
            {
                combox.Items.Clear();
                ComBoxItem citem = new ComBoxItem("0", "---请选择---");
                combox.Items.Add(citem);
                foreach (NORNELOR.Entity.Version type in jsVersion.content)
                {
                    // ID becomes m_jcid and the textbook id handed to FmDirectory; jccb is the
                    // text shown in the list.
                    ComBoxItem item = new ComBoxItem(type.id, type.jccb);
                    combox.Items.Add(item);
                }
            }
            else
            {
                MessageBox.Show("获取教材版本信息失败！", "教材版本", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region 对上传信息进行检查


        /// <summary>
        /// Shows a message and returns false at the first failing check, in the order points,
        /// category, stage, grade, subject. It also sets m_zymc, m_zysyfwlx and m_zyjf, so it must
        /// run before the worker starts.
        /// </summary>
        private bool CheckDataInfo()
        {
            // Slashes are stripped because the name becomes a file name in the temp folder and the
            // zip name; an empty result falls back to the document name.
            var zymc = tbxResName.Text.Trim().Replace("\\", "").Replace("/", "");

            // Example: a name box holding "  a/b.docx " trims to "a/b.docx" and becomes "ab.docx";
            // a box holding only spaces or slashes falls back to m_DocumentName.
            m_zymc = string.IsNullOrEmpty(zymc) ? m_DocumentName : zymc;
            CheckRbtShareArea();
            // An empty points box is allowed and leaves m_zyjf null; otherwise the value must
            // parse and lie between 1 and 9999999.
            if (tbxIntegral.Text != string.Empty)
            {
                int integral;
                bool isNumber = int.TryParse(tbxIntegral.Text, out integral);
                m_zyjf = integral;
                // Traced cases: "0" parses but is refused as not above 0; "12345678" parses but is
                // above 9999999; "99999999999" fails TryParse on int overflow.
                if (!isNumber || m_zyjf <= 0 || m_zyjf > 9999999)
                {
                    MessageBox.Show("积分的范围在0-9999999之内！", "积分超出范围", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            // Required fields are checked through the IDs the change handlers stored, not by
            // reading the combos.
            if (m_zylm == string.Empty)
            {
                MessageBox.Show("请选择试卷分类！", "试卷分类", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (m_xd == string.Empty)
            {
                MessageBox.Show("请选择试卷所属学段！", "选择学段", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (m_nj == string.Empty)
            {
                MessageBox.Show("请选择试卷所属年级！", "选择年级", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (m_km == string.Empty)
            {
                MessageBox.Show("请选择试卷所属科目！", "选择科目", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Share scope codes: 01 none, 02 school, 03 district, 04 city; rbtNoShare is checked on
        /// load so one of them is always set.
        /// </summary>
        private void CheckRbtShareArea()
        {
            if (rbtNoShare.Checked)
            {
                m_zysyfwlx = "01";
            }
            else if (rbtCityPlatform.Checked)
            {
                // Only one radio button in the pnlMain group can be checked at a time, so the
                // order of these tests does not change the result.
                m_zysyfwlx = "04";
            }
            else if (rbtArearPlatform.Checked)
            {
                m_zysyfwlx = "03";
            }
            else if (rbtSchoolPlatform.Checked)
            {
                m_zysyfwlx = "02";
            }
        }

        #endregion

        #region 上传试卷文件

        /// <summary>
        /// 复制数据库至指定目录
        /// </summary>
        private void CopyDB()
        {
            // 创建临时目录
            if (Directory.Exists(GlobalPaper.TempDbPath))
            {
                //删除目录下所有文件
                Directory.Delete(GlobalPaper.TempDbPath, true);
            }
            // A short pause after deleting the folder before it is created again.
            System.Threading.Thread.Sleep(10);

            DirectoryEx.Check(GlobalPaper.TempDbPath);
            string newDBPath = Path.Combine(GlobalPaper.TempDbPath, GlobalPaper.NewDBName);
            if (File.Exists(newDBPath))
            {
                File.Delete(newDBPath);
            }
            // The working database next to the program, just filled with this paper's rows, is the
            // source of the copy.
            string oldDBPath = Path.Combine(AppPath.StartupPath, GlobalPaper.DBName);
            NORNELOR.Tools.FileOperate.FileCopy(oldDBPath, newDBPath);
            Logger.SysWriteLog(string.Format("复制.\\resupload.db3文件至{0}", newDBPath));
        }

        /// <summary>
        /// 向资源本表中写入数据
        /// </summary>
        private int Addzlb()
        {
            // The main row gets only name, third-level category and format; the database assigns
            // its id, which the worker then reads back through GetMaxID.
            CloudResource.DAL.entity.t_zyzx_zlb entity = new CloudResource.DAL.entity.t_zyzx_zlb();
            entity.zymc = m_zymc;
            entity.zylm = m_zylm;
            entity.zygs = m_zygs;
            // Returns AddEntity's count, which the worker compares with 0.
            return zlbBLL.AddEntity(entity);
        }

        /// <summary>
        /// Runs first in every upload, so the database copy holds only the rows written during this
        /// run.
        /// </summary>
        private void deleteLocal()
        {
            // Clearing sqlite_sequence resets the AUTOINCREMENT counters; the dependent tables are
            // emptied before the main table.
            CloudResource.DAL.BaseDAL.Execute("delete from sqlite_sequence");
            CloudResource.DAL.BaseDAL.Execute("delete from t_zyzx_tob_zlb_qx");
            CloudResource.DAL.BaseDAL.Execute("delete from t_zyzx_zl_cb");
            CloudResource.DAL.BaseDAL.Execute("delete from t_zyzx_zlb");
        }


        /// <summary>
        /// 向资源从表中写入数据
        /// </summary>
        private bool Addzlcb()
        {
            bool result = false;
            CloudResource.DAL.entity.t_zyzx_zl_cb entity = new CloudResource.DAL.entity.t_zyzx_zl_cb();
            entity.zlid = m_zlid;
            // When no points were entered m_zyjf is null and ToString gives an empty string.
            entity.zyjf = m_zyjf.ToString();
            // Stage, grade and subject are always set here, because CheckDataInfo refused the
            // upload without them.
            entity.xd = m_xd;
            entity.nj = m_nj;
            entity.km = m_km;
            // The textbook ids are optional; they are converted to long only when a selection was
            // made.
            if (m_jcbbid != string.Empty)
            {
                // Convert.ToInt64 throws on a non-numeric id, and the worker's catch then reports
                // the upload as failed.
                entity.jcbbid = Convert.ToInt64(m_jcbbid);
            }
            if (m_jcid != string.Empty)
            {
                entity.jcid = Convert.ToInt64(m_jcid);
            }
            if (m_jcmlid != string.Empty)
            {
                entity.jcmlid = Convert.ToInt64(m_jcmlid);
            }
            if (zlcbBLL.AddEntity(entity) > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 向资源权限表中写入共享范围
        /// </summary>
        private bool Addzlbqx()
        {
            bool result = false;
            CloudResource.DAL.entity.t_zyzx_tob_zlb_qx entity = new CloudResource.DAL.entity.t_zyzx_tob_zlb_qx();
            // The permission row stores the same m_zlid value, but in its zyid field.
            entity.zyid = m_zlid;
            entity.zysyfwlx = m_zysyfwlx;
            if (zlbqxBLL.AddEntity(entity) > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 复制文档到资源数据库库相应的目录
        /// </summary>
        private bool CopyDocFile()
        {
            // result stays false only on the missing-folder return; every other path returns true
            // or throws.
            bool result = false;
            if (!Directory.Exists(GlobalPaper.TempDbPath))
            {
                WDMessageBox.ShowError("文件夹不存在！");
                return result;
            }
            System.Threading.Thread.Sleep(5);
            //在文件夹下创建一文档
            var newDocpath = Path.Combine(GlobalPaper.TempDbPath, m_zymc);
            if (File.Exists(newDocpath))
            {
                File.Delete(newDocpath);
            }
            try
            {
                // Any earlier file under the document name is removed before FileCopy writes the
                // new copy.
                var fileWord = Path.Combine(GlobalPaper.TempDbPath, m_DocumentName);
                if (File.Exists(fileWord))
                {
                    File.Delete(fileWord);
                }

                // Default source is the saved file at folder plus name; the branches below replace
                // it for unsaved documents and for drive roots.
                var documentPath = Path.Combine(m_DocumentPath, m_DocumentName);
                var tempFolder = TempFileManager.GetPath(GroupType.NewUpLoad, Module.Paper);
                DirectoryEx.Check(tempFolder);
                // With no path the document has never been saved, so it is first saved into the
                // temp upload folder under m_DocumentName.
                if (m_DocumentPath == string.Empty)
                {
                    documentPath = Path.Combine(tempFolder, m_DocumentName);
                    // Missing.Value fills the optional COM arguments that are left at Word's
                    // defaults.
                    object Nothing = System.Reflection.Missing.Value;
                    if (m_applicationWord != null)
                    {
                        ///另存的时候都存成高版本，因为存成copy的时候粘贴出来的控件获取内容无法获取，老版本的会存在本身的jpg文件会导致上传的资源种类太多
                        m_applicationWord.ActiveDocument.SaveAs2(documentPath, Word.WdSaveFormat.wdFormatXMLDocument, Nothing, Nothing,
                            false, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing, Nothing,
                            Nothing, Nothing, Nothing, Word.WdCompatibilityMode.wdWord2007);

                    }
                    if (m_applicationPPT != null)
                    {
                        Action action = new Action(() =>
                        {
                            // The PowerPoint save is marshalled to the UI thread with Invoke
                            // because this method runs on the upload worker thread.
                            m_applicationPPT.ActivePresentation.SaveAs(documentPath, PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                        });
                        // Invoke blocks the worker until the save has finished on the UI thread,
                        // so the copy below finds the written file.
                        this.Invoke(action);
                    }
                }
                else
                {
                    // For a drive root such as "D:", Path.Combine would give "D:name", which is
                    // relative to the current folder on that drive, so a backslash is added first.
                    if (m_DocumentPath.LastIndexOf(':') == m_DocumentPath.Length - 1)
                    {
                        documentPath = Path.Combine(m_DocumentPath + "\\", m_DocumentName);
                    }
                }
                //文档路径不能为空
                NORNELOR.Tools.FileOperate.FileCopy(documentPath, Path.Combine(GlobalPaper.TempDbPath, m_DocumentName));
            }
            catch (Exception)
            {
                // Exceptions pass unchanged to the worker's catch, which logs them and shows them.
                throw;
            }
            return true;
        }

        /// <summary>
        /// 压缩要上传的数据库及文档文件
        /// </summary>
        private void CreateZipFile()
        {
            // The zip is named from the paper name up to its first dot, e.g. "math.final.docx"
            // gives "math.zip", and packs the whole temp folder.
            string folder = TempFileManager.GetPath(GroupType.NewUpLoad, Module.Paper);
            DirectoryEx.Check(folder);
            // A name with no dot, such as "quiz", keeps its whole text and gives "quiz.zip".
            m_zippath = Path.Combine(folder, m_zymc.Split('.')[0] + ".zip");
            SharpZipHelper.ZipFiles(m_zippath, GlobalPaper.TempDbPath, null);
        }
        #endregion

        /// <summary>
        /// 取消上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            if (!IsUpLoad)
            {
                return;
            }
            // Cancelling aborts the running post, sets IsCancel for the worker's checkpoints and
            // resets the progress bar; when nothing is uploading the click does nothing.
            if (MessageBox.Show("确定要取消正在上传的文件？", "试卷上传", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
            {
                // CancelPostFile is called on whatever helper the field holds; it is null only
                // before the first run reaches the post.
                if (_apiHelper != null)
                {
                    _apiHelper.CancelPostFile();
                }
                IsCancel = true;
                // Cleared at once instead of waiting for the worker; the worker's finally clears
                // it again when the worker reaches its next checkpoint or ends.
                IsUpLoad = false;
                setProgress(0);
            }
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Designer container for components; Dispose releases it only when disposing is true and
        /// it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// cbxIssuer lists what GetIssuerByCondition returns and feeds m_jcbbid; cbxVersion lists
        /// what GetVersionByIssuer returns and feeds m_jcid.
        /// </summary>
        private NORNELOR.Controls.WinControls.ComBoxEx cbxVersion;
        private System.Windows.Forms.Button btnCancle;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxIssuer;
        private NORNELOR.Controls.WinControls.ButtonEx btnUpLoad;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxStudySection;
        private System.Windows.Forms.Label label1;
        private NORNELOR.Controls.WinControls.TextBoxEx tbxResName;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxResTypeChild;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rbtCityPlatform;
        private System.Windows.Forms.RadioButton rbtArearPlatform;
        private System.Windows.Forms.RadioButton rbtSchoolPlatform;
        /// <summary>
        /// Its Checked state is set in the Load handler rather than in the designer, so the default
        /// share scope is applied when the form loads.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtNoShare;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxResTypeChildChild;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Points box filtered by tbxIntegral_KeyPress; no MaxLength is set, so the value is
        /// bounded only by the range check in CheckDataInfo.
        /// </summary>
        private NORNELOR.Controls.WinControls.TextBoxEx tbxIntegral;
        private System.Windows.Forms.Label label16;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxSubject;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxGrade;
        private System.Windows.Forms.Label label8;
        private NORNELOR.Controls.WinControls.TextBoxEx tbxDirectoryName;
        private System.Windows.Forms.Label label4;
        private NORNELOR.Controls.WinControls.ButtonEx btnSelectDirectory;
        private NORNELOR.Controls.WinControls.ComBoxEx cbxResType;
        /// <summary>
        /// Target of WM_SETPROGRESS; its Minimum and Maximum are left at the defaults 0 and 100,
        /// which match the percentages the worker sends.
        /// </summary>
        private System.Windows.Forms.ProgressBar pbUploadProgressBar;

        /// <summary>
        /// Disposes the components container first, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and must run first in each constructor, because EventLoad and the
        /// Load handler use the fields it creates. All controls sit on pnlMain inside panel1, so
        /// the four share-scope radio buttons form one group, and each combo starts with
        /// placeholder text.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pbUploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.cbxResType = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.btnSelectDirectory = new NORNELOR.Controls.WinControls.ButtonEx();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxDirectoryName = new NORNELOR.Controls.WinControls.TextBoxEx();
            this.label16 = new System.Windows.Forms.Label();
            this.cbxSubject = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.cbxGrade = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.cbxResTypeChildChild = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbxIntegral = new NORNELOR.Controls.WinControls.TextBoxEx();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.rbtCityPlatform = new System.Windows.Forms.RadioButton();
            this.rbtArearPlatform = new System.Windows.Forms.RadioButton();
            this.rbtSchoolPlatform = new System.Windows.Forms.RadioButton();
            this.rbtNoShare = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxVersion = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.btnCancle = new System.Windows.Forms.Button();
            this.cbxIssuer = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.btnUpLoad = new NORNELOR.Controls.WinControls.ButtonEx();
            this.cbxStudySection = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxResName = new NORNELOR.Controls.WinControls.TextBoxEx();
            this.cbxResTypeChild = new NORNELOR.Controls.WinControls.ComBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.pnlMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(906, 633);
            this.panel1.TabIndex = 0;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.pnlMain.Controls.Add(this.pbUploadProgressBar);
            this.pnlMain.Controls.Add(this.cbxResType);
            this.pnlMain.Controls.Add(this.btnSelectDirectory);
            this.pnlMain.Controls.Add(this.label4);
            this.pnlMain.Controls.Add(this.tbxDirectoryName);
            this.pnlMain.Controls.Add(this.label16);
            this.pnlMain.Controls.Add(this.cbxSubject);
            this.pnlMain.Controls.Add(this.cbxGrade);
            this.pnlMain.Controls.Add(this.cbxResTypeChildChild);
            this.pnlMain.Controls.Add(this.label15);
            this.pnlMain.Controls.Add(this.label14);
            this.pnlMain.Controls.Add(this.tbxIntegral);
            this.pnlMain.Controls.Add(this.label13);
            this.pnlMain.Controls.Add(this.label12);
            this.pnlMain.Controls.Add(this.rbtCityPlatform);
            this.pnlMain.Controls.Add(this.rbtArearPlatform);
            this.pnlMain.Controls.Add(this.rbtSchoolPlatform);
            this.pnlMain.Controls.Add(this.rbtNoShare);
            this.pnlMain.Controls.Add(this.label11);
            this.pnlMain.Controls.Add(this.label10);
            this.pnlMain.Controls.Add(this.label9);
            this.pnlMain.Controls.Add(this.label8);
            this.pnlMain.Controls.Add(this.label7);
            this.pnlMain.Controls.Add(this.cbxVersion);
            this.pnlMain.Controls.Add(this.btnCancle);
            this.pnlMain.Controls.Add(this.cbxIssuer);
            this.pnlMain.Controls.Add(this.btnUpLoad);
            this.pnlMain.Controls.Add(this.cbxStudySection);
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.tbxResName);
            this.pnlMain.Controls.Add(this.cbxResTypeChild);
            this.pnlMain.Controls.Add(this.label2);
            this.pnlMain.Controls.Add(this.label3);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(2);
            this.pnlMain.Size = new System.Drawing.Size(906, 633);
            this.pnlMain.TabIndex = 17;
            // 
            // pbUploadProgressBar
            // 
            this.pbUploadProgressBar.Location = new System.Drawing.Point(213, 450);
            this.pbUploadProgressBar.Name = "pbUploadProgressBar";
            this.pbUploadProgressBar.Size = new System.Drawing.Size(510, 25);
            this.pbUploadProgressBar.TabIndex = 40;
            // 
            // cbxResType
            // 
            this.cbxResType.BorderColor = System.Drawing.Color.Empty;
            this.cbxResType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxResType.FormattingEnabled = true;
            this.cbxResType.Location = new System.Drawing.Point(213, 248);
            this.cbxResType.Name = "cbxResType";
            this.cbxResType.Size = new System.Drawing.Size(150, 27);
            this.cbxResType.TabIndex = 38;
            this.cbxResType.Text = "---请选择---";
            // 
            // btnSelectDirectory
            // 
            this.btnSelectDirectory.BackColor = System.Drawing.Color.White;
            this.btnSelectDirectory.BorderColor = System.Drawing.Color.Empty;
            this.btnSelectDirectory.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(251, 180, 59);
            this.btnSelectDirectory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectDirectory.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnSelectDirectory.Location = new System.Drawing.Point(745, 394);
            this.btnSelectDirectory.Name = "btnSelectDirectory";
            this.btnSelectDirectory.Radius = 4;
            this.btnSelectDirectory.Size = new System.Drawing.Size(70, 32);
            this.btnSelectDirectory.TabIndex = 37;
            this.btnSelectDirectory.Text = "选择";
            this.btnSelectDirectory.UseVisualStyleBackColor = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(134, 134, 134);
            this.label4.Location = new System.Drawing.Point(327, 202);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(177, 20);
            this.label4.TabIndex = 34;
            this.label4.Text = "提示：试卷积分0-9999999";
            // 
            // tbxDirectoryName
            // 
            this.tbxDirectoryName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxDirectoryName.Location = new System.Drawing.Point(213, 399);
            this.tbxDirectoryName.Name = "tbxDirectoryName";
            this.tbxDirectoryName.Size = new System.Drawing.Size(510, 25);
            this.tbxDirectoryName.TabIndex = 15;
            this.tbxDirectoryName.WaterMarkText = null;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(120, 355);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(79, 20);
            this.label16.TabIndex = 33;
            this.label16.Text = "教       材：";
            // 
            // cbxSubject
            // 
            this.cbxSubject.BorderColor = System.Drawing.Color.Empty;
            this.cbxSubject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxSubject.FormattingEnabled = true;
            this.cbxSubject.Location = new System.Drawing.Point(573, 299);
            this.cbxSubject.Name = "cbxSubject";
            this.cbxSubject.Size = new System.Drawing.Size(150, 27);
            this.cbxSubject.TabIndex = 12;
            this.cbxSubject.Text = "---请选择---";
            // 
            // cbxGrade
            // 
            this.cbxGrade.BorderColor = System.Drawing.Color.Empty;
            this.cbxGrade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxGrade.FormattingEnabled = true;
            this.cbxGrade.Location = new System.Drawing.Point(393, 298);
            this.cbxGrade.Name = "cbxGrade";
            this.cbxGrade.Size = new System.Drawing.Size(150, 27);
            this.cbxGrade.TabIndex = 11;
            this.cbxGrade.Text = "---请选择---";
            // 
            // cbxResTypeChildChild
            // 
            this.cbxResTypeChildChild.BorderColor = System.Drawing.Color.Empty;
            this.cbxResTypeChildChild.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxResTypeChildChild.FormattingEnabled = true;
            this.cbxResTypeChildChild.Location = new System.Drawing.Point(573, 247);
            this.cbxResTypeChildChild.Name = "cbxResTypeChildChild";
            this.cbxResTypeChildChild.Size = new System.Drawing.Size(150, 27);
            this.cbxResTypeChildChild.TabIndex = 9;
            this.cbxResTypeChildChild.Text = "---请选择---";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Red;
            this.label15.Location = new System.Drawing.Point(103, 302);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(15, 20);
            this.label15.TabIndex = 29;
            this.label15.Text = "*";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Red;
            this.label14.Location = new System.Drawing.Point(103, 256);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 20);
            this.label14.TabIndex = 28;
            this.label14.Text = "*";
            // 
            // tbxIntegral
            // 
            this.tbxIntegral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxIntegral.Location = new System.Drawing.Point(213, 197);
            this.tbxIntegral.Name = "tbxIntegral";
            this.tbxIntegral.Size = new System.Drawing.Size(90, 25);
            this.tbxIntegral.TabIndex = 6;
            this.tbxIntegral.WaterMarkText = null;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(120, 202);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(79, 20);
            this.label13.TabIndex = 26;
            this.label13.Text = "试卷积分：";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.FromArgb(134, 134, 134);
            this.label12.Location = new System.Drawing.Point(215, 144);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(219, 20);
            this.label12.TabIndex = 25;
            this.label12.Text = "提示：资源共享时不可共享或删除";
            // 
            // rbtCityPlatform
            // 
            this.rbtCityPlatform.AutoSize = true;
            this.rbtCityPlatform.Location = new System.Drawing.Point(589, 116);
            this.rbtCityPlatform.Name = "rbtCityPlatform";
            this.rbtCityPlatform.Size = new System.Drawing.Size(125, 24);
            this.rbtCityPlatform.TabIndex = 5;
            this.rbtCityPlatform.TabStop = true;
            this.rbtCityPlatform.Text = "市教育资源平台";
            this.rbtCityPlatform.UseVisualStyleBackColor = true;
            // 
            // rbtArearPlatform
            // 
            this.rbtArearPlatform.AutoSize = true;
            this.rbtArearPlatform.Location = new System.Drawing.Point(443, 116);
            this.rbtArearPlatform.Name = "rbtArearPlatform";
            this.rbtArearPlatform.Size = new System.Drawing.Size(125, 24);
            this.rbtArearPlatform.TabIndex = 4;
            this.rbtArearPlatform.TabStop = true;
            this.rbtArearPlatform.Text = "区教育资源平台";
            this.rbtArearPlatform.UseVisualStyleBackColor = true;
            // 
            // rbtSchoolPlatform
            // 
            this.rbtSchoolPlatform.AutoSize = true;
            this.rbtSchoolPlatform.Location = new System.Drawing.Point(297, 116);
            this.rbtSchoolPlatform.Name = "rbtSchoolPlatform";
            this.rbtSchoolPlatform.Size = new System.Drawing.Size(125, 24);
            this.rbtSchoolPlatform.TabIndex = 3;
            this.rbtSchoolPlatform.TabStop = true;
            this.rbtSchoolPlatform.Text = "校教育资源平台";
            this.rbtSchoolPlatform.UseVisualStyleBackColor = true;
            // 
            // rbtNoShare
            // 
            this.rbtNoShare.AutoSize = true;
            this.rbtNoShare.Location = new System.Drawing.Point(215, 116);
            this.rbtNoShare.Name = "rbtNoShare";
            this.rbtNoShare.Size = new System.Drawing.Size(69, 24);
            this.rbtNoShare.TabIndex = 2;
            this.rbtNoShare.TabStop = true;
            this.rbtNoShare.Text = "不共享";
            this.rbtNoShare.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(108, 122);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(15, 20);
            this.label11.TabIndex = 20;
            this.label11.Text = "*";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(108, 74);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(15, 20);
            this.label10.TabIndex = 19;
            this.label10.Text = "*";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(124, 118);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 20);
            this.label9.TabIndex = 18;
            this.label9.Text = "共享范围：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(120, 404);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 20);
            this.label8.TabIndex = 17;
            this.label8.Text = "章节目录：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(120, 451);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 20);
            this.label7.TabIndex = 14;
            this.label7.Text = "上传进度：";
            // 
            // cbxVersion
            // 
            this.cbxVersion.BorderColor = System.Drawing.Color.Empty;
            this.cbxVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxVersion.FormattingEnabled = true;
            this.cbxVersion.Location = new System.Drawing.Point(393, 352);
            this.cbxVersion.Name = "cbxVersion";
            this.cbxVersion.Size = new System.Drawing.Size(150, 27);
            this.cbxVersion.TabIndex = 14;
            this.cbxVersion.Text = "---请选择---";
            // 
            // btnCancle
            // 
            this.btnCancle.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(188, 188, 188);
            this.btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancle.Location = new System.Drawing.Point(478, 524);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(90, 38);
            this.btnCancle.TabIndex = 18;
            this.btnCancle.Text = "取消上传";
            this.btnCancle.UseVisualStyleBackColor = true;
            // 
            // cbxIssuer
            // 
            this.cbxIssuer.BorderColor = System.Drawing.Color.Empty;
            this.cbxIssuer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxIssuer.FormattingEnabled = true;
            this.cbxIssuer.Location = new System.Drawing.Point(213, 352);
            this.cbxIssuer.Name = "cbxIssuer";
            this.cbxIssuer.Size = new System.Drawing.Size(150, 27);
            this.cbxIssuer.TabIndex = 13;
            this.cbxIssuer.Text = "---请选择---";
            // 
            // btnUpLoad
            // 
            this.btnUpLoad.BorderColor = System.Drawing.Color.Empty;
            this.btnUpLoad.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(188, 188, 188);
            this.btnUpLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpLoad.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnUpLoad.Location = new System.Drawing.Point(297, 524);
            this.btnUpLoad.Name = "btnUpLoad";
            this.btnUpLoad.Radius = 4;
            this.btnUpLoad.Size = new System.Drawing.Size(90, 38);
            this.btnUpLoad.TabIndex = 17;
            this.btnUpLoad.Text = "上传";
            this.btnUpLoad.UseVisualStyleBackColor = true;
            // 
            // cbxStudySection
            // 
            this.cbxStudySection.BorderColor = System.Drawing.Color.Empty;
            this.cbxStudySection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxStudySection.FormattingEnabled = true;
            this.cbxStudySection.Location = new System.Drawing.Point(213, 299);
            this.cbxStudySection.Name = "cbxStudySection";
            this.cbxStudySection.Size = new System.Drawing.Size(150, 27);
            this.cbxStudySection.TabIndex = 10;
            this.cbxStudySection.Text = "---请选择---";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(124, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "试卷名称：";
            // 
            // tbxResName
            // 
            this.tbxResName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxResName.Location = new System.Drawing.Point(213, 70);
            this.tbxResName.Name = "tbxResName";
            this.tbxResName.Size = new System.Drawing.Size(510, 25);
            this.tbxResName.TabIndex = 1;
            this.tbxResName.WaterMarkText = null;
            // 
            // cbxResTypeChild
            // 
            this.cbxResTypeChild.BorderColor = System.Drawing.Color.Empty;
            this.cbxResTypeChild.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbxResTypeChild.FormattingEnabled = true;
            this.cbxResTypeChild.Location = new System.Drawing.Point(393, 248);
            this.cbxResTypeChild.Name = "cbxResTypeChild";
            this.cbxResTypeChild.Size = new System.Drawing.Size(150, 27);
            this.cbxResTypeChild.TabIndex = 8;
            this.cbxResTypeChild.Text = "---请选择---";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(120, 253);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "试卷分类：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(120, 302);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "科       目：";
            // 
            // FmPaperUpLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(910, 670);
            this.CloseVisible = true;
            this.Controls.Add(this.panel1);
            this.Name = "FmPaperUpLoad";
            this.Text = "试卷上传";
            this.Title = "试卷上传";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
