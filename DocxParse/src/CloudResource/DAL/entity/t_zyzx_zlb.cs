namespace CloudResource.DAL.entity
{
    /// <summary>
    /// 资料表
    /// </summary>
    public class t_zyzx_zlb
    {
        /// <summary>
        /// 资源名称
        /// </summary>
        public string zymc { get; set; }
        /// <summary>
        /// 资源类目
        /// </summary>
        public string zylm { get; set; }
        /// <summary>
        /// 资源格式（大写扩展名）
        /// </summary>
        public string zygs { get; set; }
    }
}
