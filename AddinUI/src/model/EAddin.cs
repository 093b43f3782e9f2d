/*
 * Builds an add-in's ribbon layout, tabs holding groups holding ribbon items, from a DataSet whose
 * tables carry the names in the key classes, and merges other add-ins' layouts into it. Get fills
 * the tabs, and each ETab fills its own groups and items in turn. Merge first stamps each item
 * with its add-in's entry DLL and folder where it has none, then adds groups and items from other
 * add-ins into tabs with the same id. That order matters: items moved into this add-in keep the
 * DLL of the add-in they came from.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AddinUI.model
{
    class EAddin
    {
        private IList<ETab> _tabs = new List<ETab>();

        public IList<ETab> Tabs
        {
            get
            {
                return _tabs;
            }

            set
            {
                _tabs = value;
            }
        }
        /// <summary>
        /// Default DLL for items that name none; Get takes it from the first row of the addin
        /// table.
        /// </summary>
        private string _entryDll;

        public string EntryDll
        {
            get
            {
                return _entryDll;
            }

            set
            {
                _entryDll = value;
            }
        }
        /// <summary>
        /// Default folder for items that name none; set only through FolderName.
        /// </summary>
        private string _folderName;

        public string FolderName
        {
            get
            {
                return _folderName;
            }

            set
            {
                _folderName = value;
            }
        }

        /// <summary>
        /// 通过DataTable信息创建Addin
        /// </summary>
        public EAddin Get(DataSet source)
        {
            // A missing or empty addin table leaves _entryDll as it was.
            if (source.Tables.IndexOf(key.AddinKey.TName) > -1)
            {
                DataRowCollection addinRows = source.Tables[key.AddinKey.TName].Rows;
                if (addinRows.Count > 0)
                {
                    _entryDll = addinRows[0][key.AddinKey.EntryDll].ToString();
                }
            }

            //创建tab
            if (source.Tables.IndexOf(key.TabKey.TName) == -1)
            {
                // Without a tab table the addin keeps only its entry DLL, and Tabs stays empty.
                return this;
            }
            // Each tab row becomes an ETab; rows whose id is not a GUID are skipped.
            foreach (DataRow dr in source.Tables[key.TabKey.TName].Rows)
            {
                //ID
                Guid id;
                if (!Guid.TryParse(dr[key.TabKey.Id].ToString(), out id))
                {
                    continue;
                }
                //DisplayName
                string displayName = "";
                // A missing displayname column or an empty value falls back to the fixed default
                // name.
                if (source.Tables[key.TabKey.TName].Columns.IndexOf(key.TabKey.DisplayName) != -1)
                {
                    displayName = dr[key.TabKey.DisplayName].ToString();
                }
                ETab entityTab = new ETab()
                {
                    Id = id,
                    DisplayName = string.IsNullOrEmpty(displayName) ? "资源工具" : displayName,
                };
                // ETab.Get uses this row's tab_Id to find the tab's groups.
                entityTab.Get(source, dr);
                _tabs.Add(entityTab);
            }
            // Returns this, so new EAddin().Get(data) builds and loads in one expression.
            return this;
        }
        //增补对外部dll资源的绑定
        private void bindEntryDlls(IList<EAddin> eAddins)
        {
            // This add-in is stamped too, so its own items get its defaults before items from
            // others join it.
            bindEntryDll(this);
            if (eAddins == null)
            {
                return;
            }

            foreach (EAddin eAddin in eAddins)
            {
                bindEntryDll(eAddin);
            }
        }
        private void bindEntryDll(EAddin addin)
        {
            foreach (ETab eTab in addin.Tabs)
            {
                foreach (EGroup eGroup in eTab.Groups)
                {
                    foreach (ERibbon eRibbon in eGroup.Ribbons)
                    {
                        // Only empty values are filled, so a DLL or folder an item already has
                        // wins over the add-in default; one level of nested items is covered
                        // below.
                        if (string.IsNullOrEmpty(eRibbon.EntryDll)
                            && !string.IsNullOrEmpty(addin._entryDll))
                        {
                            eRibbon.EntryDll = addin._entryDll;
                        }
                        if (string.IsNullOrEmpty(eRibbon.FolderName)
                            && !string.IsNullOrEmpty(addin._folderName))
                        {
                            eRibbon.FolderName = addin._folderName;
                        }
                        foreach (ERibbon subRibbon in eRibbon.Ribbons)
                        {
                            if (string.IsNullOrEmpty(subRibbon.EntryDll)
                                && !string.IsNullOrEmpty(addin._entryDll))
                            {
                                subRibbon.EntryDll = addin._entryDll;
                            }
                            if (string.IsNullOrEmpty(subRibbon.FolderName)
                                && !string.IsNullOrEmpty(addin._folderName))
                            {
                                subRibbon.FolderName = addin._folderName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 在这个函数中，完成对tab的合并；
        /// 对group的合并
        /// 对ribbon的合并
        /// </summary>
        internal void Merge(IList<EAddin> eAddins)
        {
            //先补充该过程：对外部dll资源路径的绑定
            bindEntryDlls(eAddins);

            // With no other add-ins only the bind step above has any effect.
            if (eAddins == null)
            {
                return;
            }
            foreach (EAddin eAddin in eAddins)
            {
                // Only tabs whose id already exists here are merged; a tab found only in another
                // add-in is not added.
                foreach (ETab eTab in eAddin.Tabs)
                {
                    Guid tabId = eTab.Id;
                    foreach (ETab currentTab in _tabs)
                    {
                        if (!tabId.Equals(currentTab.Id))
                        {
                            continue;
                        }

                        //执行group的合并
                        foreach (EGroup eGroup in eTab.Groups)
                        {
                            // groupIndex keeps the snapshot's index aligned with currentTab.Groups, which
                            // has the same order.
                            IList<EGroup> currentGroups = currentTab.Groups.ToList();
                            int groupIndex = 0;
                            bool isIn = false;
                            // For example, with current groups A, B and incoming groups B, C: B
                            // matches at groupIndex 1, so its items are appended to the current B,
                            // while C matches nothing and is appended whole, giving A, B, C.
                            foreach (EGroup cGroup in currentGroups)
                            {
                                if (eGroup.Id.Equals(cGroup.Id))
                                {
                                    //存在相同的ID
                                    //查看当前是否有一样的ribb
                                    foreach (ERibbon eRibbon in eGroup.Ribbons)
                                    {
                                        // Items are appended without a duplicate check, so an item
                                        // present in both groups appears twice.
                                        currentTab.Groups[groupIndex].Ribbons.Add(eRibbon);
                                    }
                                    isIn = true;
                                }
                                groupIndex++;
                            }

                            if (!isIn)
                            {
                                // The incoming group object itself is added, so both add-ins then
                                // share the same instance.
                                currentTab.Groups.Add(eGroup);
                            }
                        }
                    }
                }
            }
        }
    }
}
