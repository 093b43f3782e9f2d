/*
 * Holds the class and method names that ERibbon.ClickString splits from an item's click string.
 */
namespace AddinUI.model
{
    public class EClick
    {
        public string MethodName { get; set; }
        public string ClassFullName { get; set; }
    }
}
