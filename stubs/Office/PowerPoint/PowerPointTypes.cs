// Stand-in for PowerPoint's interop types (Microsoft.Office.Interop.PowerPoint): only what FmPaperUpLoad names, so that it
// compiles; no job reaches it from Word, so nothing implements these.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface Application { Presentation ActivePresentation { get; } }

    public interface Presentation { void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts); }

    public enum PpSaveAsFileType { ppSaveAsDefault = 11 }
}
