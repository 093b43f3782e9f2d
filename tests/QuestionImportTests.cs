/*
 * Tests importing a Word paper: parsing it, checking the result and uploading it to the server.
 * Paper writes a temporary .docx with one paragraph per line, Import opens it in Word and starts
 * the ParserResultView, and Driver records what the check dialog and message boxes show before
 * dismissing them. The constructor installs a HostRibbonUI proxy when the ribbon has no UI object,
 * so a tab switch made during the import can be asserted. Two tests call ResultChecker and
 * DocParser with ExaminationParser directly, without the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocxParse.controls;
using DocxParse.frm;
using IAddin;
using IAddin.Stage;
using NORNELOR.WordImport.Config.Math;
using NORNELOR.WordImport.DAL;
using NORNELOR.WordImport.DocParse;
using NORNELOR.WordImport.DocParse.Entities;
using NORNELOR.WordImport.DocParse.Regulation;
using NORNELOR.WordImport.DocParse.Rules;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Tests
{
    [Collection("addin")]
    public class QuestionImportTests
    {
        public QuestionImportTests()
        {
            Server.ConfigureGrade7Math();
            Server.SignIn();
            // RibbonUI is looked up by reflection on RibbonBase; it is only set while still null,
            // so a proxy already installed on the shared ribbon is kept.
            var ui = typeof(Microsoft.Office.Tools.Ribbon.RibbonBase).GetProperty("RibbonUI");
            var _ = Addin.Instance;
            if (ui.GetValue(OfficeCache.MainRibbon) == null) ui.SetValue(OfficeCache.MainRibbon, new HostRibbonUI(ui.PropertyType).GetTransparentProxy());
        }

        /// <summary>The ribbon UI that Word gives the ribbon: keeps the tab last activated.</summary>
        private class HostRibbonUI : System.Runtime.Remoting.Proxies.RealProxy
        {
            /// <summary>
            /// Last tab passed in; static, so it keeps its value across tests in the run.
            /// </summary>
            public static string ActiveTab;
            public HostRibbonUI(Type type) : base(type) { }
            /// <summary>
            /// Every method called through the proxy ends here: its first argument is stored as the
            /// tab, which assumes a string argument, and a reply with no return value and no out
            /// arguments is sent back.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                ActiveTab = (string)call.Args[0];
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The file goes to the temp folder under a fresh GUID name and is not removed afterwards.
        /// </summary>
        private static string Paper(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(lines.Select(l => new W.Paragraph(new W.Run(new W.Text(l))))));
            return path;
        }

        /// <summary>Opens the paper in Word, starts the import in the pane; seen gets the check dialog's lines and messages.</summary>
        private static ParserResultView Import(string paper, List<string> seen)
        {
            OfficeCache.WordApplication.Documents.Open(paper);
            var view = new ParserResultView();
            // The view is put in a shown 300 by 700 form so its controls have window handles
            // before the import starts.
            new Form { Width = 300, Height = 700, Controls = { view } }.Show();
            // The driver lives only for the start handler's call; dialogs opened after it returns
            // are not answered by it.
            using (Driver(seen)) DialogDriver.Call(view, "btnStart_Click", view, EventArgs.Empty);
            return view;
        }

        private static DialogDriver Driver(List<string> seen) => new DialogDriver(f =>
        {
            // For the check dialog, collects the children of each root of tvwResult, not the root
            // nodes themselves.
            if (f is ParserTotal)
                seen.AddRange(DialogDriver.Field<TreeView>(f, "tvwResult").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
            else if (f.GetType().Name == "MessageBoxForm") seen.Add(DialogDriver.Field<string>(f, "msgbox_text"));
            else return false;
            DialogDriver.Dismiss(f);
            return true;
        });

        private static string Label(ParserResultView view) => DialogDriver.Field<Label>(view, "lbCheckResult").Text;

        [Fact]
        public void ExamplePaperImportsChecksAndUploads()
        {
            // GetTempFileName creates an empty file; the copy goes to that name plus .docx, a
            // separate path.
            string paper = Path.GetTempFileName() + ".docx";
            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/../../example/试卷.docx", paper);
            var seen = new List<string>();
            var view = Import(paper, seen);
            var flash = DialogDriver.Field<Label>(view, "lbFlash");
            var offThread = new List<bool>();
            // Records, for each colour change of the flash label, whether it came from a thread
            // other than the UI thread.
            flash.BackColorChanged += (s, e) => offThread.Add(flash.InvokeRequired);
            // Pumps messages for about 2.5 seconds (25 × 100 ms) so the colour changes can happen.
            for (int i = 0; i < 25; i++) { Application.DoEvents(); Thread.Sleep(100); }
            Assert.NotEmpty(offThread);
            Assert.DoesNotContain(true, offThread);
            // Each question node is written as the text before its first dot followed by its child
            // count: a node 1. with no children gives 10, and 52 is node 5 with two children.
            Assert.Equal("选择题:10,20|填空题:30,40|综合题:52", string.Join("|", DialogDriver.Field<TreeView>(view, "tvQuestions").Nodes.Cast<TreeNode>()
                .Select(t => t.Text + ":" + string.Join(",", t.Nodes.Cast<TreeNode>().Select(n => n.Text.Split('.')[0] + n.Nodes.Count)))));
            Assert.Equal("有警告错误（点击查看详情）", Label(view));
            Assert.Contains("第4题（填空题）没有解析", seen);
            Assert.Contains("共5道试题", seen);
            // The import is expected to have activated this ribbon tab through the HostRibbonUI
            // proxy.
            Assert.Equal("wd_tab_b352385d-1ead-476d-9668-f9e990ff13f8", HostRibbonUI.ActiveTab);
            // The string 录入说明 must no longer occur in the document after the import.
            Assert.DoesNotContain("录入说明", OfficeCache.WordApplication.ActiveDocument.Range().Text);

            seen.Clear();
            using (Driver(seen))
            {
                DialogDriver.Call(view, "btnUpload_Click", view, EventArgs.Empty);
                var control = DialogDriver.Field<object>(view, "_parserControl");
                // Polls the control's _uploading flag every 100 ms for up to 10 seconds, pumping
                // messages while waiting.
                for (int i = 0; i < 100 && DialogDriver.Field<bool>(control, "_uploading"); i++) { Application.DoEvents(); Thread.Sleep(100); }
            }
            view.FindForm().Hide();
            Assert.Equal(new[] { "上传成功" }, seen);
            // Reads stored questions back from the server with the stage ID 03 and course ID math
            // set by ConfigureGrade7Math.
            var stored = new RestHelper().GetQuestionList("03", "math", 1, 100).content;
            // The two sub-answers come back joined by a newline.
            Assert.Equal("（1）a+2\n（2）22千克", stored.Single(s => s.tg.StartsWith("某水果店")).da);
            Assert.Equal(new[] { "2", "0", "-3", "1/2" }, stored.Single(s => s.tg.StartsWith("下列各数中")).xx);
        }

        [Fact]
        public void MissingAnswerFailsTheCheckAndRefusesUpload()
        {
            var seen = new List<string>();
            // Question 2 has an analysis but no 【答案】, which must count as an error rather than a
            // warning.
            var view = Import(Paper("一、填空题", "1. 2+2=____。", "【答案】4【解析】略", "2. 3+3=____。", "【解析】略"), seen);
            Assert.Equal("检查未通过（点击查看详情）", Label(view));
            Assert.Contains("第2题（填空题）没有答案", seen);
            seen.Clear();
            // With the check failed, upload shows one refusal message and nothing else.
            using (Driver(seen)) DialogDriver.Call(view, "btnUpload_Click", view, EventArgs.Empty);
            view.FindForm().Hide();
            Assert.Equal(new[] { "当前解析的试题中不满足上传要求，请参考解析结果说明！" }, seen);
        }

        [Fact]
        public void CheckerReportsErrorsAndWarnings()
        {
            // Local builder for a question with number, type, answer and analysis.
            Question Q(int n, string type, string answer, string analysis) => new Question { Number = n, Type = type, Answer = answer, Analysis = analysis };
            var exam = new Examination();
            // The composite question itself has no answer or analysis; per the expected lists only
            // its second sub-question is reported.
            var complex = Q(4, "综合题", null, null);
            complex.SubQuestions.AddRange(new[] { Q(1, "综合题", "1", "略"), Q(2, "综合题", null, "略") });
            // Question 2's answer is a single space, which counts as missing; question 3 lacks
            // only an analysis, which is a warning.
            exam.Questions.AddRange(new[] { Q(1, "选择题", "A", "略"), Q(2, "填空题", " ", "略"), Q(3, "填空题", "5", null), complex });
            // Marked as a choice question but given no options, which yields the first error.
            exam.Questions[0].IsChoice = true;
            var checker = new ResultChecker(exam);
            checker.Start();
            // Messages follow question order; a sub-question is reported as （n） after its parent's
            // number.
            Assert.Equal(new[] { "第1题（选择题）没有选项", "第2题（填空题）没有答案", "第4题（综合题）第（2）小题没有答案" }, checker.Error.Content);
            Assert.Equal(new[] { "第3题（填空题）没有解析" }, checker.Warning.Content);
            // The summary counts the three errors and one warning above.
            Assert.Equal("检查未通过：3个错误，1个警告", checker.Evaluate.Content.Single());
        }

        /// <summary>
        /// Each row gives a title mode and five numberings: two choice questions, a composite one
        /// and its two sub-questions, mixing full-width digits, spaces before the mark and other
        /// bracket styles.
        /// </summary>
        [Theory]
        [InlineData("1.", "１．", "2 .", "3.", "(1)", "（２）")]
        [InlineData("1、", "１、", "2 、", "3、", "(1)", "（２）")]
        [InlineData("（1）", "（１）", "(2)", "（3）", "①", "②")]
        public void EachTitleModeIsFormattedToTheStandard(string mode, params string[] n)
        {
            // The option line mixes full-width Ａ, 、, a bracketed letter and a dot.
            var docx = Novacode.DocX.Load(Paper("一、选择题", n[0] + "选一", "Ａ．甲　B、乙 (C)丙 D.丁", n[1] + "选二", "A.1 B.2",
                "二、综合题", n[2] + "综合", n[3] + "小一【答案】x", n[4] + "小二【答案】y"));
            var key = new SearchKeyMath(new MarkupTemplateMath());
            // Formats the document in place using the title config for this mode and the standard
            // rule.
            DocParser.FormattingDocx(docx, key.TitleTypeConfig.Get(mode), new FormatRule_Standard());
            // Keeps only paragraphs starting with 1, 2, 3, A or （, which drops the section
            // headings 一、 and 二、.
            Assert.Equal(new[] { "1.选一", "A.甲　B.乙 C.丙 D.丁", "2.选二", "A.1 B.2", "3.综合", "（1）小一【答案】x", "（2）小二【答案】y" },
                docx.Paragraphs.Select(p => p.Text).Where(t => "123A（".Contains(t[0])));
            var parser = new ExaminationParser(docx, new KeysFinder(key));
            parser.Start();
            var qs = parser.Examination.Questions;
            // Options are split from the formatted line without their letters.
            Assert.Equal(new[] { "甲", "乙", "丙", "丁" }, qs[0].Options);
            // qs[2] is the composite question; its sub-question answers come from the 【答案】 marks.
            Assert.Equal(new[] { "x", "y" }, qs[2].SubQuestions.Select(s => s.Answer));
        }
    }
}
