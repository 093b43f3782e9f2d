/*
 * Loads one ribbon item from a row of the ribbon table, plus its nested items from the subribbon
 * table through the subribbons relation table. Nesting stops at one level because GetSub reads no
 * children. ClickString splits a handler path into the class and method parts stored in Click, and
 * EAddin later fills EntryDll and FolderName where they are empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AddinUI.model
{
    public class ERibbon
    {
        private IList<ERibbon> _ribbons;
        private string _clickString;

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }


        public string EntryDll { get; set; }

        public string FolderName { get; set; }

        public string type { get; set; }

        /// <summary>
        /// Created on first read, so callers get an empty list rather than null unless null was
        /// assigned.
        /// </summary>
        public IList<ERibbon> Ribbons
        {
            get
            {
                if (_ribbons == null)
                {
                    _ribbons = new List<ERibbon>();
                }
                return _ribbons;
            }
            set
            {
                _ribbons = value;
            }
        }

        public string ClickString
        {
            get
            {
                return _clickString;
            }
            set
            {
                _clickString = value;
                // Null or empty input keeps any Click set earlier.
                if (!string.IsNullOrEmpty(_clickString))
                {
                    if (Click == null)
                    {
                        Click = new EClick();
                    }
                    // For "Ns.Cls.Run" the last dot splits it into ClassFullName "Ns.Cls" and
                    // MethodName "Run"; a string without a dot creates Click but keeps its earlier
                    // names.
                    int index = _clickString.LastIndexOf(".");
                    if (index > -1)
                    {
                        Click.MethodName = _clickString.Substring(index + 1, _clickString.Length - index - 1);
                        Click.ClassFullName = _clickString.Substring(0, index);
                    }
                }
            }
        }

        public EClick Click { get; set; }

        public void Get(DataSet source, DataRow ribbondr)
        {
            if (ribbondr == null) { return; }
            Guid id;
            // A non-GUID id returns before any field is set, so Name stays empty and Valid reports
            // false.
            if (!Guid.TryParse(ribbondr[key.RibbonKey.Id].ToString(), out id)) { return; }
            DataColumnCollection columns = source.Tables[key.RibbonKey.TName].Columns;
            //VAL
            Id = id;
            Name = ribbondr[key.RibbonKey.Name].ToString();
            // The image and click columns are optional; missing ones leave the properties null.
            if (columns.IndexOf(key.RibbonKey.Image) > -1)
            {
                Image = ribbondr[key.RibbonKey.Image].ToString();
            }
            if (columns.IndexOf(key.RibbonKey.Click) > -1)
            {
                ClickString = ribbondr[key.RibbonKey.Click].ToString();
            }
            //Ribbons
            if (columns.IndexOf(key.RibbonKey.Ribbon_Id) == -1) { return; }
            string condition = string.Format("{0}={1}", key.RibbonKey.Ribbon_Id, ribbondr[key.RibbonKey.Ribbon_Id]);
            DataRow[] rows = source.Tables[key.RibbonItemsRelationKey.TName].Select(condition);
            // Exactly one relation row is needed; otherwise no nested items are read.
            if (rows.Length != 1) { return; }
            condition = string.Format("{0}={1}", key.RibbonItemsRelationKey.SubRibbons_Id, rows[0][key.RibbonItemsRelationKey.SubRibbons_Id]);
            DataRow[] subRibbons = source.Tables[key.RibbonKey.TNameSubRibbon].Select(condition);
            if (subRibbons.Length <= 0) { return; }
            createRibbons(source, subRibbons);
        }
        private void createRibbons(DataSet source, DataRow[] ribbons)
        {
            ERibbon subribbon;
            foreach (DataRow row in ribbons)
            {
                subribbon = new ERibbon();
                subribbon.GetSub(source, row);
                // Nested rows without a name are dropped, as at group level.
                if (subribbon.Valid())
                {
                    this.Ribbons.Add(subribbon);
                }
            }
        }
        private void GetSub(DataSet source, DataRow subRibbondr)
        {
            if (subRibbondr == null) { return; }
            Guid id;
            if (!Guid.TryParse(subRibbondr[key.RibbonKey.Id].ToString(), out id)) { return; }
            // The image and click columns are optional in the subribbon table too.
            DataColumnCollection columns = source.Tables[key.RibbonKey.TNameSubRibbon].Columns;
            //VAL
            Id = id;
            Name = subRibbondr[key.RibbonKey.Name].ToString();
            if (columns.IndexOf(key.RibbonKey.Image) > -1)
            {
                Image = subRibbondr[key.RibbonKey.Image].ToString();
            }
            if (columns.IndexOf(key.RibbonKey.Click) > -1)
            {
                ClickString = subRibbondr[key.RibbonKey.Click].ToString();
            }
        }

        /// <summary>
        /// 该ribbon实体，是否能有效的展示
        /// 
        /// 现在的判别标准仅仅是判别是否存在name信息
        /// </summary>
        public bool Valid()
        {
            return !string.IsNullOrEmpty(Name);
        }
    }
}
