/*
 * Binds BaseBLL's reflective insert to the resource child table, nothing more.
 */
namespace NORNELOR.WordImport.BLL
{
    /// <summary>
    /// 资料从表 t_zyzx_zl_cb
    /// </summary>
    public class zyzx_zlcbBLL : BaseBLL
    {
        public zyzx_zlcbBLL() : base("t_zyzx_zl_cb")
        {
        }
    }
}
