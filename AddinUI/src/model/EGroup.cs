/*
 * Loads one ribbon group and its items from the DataSet. The group row's group_Id finds one row in
 * the ribbons relation table, whose ribbons_Id selects the item rows from the ribbon table. Each
 * item row becomes an ERibbon, and items without a name are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AddinUI.model
{
    internal class EGroup
    {
        /// <summary>
        /// Stays null until createRibbons runs, so a group without item rows has null Ribbons.
        /// </summary>
        private IList<ERibbon> _ribbons;

        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public int Sort { get; set; }
        public IList<ERibbon> Ribbons
        {
            get
            {
                return _ribbons;
            }

            set
            {
                _ribbons = value;
            }
        }

        /// <summary>
        /// 通过DataTble初始化
        /// </summary>
        internal void Get(DataSet source, DataRow groupdr)
        {
            if (groupdr == null)
            {
                return;
            }
            Guid id;
            // A non-GUID id leaves the whole group at its defaults.
            if (!Guid.TryParse(groupdr[key.GroupKey.Id].ToString(), out id))
            {
                return;
            }
            Id = id;
            DisplayName = groupdr[key.GroupKey.DisplayName].ToString();
            // int.Parse throws when the sort value is empty or not a whole number.
            Sort = int.Parse(groupdr[key.GroupKey.Sort].ToString());
            //ribbons
            string condition = string.Format("{0}={1}", key.GroupKey.Group_Id, groupdr[key.GroupKey.Group_Id]);
            DataRow[] ribbonRows = source.Tables[key.RibbonRelationKey.TName].Select(condition);
            // Zero relation rows, or more than one, leave the group without items.
            if (ribbonRows.Length != 1)
            {
                return;
            }
            string condition1 = string.Format("{0}={1}", key.RibbonRelationKey.Ribbons_Id, ribbonRows[0][key.RibbonRelationKey.Ribbons_Id]);
            DataRow[] ribbons = source.Tables[key.RibbonKey.TName].Select(condition1);
            if (ribbons.Length <= 0)
            {
                return;
            }
            createRibbons(source, ribbons);
        }

        private void createRibbons(DataSet source, DataRow[] ribbons)
        {
            if (_ribbons == null)
            {
                _ribbons = new List<ERibbon>();
            }
            ERibbon ribbon;
            foreach (DataRow row in ribbons)
            {
                ribbon = new ERibbon();
                ribbon.Get(source, row);
                if (ribbon.Valid())
                {
                    _ribbons.Add(ribbon);
                }
            }
        }
    }
}
