/*
 * Paper bank pane. Each page asks RestHelper for papers of the GlobalPaper stage and subject ids
 * and the BasicPaperId, and shows each paper's name and format. A double-click downloads the paper
 * into its own temp folder and opens it in Word.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocxParse.common;
using IAddin;
using NORNELOR.Entity;
using NORNELOR.Utils.Common;
using NORNELOR.WordImport.DAL;

namespace DocxParse.controls
{
    /// <summary>
    /// 试卷库：分页列出当前学段、学科的试卷，双击下载试卷并在Word中打开
    /// </summary>
    public class UCPapers : UCBankList
    {
        private ColumnHeader chName;
        private ColumnHeader chFormat;

        public UCPapers()
        {
            InitializeComponent();
        }

        protected override int PageSize
        {
            get { return GlobalPaper.MyResPageSize; }
        }

        protected override ListViewItem[] GetPage(int pageIndex, out int total)
        {
            JsPaper page = new RestHelper().GetPaperList(GlobalPaper.StudySectionId, GlobalPaper.SubjectId, pageIndex, PageSize, GlobalPaper.BasicPaperId);
            // A null response makes the base show the error box. A response with no content yields
            // an empty page instead.
            total = page == null ? 0 : page.total;
            return page == null ? null : page.content.Select(p => new ListViewItem(new[] { p.zymc, p.zygs }) { Tag = p }).ToArray();
        }

        /// <summary>
        /// 下载到临时文件夹（每份试卷一个子文件夹）后打开
        /// </summary>
        protected override void OpenItem(object resource)
        {
            PaperInfo paper = (PaperInfo)resource;
            // Each paper id gets its own subfolder, so two papers with the same name never
            // overwrite each other's file.
            string folder = Path.Combine(TempFileManager.GetPath(GroupType.OtherTemp, Module.Paper), paper.id);
            DirectoryEx.Check(folder);
            string name = paper.zymc;
            // The format is appended only when the name lacks it, ignoring case. For example,
            // "试卷1" with "DOCX" becomes "试卷1.docx", while "试卷1.DOCX" is left as it is.
            if (!name.EndsWith("." + paper.zygs, StringComparison.OrdinalIgnoreCase))
            {
                name += "." + paper.zygs.ToLower();
            }
            string path = Path.Combine(folder, name);
            // If the download fails, an error is shown and nothing is opened.
            if (!new RestHelper().DownloadPaper(paper.id, path))
            {
                WDMessageBox.ShowError("试卷下载失败！");
                return;
            }
            OfficeCache.WordApplication.Documents.Open(path);
        }

        private void InitializeComponent()
        {
            chName = new ColumnHeader();
            chFormat = new ColumnHeader();
            SuspendLayout();
            // 
            // chName
            // 
            chName.Text = "名称";
            chName.Width = 236;
            // 
            // chFormat
            // 
            chFormat.Text = "格式";
            chFormat.Width = 70;
            // 
            // lvList
            // 
            lvList.Columns.AddRange(new[] { chName, chFormat });
            // 
            // UCPapers
            // 
            Name = "UCPapers";
            ResumeLayout(false);
        }
    }
}
