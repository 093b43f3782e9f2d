/*
 * A DataSet with one table, "Question", whose five columns are added without a type and so hold
 * strings.
 */
using System.Data;

namespace NORNELOR.WordImport.DocParse.Models
{
    /// <summary>
    /// 试题树数据：QuestionType、TreeTitle、Title、Tag、ParentID
    /// </summary>
    public class QuestionData : DataSet
    {
        public QuestionData()
        {
            DataTable table = Tables.Add("Question");
            foreach (string column in new[] { "QuestionType", "TreeTitle", "Title", "Tag", "ParentID" })
                table.Columns.Add(column);
        }
    }
}
