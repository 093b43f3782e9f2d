/*
 * Runs one SQL statement against the local SQLite upload database, creating the database and
 * running its schema script first when the file does not exist yet.
 */
using System.IO;
using DocxParse.common;
using Mono.Data.Sqlite;
using NORNELOR.Utils;

namespace CloudResource.DAL
{
    /// <summary>
    /// 程序目录下的本地上传库 resupload.db3；库不存在时按本程序集目录下的 resupload.sql 创建
    /// </summary>
    public static class BaseDAL
    {
        /// <summary>
        /// 执行一条 SQL，返回受影响的行数
        /// </summary>
        public static int Execute(string sql)
        {
            string dbPath = Path.Combine(AppPath.StartupPath, GlobalPaper.DBName);
            // The file is checked before Open because opening creates an empty database file;
            // checking afterwards would skip the schema.
            bool isNew = !File.Exists(dbPath);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + dbPath))
            {
                con.Open();
                if (isNew)
                {
                    string schema = Path.Combine(Path.GetDirectoryName(typeof(BaseDAL).Assembly.Location), "resupload.sql");
                    Run(con, File.ReadAllText(schema));
                }
                return Run(con, sql);
            }
        }

        private static int Run(SqliteConnection con, string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, con))
            {
                // Returns the rows affected by the given statement; the count from the schema
                // script is discarded.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
