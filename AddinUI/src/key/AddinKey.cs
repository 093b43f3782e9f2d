/*
 * Name of the add-in table and its entry DLL column, read by EAddin.Get.
 */
namespace AddinUI.key
{
    class AddinKey
    {
        public const string TName = "addin";
        public const string EntryDll = "entrydll";
    }
}
