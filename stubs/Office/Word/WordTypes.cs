// Stand-in for Word's interop types (Microsoft.Office.Interop.Word): the interfaces and enums the project calls.
// The interfaces are [ComImport] as in Word's interop assembly, so callers may omit optional
// parameters and pass values where Word declares `ref object`; plain classes implement them (WordDocument.cs).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport, Guid("52e4f26a-5c08-435b-ba2c-e268e9885247")]
    public interface _Application
    {
        string Version { get; }
        Document ActiveDocument { get; }
        Documents Documents { get; }
        Selection Selection { get; }
    }

    /// <summary>
    /// Unlike Word's interop assembly, where Application carries a CoClass attribute so that `new
    /// Application()` starts Word, this interface has none and cannot be created with new.
    /// </summary>
    [ComImport, Guid("a079cae1-f65b-45ff-adca-8b880afe9d80")]
    public interface Application : _Application { }

    [ComImport, Guid("0ac76875-f1b7-48bc-bd16-e4d2ecdd5b55")]
    public interface Documents
    {
        int Count { get; }
        Document Add([Optional] ref object Template, [Optional] ref object NewTemplate, [Optional] ref object DocumentType, [Optional] ref object Visible);
        Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform);
        Document OpenNoRepairDialog(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform);
    }

    [ComImport, Guid("a7574c5f-6526-4eb1-8a0e-581152281950")]
    public interface Document
    {
        string FullName { get; }
        string Name { get; }
        string Path { get; }
        StoryRanges StoryRanges { get; }
        Range Range([Optional] ref object Start, [Optional] ref object End);
        void SaveAs2([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments, [Optional] ref object Password,
            [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword, [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts,
            [Optional] ref object SaveNativePictureFormat, [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding,
            [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding, [Optional] ref object AddBiDiMarks,
            [Optional] ref object CompatibilityMode);
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("17617451-8a31-46aa-9cfa-cfe119b30ecb")]
    public interface Range
    {
        /// <summary>
        /// In Word, Range.Text, Start and End can all be set, so a range's text can be replaced or
        /// the range moved; this stub gives them only getters, which leaves InsertAfter and Find
        /// replacement as the ways to change text.
        /// </summary>
        string Text { get; }
        int Start { get; }
        int End { get; }
        Find Find { get; }
        void InsertAfter(string Text);
    }

    [ComImport, Guid("65aba424-95db-4ea6-845f-c383765f6e0e")]
    public interface Find
    {
        string Text { get; set; }
        Font Font { get; }
        Replacement Replacement { get; }
        bool Execute([Optional] ref object FindText, [Optional] ref object MatchCase, [Optional] ref object MatchWholeWord, [Optional] ref object MatchWildcards,
            [Optional] ref object MatchSoundsLike, [Optional] ref object MatchAllWordForms, [Optional] ref object Forward, [Optional] ref object Wrap,
            [Optional] ref object Format, [Optional] ref object ReplaceWith, [Optional] ref object Replace, [Optional] ref object MatchKashida,
            [Optional] ref object MatchDiacritics, [Optional] ref object MatchAlefHamza, [Optional] ref object MatchControl);
    }

    [ComImport, Guid("0404193c-de2b-4c3e-880c-92ca5047e66e")]
    public interface Font { WdColorIndex ColorIndex { get; set; } }

    [ComImport, Guid("712095e7-e291-4a9f-8268-fbab052d5fd7")]
    public interface Replacement { string Text { get; set; } }

    [ComImport, Guid("f8670111-2911-4100-951d-805abe04895b")]
    public interface StoryRanges
    {
        int Count { get; }
        Range this[WdStoryType Index] { get; }
    }

    [ComImport, Guid("8081d96c-7d08-459f-b991-c2d2edbb9e7c")]
    public interface Selection
    {
        int Start { get; set; }
        int End { get; set; }
    }

    public enum WdStoryType { wdMainTextStory = 1 }
    /// <summary>
    /// Word's WdSaveOptions also has wdPromptToSaveChanges (-2); this stub declares only the two
    /// values shown.
    /// </summary>
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1 }
    public enum WdColorIndex { wdAuto = 0, wdGreen = 11 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdSaveFormat { wdFormatXMLDocument = 12, wdFormatDocumentDefault = 16 }
    public enum WdCompatibilityMode { wdWord2007 = 12, wdWord2010 = 14, wdCurrent = 65535 }
}
