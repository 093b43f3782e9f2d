/*
 * Drives parsing of the active Word document into an examination, shows the result and uploads it.
 * Start removes green text and saves two .docx copies under a new id. It then snaps images from
 * the upload copy and parses it with DocParser and ExaminationParser. When an examination is
 * found, Start reopens that copy in Word, fills the question tree, runs ResultChecker and flashes
 * the status label. Upload sends the examination only when the last check found no errors. The
 * isParsing and _uploading flags keep parses and uploads from overlapping, while _examination,
 * _examinationChecker and _frmTotal carry the latest parse to the upload and the statistics
 * dialog.
 */
using System;
using System.Text;
using IAddin;
using NORNELOR.WordImport.DocParse;
using Novacode;
using NORNELOR.Utils.Common;
using System.Windows.Forms;
using NORNELOR.Utils;
using System.Reflection;
using System.IO;
using System.Data;
using NORNELOR.WordImport.Upload;
using NORNELOR.WordImport.DocParse.Models;
using NORNELOR.WordImport.DocParse.Entities;
using DocxParse.common;
using NORNELOR.WordImport.DocParse.Rules;
using NORNELOR.WordImport.Config;
using NORNELOR.Utils.form;
using System.Drawing;
using DocxParse.frm;
using NORNELOR.WordImport.DocParse.Regulation;
using Microsoft.Office.Interop.Word;

namespace DocxParse.control
{
    /// <summary>
    /// 解析控制
    /// </summary>
    class ParserControl
    {
        #region "加载解析内容"


        /// <summary>
        /// 当前解析的试卷
        /// </summary>
        NORNELOR.WordImport.DocParse.Entities.Examination _examination = null;

        /// <summary>
        /// 标识文档内容模板
        /// </summary>
        internal MarkupManager Markup { get; set; }

        /// <summary>
        /// 标识文件配置类
        /// </summary>
        private MarkupConfigFile _markupConfigFile = null;
        /// <summary>
        /// 试绘图检查器
        /// </summary>
        private ResultChecker _examinationChecker = null;
        /// <summary>
        /// 标识检查结果闪烁控制
        /// </summary>
        private CheckFlashControl _flashControl = null;
        /// <summary>
        /// 是否解析中
        /// </summary>
        private bool isParsing = false;
        /// <summary>
        /// Word应用程序
        /// </summary>
        private Microsoft.Office.Interop.Word.Application _application = null;
        /// <summary>
        /// 试题树
        /// </summary>
        private TreeView _tvQuestions = null;
        /// <summary>
        /// 父控件
        /// </summary>
        private UserControl _parent = null;
        #endregion
        /// <summary>
        /// 解析统计窗体
        /// </summary>
        private DocxParse.frm.ParserTotal _frmTotal = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parent">父控件</param>
        /// <param name="tvQuestions">试题树</param>
        /// <param name="flashControl">检查结果闪烁控制</param>
        internal ParserControl(UserControl parent, TreeView tvQuestions, CheckFlashControl flashControl)
        {
            // The Word application comes from OfficeCache; every document operation here acts on
            // its ActiveDocument.
            _application = OfficeCache.WordApplication;
            _parent = parent;
            _tvQuestions = tvQuestions;
            _flashControl = flashControl;
            // Clicking the result text opens the check statistics through lbCheckResult_Click.
            _flashControl.LabelCheckResultText.Click += lbCheckResult_Click;
            // Markup is built from the shared SearchKey markup, and SetKeys later edits its
            // template.
            Markup = new MarkupManager(ComponentCache.Instance.SearchKey.Markup);
            _markupConfigFile = new MarkupConfigFile();
        }
        

        #region "开始上传"
        /// <summary>
        /// 上传
        /// </summary>
        internal void Upload()
        {
            // Ignores the call while an earlier upload is running. The flag is cleared by the
            // callback on completion, or below when Upload reports failure.
            if (_uploading) {
                return;
            }
            if (_examination == null)
            {
                WDMessageBox.ShowInformation("未先执行检查或检查后无试题！");
                return;
            }
            // Uses the checker made by the last Start. Any error entry blocks the upload; warnings
            // do not.
            if (_examinationChecker.Error.Content.Count > 0) {
                WDMessageBox.ShowInformation("当前解析的试题中不满足上传要求，请参考解析结果说明！");
                return;
            }
            _uploading = true;
            UploadManager up = new UploadManager();
            // Creates the progress window and hands its handle to the UploadManager so progress
            // can be reported to it. The window is created on _parent's thread because before
            // marshals this call there.
            Action showProgress = new Action(() =>
            {
                _frmProgress = new ProgressView();
                up.SetProgress(_frmProgress.Handle);
                _frmProgress.Show();
            });
            // Passed to UploadManager.Upload as its before hook. When called from another thread,
            // it runs showProgress on _parent's thread with a blocking Invoke.
            Action before = new Action(() =>
            {
                if (_parent.InvokeRequired)
                {
                    _parent.Invoke(showProgress);
                }
                else
                {
                    showProgress();
                }
            });

             #region "回调"
             // Passed as the completion hook. BeginInvoke posts the closing of the progress window
             // and the clearing of _uploading to the UI thread without waiting.
             Action callback = new Action(()=> {
                 _parent.BeginInvoke(new Action(() =>
                 {


                     _frmProgress.Close();

                     _uploading = false;
                 }));
             });
		 #endregion
             bool isHasUpload=up.Upload(_examination,before,callback);
             // On success, _uploading stays set until the callback clears it. On failure, it is
             // cleared here so another upload can start, and up.Error is shown.
             if (isHasUpload)
             {
                 WDMessageBox.ShowInformation("上传成功");
             }
             else {
                 _uploading = false;
                 WDMessageBox.ShowError(up.Error);
             }

        }
        /// <summary>
        /// 进度控制
        /// </summary>
        private ProgressView _frmProgress = null;

        /// <summary>
        /// 是否上传中
        /// </summary>
        private bool _uploading = false;
        #endregion

        /// <summary>
        /// 开始解析 
        /// </summary>
        internal void Start(Action callback)
        {
            // A parse is refused while an upload is running, since a parse replaces the
            // _examination being uploaded.
            if (_uploading)
            {
                Logger.SysWriteLog("开始解析时，有文件正在上传，强制结束");
                return;
            }
            // isValidDocx wraps the whole parse. It refuses an empty document or a parse already
            // in progress, and it clears isParsing if anything throws.
            isValidDocx(new Action(() =>
            {
                //文档保存成一个docx
                string fileid = Guid.NewGuid().ToString().ToLower();
                // Makes later Start calls stop in isValidDocx until this action ends. It is reset
                // at the end of the action or, on an exception, by isValidDocx.
                isParsing = true;
                //移除提示标注文字                
                replaceMarkup();
                string zipdir, temProfile, zipsavedirpath;
                // SaveAs2 points the Word document at each path it saves to, so after these two
                // calls Word holds the copy from saveOriginal. temProfile, the copy in the upload
                // folder, is the one loaded and parsed below.
                temProfile = saveTemp(fileid, out zipsavedirpath);
                saveOriginal(fileid, out zipdir);//由于保存速度缘故超执行，所以先执行temProfile再执行temDocx                
                //识别              
                string uploadDir;
                DocX temDocx = DocX.Load(temProfile);
                // For id a1, the original copy is at analyse/a1/a1.docx, and images and upload
                // files go into the folder analyse/a1/a1.
                uploadDir = Path.Combine(zipdir, fileid);

                // Images are taken from the copy as saved, before distinguishFile reformats it.
                snapImage(temDocx, uploadDir);
                // Sets _examination as a side effect; it is null when no valid question region was
                // found, which leads to the else branch.
                temDocx = distinguishFile(temDocx);


                if (_examination != null)
                {
                    // Records where this parse's files live and the current course and stage IDs
                    // on the examination, which Upload later passes to UploadManager.
                    _examination.SaveID = fileid;
                    _examination.SaveDirectory = uploadDir;
                    _examination.ZipSaveDirectory = zipsavedirpath;
                    _examination.KM = IAddin.Stage.StageConfig.Course.ID;
                    _examination.XD = IAddin.Stage.StageConfig.Stage.ID;
                    // Writes the reformatted document back to temProfile, then closes the Word
                    // copy with its changes saved and opens temProfile, so the user sees the
                    // formatted result.
                    temDocx.Save();
                    _application.ActiveDocument.Close(WdSaveOptions.wdSaveChanges);
                    _application.Documents.OpenNoRepairDialog(temProfile);
                    backToTab();
                    // Tree binding, the check and the flash all run before the callback and the
                    // modal statistics dialog, so both see the finished result.
                    bindQuestionsTree(_tvQuestions);
                    _flashControl.SetState(getCheckResult(_flashControl.LabelCheckResultText));
                  if(callback!=null)  callback();

                    // The new dialog replaces _frmTotal, so a later click on the result text shows
                    // this parse's result.
                    _frmTotal = new frm.ParserTotal(_examinationChecker);
                    _frmTotal.ShowDialog();
                }
                else
                {
                    WDMessageBox.ShowError("当前文档中不存在合格的试题区域标识！");
                }
                // Reached only when the action finished without throwing.
                isParsing = false;
            }));
           


        }

        /// <summary>
        /// 查看当前检查结果
        /// </summary>
        public void ShowExaminationCheckResult()
        {
            // Always creates a new dialog for the current checker, which also replaces the one
            // lbCheckResult_Click reuses.
            _frmTotal = new frm.ParserTotal(_examinationChecker);
            _frmTotal.ShowDialog();
        }



        #region "私有方法"
        /// <summary>
        /// 退回原始标签
        /// </summary>
        private void backToTab()
        {
            string id = "wd_tab_b352385d-1ead-476d-9668-f9e990ff13f8";//tabID
            // Activates the tab with this name only if the main ribbon contains it; otherwise
            // nothing changes.
            foreach (Microsoft.Office.Tools.Ribbon.RibbonTab tab in OfficeCache.MainRibbon.Tabs)
            {
                if (tab.Name.Equals(id))
                {
                    OfficeCache.MainRibbon.RibbonUI.ActivateTab(id);
                    break;
                }
            }
        }

        /// <summary>
        /// 绑定试题树
        /// </summary>
        /// <param name="tv"></param>
        private void bindQuestionsTree(TreeView tv)
        {
            // Groups consecutive rows with the same QuestionType under one type node, starting a
            // new group whenever the type changes. Types A, A, B, A give three groups, two of them
            // named A. Question nodes get image 0 and group nodes image 1.
            tv.Nodes.Clear();
            if (_examination == null)
                return;
            QuestionData qData = _examination.GetQuestions();
            string stype = "";
            TreeNode nodeType = null;
            foreach (DataRow dr in qData.Tables[0].Rows)
            {
                string questionType = dr["QuestionType"].ToString();
                //综合题的小题添加到所属综合题下
                if (!questionType.Equals("综合题"))
                {
                    // A non-composite row is first offered to bindComplexSub; when its composite
                    // parent is found, it is added there and skipped here.
                    if (bindComplexSub(dr, tv))
                        continue;
                }
                if (!stype.Equals(questionType))
                {
                    nodeType = new TreeNode();
                    nodeType.Text = questionType;
                    tv.Nodes.Add(nodeType);
                    nodeType.ImageIndex = 1;
                    stype = questionType;
                }
                TreeNode node = new TreeNode();
                node.Text = dr["TreeTitle"].ToString();
                node.ToolTipText = dr["Title"].ToString();
                // The Tag holds the location key built by getTitleOfLocation, which bindComplexSub
                // later compares against the key for a row's ParentID.
                node.Tag = getTitleOfLocation(dr["Tag"].ToString());
                nodeType.Nodes.Add(node);
                        node.ImageIndex= 0;
        
            }
            tv.ExpandAll();
        }
        /// <summary>
        /// 绑定复合题
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="tv"></param>
        /// <returns></returns>
        private bool bindComplexSub(DataRow dr, TreeView tv) {
           
            bool isHaveParent = false;
            
           
            // Searches every top-level group named 综合题, because consecutive grouping can split
            // composite questions into several groups. The first question whose Tag equals the key
            // for dr's ParentID receives the child, so with prefix p and ParentID 3 the key is p3
            // followed by a dot.
            foreach (TreeNode nodeParent in tv.Nodes)
            {
                if (nodeParent.Text=="综合题")
                {
                    foreach (TreeNode node in nodeParent.Nodes) {
                        if (node.Tag.ToString() == string.Format("{0}{1}.", ComponentCache.Instance.SearchKey.Markup.QuestionID, dr["ParentID"].ToString()))
                        {
                            TreeNode nodeChild = new TreeNode();
                            nodeChild.Text = dr["TreeTitle"].ToString();
                            nodeChild.ToolTipText = dr["Title"].ToString();
                            nodeChild.Tag = getTitleOfLocation(dr["Tag"].ToString());
                            nodeChild.ImageIndex = 0;
                            node.Nodes.Add(nodeChild);
                            return true;
                        }
                    }
                }
            }
            // isHaveParent is never set, so reaching here means no parent was found and the row is
            // bound as its own question.
            return isHaveParent;
        }

        /// <summary>
        /// 获得地址
        /// </summary>
        /// <param name="id">需要带.</param>
        /// <returns></returns>
        private string getTitleOfLocation(string id) {
            // Appends the id and a trailing dot to the QuestionID prefix, so id 12 with prefix p
            // gives p12 followed by a dot.
            return string.Format("{0}{1}.", ComponentCache.Instance.SearchKey.Markup.QuestionID, id);
        }



        /// <summary>
        /// 清除标签
        /// </summary>
        private void replaceMarkup()
        {
            // Deletes every run of green text in the whole document. The search matches on
            // formatting (Format true, font color green), the replacement is empty, and
            // wdReplaceAll applies it everywhere.
            Range range = _application.ActiveDocument.Range();

            Find findObject = range.Find;
            findObject.Font.ColorIndex = WdColorIndex.wdGreen;
            findObject.Replacement.Text = "";
            object replaceAll = WdReplace.wdReplaceAll;
            object rObj = Type.Missing;
            object format = true;
            findObject.Execute(findObject.Text, ref rObj, ref rObj, ref rObj, ref rObj,
                ref rObj, ref rObj, ref rObj, ref format, ref rObj,
                ref replaceAll, ref rObj, ref rObj, ref rObj, ref rObj);
        }


        /// <summary>
        /// 保存到执行文件[本地原图保存]
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private string saveOriginal(string fileid, out string dir)
        {
            // The original copy goes into its own id-named folder under the analyse temp area, and
            // dir returns that folder to the caller.
            dir = Path.Combine(TempFileManager.GetPath(GroupType.OtherTemp, IAddin.Module.ExamAnalyse), fileid);
            return saveToDocx(dir, fileid);
        }
        /// <summary>
        /// 保存到上传文件
        /// </summary>
        /// <param name="uploadZipDir"></param>
        /// <returns></returns>
        private string saveTemp(string fileId, out string uploadZipDir)
        {
            // The upload copy goes directly into the upload temp area, and that folder becomes
            // ZipSaveDirectory.
            uploadZipDir = TempFileManager.GetPath(GroupType.OtherTemp, IAddin.Module.ExamUpload);
            return saveToDocx(uploadZipDir, fileId);
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private string saveToDocx(string dir, string fileID)
        {
            NORNELOR.Utils.Common.DirectoryEx.Check(dir);
            // Saves as dir/fileID.docx in .docx format with Word 2007 compatibility and UTF-8,
            // without adding it to the recent files list. The saved path also becomes the active
            // document's file.
            string saveaspath = Path.Combine(dir, string.Format("{0}.docx", fileID));
            _application.ActiveDocument.SaveAs2(saveaspath, WdSaveFormat.wdFormatXMLDocument, AddToRecentFiles: false,
                 Encoding: Microsoft.Office.Core.MsoEncoding.msoEncodingUTF8, CompatibilityMode: WdCompatibilityMode.wdWord2007);
            return saveaspath;
        }


       
        /// <summary>
        /// 判断是否可以进行试题解析，判断当前活动对象的类型和是否存在
        /// </summary>
        private void isValidDocx(Action action)
        {
            Logger.SysWriteLog("开始格式校验");
            // A document containing only whitespace counts as empty and stops before any parsing
            // or flag change.
            if (string.IsNullOrEmpty(_application.ActiveDocument.Range().Text.Trim()))
            {
                WDMessageBox.ShowInformation("当前文档中不存在试题，请先打开要识别的试题文件！");
                return;
            }
            if (isParsing) {
                WDMessageBox.ShowInformation("正在解析中...！");
                return;
            }
            try
            {
                if (action != null) { action(); }
            }
            catch (ArgumentOutOfRangeException outRange)
            {
                // An out-of-range index during parsing is reported as a region tag problem, and
                // any other exception shows its own message. Both paths clear isParsing and log
                // the full exception.
                isParsing = false;
                WDMessageBox.ShowError("请确认各区域标签是否添加正确！");
                Logger.ErrorWriteLog(outRange.ToString());
            }
            catch (Exception exc)
            {
                isParsing = false;
                WDMessageBox.ShowError(exc.Message);
                Logger.ErrorWriteLog(exc.ToString());
            }

        }

        /// <summary>
        /// 截图
        /// </summary>
        private void snapImage(DocX docx, string saveDirFolder)
        {            
            //截图
            ImageSnaper snaper = new NORNELOR.WordImport.DocParse.ImageSnaper(docx);
            // Images are written into saveDirFolder, the id folder that later becomes
            // SaveDirectory.
            snaper.SaveToFolderPath = saveDirFolder;
            snaper.Start();
        }
        /// <summary>
        /// 识别正则表达式
        /// </summary>
        private DocX distinguishFile(DocX docx)
        {

            // Uses the title mode chosen in SetKeys. FormattingDocx returns the DocX that the
            // parser reads and that this method returns.
            TitleType t = ComponentCache.Instance.SearchKey.TitleTypeConfig.CurrentTitleMode;
            docx = DocParser.FormattingDocx(docx, t, new FormatRule_Standard());
            KeysFinder keysFinder = new KeysFinder(ComponentCache.Instance.SearchKey);
            NORNELOR.WordImport.DocParse.ExaminationParser parser = new NORNELOR.WordImport.DocParse.ExaminationParser(docx, keysFinder);
            parser.Start();
            // Overwrites any earlier result, so a parse that finds nothing leaves _examination
            // null.
            _examination = parser.Examination;
            return docx;
        }
        /// <summary>
        /// 获得到检查结果
        /// </summary>
        /// <returns></returns>
        private CheckResultType getCheckResult(Label view) {
            // Replaces the checker used by Upload and the statistics dialog. Errors take
            // precedence over warnings, and warnings over descriptions; with none of these, the
            // label text is left unchanged and none is returned. For example, 0 errors and 2
            // warnings set the second message and return Warning.
            _examinationChecker = new ResultChecker(_examination);
            _examinationChecker.Start();
            if (_examinationChecker.Error.Content.Count > 0)
            {
                view.Text = resultDiscribe[0];
                return CheckResultType.Error;
            }
            else if (_examinationChecker.Warning.Content.Count > 0)
            {
                view.Text = resultDiscribe[1];
                return CheckResultType.Warning;
            }
            else if (_examinationChecker.Discribe.Content.Count > 0)
            {
                view.Text = resultDiscribe[2];
                return CheckResultType.Success;
            }
            return CheckResultType.none;
        }
        /// <summary>
        /// 显示当前检查结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCheckResult_Click(object sender, EventArgs e)
        {
            // Does nothing before the first parse. Otherwise it reuses the last statistics dialog,
            // creating one only if none exists.
            if (_examinationChecker == null)
                return;
            if (_frmTotal == null)
            {
                _frmTotal = new frm.ParserTotal(_examinationChecker);
            }
            
            _frmTotal.ShowDialog();
        }

        /// <summary>
        /// 复制检查结果内容文字列表
        /// </summary>
        /// <param name="evaluate"></param>
        /// <param name="describe"></param>
        /// <param name="error"></param>
        /// <param name="warning"></param>
        /// <param name="copyType"></param>
        private void copyResultText(AfterParserAbstractResult evaluate,
                    AfterParserAbstractResult describe,
                    AfterParserAbstractResult error,
                    AfterParserAbstractResult warning,
                    string copyType)
        {
            if (copyType.Equals("检查结果"))
            {
                if (evaluate.Content.Count > 0)
                {
                    Clipboard.SetText(evaluate.ResultText);
                }
                else
                {
                    MessageBox.Show("当前尚无检查结果。");
                }
            }
            else if (copyType.Equals("检查说明"))
            {
                if (describe.Content.Count > 0)
                {
                    Clipboard.SetText(describe.ResultText);
                }
                else
                {
                    MessageBox.Show("当前无检查说明。");
                }
            }
            else if (copyType.Equals("错误列表"))
            {
                if (error.Content.Count > 0)
                {
                    Clipboard.SetText(error.ResultText);
                }
                else
                {
                    MessageBox.Show("当前无错误列表。");
                }
            }
            else if (copyType.Equals("警告列表"))
            {
                if (warning.Content.Count > 0)
                {
                    Clipboard.SetText(warning.ResultText);
                }
                else
                {
                    MessageBox.Show("当前无警告列表。");
                }
            }
        }


        #endregion


        #region "自定义解析模板"

        /// <summary>
        /// 绑定标题试图
        /// </summary>
        /// <param name="comboBox"></param>
        internal void BindTitleMode(ComboBox comboBox) {
            // Binds the title types, showing each one's Discribe and using its ID as the value.
            comboBox.DataSource = ComponentCache.Instance.SearchKey.TitleTypeConfig.AllTitleTypes;
            comboBox.DisplayMember = "Discribe";
            comboBox.ValueMember = "ID";
        }
        /// <summary>
        /// 绑定标题试图
        /// </summary>
        /// <param name="comboBox"></param>
        internal void BindOptionMode(ComboBox comboBox)
        {
            // Binds the option types, showing DisplayType and using Type as the value.
            comboBox.DataSource = ComponentCache.Instance.SearchKey.SelectOptionConfig.AllOptionTypes;
            comboBox.DisplayMember = "DisplayType";
            comboBox.ValueMember = "Type";
        }
        /// <summary>
        /// 自定义模板管理
        /// </summary>
        /// <param name="title"></param>
        /// <param name="option"></param>
        /// <param name="answer"></param>
        /// <param name="answerdiscribe"></param>
        internal void SetKeys(string title, string option, string answer, string answerdiscribe) {
            // Changes the shared SearchKey, so the next Start parses with the new title mode and
            // option type. _markupConfigFile then persists these together with the answer titles.
            SearchKey k = ComponentCache.Instance.SearchKey;
            k.TitleTypeConfig.CurrentTitleMode = k.TitleTypeConfig.Get(title);
            k.SelectOptionConfig.Current = k.SelectOptionConfig.Get(option);
            Markup.MarkupTemplate.AnswerContentTitle = answer;
            Markup.MarkupTemplate.AnswerDiscribeTitle = answerdiscribe;
            _markupConfigFile.Update(Markup.MarkupTemplate, k);
            
        }
        #endregion
        /// <summary>
        /// 检查结果说明文字
        /// </summary>
        private static string[] resultDiscribe = new string[]{
        "检查未通过（点击查看详情）",
        "有警告错误（点击查看详情）",
        "检查通过（点击查看详情）"};
    }
}
