namespace CloudResource.DAL.entity
{
    /// <summary>
    /// 资料从表
    /// </summary>
    public class t_zyzx_zl_cb
    {
        /// <summary>
        /// 资料表ID
        /// </summary>
        public int zlid { get; set; }
        /// <summary>
        /// 资源积分，未填时为空
        /// </summary>
        public string zyjf { get; set; }
        /// <summary>
        /// 学段
        /// </summary>
        public string xd { get; set; }
        /// <summary>
        /// 年级
        /// </summary>
        public string nj { get; set; }
        /// <summary>
        /// 科目
        /// </summary>
        public string km { get; set; }
        /// <summary>
        /// 教材版本ID，未选时为空
        /// </summary>
        public long? jcbbid { get; set; }
        /// <summary>
        /// 教材（册别）ID，未选时为空
        /// </summary>
        public long? jcid { get; set; }
        /// <summary>
        /// 教材章节目录ID，未选时为空
        /// </summary>
        public long? jcmlid { get; set; }
    }
}
