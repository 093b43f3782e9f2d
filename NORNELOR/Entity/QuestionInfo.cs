using System.Collections.Generic;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 试题库中的试题
    /// </summary>
    public class QuestionInfo
    {
        public string id { get; set; }

        /// <summary>
        /// 题型
        /// </summary>
        public string tx { get; set; }

        /// <summary>
        /// 题干
        /// </summary>
        public string tg { get; set; }

        /// <summary>
        /// 选项
        /// </summary>
        public List<string> xx { get; set; }

        /// <summary>
        /// 答案
        /// </summary>
        public string da { get; set; }

        /// <summary>
        /// 解析
        /// </summary>
        public string jx { get; set; }
    }
}
