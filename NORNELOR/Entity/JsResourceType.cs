using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 资源分类查询结果
    /// </summary>
    public class JsResourceType : AbstractResponseJson
    {
        public List<ResourceTypeChild> content { get; set; }
    }
}
