/*
 * Builds a tab's groups from the DataSet: the tab row's tab_Id selects one row in the groups
 * relation table, whose groups_Id picks the rows of the group table, each loaded by EGroup.Get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AddinUI.model
{
    internal class ETab
    {
        private IList<EGroup> _groups;

        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public IList<EGroup> Groups
        {
            get
            {
                return _groups;
            }

            set
            {
                _groups = value;
            }
        }

        /// <summary>
        /// 通过DataSet来初始化:
        /// 核心方法：会创建group列表
        /// </summary>
        public void Get(DataSet source, DataRow row)
        {
            //关系
            string csGroups = string.Format("{0}={1}", key.GroupRelationKey.Tab_Id, row[key.TabKey.Tab_Id]);
            DataRow[] cgroups = source.Tables[key.GroupRelationKey.TName].Select(csGroups);
            // Zero or several relation rows, or no matching group rows, leave Groups null.
            if (cgroups.Length == 1)
            {
                // Reads groups_Id through GroupKey, which holds the same column name as
                // GroupRelationKey.Groups_Id.
                string csgroup = string.Format("{0}={1}", key.GroupKey.Groups_Id, cgroups[0][key.GroupKey.Groups_Id]);
                DataRow[] _cGroup = source.Tables[key.GroupKey.TName].Select(csgroup);
                if (_cGroup.Length > 0)
                {
                    if (_groups == null)
                    {
                        _groups = new List<EGroup>();
                    }
                    EGroup groupTemp;
                    foreach (DataRow rowg in _cGroup)
                    {
                        groupTemp = new EGroup();
                        groupTemp.Get(source, rowg);
                        // Each group is added even when EGroup.Get returned early on a bad id,
                        // unlike items, which Valid filters.
                        _groups.Add(groupTemp);
                    }
                }
            }
        }
    }
}
