namespace NORNELOR.Tools
{
    /// <summary>
    /// 试卷上传后服务端对每份试卷的返回结果
    /// </summary>
    public class UploadResponseJson
    {
        /// <summary>
        /// 本地资料表中的试卷ID
        /// </summary>
        public string zlid { get; set; }

        /// <summary>
        /// 服务端保存的试卷ID
        /// </summary>
        public string id { get; set; }

        public bool result { get; set; }

        public string message { get; set; }
    }
}
