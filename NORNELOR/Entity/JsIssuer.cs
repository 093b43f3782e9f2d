using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 教材版本查询结果
    /// </summary>
    public class JsIssuer : AbstractResponseJson
    {
        public List<Issuer> content { get; set; }
    }
}
