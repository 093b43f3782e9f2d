namespace NORNELOR.Entity
{
    /// <summary>
    /// 试卷库中的试卷
    /// </summary>
    public class PaperInfo
    {
        public string id { get; set; }

        /// <summary>
        /// 资源名称
        /// </summary>
        public string zymc { get; set; }

        /// <summary>
        /// 资源格式
        /// </summary>
        public string zygs { get; set; }

        public string xd { get; set; }

        public string km { get; set; }
    }
}
