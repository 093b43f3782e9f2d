using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 章节目录查询结果
    /// </summary>
    public class JsDirectory : AbstractResponseJson
    {
        public List<Directory> content { get; set; }
    }
}
