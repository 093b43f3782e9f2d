/*
 * Feeds the import UI with knowledge points, textbook editions, volumes and chapter trees from the
 * resource service. Knowledge-point lookups go through Checked, so callers always get an object
 * back. The other queries use a RestHelper instance and either return its result or fill a
 * ComboBox or TreeNode directly.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NORNELOR.Entity;

namespace NORNELOR.WordImport.DAL
{
    /// <summary>
    /// 知识点、教材版本、教材册别及章节目录的查询
    /// </summary>
    public class RestResSynBLL
    {
        private readonly RestHelper _restHelper = new RestHelper();

        /// <summary>
        /// 按关键字搜索学段、学科下的知识点，结果含各知识点的下级
        /// </summary>
        public JsKnowledgePoint GetKnowledgePointByInfo(string keyword, string xd, string km)
        {
            // A failed call comes back as an empty JsKnowledgePoint, not null.
            return Checked(RestHelper.Get<JsKnowledgePoint>("zyzx/client/searchKnowledgePoint", "xd", xd, "km", km, "keyword", keyword));
        }

        /// <summary>
        /// 获取知识点的下一级，id 为空时获取第一级
        /// </summary>
        public JsKnowledgePoint GetKnowledgePointByIDInfo(string xd, string km, string id)
        {
            return Checked(RestHelper.Get<JsKnowledgePoint>("zyzx/client/getKnowledgePoint", "xd", xd, "km", km, "id", id));
        }

        /// <summary>
        /// 将学段、年级、学科下的教材版本填入下拉框
        /// </summary>
        public void GetIssuerChild(string studysection, string grade, string subject, ComboBox combox)
        {
            JsIssuer issuers = _restHelper.GetIssuerByCondition(studysection, grade, subject);
            // The list is cleared first and the "0" placeholder added, so a failed lookup leaves
            // only the placeholder.
            combox.Items.Clear();
            combox.Items.Add(new ComBoxItem("0", "---请选择---"));
            if (issuers != null)
            {
                foreach (Issuer issuer in issuers.content)
                {
                    combox.Items.Add(new ComBoxItem(issuer.id, issuer.jcbbmc));
                }
            }
        }

        /// <summary>
        /// 获取教材版本下的教材（册别）
        /// </summary>
        public JsVersion GetJCXXChild(string id)
        {
            return _restHelper.GetVersionByIssuer(id);
        }

        /// <summary>
        /// 将教材的章节目录加到节点下，子节点的 Tag 为 Directory
        /// </summary>
        public void GetDirectoryChild(string id, TreeNode node)
        {
            JsDirectory directory = _restHelper.GetDirectoryByVersionID(id);
            if (directory != null)
            {
                AddNode(node, directory.content);
            }
            // The node is expanded even when the request failed; in that case it just gains no
            // children.
            node.Expand();
        }

        /// <summary>
        /// Copies the chapter tree recursively, depth first. Each Directory becomes a node tagged
        /// with itself, and its childnode list is added under that node.
        /// </summary>
        private static void AddNode(TreeNode node, List<Directory> list)
        {
            foreach (Directory directory in list)
            {
                TreeNode child = new TreeNode(directory.jczjmlmc) { Tag = directory };
                node.Nodes.Add(child);
                AddNode(child, directory.childnode);
            }
        }

        private static JsKnowledgePoint Checked(JsKnowledgePoint result)
        {
            if (result == null)
            {
                return new JsKnowledgePoint();
            }
            // Success is set to true for any non-null result; the null case gets a new default
            // instance instead.
            result.Success = true;
            return result;
        }
    }
}
