/*
 * Copies each image part of the loaded Word document into SaveToFolderPath, keeping the image's
 * own file name. Set SaveToFolderPath before calling Start, because Start checks that folder and
 * then creates every file in it.
 */
using System.IO;
using Novacode;
using NORNELOR.Utils.Common;

namespace NORNELOR.WordImport.DocParse
{
    /// <summary>
    /// 截图：把文档中的图片写入目录
    /// </summary>
    public class ImageSnaper
    {
        private readonly DocX _docx;

        public ImageSnaper(DocX docx)
        {
            _docx = docx;
        }

        /// <summary>
        /// 图片保存目录
        /// </summary>
        public string SaveToFolderPath { get; set; }

        public void Start()
        {
            DirectoryEx.Check(SaveToFolderPath);
            foreach (Image image in _docx.Images)
            {
                using (Stream source = image.GetStream())
                using (FileStream target = File.Create(Path.Combine(SaveToFolderPath, image.FileName)))
                {
                    source.CopyTo(target);
                }
            }
        }
    }
}
