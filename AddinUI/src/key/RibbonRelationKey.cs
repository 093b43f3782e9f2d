/*
 * Relation table joining a group's group_Id to the ribbons_Id of its ribbon rows.
 */
namespace AddinUI.key
{
    public class RibbonRelationKey
    {
        public const string TName = "ribbons";
        public const string Ribbons_Id = "ribbons_Id";
        public const string Group_Id = "group_Id";
    }
}
