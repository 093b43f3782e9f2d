/*
 * Integration tests for the two bank panes against a signed-in server. The constructor seeds data
 * once per run by uploading a parsed question document and a zipped paper database. Each test then
 * sets the stage and subject, hosts a pane in a form, and checks paging, opening by double-click,
 * or the empty case. Dispose restores the stage and subject from StageConfig.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocxParse.common;
using DocxParse.controls;
using IAddin;
using IAddin.Stage;
using Mono.Data.Sqlite;
using NORNELOR.Tools;
using NORNELOR.WordImport.Config.Math;
using NORNELOR.WordImport.DocParse;
using NORNELOR.WordImport.Upload;
using Xunit;

namespace Tests
{
    /// <summary>Seeded once through the uploads: 11 questions and papers for 04/english, others for 02 and a non-paper category.</summary>
    [Collection("addin")]
    public class BankTests : IDisposable
    {
        private static bool _seeded;

        public BankTests()
        {
            Server.SignIn();
            Server.ConfigureGrade7Math();
            var _ = Addin.Instance;
            // xUnit creates a new instance per test, so this static flag keeps the uploads to one
            // run. The shared collection keeps those tests from running in parallel.
            if (_seeded) return;
            _seeded = true;
            Questions("04", "english", 11);
            Questions("02", "english", 1);
            // The names 试卷1..试卷11 are what Pages expects the paper rows to show.
            Papers(Enumerable.Range(1, 11).Select(i => "试卷" + i + ",25490,04,english").Concat(new[] { "教案,25493,04,english", "小学卷,25490,02,english" }));
        }

        /// <summary>GlobalPaper is named only here, so Mono initializes it after StageConfig is set.</summary>
        private static void Use(string xd, string km)
        {
            GlobalPaper.StudySectionId = xd;
            GlobalPaper.SubjectId = km;
        }

        public void Dispose() => Use(StageConfig.Stage.ID, StageConfig.Course.ID);

        /// <summary>A .docx saved by the Word stand-in into a new folder.</summary>
        private static string Doc(string name, string text)
        {
            // A fresh GUID folder per document stops repeated names from colliding, and gives
            // Papers a folder holding just the package.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, name);
            var doc = OfficeCache.WordApplication.Documents.Add();
            doc.Range().InsertAfter(text);
            doc.SaveAs2(path);
            doc.Close();
            return path;
        }

        private static void Questions(string xd, string km, int count)
        {
            var key = new SearchKeyMath(new MarkupTemplateMath());
            // For count 1 this builds "一、选择题", then "1. 题干1", "A. 甲1 B. 乙1", the answer title with
            // "A", and the explanation title with "解析1", each ending in '\r'.
            string text = "一、选择题\r" + string.Concat(Enumerable.Range(1, count).Select(i =>
                $"{i}. 题干{i}\rA. 甲{i} B. 乙{i}\r{key.Markup.AnswerContentTitle}A\r{key.Markup.AnswerDiscribeTitle}解析{i}\r"));
            string path = Doc("q.docx", text);
            var parser = new ExaminationParser(Novacode.DocX.Load(path), new KeysFinder(key));
            parser.Start();
            var exam = parser.Examination;
            exam.XD = xd; exam.KM = km; exam.SaveID = "up"; exam.ZipSaveDirectory = Path.GetDirectoryName(path);
            var up = new UploadManager();
            var done = new System.Threading.ManualResetEvent(false);
            // The callback signals when the upload finishes. If Upload returns false, the wait is
            // skipped. Otherwise the wait lasts at most 30 seconds, and Error must then be null.
            Assert.True(up.Upload(exam, null, () => done.Set()) && done.WaitOne(30000) && up.Error == null);
        }

        /// <summary>"name,category,stage,subject" rows in a SKJL.db3 zipped with the document, as 试卷上传 posts them.</summary>
        private static void Papers(System.Collections.Generic.IEnumerable<string> papers)
        {
            // The zip sits beside the folder and is named after it.
            string pack = Path.GetDirectoryName(Doc("paper.docx", "期末测试\r1. 1+1=(  )")), zip = pack + ".zip";
            using (var con = new SqliteConnection("Data Source=" + Path.Combine(pack, "SKJL.db3")))
            {
                con.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resupload.sql")), con).ExecuteNonQuery();
                foreach (var p in papers.Select(p => p.Split(',')))
                {
                    // last_insert_rowid links the second insert to the first, so both statements
                    // must stay together in this order. Fields 0..3 of the split row fill @0..@3.
                    var cmd = new SqliteCommand("insert into t_zyzx_zlb(zymc, zylm, zygs) values(@0, @1, 'DOCX'); insert into t_zyzx_zl_cb(zlid, xd, km) values(last_insert_rowid(), @2, @3)", con);
                    for (int i = 0; i < 4; i++) cmd.Parameters.AddWithValue("@" + i, p[i]);
                    cmd.ExecuteNonQuery();
                }
            }
            SharpZipHelper.ZipFiles(zip, pack, null);
            Assert.DoesNotContain("false", new OpenApiHelper().PostFile("zyzx/client/saveZl", zip, "resource.zip", null));
        }

        private static T Find<T>(Control pane, string name) where T : Control => (T)pane.Controls.Find(name, true)[0];

        private static ListView Show(UserControl pane, Form host)
        {
            // Showing the host raises the pane's Load, which loads page 1.
            host.Controls.Add(pane);
            host.Show();
            return Find<ListView>(pane, "lvList");
        }

        /// <summary>Shows the pane (its Load fills page 1), pages through rows 11..1, double-clicks row 1.</summary>
        private static ListView Pages(UserControl pane, Form host, string row)
        {
            var lv = Show(pane, host);
            Func<string[]> rows = () => lv.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray();
            var next = Find<Button>(pane, "btnNext");
            // Range(2,10) reversed gives rows 11 down to 2, so page 1 holds ten rows and page 2
            // holds only row 1.
            Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => string.Format(row, i)), rows());
            Assert.False(Find<Button>(pane, "btnPrev").Enabled);
            next.PerformClick();
            Assert.Equal(new[] { string.Format(row, 1) }, rows());
            // 11 rows at ten per page give 2 pages, so Next must be disabled here.
            Assert.Equal("第2/2页  共11条", Find<Label>(pane, "lblPage").Text);
            Assert.False(next.Enabled);
            Find<Button>(pane, "btnPrev").PerformClick();
            Assert.Equal(10, lv.Items.Count);
            next.PerformClick();
            lv.Items[0].Selected = true;
            // OnDoubleClick is protected, so reflection raises DoubleClick without mouse input.
            // The handler then opens the selected row 1.
            typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(lv, new object[] { EventArgs.Empty });
            return lv;
        }

        [Fact]
        public void QuestionBankPagesItsStageAndSubjectAndInsertsAtTheCaret()
        {
            Use("04", "english");
            var doc = OfficeCache.WordApplication.Documents.Add();
            doc.Range().InsertAfter("甲乙");
            // This places the caret between 甲 and 乙.
            OfficeCache.WordApplication.Selection.Start = 1;
            using (var host = new Form())
                Pages(new UCQuestions(), host, "选择题|题干{0}");
            // The question sits between 甲 and 乙, with each part as its own paragraph.
            Assert.Equal("甲题干1\rA.甲1\rB.乙1\r【答案】A\r【解析】解析1\r乙\r", doc.Range().Text);
            doc.Close();
        }

        [Fact]
        public void PaperBankPagesOnlyPapersOfItsStageAndSubjectAndOpensOne()
        {
            Use("04", "english");
            using (var host = new Form())
            {
                Pages(new UCPapers(), host, "试卷{0}|DOCX");
                var doc = OfficeCache.WordApplication.ActiveDocument;
                Assert.StartsWith(TempFileManager.GetPath(GroupType.OtherTemp, IAddin.Module.Paper), doc.FullName);
                Assert.Equal("试卷1.docx", doc.Name);
                Assert.Contains("1+1", doc.Range().Text);
                doc.Close();
            }
        }

        [Fact]
        public void EmptyBankShowsAnEmptyListWithoutError()
        {
            Use("02", "chinese");
            // Any message box is dismissed, and Seen must stay empty, which proves the empty bank
            // raised no error.
            using (var driver = new DialogDriver(f => { if (f.GetType().Name != "MessageBoxForm") return false; DialogDriver.Dismiss(f); return true; }))
            {
                foreach (var pane in new UserControl[] { new UCQuestions(), new UCPapers() })
                    using (var host = new Form())
                    {
                        Assert.Empty(Show(pane, host).Items);
                        // Total 0 is still shown as one page.
                        Assert.Equal("第1/1页  共0条", Find<Label>(pane, "lblPage").Text);
                    }
                Assert.Empty(driver.Seen);
            }
        }
    }
}
