using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NORNELOR.Utils.Common;

namespace NORNELOR.Tools
{
    /// <summary>
    /// 服务端返回结果的基类：result 为 true 表示成功，失败时 message 为失败原因
    /// </summary>
    public abstract class AbstractResponseJson
    {
        /// <summary>
        /// 校验失败时是否弹出错误提示，默认弹出
        /// </summary>
        [JsonIgnore]
        public bool PopWinError { get; set; } = true;

        /// <summary>
        /// 校验失败的原因
        /// </summary>
        [JsonIgnore]
        public string ResultDiscribe { get; private set; }

        /// <summary>
        /// 校验服务端返回的结果，失败时抛出异常
        /// </summary>
        public void Valid(string response)
        {
            // Text that isn't JSON leaves json null and counts as a failure instead of surfacing
            // the parse error.
            JObject json = null;
            try
            {
                json = JObject.Parse(response);
            }
            catch (Exception)
            {
            }
            // Only a result of "true" in any letter case passes. A JSON boolean true converts to
            // "True" and passes too. A missing result fails.
            if (json != null && string.Equals((string)json["result"], "true", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // A missing message, or a body that didn't parse, falls back to the raw response text.
            ResultDiscribe = (string)json?["message"] ?? "服务端返回的信息无法识别：" + response;
            if (PopWinError)
            {
                WDMessageBox.ShowError(ResultDiscribe);
            }
            // The exception is thrown even after the box was shown, so callers must still catch
            // it.
            throw new Exception(ResultDiscribe);
        }
    }
}
