/*
 * Drives the add-in's question-entry dialogs end to end against the shared server and the ribbon
 * built once in Addin. InsertThroughPane opens a fresh Word document, invokes a CreateExamination
 * button handler and lets a DialogDriver feed the open dialog a list of steps on its timer ticks.
 * Pick, Tick and Node find combo items and tree nodes by ID or text and report false until they
 * exist, so a step is retried until the dialog has loaded its data. The tests compare the marks
 * inserted at the caret, or the message a search with no hit shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DocxParse.controls;
using DocxParse.frm;
using IAddin;
using IAddin.Stage;
using NORNELOR.Controls.WinControls;
using NORNELOR.Entity;
using Xunit;

namespace Tests
{
    [Collection("addin")]
    public class QuestionEntryTests
    {
        /// <summary>
        /// Server.SignIn starts the server on first use and sets credentials; reading
        /// Addin.Instance builds the ribbon and starts the add-in once for the whole run.
        /// </summary>
        public QuestionEntryTests()
        {
            Server.SignIn();
            Server.ConfigureGrade7Math();
            var _ = Addin.Instance;
        }

        /// <summary>
        /// A new document "甲乙" with the caret after 甲; presses the pane's button and drives the dialog step by step
        /// (each step returns true when done); returns the document's text.
        /// </summary>
        private static string InsertThroughPane(string button, Func<Form, bool>[] steps)
        {
            var doc = OfficeCache.WordApplication.Documents.Add();
            doc.Range().InsertAfter("甲乙");
            // Start 1 puts the caret between 甲 and 乙, so the expected text shows the inserted
            // marks between the two characters.
            OfficeCache.WordApplication.Selection.Start = 1;
            int step = 0, ticks = 0;
            using (new DialogDriver(form =>
            {
                // The driver ticks every 200 ms, so 150 ticks give the dialog about 30 seconds
                // before the newest form is closed and the step-count assertion below fails.
                if (++ticks > 150) { form.Close(); return false; }
                // Message boxes are dismissed without advancing the script.
                if (form.GetType().Name == "MessageBoxForm") { DialogDriver.Dismiss(form); return true; }
                // Forms that are not FormBase, and any form after the last step, are left alone;
                // returning false keeps them out of the driver's Seen list.
                if (!(form is FormBase) || step >= steps.Length) return false;
                // A step that returns false stays current and runs again on the next tick.
                if (steps[step](form)) step++;
                return true;
            }))
                DialogDriver.Call(new CreateExamination(), button, null, EventArgs.Empty);
            // Fails if the dialog closed or timed out before every step succeeded.
            Assert.Equal(steps.Length, step);
            return doc.Range().Text;
        }

        private static TreeView Tree(Form f) => DialogDriver.Field<TreeView>(f, "tvwDiectory");

        /// <summary>
        /// Searches depth-first from the first root only; null while the tree is still empty, which
        /// a step treats as not ready.
        /// </summary>
        private static TreeNode Node(Form f, string text) =>
            Tree(f).Nodes.Count == 0 ? null : Flat(Tree(f).Nodes[0]).FirstOrDefault(n => n.Text == text);

        /// <summary>
        /// Pre-order flattening: the node itself, then each child subtree in order.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<TreeNode> Flat(TreeNode n) =>
            new[] { n }.Concat(n.Nodes.Cast<TreeNode>().SelectMany(Flat));

        /// <summary>
        /// Selects the combo item whose ID matches; false while that item is not in the list, so
        /// the step is retried.
        /// </summary>
        private static bool Pick(Form f, string combo, string id)
        {
            var box = DialogDriver.Field<ComboBox>(f, combo);
            var item = box.Items.OfType<ComBoxItem>().FirstOrDefault(i => i.ID == id);
            if (item == null) return false;
            box.SelectedItem = item;
            return true;
        }

        /// <summary>
        /// Checks the node with this text; with expand it also runs the tree's NodeMouseClick
        /// handler as a single left click on it, and the next step keeps retrying until the node it
        /// needs appears.
        /// </summary>
        private static bool Tick(Form f, string text, bool expand = false)
        {
            var node = Node(f, text);
            if (node == null) return false;
            node.Checked = true;
            if (expand)
                DialogDriver.Call(f, "tvwDiectory_NodeMouseClick", Tree(f), new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            return true;
        }

        [Fact]
        public void KnowledgePointsAreInsertedAtTheCaret()
        {
            string text = InsertThroughPane("btnKnowledgePoint_Click", new Func<Form, bool>[]
            {
                f => Tick(f, "数与代数", expand: true),
                f => Tick(f, "有理数", expand: true),
                f => Tick(f, "正数和负数"),
                f => { DialogDriver.Call(f, "btnInserKnowledgePoint_Click", f, EventArgs.Empty); return true; },
            });
            // Each ticked level gives one mark, in the order ticked; TrimEnd removes the paragraph
            // mark that ends a Word range's text.
            Assert.Equal("甲【标注：数与代数，5001】 【标注：有理数，500101】 【标注：正数和负数，50010101】 乙", text.TrimEnd('\r'));
        }

        [Fact]
        public void ChaptersAreInsertedAtTheCaretWithTheVolumeRoot()
        {
            // In the fourth step the && stops after the root if the chapter is not there yet; the
            // step then runs again and ticks the root a second time.
            string text = InsertThroughPane("btnSectionDirectory_Click", new Func<Form, bool>[]
            {
                f => Pick(f, "cbxGrade", "08"),
                f => Pick(f, "cbxBookVersion", "1101"),
                f => Pick(f, "cbxSection", "110101"),
                f => Tick(f, "七年级上册") && Tick(f, "正数和负数"),
                f => { DialogDriver.Call(f, "btnInserDirectory_Click", f, EventArgs.Empty); return true; },
            });
            // The volume root's mark carries only the grade and section IDs, while the chapter's
            // mark also carries the book version and section.
            Assert.Equal("甲【标注：七年级上册，08，110101】 【标注：正数和负数，08，1101010101，1101，110101】 乙", text.TrimEnd('\r'));
        }

        [Fact]
        public void KeywordWithoutMatchSaysSo()
        {
            // The dialog shows its message from a pool thread; under Mono a WinForms context installed there stays on
            // that pool thread and later swallows the continuations of unrelated requests.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // The form is shown modally below, and the script runs on timer ticks inside its
            // message loop.
            var form = new FmKnowledgePoint();
            string message = null;
            using (new DialogDriver(f =>
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // The text is read by reflection; ?? makes message non-null even when the
                    // field is missing, so the form is still closed on the next tick.
                    message = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f) as string ?? "";
                    DialogDriver.Dismiss(f);
                    return true;
                }
                // Once a message has been seen, the next tick closes the dialog so ShowDialog
                // returns.
                if (message != null) { form.Close(); return true; }
                // Waits until the tree has loaded; until a message box appears the query is
                // repeated on every tick.
                if (f != form || Tree(f).Nodes.Count == 0) return false;
                DialogDriver.Field<TextBox>(f, "tbxKey").Text = "圆锥曲线";
                DialogDriver.Call(f, "btnQuery_Click", f, EventArgs.Empty);
                return true;
            }))
                form.ShowDialog();
            // Restored before the assertion so later tests get the default again.
            WindowsFormsSynchronizationContext.AutoInstall = true;
            Assert.Equal("未搜索到知识点！", message);
        }
    }
}
