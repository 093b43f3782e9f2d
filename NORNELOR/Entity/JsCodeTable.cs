using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 代码表查询结果
    /// </summary>
    public class JsCodeTable : AbstractResponseJson
    {
        public List<Code> content { get; set; }
    }
}
