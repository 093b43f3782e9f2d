// Stand-in for Word's application, documents, ranges and find: a document is a .docx held in memory through
// DocumentFormat.OpenXml; its text is its paragraphs' text, each ended by a paragraph mark "\r".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>Word itself: its open documents (the last one is active) and the caret.</summary>
    public class ApplicationClass : Application
    {
        internal readonly List<DocumentClass> Docs = new List<DocumentClass>();

        public ApplicationClass() { Documents = new DocumentsClass(this); Selection = new SelectionClass(this); }

        /// <summary>
        /// This stub always reports "16.0". Real Word reports the version that is installed.
        /// </summary>
        public string Version => "16.0";
        /// <summary>
        /// This stub gives null when no document is open, unlike Word, which raises an error.
        /// </summary>
        public Document ActiveDocument => Docs.LastOrDefault();
        public Documents Documents { get; }
        public Selection Selection { get; }
    }

    public class DocumentsClass : Documents
    {
        private readonly ApplicationClass _app;
        private int _blanks;

        internal DocumentsClass(ApplicationClass app) { _app = app; }

        public int Count => _app.Docs.Count;

        /// <summary>
        /// The template, document type and visibility arguments are ignored here, so a new document
        /// is always one empty paragraph. Real Word builds the document from the given template.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var ms = new MemoryStream();
            using (var pkg = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
                pkg.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph()));
            return Activate(new DocumentClass(_app, ms, "文档" + ++_blanks));
        }

        /// <summary>
        /// Only FileName is used. Options such as ReadOnly, passwords and format, which Word
        /// honours, are ignored in this stub.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform) => Open((string)FileName);

        public Document OpenNoRepairDialog(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform) => Open((string)FileName);

        private Document Open(string fileName)
        {
            var ms = new MemoryStream();
            using (var f = File.OpenRead(fileName)) f.CopyTo(ms);
            return Activate(new DocumentClass(_app, ms, Path.GetFullPath(fileName)));
        }

        private Document Activate(DocumentClass doc) { _app.Docs.Add(doc); return doc; }
    }

    public class DocumentClass : Document
    {
        internal class Unit { public OpenXmlElement E; public int Pos, Len; }
        internal class Para { public W.Paragraph P; public int Pos; public string Text; public List<Unit> Units = new List<Unit>(); }

        private readonly ApplicationClass _app;
        private readonly WordprocessingDocument _pkg;
        internal int SelStart, SelEnd;

        internal DocumentClass(ApplicationClass app, MemoryStream ms, string fullName)
        {
            _app = app;
            ms.Position = 0;
            _pkg = WordprocessingDocument.Open(ms, true);
            FullName = fullName;
            StoryRanges = new StoryRangesClass(this);
        }

        public string FullName { get; private set; }
        public string Name => System.IO.Path.GetFileName(FullName);
        public string Path => System.IO.Path.IsPathRooted(FullName) ? System.IO.Path.GetDirectoryName(FullName) : "";
        public StoryRanges StoryRanges { get; }

        public Range Range(ref object Start, ref object End) => new RangeClass(this, Position(Start), Position(End));

        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks,
            ref object CompatibilityMode)
        {
            // FileFormat and the other options are ignored, so this stub always writes a .docx
            // package, whereas Word saves in the requested format.
            if (FileName is string file) FullName = System.IO.Path.GetFullPath(file);
            Save();
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // A document with no rooted path is closed here without saving, even when
            // wdSaveChanges is requested.
            if (SaveChanges != null && !(SaveChanges is Missing) && Convert.ToInt32(SaveChanges) == (int)WdSaveOptions.wdSaveChanges && Path != "") Save();
            _pkg.Dispose();
            _app.Docs.Remove(this);
        }

        private void Save()
        {
            lock (_pkg)
            {
                _pkg.MainDocumentPart.Document.Save();
                _pkg.Clone(FullName).Dispose();
            }
        }

        private static int? Position(object value)
        {
            if (value == null || value is Missing) return null;
            int pos = Convert.ToInt32(value);
            if (pos < 0) throw new ArgumentOutOfRangeException(nameof(value), "The value is out of range.");
            return pos;
        }

        private W.Body Body => _pkg.MainDocumentPart.Document.Body;

        /// <summary>The main story's paragraphs (text boxes excluded) with their text pieces: w:t, w:tab as "\t", w:br as "\v".</summary>
        private List<Para> Layout()
        {
            var list = new List<Para>();
            int pos = 0;
            foreach (var p in Body.Descendants<W.Paragraph>().Where(p => !p.Ancestors<W.TextBoxContent>().Any()))
            {
                var para = new Para { P = p, Pos = pos };
                var sb = new StringBuilder();
                foreach (var e in p.Descendants().Where(e => (e is W.Text || e is W.TabChar || e is W.Break) && e.Ancestors<W.Paragraph>().First() == p))
                {
                    string s = e is W.Text t ? t.Text : e is W.TabChar ? "\t" : "\v";
                    para.Units.Add(new Unit { E = e, Pos = sb.Length, Len = s.Length });
                    sb.Append(s);
                }
                para.Text = sb.ToString();
                pos += para.Text.Length + 1;
                list.Add(para);
            }
            return list;
        }

        internal string GetText()
        {
            lock (_pkg) return string.Concat(Layout().Select(p => p.Text + "\r"));
        }

        /// <summary>Inserts text at a character position; each "\r" in it ends a paragraph. Returns the inserted length.</summary>
        internal int Insert(int pos, string text)
        {
            text = text.Replace("\r\n", "\r").Replace('\n', '\r');
            lock (_pkg)
            {
                var paras = Layout();
                if (paras.Count == 0) { Body.PrependChild(new W.Paragraph()); paras = Layout(); }
                var p = paras.Last(x => x.Pos <= pos);
                int k = Math.Min(pos - p.Pos, p.Text.Length);
                var u = p.Units.LastOrDefault(x => x.Pos < k) ?? p.Units.FirstOrDefault();
                var t = u?.E as W.Text;
                int offset = t == null ? 0 : k - u.Pos;
                if (t == null)
                {
                    t = new W.Text();
                    if (u == null) p.P.AppendChild(new W.Run(t));
                    else if (u.Pos < k) u.E.InsertAfterSelf(t);
                    else u.E.InsertBeforeSelf(t);
                }
                t.Text = t.Text.Insert(offset, text);
                t.Space = SpaceProcessingModeValues.Preserve;
                SplitAtMarks(t, p.P);
            }
            if (SelStart > pos) SelStart += text.Length;
            if (SelEnd > pos) SelEnd += text.Length;
            return text.Length;
        }

        /// <summary>Splits the paragraph at each "\r" of the text: what follows goes, with the same formatting, into a new paragraph.</summary>
        private static void SplitAtMarks(W.Text t, W.Paragraph p)
        {
            for (int i; (i = t.Text.IndexOf('\r')) >= 0;)
            {
                var rest = (W.Text)t.CloneNode(true);
                rest.Text = t.Text.Substring(i + 1);
                t.Text = t.Text.Substring(0, i);
                OpenXmlElement cur = t, carry = rest;
                do
                {
                    var parent = cur.Parent;
                    var copy = parent.CloneNode(false);
                    foreach (var pr in parent.ChildElements.TakeWhile(c => c.LocalName.EndsWith("Pr"))) copy.AppendChild(pr.CloneNode(true));
                    copy.AppendChild(carry);
                    for (var n = cur.NextSibling(); n != null; n = cur.NextSibling()) { n.Remove(); copy.AppendChild(n); }
                    cur = parent;
                    carry = copy;
                } while (cur != p);
                p.InsertAfterSelf(carry);
                p.ParagraphProperties?.SectionProperties?.Remove();
                p = (W.Paragraph)carry;
                t = rest;
            }
        }

        /// <summary>Find (and replace) in [start, end]: the text, or with green set every stretch of green text (font colour 00FF00/008000 or green highlight).</summary>
        internal bool Find(int start, int end, string what, bool matchCase, bool green, string with, WdReplace replace)
        {
            lock (_pkg)
            {
                var cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                var hits = new List<(Para P, int A, int N)>();
                foreach (var p in Layout())
                {
                    var spans = new List<(int A, int N)>();
                    if (what != "")
                        for (int i = p.Text.IndexOf(what, cmp); i >= 0; i = p.Text.IndexOf(what, i + what.Length, cmp)) spans.Add((i, what.Length));
                    else if (green)
                        foreach (var u in p.Units.Where(u => u.Len > 0 && IsGreen(u.E.Parent)))
                            if (spans.Count > 0 && spans[spans.Count - 1].A + spans[spans.Count - 1].N == u.Pos) spans[spans.Count - 1] = (spans[spans.Count - 1].A, spans[spans.Count - 1].N + u.Len);
                            else spans.Add((u.Pos, u.Len));
                    hits.AddRange(spans.Where(s => p.Pos + s.A >= start && p.Pos + s.A + s.N <= end
                            && (!green || p.Units.Where(u => u.Pos < s.A + s.N && u.Pos + u.Len > s.A).All(u => IsGreen(u.E.Parent))))
                        .Select(s => (p, s.A, s.N)));
                }
                if (replace == WdReplace.wdReplaceOne && hits.Count > 1) hits.RemoveRange(1, hits.Count - 1);
                if (replace != WdReplace.wdReplaceNone)
                    for (int i = hits.Count - 1; i >= 0; i--) Replace(hits[i].P, hits[i].A, hits[i].N, with);
                return hits.Count > 0;
            }
        }

        private static void Replace(Para p, int a, int n, string with)
        {
            bool placed = false;
            foreach (var u in p.Units.Where(u => u.Pos < a + n && u.Pos + u.Len > a))
            {
                var run = u.E.Parent;
                if (u.E is W.Text t)
                {
                    int s = Math.Max(a - u.Pos, 0);
                    t.Text = t.Text.Remove(s, Math.Min(a + n, u.Pos + u.Len) - u.Pos - s).Insert(s, placed ? "" : with);
                    t.Space = SpaceProcessingModeValues.Preserve;
                }
                else
                {
                    if (!placed && with != "") u.E.InsertBeforeSelf(new W.Text(with) { Space = SpaceProcessingModeValues.Preserve });
                    u.E.Remove();
                }
                placed = true;
                if (run != null && run.ChildElements.All(c => c is W.RunProperties || c is W.Text x && x.Text == "")) run.Remove();
            }
        }

        private static bool IsGreen(OpenXmlElement run)
        {
            var rp = (run as W.Run)?.RunProperties;
            string color = rp?.Color?.Val?.Value;
            return color != null && (color.Equals("00FF00", StringComparison.OrdinalIgnoreCase) || color.Equals("008000", StringComparison.OrdinalIgnoreCase))
                || rp?.Highlight?.Val != null && rp.Highlight.Val.Value == W.HighlightColorValues.Green;
        }
    }

    /// <summary>A stretch of the main story; without bounds it follows the whole story as the text changes.</summary>
    public class RangeClass : Range
    {
        private readonly int? _start;
        private int? _end;
        internal readonly DocumentClass Doc;

        internal RangeClass(DocumentClass doc, int? start, int? end) { Doc = doc; _start = start; _end = end; Find = new FindClass(this); }

        public int End => Math.Min(_end ?? int.MaxValue, Doc.GetText().Length);
        public int Start => Math.Min(_start ?? 0, End);
        public string Text { get { int s = Start; return Doc.GetText().Substring(s, End - s); } }
        public Find Find { get; }

        public void InsertAfter(string Text)
        {
            int n = Doc.Insert(End, Text);
            if (_end != null) _end += n;
        }
    }

    public class FindClass : Find
    {
        private readonly RangeClass _range;

        internal FindClass(RangeClass range) { _range = range; }

        public string Text { get; set; } = "";
        public Font Font { get; } = new FontClass();
        public Replacement Replacement { get; } = new ReplacementClass();

        /// <summary>
        /// Unlike Word, a successful Execute here does not move the range onto the found text.
        /// Whole-word, wildcard, direction and wrap options are ignored. Only green is honoured as
        /// a format, and matches are sought within single paragraphs.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap,
            ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida,
            ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
        {
            var replace = Replace == null || Replace is Missing ? WdReplace.wdReplaceNone : (WdReplace)Convert.ToInt32(Replace);
            return _range.Doc.Find(_range.Start, _range.End, FindText as string ?? Text, MatchCase is bool b && b,
                Format is bool format && format && Font.ColorIndex == WdColorIndex.wdGreen, ReplaceWith as string ?? Replacement.Text, replace);
        }
    }

    public class FontClass : Font { public WdColorIndex ColorIndex { get; set; } }

    public class ReplacementClass : Replacement { public string Text { get; set; } = ""; }

    public class StoryRangesClass : StoryRanges
    {
        private readonly DocumentClass _doc;

        internal StoryRangesClass(DocumentClass doc) { _doc = doc; }

        /// <summary>
        /// This stub always reports one story and serves only the main text story. Word also counts
        /// other stories, such as headers or footnotes, when a document has them.
        /// </summary>
        public int Count => 1;
        public Range this[WdStoryType Index] => Index == WdStoryType.wdMainTextStory ? new RangeClass(_doc, null, null) : throw new ArgumentOutOfRangeException(nameof(Index));
    }

    /// <summary>The caret in the active document, kept within its text.</summary>
    public class SelectionClass : Selection
    {
        private readonly ApplicationClass _app;

        internal SelectionClass(ApplicationClass app) { _app = app; }

        private DocumentClass Doc => _app.Docs.LastOrDefault();
        private static int Clamp(int v, DocumentClass d) => Math.Max(0, Math.Min(v, d.GetText().Length));

        public int Start
        {
            get => Doc == null ? 0 : Clamp(Doc.SelStart, Doc);
            set { var d = Doc; if (d == null) return; d.SelStart = Clamp(value, d); if (d.SelEnd < d.SelStart) d.SelEnd = d.SelStart; }
        }

        public int End
        {
            get => Doc == null ? 0 : Math.Max(Clamp(Doc.SelEnd, Doc), Start);
            set { var d = Doc; if (d == null) return; d.SelEnd = Clamp(value, d); if (d.SelStart > d.SelEnd) d.SelStart = d.SelEnd; }
        }
    }
}
