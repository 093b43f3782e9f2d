/*
 * Wraps the resource service's GET endpoints. Each public query names an endpoint and its
 * parameter pairs and passes them to Get, which calls OpenApiHelper, deserializes the JSON into
 * the requested response type and validates it. Any failure on that path is logged with the raw
 * response and turns into null, so callers check for null instead of catching exceptions. This
 * includes a failed request, bad JSON or a failed validation. DownloadPaper follows the same
 * pattern but reports success as a bool.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NORNELOR.Entity;
using NORNELOR.Tools;
using NORNELOR.Utils;

namespace NORNELOR.WordImport.DAL
{
    /// <summary>
    /// 资源服务的查询，使用登录后的账号；调用失败时记录日志并返回 null
    /// </summary>
    public class RestHelper
    {
        /// <summary>
        /// 获取资源分类的下一级，parentId 为 "0" 时获取第一级
        /// </summary>
        public JsResourceType GetResourceCategory(string parentId)
        {
            return Get<JsResourceType>("zyzx/client/getResourceCategory", "parentId", parentId);
        }

        /// <summary>
        /// 获取学段
        /// </summary>
        public JsCodeTable GetStudySection()
        {
            return Get<JsCodeTable>("zyzx/client/getStudySection");
        }

        /// <summary>
        /// 获取年级
        /// </summary>
        public JsCodeTable GetGrade()
        {
            return Get<JsCodeTable>("zyzx/client/getGrade");
        }

        /// <summary>
        /// 获取年级下的学科
        /// </summary>
        public JsCodeTable GetSubjectByGrade(string grade)
        {
            return Get<JsCodeTable>("zyzx/client/getSubjectByGrade", "nj", grade);
        }

        /// <summary>
        /// 获取学段、年级、学科下的教材版本
        /// </summary>
        public JsIssuer GetIssuerByCondition(string studysection, string grade, string subject)
        {
            return Get<JsIssuer>("zyzx/client/getIssuer", "xd", studysection, "nj", grade, "km", subject);
        }

        /// <summary>
        /// 获取教材版本下的教材（册别）
        /// </summary>
        public JsVersion GetVersionByIssuer(string issuerId)
        {
            return Get<JsVersion>("zyzx/client/getVersionByIssuer", "jcbbid", issuerId);
        }

        /// <summary>
        /// 获取教材的章节目录树
        /// </summary>
        public JsDirectory GetDirectoryByVersionID(string versionId)
        {
            return Get<JsDirectory>("zyzx/client/getDirectory", "jcid", versionId);
        }

        /// <summary>
        /// 分页获取学段、学科下的试卷（给出 zylm 时只取该资源分类及其下级分类的），pageIndex 从 1 开始，最新的在前
        /// </summary>
        public JsPaper GetPaperList(string xd, string km, int pageIndex, int pageSize, string zylm = null)
        {
            // zylm is still passed as a pair even when null; the page index and size are sent as
            // decimal strings.
            return Get<JsPaper>("zyzx/client/getPaperList", "xd", xd, "km", km, "pageIndex", pageIndex.ToString(), "pageSize", pageSize.ToString(), "zylm", zylm);
        }

        /// <summary>
        /// 分页获取学段、学科下的试题，pageIndex 从 1 开始，最新的在前
        /// </summary>
        public JsQuestion GetQuestionList(string xd, string km, int pageIndex, int pageSize)
        {
            return Get<JsQuestion>("zyzx/client/getQuestionList", "xd", xd, "km", km, "pageIndex", pageIndex.ToString(), "pageSize", pageSize.ToString());
        }

        /// <summary>
        /// 下载试卷文档到 savePath，失败时返回 false
        /// </summary>
        public bool DownloadPaper(string id, string savePath)
        {
            try
            {
                // OpenApiHelper.Download writes the file; any exception it raises is logged and
                // becomes false instead of propagating.
                new OpenApiHelper().Download("zyzx/client/getPaperFile", new Dictionary<string, string> { { "id", id } }, savePath);
                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorWriteLog("下载试卷失败：" + ex);
                return false;
            }
        }

        /// <summary>
        /// 获取加载项的最新版本号
        /// </summary>
        public string GetLatestAddinVersion()
        {
            LatestVersion version = Get<LatestVersion>("zyzx/client/getLatestVersion");
            // content holds the version string; the method returns null when Get failed.
            return version == null ? null : version.content;
        }

        /// <summary>
        /// GET 请求并校验结果，keyValues 为参数名、参数值依次排列
        /// </summary>
        internal static T Get<T>(string url, params string[] keyValues) where T : AbstractResponseJson
        {
            // This is declared outside the try so the catch can log whatever text arrived; it
            // stays null if the request itself failed.
            string response = null;
            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                // Keys and values are read in pairs. A trailing key without a value is ignored,
                // and a repeated key keeps its last value; for example, ("xd","1","km") gives only
                // xd=1.
                for (int i = 0; i + 1 < keyValues.Length; i += 2)
                {
                    parameters[keyValues[i]] = keyValues[i + 1];
                }
                response = new OpenApiHelper().Get(url, parameters);
                T result = JsonConvert.DeserializeObject<T>(response);
                // This is set before Valid runs. If the JSON is the literal null, result is null,
                // so this line throws and the call ends in the catch.
                result.PopWinError = false;
                result.Valid(response);
                return result;
            }
            catch (Exception ex)
            {
                Logger.ErrorWriteLog(string.Format("调用{0}失败：{1}\r\n返回的结果信息：{2}", url, ex, response));
                return null;
            }
        }

        /// <summary>
        /// A minimal response shape for the version endpoint; content is the only field it adds to
        /// the base response.
        /// </summary>
        private class LatestVersion : AbstractResponseJson
        {
            public string content { get; set; }
        }
    }
}
