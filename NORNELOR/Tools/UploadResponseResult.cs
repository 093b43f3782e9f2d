using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace NORNELOR.Tools
{
    /// <summary>
    /// 试卷上传的返回结果
    /// </summary>
    public class UploadResponseResult
    {
        public List<UploadResponseJson> Json { get; set; }

        /// <summary>
        /// 没有返回结果或有试卷上传失败时抛出异常
        /// </summary>
        public void Valid(string response)
        {
            // An empty or missing list also fails, so a reply that held no entries is never taken
            // as success.
            if (Json == null || Json.Count == 0 || Json.Any(j => !j.result))
            {
                throw new Exception(GetError(response, this, null));
            }
        }

        /// <summary>
        /// 上传失败的原因：失败试卷的信息，否则服务端返回的错误信息，否则异常信息
        /// </summary>
        public static string GetError(string response, UploadResponseResult result, Exception ex)
        {
            // Messages of all failed papers are joined with a full-width semicolon. A null message
            // adds an empty item.
            var failed = result?.Json?.Where(j => !j.result).Select(j => j.message).ToList();
            if (failed != null && failed.Count > 0)
            {
                return string.Join("；", failed);
            }
            // A body that isn't JSON or has no message falls through to the next source.
            try
            {
                string message = (string)JObject.Parse(response)["message"];
                if (!string.IsNullOrEmpty(message))
                {
                    return message;
                }
            }
            catch (Exception)
            {
            }
            // ex is used only when neither the entries nor the body give a reason.
            return ex != null ? ex.Message : "服务端未返回上传结果：" + response;
        }
    }
}
