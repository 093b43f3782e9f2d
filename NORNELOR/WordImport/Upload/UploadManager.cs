/*
 * Checks that an examination can be uploaded. It then, on a background thread, gathers the
 * examination's image files and a questions.json into a folder, zips the folder and posts the zip
 * to the "zyzx/client/saveSt" endpoint. Progress goes to an optional ProgressView. Call
 * SetProgress before Upload so that progress and error messages reach that window. Upload returns
 * false with Error set when a precondition fails. If the run itself fails, Error is replaced with
 * the exception message.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using NORNELOR.Tools;
using NORNELOR.Utils;
using NORNELOR.Utils.Common;
using NORNELOR.Utils.form;
using NORNELOR.WordImport.DocParse.Entities;

namespace NORNELOR.WordImport.Upload
{
    /// <summary>
    /// 试题上传：试题（questions.json）和图片（images）打包后上传到资源服务
    /// </summary>
    public class UploadManager
    {
        private class SaveResponse : AbstractResponseJson
        {
        }

        /// <summary>
        /// IntPtr.Zero, or any handle that is not a ProgressView, makes Control.FromHandle give no
        /// view, so progress is not shown.
        /// </summary>
        private IntPtr _progress = IntPtr.Zero;

        /// <summary>
        /// 不能上传的原因
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// 显示进度的窗口
        /// </summary>
        public void SetProgress(IntPtr handle)
        {
            _progress = handle;
        }

        /// <summary>
        /// 开始上传，不能上传时返回false；上传在后台线程中进行，开始时调用before，结束时调用callback
        /// </summary>
        public bool Upload(Examination examination, Action before, Action callback)
        {
            // The checks run in this order, and only the first failing one sets Error: no
            // questions, then a missing school stage or subject (XD, KM), then a missing save
            // location.
            if (examination == null || examination.Questions.Count == 0)
                Error = "没有可上传的试题！";
            else if (string.IsNullOrEmpty(examination.XD) || string.IsNullOrEmpty(examination.KM))
                Error = "请先设置学段和学科！";
            else if (string.IsNullOrEmpty(examination.SaveID) || string.IsNullOrEmpty(examination.ZipSaveDirectory))
                Error = "试卷尚未保存，请重新解析！";
            else
            {
                Error = null;
                // Upload returns as soon as the thread starts. The worker is a background thread,
                // so it does not keep the process alive when the application exits.
                new Thread(() => run(examination, before, callback)) { IsBackground = true }.Start();
                return true;
            }
            return false;
        }

        private void run(Examination examination, Action before, Action callback)
        {
            try
            {
                if (before != null)
                    before();
                report(10, "正在整理试题...");
                // The layout is ZipSaveDirectory/SaveID/images plus questions.json, and the zip is
                // written next to that folder as SaveID.zip.
                string folder = Path.Combine(examination.ZipSaveDirectory, examination.SaveID);
                string images = Path.Combine(folder, "images");
                DirectoryEx.Check(images);
                // Files already in images with the same name are overwritten. A missing
                // SaveDirectory just means no images are copied.
                if (Directory.Exists(examination.SaveDirectory))
                    foreach (string file in Directory.GetFiles(examination.SaveDirectory))
                        File.Copy(file, Path.Combine(images, Path.GetFileName(file)), true);
                File.WriteAllText(Path.Combine(folder, "questions.json"), JsonConvert.SerializeObject(new
                {
                    xd = examination.XD,
                    km = examination.KM,
                    questions = examination.Questions.Select(toJson)
                }));
                report(40, "正在压缩...");
                string zip = folder + ".zip";
                SharpZipHelper.ZipFiles(zip, folder, null);
                report(60, "正在上传...");
                string response = new OpenApiHelper().PostFile("zyzx/client/saveSt", zip, "questions.zip", null);
                new SaveResponse { PopWinError = false }.Valid(response);
                report(100, "上传完成");
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                Logger.ErrorWriteLog("试题上传失败：" + ex);
                // run executes on the worker thread, so the message box is shown through the
                // progress window's thread. Invoke waits until the box is closed, so callback runs
                // only after the user dismisses it.
                ProgressView view = Control.FromHandle(_progress) as ProgressView;
                Action show = () => WDMessageBox.ShowError("试题上传失败：" + ex.Message);
                if (view != null)
                    view.Invoke(show);
                else
                    show();
            }
            finally
            {
                // The callback runs whether the upload succeeded or failed.
                if (callback != null)
                    callback();
            }
        }

        /// <summary>
        /// 一道试题的上传内容，综合题的小题按小题号并入题干、答案和解析
        /// </summary>
        private static object toJson(Question q)
        {
            // The question comes first, followed by its sub-questions. Blank texts are skipped,
            // and sub-question texts are prefixed with their number. For example, the stems "S",
            // "a" and "b" join as "S\n（1）a\n（2）b". Options come only from the main question, and
            // knowledge points from all parts are joined with "；".
            Question[] parts = new[] { q }.Concat(q.SubQuestions).ToArray();
            Func<Func<Question, string>, string> join = text => string.Join("\n", parts
                .Where(s => !string.IsNullOrWhiteSpace(text(s)))
                .Select(s => (s == q ? "" : "（" + s.Number + "）") + text(s)));
            return new
            {
                tx = q.Type,
                tg = join(s => s.Stem),
                xx = q.Options,
                da = join(s => s.Answer),
                jx = join(s => s.Analysis),
                zsd = string.Join("；", parts.SelectMany(s => s.Points))
            };
        }

        /// <summary>
        /// 在进度窗口中显示进度
        /// </summary>
        private void report(int percent, string message)
        {
            ProgressView view = Control.FromHandle(_progress) as ProgressView;
            if (view != null)
                view.BeginInvoke(new Action(() => view.ShowProgress(percent, message)));
        }
    }
}
