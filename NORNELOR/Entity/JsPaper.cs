using System.Collections.Generic;
using NORNELOR.Tools;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 试卷库分页查询结果，total 为总条数
    /// </summary>
    public class JsPaper : AbstractResponseJson
    {
        public List<PaperInfo> content { get; set; }

        public int total { get; set; }
    }
}
