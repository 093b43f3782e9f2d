using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NORNELOR.Utils.Config;

namespace NORNELOR.Tools
{
    /// <summary>
    /// 资源服务的访问：地址为 OpenApiConfig.ServerAddress 加相对路径，账号以 HTTP Basic 方式提交
    /// </summary>
    public class OpenApiHelper
    {
        private readonly string _userName;
        private readonly string _password;
        /// <summary>
        /// Last request started by PostFile, kept so CancelPostFile can abort it from another
        /// thread.
        /// </summary>
        private HttpWebRequest _postRequest;

        /// <summary>
        /// 使用登录后保存在 OpenApiConfig 中的账号
        /// </summary>
        public OpenApiHelper() : this(OpenApiConfig.ResourceUserName, OpenApiConfig.ResourceUserPwd)
        {
        }

        public OpenApiHelper(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// GET 请求，返回服务端返回的内容（出错时为服务端的错误信息）
        /// </summary>
        public string Get(string url, IDictionary<string, string> parameters)
        {
            // An HTTP error status does not throw here: its body is returned like a success.
            // Connection failures still throw.
            return ReadResponse(CreateRequest(url, parameters));
        }

        /// <summary>
        /// 下载文件保存到 savePath
        /// </summary>
        public void Download(string url, IDictionary<string, string> parameters, string savePath)
        {
            // savePath is only created once the response has arrived, so an HTTP error status
            // throws before any file is touched.
            using (WebResponse response = CreateRequest(url, parameters).GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (FileStream file = File.Create(savePath))
            {
                stream.CopyTo(file);
            }
        }

        /// <summary>
        /// 以 multipart/form-data 上传文件（表单项 file，文件名 fileName），返回服务端返回的内容
        /// </summary>
        public string PostFile(string url, string filePath, string fileName, IDictionary<string, string> parameters)
        {
            // 32 hex digits from a new GUID make the boundary unlikely to occur inside the file
            // bytes.
            string boundary = "----" + Guid.NewGuid().ToString("N");
            HttpWebRequest request = CreateRequest(url, null);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            _postRequest = request;
            StringBuilder head = new StringBuilder();
            // Null parameters send only the file part. Text fields always go before the file.
            foreach (var parameter in parameters ?? new Dictionary<string, string>())
            {
                head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, parameter.Key, parameter.Value);
            }
            head.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, fileName);
            using (Stream body = request.GetRequestStream())
            {
                Write(body, head.ToString());
                using (FileStream file = File.OpenRead(filePath))
                {
                    file.CopyTo(body);
                }
                // The leading CRLF closes the file part. The trailing "--" marks the end of the
                // body.
                Write(body, "\r\n--" + boundary + "--\r\n");
            }
            return ReadResponse(request);
        }

        /// <summary>
        /// 取消正在进行的上传，上传方法随即抛出异常
        /// </summary>
        public void CancelPostFile()
        {
            if (_postRequest != null)
            {
                // Abort makes the pending write or GetResponse inside PostFile throw a
                // WebException.
                _postRequest.Abort();
            }
        }

        private HttpWebRequest CreateRequest(string url, IDictionary<string, string> parameters)
        {
            string address = OpenApiConfig.ServerAddress.TrimEnd('/') + "/" + url;
            if (parameters != null && parameters.Count > 0)
            {
                // Keys and values are percent-escaped. A null value is sent as an empty string.
                address += "?" + string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            // Credentials go on every request rather than waiting for a 401 challenge. User "a"
            // with password "b" gives "Basic YTpi".
            request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_userName + ":" + _password));
            return request;
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadResponse(HttpWebRequest request)
        {
            WebResponse response;
            try
            {
                // Only WebExceptions that carry a response are caught. Timeouts and
                // name-resolution errors propagate.
                response = request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = ex.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
