/*
 * Question bank pane. Each page lists questions for the GlobalPaper stage and subject, with the
 * type and a shortened stem. A double-click writes the stem, options, answer and explanation as
 * paragraphs at the Word caret.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocxParse.common;
using IAddin;
using NORNELOR.Entity;
using NORNELOR.WordImport.Config;
using NORNELOR.WordImport.DAL;
using NORNELOR.WordImport.DocParse.Rules;

namespace DocxParse.controls
{
    /// <summary>
    /// 试题库：分页列出当前学段、学科的试题，双击在光标处插入试题
    /// </summary>
    public class UCQuestions : UCBankList
    {
        private ColumnHeader chType;
        private ColumnHeader chStem;

        public UCQuestions()
        {
            InitializeComponent();
        }

        protected override int PageSize
        {
            get { return GlobalPaper.ResSearchPageSize; }
        }

        protected override ListViewItem[] GetPage(int pageIndex, out int total)
        {
            JsQuestion page = new RestHelper().GetQuestionList(GlobalPaper.StudySectionId, GlobalPaper.SubjectId, pageIndex, PageSize);
            total = page == null ? 0 : page.total;
            // Tag keeps the whole QuestionInfo, which OpenItem casts back.
            return page == null ? null : page.content.Select(q => new ListViewItem(new[] { q.tx, Shorten(q.tg) }) { Tag = q }).ToArray();
        }

        /// <summary>
        /// 题干开头，换行显示为空格
        /// </summary>
        private static string Shorten(string text)
        {
            // A null stem shows as empty. A 35-character stem shows its first 30 characters plus
            // "…", and stems of 30 characters or fewer are unchanged.
            text = (text ?? "").Replace("\n", " ");
            return text.Length > 30 ? text.Substring(0, 30) + "…" : text;
        }

        /// <summary>
        /// 按导入的格式在光标处插入题干、选项、答案和解析
        /// </summary>
        protected override void OpenItem(object resource)
        {
            QuestionInfo q = (QuestionInfo)resource;
            MarkupTemplate markup = new MarkupTemplate();
            FormatRule_Standard rule = new FormatRule_Standard();
            // Every part ends in '\r', Word's paragraph mark, so the stem, each option, the answer
            // and the explanation each become a separate paragraph.
            StringBuilder text = new StringBuilder(q.tg).Append('\r');
            for (int i = 0; q.xx != null && i < q.xx.Count; i++)
            {
                // Options are lettered by position: index 0 is 'A', index 1 is 'B', and so on,
                // each formatted by rule.Option.
                text.Append(rule.Option((char)('A' + i))).Append(q.xx[i]).Append('\r');
            }
            // An empty answer or explanation is left out together with its title.
            if (!string.IsNullOrEmpty(q.da))
            {
                text.Append(markup.AnswerContentTitle).Append(q.da).Append('\r');
            }
            if (!string.IsNullOrEmpty(q.jx))
            {
                text.Append(markup.AnswerDiscribeTitle).Append(q.jx).Append('\r');
            }
            // The range is collapsed at the selection start, so the text goes in before the
            // caret's following text and any selection is kept. For example, "甲乙" with the caret
            // at 1 becomes "甲", then the question, then "乙".
            object start = OfficeCache.WordApplication.Selection.Start;
            object end = start;
            // Line breaks inside the fields also become '\r', so embedded lines turn into separate
            // paragraphs too.
            OfficeCache.WordApplication.ActiveDocument.Range(ref start, ref end).InsertAfter(text.Replace('\n', '\r').ToString());
        }

        private void InitializeComponent()
        {
            chType = new ColumnHeader();
            chStem = new ColumnHeader();
            SuspendLayout();
            // 
            // chType
            // 
            chType.Text = "题型";
            chType.Width = 80;
            // 
            // chStem
            // 
            chStem.Text = "题干";
            chStem.Width = 226;
            // 
            // lvList
            // 
            lvList.Columns.AddRange(new[] { chType, chStem });
            // 
            // UCQuestions
            // 
            Name = "UCQuestions";
            ResumeLayout(false);
        }
    }
}
