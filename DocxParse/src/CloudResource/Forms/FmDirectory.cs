/*
 * Shows a chapter directory as a tree in a small window and hands the double-clicked entry back to
 * the caller. The constructor stores the id and display name. The Load handler posts
 * GetDirectoryChild through BeginInvoke, and that method fetches the directory for the id through
 * RestHelper. It adds one root node named after the stored name, and AddNode fills it recursively,
 * storing each Directory in its node's Tag. A double-click raises SelectNode_Event with that
 * Directory and closes the window.
 */
using System;
using System.Collections.Generic;
using NORNELOR.WordImport.DAL;
using NORNELOR.Entity;
using System.Windows.Forms;

namespace CloudResource.Forms
{
    public partial class FmDirectory : NORNELOR.Controls.WinControls.FormBase
    {
        /// <summary>
        /// Client for the directory lookup; GetDirectoryChild calls it with m_id as the version ID.
        /// </summary>
        RestHelper resourceSearch = new RestHelper();
        private string m_id = string.Empty;
        private string m_name = string.Empty;

        public FmDirectory(string id,string name)
        {
            // EventLoad runs after InitializeComponent so tvwDirectory exists when its DoubleClick
            // is wired. The id and name are read only later, once Load has run, so storing them
            // after the wiring is enough.
            InitializeComponent();
            EventLoad();
            m_id = id;
            m_name = name;
            //设置树的格式
            tvwDirectory.ImageList = treeImage;
            tvwDirectory.ShowLines = false;
            tvwDirectory.ShowPlusMinus = false;
            MinVisible = true;
            MaxVisible = false;
        }
        /// <summary>
        /// Raised with the Directory taken from the double-clicked node's Tag. With no subscriber,
        /// a double-click neither raises anything nor closes the window.
        /// </summary>
        public delegate void dSelectNode(Directory selectDirectory);
        public event dSelectNode SelectNode_Event;
        #region 加载事件
        private void EventLoad()
        {
            this.Load += new EventHandler(FmDirectory_Load);
            this.FormClosing += new FormClosingEventHandler(FmDirectory_FormClosing);
            tvwDirectory.DoubleClick += new EventHandler(tvwDirectory_DoubleClick);
        }

        /// <summary>
        /// 章节目录双击选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tvwDirectory_DoubleClick(object sender, EventArgs e)
        {
            TreeNode treeNode = tvwDirectory.SelectedNode;
            // The root node built in GetDirectoryChild has no Tag, so double-clicking it, or
            // having nothing selected, gives null and does nothing.
            Directory directory = (Directory)treeNode?.Tag;
            if (SelectNode_Event != null&&directory!=null)
            {
                SelectNode_Event(directory);
                Close();
            }
        }

        
        /// <summary>
        /// 方法加载，添加节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FmDirectory_Load(object sender, EventArgs e)
        {
            AddDirectoryChild(m_id);
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FmDirectory_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close, including the title bar close button, reports OK, so callers cannot
            // tell a selection from a plain close by DialogResult alone.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        #region 目录树设置

        /// <summary>
        /// 得到章节目录树
        /// </summary>
        /// <param name="id"></param>
        private delegate void GetDirectoryChild_Invoke(string id);
        private void AddDirectoryChild(string id)
        {
            // BeginInvoke queues the call on the window's message loop instead of running it
            // inside Load, so the lookup and tree building happen after the Load handler has
            // returned.
            BeginInvoke(new GetDirectoryChild_Invoke(GetDirectoryChild), new object[] { id });
        }

        /// <summary>
        /// 得到章节目录树节点
        /// </summary>
        /// <param name="id"></param>
        private void GetDirectoryChild(String id)
        {
            
            // The lookup runs synchronously on the UI thread, so the window does not respond until
            // it returns. Clearing the nodes first means a repeated call rebuilds the tree rather
            // than adding a second root.
            JsDirectory jsDirectory = resourceSearch.GetDirectoryByVersionID(id);
            tvwDirectory.Nodes.Clear();
            TreeNode node = new TreeNode(m_name);
            tvwDirectory.Nodes.Add(node);
            AddNode(node, jsDirectory.content);
            node.Expand();
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="list"></param>
        private void AddNode(TreeNode node, List<Directory> list)
        {
            // Walks depth first: each entry is added under node, and its own childnode list is
            // added under it before the next sibling.
            foreach (Directory directory in list)
            {
                TreeNode treeNode = new TreeNode(directory.jczjmlmc);

                treeNode.Tag = directory;
                node.Nodes.Add(treeNode);
                // Entries with children get image 0 (key file.png in treeImage) and leaves get
                // image 1 (content.png). The same index is used when selected, so the icon does
                // not change on selection.
                if (directory.childnode.Count > 0)
                {
                    treeNode.ImageIndex = 0;
                    treeNode.SelectedImageIndex = 0;
                    AddNode(treeNode, directory.childnode);
                }
                else {
                    treeNode.ImageIndex = 1;
                    treeNode.SelectedImageIndex = 1;
                }
               
                // Each node is expanded as it is added, and with the plus/minus buttons hidden the
                // whole tree stays open.
                treeNode.Expand();
            }
        }
        /// <summary>排序目录树
        /// </summary>
        /// <param name="oldlist"></param>
        /// <returns></returns>
        private List<Directory> SortDirectoryList(List<Directory> oldlist)
        {
            List<Directory> newList = new List<Directory>();
            for (int i = 0; i < oldlist.Count; i++)
            {
                if (newList.Count == 0)
                {
                    newList.Add(oldlist[i]);

                }
                else
                {
                    for (int j = 0; j < newList.Count; j++)
                    {
                        if (oldlist[i].jczjmlpx >= newList[j].jczjmlpx)
                        {
                            if (j + 1 > newList.Count - 1)
                            {
                                newList.Insert(j + 1, oldlist[i]);
                                break;
                            }
                            else if (oldlist[i].jczjmlpx <= newList[j + 1].jczjmlpx)
                            {
                                newList.Insert(j, oldlist[i]);
                            }
                        }
                        else
                        {
                            if (j - 1 < 0)
                            {
                                newList.Insert(0, oldlist[i]);
                                break;
                            }
                            else if (oldlist[i].jczjmlpx >= newList[j - 1].jczjmlpx)
                            {
                                newList.Insert(j, oldlist[i]);
                            }
                        }
                    }

                }
            }
            return newList;
        }
        #endregion
    }
}
