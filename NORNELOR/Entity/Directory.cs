using System.Collections.Generic;

namespace NORNELOR.Entity
{
    /// <summary>
    /// 教材章节目录
    /// </summary>
    public class Directory
    {
        public string id { get; set; }

        /// <summary>
        /// 章节目录名称
        /// </summary>
        public string jczjmlmc { get; set; }

        /// <summary>
        /// 章节目录编号
        /// </summary>
        public string jczjmlbh { get; set; }

        /// <summary>
        /// 章节目录排序
        /// </summary>
        public int jczjmlpx { get; set; }

        public List<Directory> childnode { get; set; } = new List<Directory>();
    }
}
