/*
 * Binds BaseBLL's reflective insert to the resource permission table, adding nothing else.
 */
namespace NORNELOR.WordImport.BLL
{
    /// <summary>
    /// 资料权限表 t_zyzx_tob_zlb_qx
    /// </summary>
    public class zyzx_zlbqxBLL : BaseBLL
    {
        public zyzx_zlbqxBLL() : base("t_zyzx_tob_zlb_qx")
        {
        }
    }
}
