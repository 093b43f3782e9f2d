/*
 * Group table and column names; Groups_Id ties groups to a tab's relation row, Group_Id to the
 * ribbon relation.
 */
namespace AddinUI.key
{
    class GroupKey
    {
        public const string TName = "group";
        public const string Id = "id";
        public const string Sort = "sort";
        public const string DisplayName = "displayname";
        public const string Groups_Id = "groups_Id";
        public const string Group_Id = "group_Id";
    }
}
