using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CloudResource.Forms;
using IAddin;
using IAddin.Stage;
using NORNELOR.Entity;
using NORNELOR.WordImport.DAL;
using Newtonsoft.Json.Linq;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    [Collection("addin")]
    public class PaperUploadTests
    {
        public PaperUploadTests()
        {
            Server.SignIn();
            Server.ConfigureGrade7Math();
        }

        private static T F<T>(object form, string name) => DialogDriver.Field<T>(form, name);
        private static ComboBox Box(FmPaperUpLoad form, string name) => F<ComboBox>(form, name);
        /// <summary>
        /// Has and Pick match on ComBoxItem.ID; Pick throws from First when no item has that ID, so
        /// steps call Has first.
        /// </summary>
        private static bool Has(ComboBox box, string id) => box.Items.Cast<ComBoxItem>().Any(i => i.ID == id);
        private static void Pick(ComboBox box, string id) => box.SelectedItem = box.Items.Cast<ComBoxItem>().First(i => i.ID == id);

        /// <summary>
        /// Opens FmPaperUpLoad for a saved document as 试卷上传 does; once the cascade has preselected
        /// 25486 and the subject, step(form, n) plays the user's n-th move (true when done).
        /// Message boxes are read and closed; the chapter tree picks 1.3 of 第一章.
        /// </summary>
        private static List<string> Upload(string name, Func<FmPaperUpLoad, int, List<string>, bool> step)
        {
            // A new folder per call, named by a GUID, so runs do not share a saved file.
            string folder = Path.Combine(Path.GetTempPath(), "paper" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            // Only reading Addin.Instance matters here; its value is discarded.
            var _ = Addin.Instance;
            var word = (Word._Application)OfficeCache.WordApplication;
            var doc = word.Documents.Add();
            // In Word, \r is a paragraph mark, so the document has a title paragraph and a
            // question paragraph.
            doc.Range().InsertAfter("期末测试\r1. 1+1=(  )");
            // Saved before the form is built, because the form is given doc.Path and doc.Name, and
            // Word gives an empty Path for a document that was never saved.
            doc.SaveAs2(Path.Combine(folder, name));
            var form = new FmPaperUpLoad((Word.Application)OfficeCache.WordApplication, doc.Path, doc.Name);
            var messages = new List<string>();
            int n = 0;
            using (new DialogDriver(f =>
            {
                // Each message box's text is recorded in order and the box is dismissed; the tests
                // assert this list.
                if (f.GetType().Name == "MessageBoxForm") { messages.Add(F<string>(f, "msgbox_text")); DialogDriver.Dismiss(f); return true; }
                if (f is FmDirectory dir)
                {
                    var tree = F<TreeView>(dir, "tvwDirectory");
                    // Declining while the tree is still empty lets a later call try again.
                    if (tree.Nodes.Count == 0) return false;
                    // The third child of the first root's first child; the double-click handler is
                    // called directly to accept it.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
                    DialogDriver.Call(dir, "tvwDirectory_DoubleClick", tree, EventArgs.Empty);
                    return true;
                }
                // The && binds tighter than ||, so the callback declines in three cases: when f is
                // another form, when on the first move only the cascade has not yet selected 25486
                // and math, or when the step declines. Otherwise n moves on to the next move.
                if (f != form || n == 0 && ((Box(form, "cbxResTypeChild").SelectedItem as ComBoxItem)?.ID != "25486"
                    || (Box(form, "cbxSubject").SelectedItem as ComBoxItem)?.ID != "math") || !step(form, n, messages)) return false;
                n++;
                return true;
            }))
                form.ShowDialog();
            word.ActiveDocument.Close();
            return messages;
        }

        /// <summary>The user's first move: the paper's category and the textbook issuer 1101, once both lists are loaded.</summary>
        private static bool PickCategoryAndIssuer(FmPaperUpLoad form, string category)
        {
            // Declines until both lists hold the ids, so the same move is tried again later.
            if (!Has(Box(form, "cbxResTypeChildChild"), category) || !Has(Box(form, "cbxIssuer"), "1101")) return false;
            Pick(Box(form, "cbxResTypeChildChild"), category);
            Pick(Box(form, "cbxIssuer"), "1101");
            return true;
        }

        /// <summary>
        /// Posted with BeginInvoke so the callback returns before the click handler runs; any modal
        /// dialog or message box the handler opens is then answered by a later call of the
        /// callback.
        /// </summary>
        private static void Click(FmPaperUpLoad form, string button) => form.BeginInvoke(new Action(F<Button>(form, button).PerformClick));

        [Fact]
        public void UploadedPaperIsStoredWithItsRowsAndDocument()
        {
            var messages = Upload("期末数学.docx", (form, n, _) =>
            {
                switch (n)
                {
                    case 0:
                        return PickCategoryAndIssuer(form, "25492");
                    case 1:
                        if (!Has(Box(form, "cbxVersion"), "110101")) return false;
                        Pick(Box(form, "cbxVersion"), "110101");
                        F<TextBox>(form, "tbxIntegral").Text = "20";
                        F<RadioButton>(form, "rbtSchoolPlatform").Checked = true;
                        // Opens the chapter dialog, which the callback answers from its tree.
                        Click(form, "btnSelectDirectory");
                        return true;
                    case 2:
                        // The textbox shows the chapter only once the chapter dialog is done, so
                        // this waits for it.
                        if (F<TextBox>(form, "tbxDirectoryName").Text != "有理数的加减法1.3") return false;
                        Click(form, "btnUpLoad");
                        return true;
                }
                return false;
            });
            Assert.Equal(new[] { "试卷上传成功！" }, messages);

            // The first entry of page 1, with page size 10, for stage 03 and math is taken as the
            // paper just uploaded.
            var paper = new RestHelper().GetPaperList("03", "math", 1, 10).content.First();
            Assert.Equal(new[] { "期末数学.docx", "DOCX" }, new[] { paper.zymc, paper.zygs });
            // Read against the keys in Stored: category 25492, format DOCX, stage 03, grade 08,
            // subject math, jcbbid 1101, jcid 110101, chapter 1101010103, points 20, sharing 02
            // with rbtSchoolPlatform checked.
            Assert.Equal("25492|DOCX|03|08|math|1101|110101|1101010103|20|02", Stored(paper.id));
            string file = Path.Combine(Store(), paper.id, "期末数学.docx");
            // A separate Word instance opens the stored copy to check that the question text
            // survived the upload.
            Assert.Contains("1+1", new Word.ApplicationClass().Documents.Open(file).Range().Text);
        }

        /// <summary>The server stand-in's folder of uploaded papers.</summary>
        private static string Store()
        {
            var args = ((Process)typeof(Server).GetField("_process", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).StartInfo.Arguments;
            return Path.Combine(args.Split('"')[5], "papers");
        }

        /// <summary>The stored row of a paper: category, format, stage, grade, subject, textbook ids, points and sharing.</summary>
        private static string Stored(string id)
        {
            var row = JObject.Parse(File.ReadAllText(Path.Combine(Store(), id + ".json")));
            // Values are joined in this key order. A missing or null key casts to a null string,
            // which Join writes as empty; this gives the run of empty fields in the second test.
            return string.Join("|", new[] { "zylm", "zygs", "xd", "nj", "km", "jcbbid", "jcid", "jcmlid", "zyjf", "zysyfwlx" }.Select(k => (string)row[k]));
        }

        [Fact]
        public void FailedTableWriteIsReportedAndAChangedTextbookDropsItsChapter()
        {
            // ticks is shared by steps 3 and 4, so step 4's limit of 100 includes the calls step 3
            // used.
            int ticks = 0;
            var messages = Upload("期中数学.docx", (form, n, seen) =>
            {
                switch (n)
                {
                    case 0:
                        return PickCategoryAndIssuer(form, "25491");
                    case 1:
                        if (!Has(Box(form, "cbxVersion"), "110101")) return false;
                        Pick(Box(form, "cbxVersion"), "110101");
                        Click(form, "btnSelectDirectory");
                        return true;
                    case 2:
                        if (F<TextBox>(form, "tbxDirectoryName").Text != "有理数的加减法1.3") return false;
                        // The version changes after the chapter was picked.
                        Pick(Box(form, "cbxVersion"), "110102");
                        // A local database whose secondary table lacks its columns: that write fails.
                        CloudResource.DAL.BaseDAL.Execute("drop table t_zyzx_zl_cb; create table t_zyzx_zl_cb (id integer primary key autoincrement)");
                        Click(form, "btnUpLoad");
                        return true;
                    case 3:
                        // Waits for the failure message, but moves on anyway once ticks reaches
                        // 50.
                        if (seen.Count == 0 && ++ticks < 50) return false;
                        // The local database file is deleted before the retry; the assertions
                        // expect the second upload to succeed.
                        File.Delete(Path.Combine(NORNELOR.Utils.AppPath.StartupPath, "resupload.db3"));
                        Click(form, "btnUpLoad");
                        return true;
                    case 4:
                        // Waits for the second message until ticks reaches 100, then closes the
                        // dialog so that ShowDialog returns.
                        if (seen.Count < 2 && ++ticks < 100) return false;
                        form.Close();
                        return true;
                }
                return false;
            });
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("试卷上传失败，失败原因为", messages[0]);
            Assert.Equal("试卷上传成功！", messages[1]);
            var paper = new RestHelper().GetPaperList("03", "math", 1, 10).content.First();
            Assert.Equal("期中数学.docx", paper.zymc);
            // Here jcid is the changed version 110102. The chapter and points are empty, and
            // sharing is 01 with rbtSchoolPlatform left untouched.
            Assert.Equal("25491|DOCX|03|08|math|1101|110102|||01", Stored(paper.id));
        }

        [Fact]
        public void UploadRefusesEachMissingChoice()
        {
            // No case undoes an earlier one, so each case runs with all earlier changes still in
            // place.
            var cases = new List<Action<FmPaperUpLoad>>
            {
                f => F<TextBox>(f, "tbxIntegral").Text = "0",
                f => F<TextBox>(f, "tbxIntegral").Text = "",
                f => { Pick(Box(f, "cbxResTypeChildChild"), "25490"); Box(f, "cbxSubject").SelectedIndex = 0; },
                f => Box(f, "cbxGrade").SelectedIndex = 0,
                f => Box(f, "cbxStudySection").SelectedIndex = 0,
            };
            var messages = Upload("单元测试.docx", (form, n, seen) =>
            {
                // Waits until the message for case n-1 has arrived; when n is 0 it passes at once.
                if (seen.Count < n) return false;
                // After the last case the dialog is closed so that Upload returns the messages.
                if (n == cases.Count) { form.Close(); return true; }
                cases[n](form);
                Click(form, "btnUpLoad");
                return true;
            });
            // One message per case, in case order.
            Assert.Equal(new[] { "积分的范围在0-9999999之内！", "请选择试卷分类！", "请选择试卷所属科目！", "请选择试卷所属年级！", "请选择试卷所属学段！" }, messages);
        }
    }
}
