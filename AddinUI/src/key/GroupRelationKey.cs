/*
 * Names of the relation table joining a tab's tab_Id to a groups_Id.
 */
namespace AddinUI.key
{
    class GroupRelationKey
    {
        public const string TName = "groups";
        public const string Groups_Id = "groups_Id";
        public const string Tab_Id = "tab_Id";
    }
}
