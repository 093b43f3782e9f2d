/*
 * Relation table joining a ribbon's ribbon_Id to the subribbons_Id of its nested items.
 */
namespace AddinUI.key
{
    class RibbonItemsRelationKey
    {
        public const string TName = "subribbons";
        public const string Ribbon_Id = "ribbon_Id";
        public const string SubRibbons_Id = "subribbons_Id";
    }
}
