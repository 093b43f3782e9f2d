using System.Collections.Generic;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 知识点
    /// </summary>
    public class KnowledgePoint
    {
        public string id { get; set; }

        /// <summary>
        /// 知识点名称
        /// </summary>
        public string zsdmc { get; set; }

        public List<KnowledgePoint> childnode { get; set; } = new List<KnowledgePoint>();
    }
}
