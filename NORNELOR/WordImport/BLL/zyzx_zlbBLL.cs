/*
 * Inserts into the main resource table and reads back its highest id.
 */
using System;
using Mono.Data.Sqlite;

namespace NORNELOR.WordImport.BLL
{
    /// <summary>
    /// 资料表 t_zyzx_zlb
    /// </summary>
    public class zyzx_zlbBLL : BaseBLL
    {
        public zyzx_zlbBLL() : base("t_zyzx_zlb")
        {
        }

        /// <summary>
        /// 最新资料的ID，供从表、权限表关联
        /// </summary>
        public int GetMaxID()
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = new SqliteCommand("select max(id) from t_zyzx_zlb", con))
            {
                // This runs on a new connection, separate from AddEntity's, so the insert must
                // already have finished.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
