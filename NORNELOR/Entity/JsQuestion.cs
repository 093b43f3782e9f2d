using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 试题库分页查询结果，total 为总条数
    /// </summary>
    public class JsQuestion : AbstractResponseJson
    {
        public List<QuestionInfo> content { get; set; }

        public int total { get; set; }
    }
}
