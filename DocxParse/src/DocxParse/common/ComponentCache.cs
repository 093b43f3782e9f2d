/*
 * Holds one shared ComponentCache whose SearchKey is chosen by subject id. Init must run before
 * Instance is read, or Instance stays null.
 */
using System;
using System.Windows.Forms;
using IAddin;
using NORNELOR.WordImport.Config;
using NORNELOR.WordImport.Config.Math;
using DocxParse.common;

namespace DocxParse.common
{
    /// <summary>
    /// 组件缓存
    /// </summary>
    public class ComponentCache
    {
        public static ComponentCache Instance;

        public SearchKey SearchKey { get; set; }

        /// <summary>
        /// Only the first call has any effect. A later call with another subject keeps the first
        /// SearchKey.
        /// </summary>
        public static void Init(String subject) 
        {
            if (Instance == null)
            {
                Instance = new ComponentCache();
                Instance.SearchKey = Instance.getSearchKey(subject);
            }
        }

        /// <summary>
        /// 获取相应的组件
        /// </summary>
        /// <returns></returns>
        private SearchKey getSearchKey(String subjectId)
        {
            // Only "math" maps to a key. Any other id, including null, leaves SearchKey null.
            switch (subjectId)
            {
                case "math":
                    return new SearchKeyMath(new MarkupTemplateMath());
            }
            return null;
        }
    }
}
