namespace NORNELOR.Entity
{
    /// <summary>
    /// 代码表项（学段、年级、学科）
    /// </summary>
    public class Code
    {
        public string code { get; set; }

        public string codedesc { get; set; }
    }
}
