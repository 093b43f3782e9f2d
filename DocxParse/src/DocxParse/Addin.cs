/*
 * Ribbon click handlers that open the add-in's Word panes and the paper upload dialog. ToParse and
 * CreateExamination first call checkVersionEnable and build their pane only if it passes.
 * CreateQuestion and CreatePaper open their panes with no version check. Every pane goes through
 * the inherited ViewActivePane with a number and a caption. StartPaperUpLoad instead shows a modal
 * form built from the cached Word application and its active document.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using NORNELOR.Utils.Common;
using IAddin;
using System.Xml.XPath;

namespace DocxParse
{
    public class Addin : AbstractAddin
    {
        public void ToParse(object sender, RibbonControlEventArgs e)
        {
            // When no Word application is cached, the check returns false with no message, so the
            // click does nothing.
            if (checkVersionEnable())
            {
                DocxParse.controls.ParserResultView view = new DocxParse.controls.ParserResultView();
                ViewActivePane(view, 280, "试题导入"); 
            }
        }

        public void CreateExamination(object sender, RibbonControlEventArgs e)
        {
            if (checkVersionEnable())
            {
                DocxParse.controls.CreateExamination resource = new DocxParse.controls.CreateExamination();
                ViewActivePane(resource, 280, "试题录入");
            }
        }

        /// <summary>
        /// Returns true only when a Word application is cached and its Version is not exactly
        /// "12.0". That version gets an information box and false. Any other string, such as "14.0"
        /// or "16.0", passes.
        /// </summary>
        private Boolean checkVersionEnable()
        {
            if (OfficeCache.WordApplication != null)
            {
                String version = OfficeCache.WordApplication.Version;
                if (version.Equals("12.0"))
                {
                    WDMessageBox.ShowInformation("该功能当前暂不支持word 2007，您可以升级到word 2010或以上的版本来使用！");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public void CreateQuestion(object sender, RibbonControlEventArgs e)
        {
            try
            {
                DocxParse.controls.UCQuestions view = new DocxParse.controls.UCQuestions();
                ViewActivePane(view, 330, "试题库");
            }
            catch
            {
                // Rethrows unchanged, so a failure while building the pane reaches the ribbon
                // caller.
                throw;
            }  
        }

        public void CreatePaper(object sender, RibbonControlEventArgs e)
        {
            DocxParse.controls.UCPapers view = new DocxParse.controls.UCPapers();
            ViewActivePane(view, 330, "试卷库");
            
        }

        public void StartPaperUpLoad(object sender, RibbonControlEventArgs e)
        {
            CloudResource.Forms.FmPaperUpLoad upload = null;
            // With no cached application the click does nothing.
            if (IAddin.OfficeCache.WordApplication != null)
            {
                upload = new CloudResource.Forms.FmPaperUpLoad(OfficeCache.WordApplication, OfficeCache.WordApplication.ActiveDocument.Path, OfficeCache.WordApplication.ActiveDocument.Name);
                upload.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // ShowDialog blocks until the form closes, and only then is it disposed.
                upload.ShowDialog();
                upload.Dispose();
            }
        }
    }
}
