/*
 * Tab table and column names; tab_Id leads to the groups relation row, and displayname is
 * optional.
 */
namespace AddinUI.key
{
    public class TabKey
    {
        public const string TName = "tab";
        public const string Id = "id";
        public const string DisplayName = "displayname";
        public const string Description = "description";
        public const string Tab_Id = "tab_Id";
    }
}
