namespace NORNELOR.Entity
{
    /// <summary>
    /// 教材版本
    /// </summary>
    public class Issuer
    {
        public string id { get; set; }

        /// <summary>
        /// 教材版本名称
        /// </summary>
        public string jcbbmc { get; set; }
    }
}
