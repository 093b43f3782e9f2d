// Stand-in for Word itself, as a program: the window with the ribbon, the active document's text and the task panes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    /// <summary>Word's window: the add-in's ribbon at the top, the document's text, the visible task panes at the right.</summary>
    class HostForm : Form, Microsoft.Office.Core.IRibbonUI
    {
        private TabControl ribbonTabs;
        private TextBox docBox;
        private Panel paneHost;
        private Timer docTimer;
        private readonly Word.Application _app = new Word.ApplicationClass();
        private readonly CustomTaskPaneCollection _panes = new CustomTaskPaneCollection();
        private AddInBase _addin;
        private RibbonBase _ribbon;
        private string _shown;
        private string _activeTab;
        private const int MinDocumentWidth = 40;

        public HostForm(string addinDir, string document)
        {
            InitializeComponent();
            if (document != null) _app.Documents.Open(document); else _app.Documents.Add();
            RefreshDocument();
            _panes.Changed += (s, e) => OnUi(ShowPanes);
            Run(() => StartAddin(addinDir));
            BuildRibbon();
        }

        private void InitializeComponent()
        {
            this.ribbonTabs = new TabControl();
            this.docBox = new TextBox();
            this.paneHost = new Panel();
            this.docTimer = new Timer();
            // ribbonTabs
            this.ribbonTabs.Dock = DockStyle.Top;
            this.ribbonTabs.Height = 125;
            // docBox
            this.docBox.Dock = DockStyle.Fill;
            this.docBox.Multiline = true;
            this.docBox.ReadOnly = true;
            this.docBox.HideSelection = false;
            this.docBox.BackColor = SystemColors.Window;
            this.docBox.ScrollBars = ScrollBars.Vertical;
            this.docBox.MouseUp += (s, e) => SyncSelection();
            this.docBox.KeyUp += (s, e) => SyncSelection();
            // paneHost
            this.paneHost.Dock = DockStyle.Right;
            this.paneHost.Visible = false;
            // docTimer
            this.docTimer.Interval = 500;
            this.docTimer.Tick += (s, e) => RefreshDocument();
            this.docTimer.Enabled = true;
            // HostForm
            // maximised, also where no window manager maximises it
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = Screen.PrimaryScreen.WorkingArea;
            this.WindowState = FormWindowState.Maximized;
            this.ClientSizeChanged += (s, e) => { if (paneHost.Visible) ShowPanes(); };
            this.Controls.Add(this.docBox);
            this.Controls.Add(this.paneHost);
            this.Controls.Add(this.ribbonTabs);
        }

        /// <summary>Loads AddinUI.dll from the add-in's folder, gives the add-in class what Word gives it, and starts it.</summary>
        private void StartAddin(string addinDir)
        {
            var type = Assembly.LoadFrom(Path.Combine(addinDir, "AddinUI.dll")).GetExportedTypes()
                .First(t => !t.IsAbstract && typeof(AddInBase).IsAssignableFrom(t));
            _addin = (AddInBase)Activator.CreateInstance(type);
            _addin.Application = _app;
            _addin.CustomTaskPanes = _panes;
            _ribbon = _addin.CreateRibbon();
            if (_ribbon != null) _ribbon.RibbonUI = this;
            _addin.Start();
        }

        /// <summary>Selects the tab of that Name; asked during start-up, it is selected once the ribbon is drawn.</summary>
        public void ActivateTab(string ControlID) => OnUi(() =>
        {
            _activeTab = ControlID;
            SelectTab();
        });

        private void SelectTab()
        {
            var page = ribbonTabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Name == _activeTab);
            if (page != null) ribbonTabs.SelectedTab = page;
        }

        #region 功能区
        private void BuildRibbon()
        {
            if (_ribbon == null) return;
            foreach (var tab in _ribbon.Tabs)
            {
                var page = new TabPage(tab.Label) { Name = tab.Name };
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                foreach (var group in tab.Groups)
                {
                    var strip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32), MinimumSize = new Size(0, 60), Location = new Point(3, 16) };
                    foreach (var control in group.Items) strip.Items.Add(MakeItem(control, false));
                    var box = new GroupBox { Text = group.Label, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    box.Controls.Add(strip);
                    flow.Controls.Add(box);
                }
                page.Controls.Add(flow);
                ribbonTabs.TabPages.Add(page);
            }
            SelectTab();
        }

        /// <summary>A button or split button (with its items as a drop-down), kept current through PropertyChanged.</summary>
        private ToolStripItem MakeItem(RibbonControl control, bool inMenu)
        {
            ToolStripItem item;
            if (control is RibbonSplitButton split)
            {
                var splitItem = new ToolStripSplitButton();
                foreach (var sub in split.Items) splitItem.DropDownItems.Add(MakeItem(sub, true));
                splitItem.ButtonClick += (s, e) => Run(split.PerformClick);
                item = splitItem;
            }
            else
            {
                item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
                if (control is RibbonButton button) item.Click += (s, e) => Run(button.PerformClick);
            }
            if (!inMenu) item.TextImageRelation = TextImageRelation.ImageAboveText;
            UpdateItem(item, control);
            if (control is INotifyPropertyChanged notify) notify.PropertyChanged += (s, e) => OnUi(() => UpdateItem(item, control));
            return item;
        }

        private static void UpdateItem(ToolStripItem item, RibbonControl control)
        {
            item.Text = (control as RibbonButton)?.Label ?? (control as RibbonSplitButton)?.Label ?? control.Name;
            item.Image = (control as RibbonButton)?.Image ?? (control as RibbonSplitButton)?.Image;
            item.Enabled = control.Enabled;
            item.Visible = control.Visible;
        }
        #endregion

        #region 文档与任务窗格
        /// <summary>Shows the active document's text, paragraph marks as line breaks; the caret stays while the text is unchanged.</summary>
        private void RefreshDocument()
        {
            Word.Document doc = null;
            try { doc = _app.ActiveDocument; } catch (Exception) { }
            var title = "Word (stand-in)" + (doc == null ? "" : " - " + doc.Name);
            if (Text != title) Text = title;
            var text = doc?.Range().Text ?? "";
            if (text == _shown) return;
            _shown = text;
            int caret = docBox.SelectionStart;
            docBox.Text = text.Replace("\r", "\r\n");
            docBox.SelectionStart = Math.Min(caret, docBox.TextLength);
        }

        /// <summary>The caret (or the selected text) becomes Word's Selection; each shown line break is one paragraph mark.</summary>
        private void SyncSelection()
        {
            int start = docBox.SelectionStart, end = start + docBox.SelectionLength;
            _app.Selection.Start = start - docBox.Text.Take(start).Count(c => c == '\n');
            _app.Selection.End = end - docBox.Text.Take(end).Count(c => c == '\n');
        }

        /// <summary>The visible panes side by side at the right, each with a title bar whose × hides it, as Word's do;
        /// the strip takes its room from the document area and never grows wider than the window leaves for it.</summary>
        private void ShowPanes()
        {
            paneHost.Controls.Clear();
            var shown = Enumerable.Range(0, _panes.Count).Select(i => _panes[i]).Where(p => p.Visible).ToList();
            int width = shown.Sum(p => p.Width), room = Math.Max(0, ClientSize.Width - MinDocumentWidth);
            foreach (var pane in shown)
            {
                var frame = new Panel { Dock = DockStyle.Left, Width = width > room ? pane.Width * room / width : pane.Width };
                var titleBar = new Panel { Dock = DockStyle.Top, Height = 24, BorderStyle = BorderStyle.FixedSingle };
                var close = new Button { Text = "×", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };
                close.FlatAppearance.BorderSize = 0;
                close.Click += (s, e) => pane.Visible = false;
                titleBar.Controls.Add(new Label { Text = pane.Title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
                titleBar.Controls.Add(close);
                pane.Control.Dock = DockStyle.Fill;
                frame.Controls.Add(pane.Control);
                frame.Controls.Add(titleBar);
                paneHost.Controls.Add(frame);
            }
            paneHost.Width = Math.Min(width, room);
            paneHost.Visible = width > 0;
        }
        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Run(() => _addin?.Stop());
            base.OnFormClosed(e);
        }

        /// <summary>An add-in error is shown in a message box, as Word does, instead of ending the program.</summary>
        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception ex) { MessageBox.Show(ex.ToString(), "Word", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void OnUi(Action action)
        {
            if (InvokeRequired) BeginInvoke(action); else action();
        }
    }
}
