/*
 * Inserts entities into one table of a local SQLite file by reflection: each non-null public
 * property becomes a column and a parameter of the same name. Subclasses only pass the table name,
 * and each insert or query opens and disposes its own connection through Open.
 */
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using NORNELOR.Utils;

namespace NORNELOR.WordImport.BLL
{
    /// <summary>
    /// 本地上传库 resupload.db3 中一张表的写入；实体的公共属性即表的列。
    /// 库由 CloudResource.DAL.BaseDAL 创建，这里只打开已有的库
    /// </summary>
    public abstract class BaseBLL
    {
        private readonly string _tableName;

        protected BaseBLL(string tableName)
        {
            _tableName = tableName;
        }

        /// <summary>
        /// 写入一行（值为 null 的属性不写），返回写入的行数
        /// </summary>
        public int AddEntity(object entity)
        {
            // For example, an entity with id null and mc "x" gives "insert into t_x (mc) values
            // (@mc)".
            var columns = entity.GetType().GetProperties().Where(p => p.GetValue(entity, null) != null).ToList();
            string sql = string.Format("insert into {0} ({1}) values ({2})", _tableName,
                string.Join(",", columns.Select(p => p.Name)), string.Join(",", columns.Select(p => "@" + p.Name)));
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = new SqliteCommand(sql, con))
            {
                foreach (var p in columns)
                {
                    cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(entity, null));
                }
                return cmd.ExecuteNonQuery();
            }
        }

        protected static SqliteConnection Open()
        {
            // FailIfMissing makes a missing file an error instead of silently creating an empty
            // database.
            SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(AppPath.StartupPath, "resupload.db3") + ";FailIfMissing=True");
            con.Open();
            return con;
        }
    }
}
