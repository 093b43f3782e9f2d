namespace CloudResource.DAL.entity
{
    /// <summary>
    /// 资料权限表
    /// </summary>
    public class t_zyzx_tob_zlb_qx
    {
        /// <summary>
        /// 资料表ID
        /// </summary>
        public int zyid { get; set; }
        /// <summary>
        /// 共享范围 01 不共享 02 校内共享 03 局内共享 04 全市共享
        /// </summary>
        public string zysyfwlx { get; set; }
    }
}
