/*
 * A dialog loads a tree of knowledge points from a remote service, lets the user tick nodes, and
 * inserts a marked-up entry for each ticked node into the active Word document. Each fetch runs on
 * a thread-pool thread through a delegate's BeginInvoke, and the results reach the TreeView
 * through Invoke. The shared flag _isStartSearch blocks a second fetch while one is pending.
 * _isStartKeySearch records whether the tree holds keyword results, which turns off child loading
 * on node clicks. The insert position is read from the public KnowledgePointRangeStart field,
 * which starts at -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DocxParse.common;
using IAddin;
using IAddin.Stage;
using NORNELOR.Controls.WinControls;
using NORNELOR.Entity;
using NORNELOR.WordImport.Config;
using NORNELOR.WordImport.DAL;

namespace DocxParse.frm
{
    public class FmKnowledgePoint : FormBase
    {
        /// <summary>
        /// True while a fetch is pending; both Start methods return at once when it is set, and
        /// each callback clears it on the paths it reaches.
        /// </summary>
        private bool _isStartSearch;
        private GetKnowledgePoint_Invoke _getKnowledgePointHandler;
        /// <summary>
        /// Collects the markup for checked nodes; reset to empty at the start of every insert.
        /// </summary>
        private string _addKnowledgePoint;
        /// <summary>
        /// True when the tree shows keyword-search results; clicks on leaf nodes then fetch
        /// nothing.
        /// </summary>
        private bool _isStartKeySearch;

        private IContainer components;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBottom;
        private Button btnCancle;
        private ButtonEx btnInserKnowledgePoint;
        private System.Windows.Forms.Panel pnlTvw;
        private System.Windows.Forms.Label label1;
        private TreeView tvwDiectory;
        private TextBoxEx tbxKey;
        private ButtonEx btnQueryAll;
        private ButtonEx btnQuery;

        public FmKnowledgePoint()
        {
            InitializeComponent();
            tbxKey.AutoSize = false;
            tbxKey.Height = 30;
            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it.
            CheckForIllegalCrossThreadCalls = false;
            Title = "插入知识点";
            // Check boxes are how the user picks the points to insert.
            tvwDiectory.CheckBoxes = true;
            EventLoad();
        }

        private void EventLoad()
        {
            btnCancle.Click += btnCancle_Click;
            btnInserKnowledgePoint.Click += btnInserKnowledgePoint_Click;
            Load += FmKnowledgePoint_Load;
            btnQuery.Click += btnQuery_Click;
            btnQueryAll.Click += btnQueryAll_Click;
            tvwDiectory.NodeMouseClick += tvwDiectory_NodeMouseClick;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only keyword falls back to the same full load as the "show
            // all" button.
            if (!string.IsNullOrEmpty(tbxKey.Text.Trim()))
            {
                StartSearchKnowledgePoint(tbxKey.Text.Trim());
            }
            else
            {
                StartKnowledgePointByID(null, string.Empty);
            }
        }

        private void btnQueryAll_Click(object sender, EventArgs e)
        {
            StartKnowledgePointByID(null, string.Empty);
        }

        private void FmKnowledgePoint_Load(object sender, EventArgs e)
        {
            StartKnowledgePointByID(null, string.Empty);
        }

        private void tvwDiectory_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var clickedNode = e.Node;
            // Only leaves trigger a fetch, so a node's children are loaded once; a node that
            // already has children is skipped.
            if (clickedNode == null || clickedNode.Nodes.Count > 0 || _isStartKeySearch)
            {
                return;
            }
            // Tag is the KnowledgePoint attached by AddNode or by root creation.
            var knowledgePoint = (KnowledgePoint)clickedNode.Tag;
            StartKnowledgePointByID(clickedNode, knowledgePoint.id);
        }

        //键盘查询知识点
        private void StartSearchKnowledgePoint(string keyword)
        {
            if(_isStartSearch){return;}
            _isStartSearch = true;
            _isStartKeySearch = true;
            tvwDiectory.Nodes.Clear();
            // The delegate is kept in a field so the callback can call EndInvoke on the same
            // instance.
            _getKnowledgePointHandler = new GetKnowledgePoint_Invoke(resSynBLL.GetKnowledgePointByInfo);
            _getKnowledgePointHandler.BeginInvoke(keyword, GlobalPaper.StudySectionId, GlobalPaper.SubjectId, AsyncCallbackGetResSyncInfo, _getKnowledgePointHandler);
        }

        public void AsyncCallbackGetResSyncInfo(IAsyncResult asyncResult)
        {
            // Runs on a thread-pool thread; EndInvoke returns the service result and rethrows any
            // exception thrown by the call.
            var knowledgePointResult = _getKnowledgePointHandler.EndInvoke(asyncResult);
            if(knowledgePointResult == null || !knowledgePointResult.Success)
            {
                _isStartSearch = false;
                return;   
            }
            if (knowledgePointResult != null && knowledgePointResult.content != null && knowledgePointResult.content.Count > 0)
            {
                // Invoke runs the tree changes on the UI thread and waits for them, so the flag is
                // cleared only after the tree is built.
                Invoke((EventHandler)delegate
                {
                    tvwDiectory.Nodes.Clear();
                    // Results hang under a synthetic course root whose Tag carries the course ID,
                    // so the root can be inserted like any other point.
                    var rootNode = new TreeNode { Text = StageConfig.Course.Name };
                    rootNode.Tag = new KnowledgePoint { id = StageConfig.Course.ID, zsdmc = StageConfig.Course.Name };
                    tvwDiectory.Nodes.Add(rootNode);
                    AddNode(tvwDiectory.Nodes[0], knowledgePointResult.content);
                    rootNode.Expand();
                });
            }
            else
            {
                MessageBox.Show("未搜索到知识点！", "知识点搜索", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            _isStartSearch = false;
        }

        //通过知识点ID获取子知识点
        private void StartKnowledgePointByID(TreeNode node, string id)
        {
            if (_isStartSearch){return;} //如果搜索线程启动了 直接返回
            _isStartSearch = true;
            _isStartKeySearch = false;
            // BeginInvoke on the delegate runs GetKnowledgePointChild on a thread-pool thread, so
            // the dialog stays responsive; the tree is updated through Invoke.
            new GetKnowledgePointByID_Invoke(GetKnowledgePointChild).BeginInvoke(node, id, null, null);
        }

        //通过知识点ID获取子知识点
        public void GetKnowledgePointChild(TreeNode node, string id)
        {
            // Runs on a background thread; id is string.Empty for a full load and a clicked leaf's
            // id for child loading.
            var knowledgePointResult = resSynBLL.GetKnowledgePointByIDInfo(GlobalPaper.StudySectionId, GlobalPaper.SubjectId, id);
            if (knowledgePointResult == null || !knowledgePointResult.Success)
            {
                _isStartSearch = false;
                return;   
            }
            if (knowledgePointResult != null && knowledgePointResult.content != null && knowledgePointResult.content.Count > 0)
            {
                Invoke((EventHandler)delegate
                {
                    // A null node with an empty id means a full reload: the tree is cleared and a
                    // new course root receives the results. Otherwise the children go under the
                    // clicked node. An empty result leaves the tree unchanged.
                    if (node == null && string.IsNullOrEmpty(id))
                    {
                        tvwDiectory.Nodes.Clear();
                        var rootNode = new TreeNode { Text = StageConfig.Course.Name };
                        rootNode.Tag = new KnowledgePoint { id = StageConfig.Course.ID, zsdmc = StageConfig.Course.Name };
                        tvwDiectory.Nodes.Add(rootNode);
                        node = rootNode;
                    }
                    AddNode(node, knowledgePointResult.content);
                    node.Expand();
                });
            }
            _isStartSearch = false;
        }

        //添加知识点
        private void AddNode(TreeNode node, List<KnowledgePoint> list)
        {
            // Depth-first build; each point's childnode list must be non-null because its Count is
            // read directly.
            foreach (var point in list)
            {
                var childNode = new TreeNode { Text = point.zsdmc };
                childNode.Tag = point;
                node.Nodes.Add(childNode);
                if (point.childnode.Count > 0)
                {
                    AddNode(childNode, point.childnode);
                }
                // Expanding every child shows the whole loaded subtree at once.
                childNode.Expand();
            }
        }

        private void GetNode(TreeNode node)
        {
            // Pre-order walk over descendants. Each node is tested on its own, so checking a
            // parent does not include its children.
            foreach (TreeNode treeNode in node.Nodes)
            {
                if (treeNode.Checked)
                {
                    // Entry layout: SectionSplitStart, name, full-width comma, id,
                    // SectionSplitEnd, SectionSplit. For example, name "A，B" with id "7" gives
                    // Start+"AB，7"+End+Split. Full-width commas are stripped from the name so the
                    // comma before the id stays the only separator.
                    _addKnowledgePoint += _markupTemplate.SectionSplitStart + treeNode.Text.Replace("，", "") + "，" +
                                         ((KnowledgePoint)treeNode.Tag).id + _markupTemplate.SectionSplitEnd +
                                         _markupTemplate.SectionSplit;
                }
                GetNode(treeNode);
            }
        }

        private void btnInserKnowledgePoint_Click(object sender, EventArgs e)
        {
            if (tvwDiectory.Nodes.Count == 0)
            {
                return;
            }
            _addKnowledgePoint = string.Empty;
            // The root is handled here because GetNode visits only the children of the node it is
            // given.
            if (tvwDiectory.Nodes[0].Checked)
            {
                _addKnowledgePoint += _markupTemplate.SectionSplitStart + tvwDiectory.Nodes[0].Text.Replace("，", "") +
                                      "，" + ((KnowledgePoint)tvwDiectory.Nodes[0].Tag).id + _markupTemplate.SectionSplitEnd +
                                      _markupTemplate.SectionSplit;
            }
            GetNode(tvwDiectory.Nodes[0]);
            // Start and end are equal, so the range is empty and InsertAfter places the text at
            // that position. The Word interop Range takes its arguments by ref as object.
            object startIndex = KnowledgePointRangeStart;
            object endIndex = KnowledgePointRangeStart;
            OfficeCache.WordApplication.ActiveDocument.Range(ref startIndex, ref endIndex).InsertAfter(_addKnowledgePoint);
            Close();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlMain = new System.Windows.Forms.Panel();
            pnlTvw = new System.Windows.Forms.Panel();
            tvwDiectory = new TreeView();
            pnlBottom = new System.Windows.Forms.Panel();
            btnCancle = new Button();
            btnInserKnowledgePoint = new ButtonEx();
            pnlTop = new System.Windows.Forms.Panel();
            btnQueryAll = new ButtonEx();
            btnQuery = new ButtonEx();
            tbxKey = new TextBoxEx();
            label1 = new System.Windows.Forms.Label();
            pnlMain.SuspendLayout();
            pnlTvw.SuspendLayout();
            pnlBottom.SuspendLayout();
            pnlTop.SuspendLayout();
            SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.BackColor = Color.FromArgb(230, 230, 230);
            pnlMain.Controls.Add(pnlTvw);
            pnlMain.Controls.Add(pnlBottom);
            pnlMain.Controls.Add(pnlTop);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Font = new System.Drawing.Font("微软雅黑", 10F);
            pnlMain.Location = new System.Drawing.Point(2, 35);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new System.Drawing.Size(520, 461);
            pnlMain.TabIndex = 3;
            // 
            // pnlTvw
            // 
            pnlTvw.Controls.Add(tvwDiectory);
            pnlTvw.Dock = DockStyle.Fill;
            pnlTvw.Location = new System.Drawing.Point(0, 42);
            pnlTvw.Name = "pnlTvw";
            pnlTvw.Size = new System.Drawing.Size(520, 370);
            pnlTvw.TabIndex = 22;
            // 
            // tvwDiectory
            // 
            tvwDiectory.Dock = DockStyle.Fill;
            tvwDiectory.Location = new System.Drawing.Point(0, 0);
            tvwDiectory.Name = "tvwDiectory";
            tvwDiectory.Size = new System.Drawing.Size(520, 370);
            tvwDiectory.TabIndex = 0;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(btnCancle);
            pnlBottom.Controls.Add(btnInserKnowledgePoint);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Location = new System.Drawing.Point(0, 412);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new System.Drawing.Size(520, 49);
            pnlBottom.TabIndex = 21;
            // 
            // btnCancle
            // 
            btnCancle.FlatAppearance.BorderColor = Color.FromArgb(188, 188, 188);
            btnCancle.FlatStyle = FlatStyle.Flat;
            btnCancle.Location = new System.Drawing.Point(421, 10);
            btnCancle.Name = "btnCancle";
            btnCancle.Size = new System.Drawing.Size(82, 31);
            btnCancle.TabIndex = 21;
            btnCancle.Text = "取消";
            btnCancle.UseVisualStyleBackColor = true;
            // 
            // btnInserKnowledgePoint
            // 
            btnInserKnowledgePoint.BorderColor = Color.Empty;
            btnInserKnowledgePoint.FlatAppearance.BorderColor = Color.FromArgb(188, 188, 188);
            btnInserKnowledgePoint.FlatStyle = FlatStyle.Flat;
            btnInserKnowledgePoint.ForeColor = Color.FromArgb(255, 255, 255);
            btnInserKnowledgePoint.Location = new System.Drawing.Point(290, 10);
            btnInserKnowledgePoint.Name = "btnInserKnowledgePoint";
            btnInserKnowledgePoint.Radius = 4;
            btnInserKnowledgePoint.Size = new System.Drawing.Size(113, 31);
            btnInserKnowledgePoint.TabIndex = 20;
            btnInserKnowledgePoint.Text = "插入知识点";
            btnInserKnowledgePoint.UseVisualStyleBackColor = true;
            // 
            // pnlTop
            // 
            pnlTop.Controls.Add(btnQueryAll);
            pnlTop.Controls.Add(btnQuery);
            pnlTop.Controls.Add(tbxKey);
            pnlTop.Controls.Add(label1);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Location = new System.Drawing.Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new System.Drawing.Size(520, 42);
            pnlTop.TabIndex = 20;
            // 
            // btnQueryAll
            // 
            btnQueryAll.BorderColor = Color.Empty;
            btnQueryAll.FlatAppearance.BorderColor = Color.FromArgb(188, 188, 188);
            btnQueryAll.FlatStyle = FlatStyle.Flat;
            btnQueryAll.ForeColor = Color.FromArgb(255, 255, 255);
            btnQueryAll.Location = new System.Drawing.Point(384, 6);
            btnQueryAll.Name = "btnQueryAll";
            btnQueryAll.Radius = 4;
            btnQueryAll.Size = new System.Drawing.Size(90, 31);
            btnQueryAll.TabIndex = 22;
            btnQueryAll.Text = "查看全部";
            btnQueryAll.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            btnQuery.BorderColor = Color.Empty;
            btnQuery.FlatAppearance.BorderColor = Color.FromArgb(188, 188, 188);
            btnQuery.FlatStyle = FlatStyle.Flat;
            btnQuery.ForeColor = Color.FromArgb(255, 255, 255);
            btnQuery.Location = new System.Drawing.Point(296, 5);
            btnQuery.Name = "btnQuery";
            btnQuery.Radius = 4;
            btnQuery.Size = new System.Drawing.Size(70, 31);
            btnQuery.TabIndex = 21;
            btnQuery.Text = "搜索";
            btnQuery.UseVisualStyleBackColor = true;
            // 
            // tbxKey
            // 
            tbxKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tbxKey.Location = new System.Drawing.Point(90, 9);
            tbxKey.Name = "tbxKey";
            tbxKey.Size = new System.Drawing.Size(194, 25);
            tbxKey.TabIndex = 2;
            tbxKey.WaterMarkText = null;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(19, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 20);
            label1.TabIndex = 15;
            label1.Text = "知识点：";
            // 
            // FmKnowledgePoint
            // 
            AcceptButton = btnQuery;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new System.Drawing.Size(524, 498);
            CloseVisible = true;
            Controls.Add(pnlMain);
            Name = "FmKnowledgePoint";
            Text = "FmSectionDirectory";
            Title = "插入知识点";
            Controls.SetChildIndex(pnlMain, 0);
            pnlMain.ResumeLayout(false);
            pnlTvw.ResumeLayout(false);
            pnlBottom.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Signatures for the service calls, so they can be run asynchronously through BeginInvoke.
        /// </summary>
        private delegate NORNELOR.Entity.JsKnowledgePoint GetKnowledgePoint_Invoke(string keyword, string xd, string km);
        private delegate void GetKnowledgePointByID_Invoke(TreeNode node, string id);

        //定义知识点的开始与结束坐标
        public long KnowledgePointRangeStart = -1;

        private readonly RestResSynBLL resSynBLL = new RestResSynBLL();
        /// <summary>
        /// Supplies the section separators used to wrap each inserted entry.
        /// </summary>
        private MarkupTemplate _markupTemplate = new MarkupTemplate();

    }
}
