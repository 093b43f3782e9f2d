namespace NORNELOR.Entity
{
    /// <summary>
    /// 资源分类
    /// </summary>
    public class ResourceTypeChild
    {
        public string id { get; set; }

        /// <summary>
        /// 资源类目名称
        /// </summary>
        public string zylmmc { get; set; }
    }
}
