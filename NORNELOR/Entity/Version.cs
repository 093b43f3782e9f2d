namespace NORNELOR.Entity
{
    /// <summary>
    /// 教材（册别）
    /// </summary>
    public class Version
    {
        public string id { get; set; }

        /// <summary>
        /// 教材册别
        /// </summary>
        public string jccb { get; set; }
    }
}
