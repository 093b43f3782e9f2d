using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 知识点查询结果，Success 表示查询成功
    /// </summary>
    public class JsKnowledgePoint : AbstractResponseJson
    {
        public bool Success { get; set; }

        public List<KnowledgePoint> content { get; set; }
    }
}
