using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 教材查询结果
    /// </summary>
    public class JsVersion : AbstractResponseJson
    {
        public List<Version> content { get; set; }
    }
}
