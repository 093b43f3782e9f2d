/*
 * Ribbon table and column names read by ERibbon.Get and GetSub, where the image and click columns
 * are optional.
 */
using System;

namespace AddinUI.key
{
    public class RibbonKey
    {
        public const string TName = "ribbon";
        public const string Id = "id";
        public const string Name = "name";
        public const string Image = "image";
        public const string Click = "click";
        public const string Type = "type";
        public const string EntryDll = "entrydll";
        public const string Ribbons_Id = "ribbons_Id";
        public const string Ribbon_Id = "ribbon_Id";
        public const string SubRibbons_Id = "subribbons_Id";
        /// <summary>
        /// Nested items live in their own table but are read with the same column names as the
        /// ribbon table.
        /// </summary>
        public const string TNameSubRibbon = "subribbon";
    }
}
