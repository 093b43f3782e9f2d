// Stand-in for the DocX library (Novacode): a .docx held through DocumentFormat.OpenXml, with only
// the members the question-import engine calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Novacode
{
    public class DocX
    {
        private readonly string _path;
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly WordprocessingDocument _doc;

        private DocX(string path)
        {
            _path = path;
            byte[] data = File.ReadAllBytes(path);
            _stream.Write(data, 0, data.Length);
            _doc = WordprocessingDocument.Open(_stream, true);
        }

        public static DocX Load(string filename)
        {
            return new DocX(filename);
        }

        /// <summary>Writes the document back to the file it was loaded from.</summary>
        public void Save()
        {
            _doc.Save();
            File.WriteAllBytes(_path, _stream.ToArray());
        }

        /// <summary>Paragraphs of the body in document order.</summary>
        public List<Paragraph> Paragraphs
        {
            get { return _doc.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().Select(p => new Paragraph(p)).ToList(); }
        }

        /// <summary>Images of the main document.</summary>
        public List<Image> Images
        {
            get { return _doc.MainDocumentPart.ImageParts.Select(p => new Image(p)).ToList(); }
        }
    }

    public class Paragraph
    {
        private readonly W.Paragraph _p;

        internal Paragraph(W.Paragraph p)
        {
            _p = p;
        }

        /// <summary>Text elements (text and formula text) of this paragraph, not of nested ones.</summary>
        private List<OpenXmlLeafTextElement> texts()
        {
            return _p.Descendants<OpenXmlLeafTextElement>()
                .Where(t => (t is W.Text || t is DocumentFormat.OpenXml.Math.Text) && t.Ancestors<W.Paragraph>().First() == _p).ToList();
        }

        public string Text
        {
            get { return string.Concat(texts().Select(t => t.Text)); }
        }

        /// <summary>
        /// This stub has no track-changes or formatting parameters, which the DocX library's
        /// InsertText offers. Here the text only ever goes into an existing text element, or into a
        /// new run at the end.
        /// </summary>
        public void InsertText(int index, string value)
        {
            int pos = 0;
            List<OpenXmlLeafTextElement> list = texts();
            foreach (OpenXmlLeafTextElement t in list)
            {
                if (index <= pos + t.Text.Length)
                {
                    setText(t, t.Text.Insert(index - pos, value));
                    return;
                }
                pos += t.Text.Length;
            }
            _p.AppendChild(new W.Run(new W.Text(value) { Space = SpaceProcessingModeValues.Preserve }));
        }

        public void RemoveText(int index, int count)
        {
            int pos = 0;
            foreach (OpenXmlLeafTextElement t in texts())
            {
                int len = t.Text.Length;
                int from = System.Math.Max(index, pos), to = System.Math.Min(index + count, pos + len);
                if (from < to)
                    setText(t, t.Text.Remove(from - pos, to - from));
                pos += len;
            }
        }

        private static void setText(OpenXmlLeafTextElement t, string text)
        {
            t.Text = text;
            if (t is W.Text wt)
                wt.Space = SpaceProcessingModeValues.Preserve;
        }
    }

    public class Image
    {
        private readonly ImagePart _part;

        internal Image(ImagePart part)
        {
            _part = part;
        }

        public string FileName
        {
            get { return Path.GetFileName(_part.Uri.OriginalString); }
        }

        public Stream GetStream()
        {
            return _part.GetStream(FileMode.Open, FileAccess.Read);
        }
    }
}
