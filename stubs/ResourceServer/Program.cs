// Stands in for the resource server (资源服务端) that the add-in signs in to and uploads to.
// ResourceServer.exe <port> [dataFile] [storeFolder]   (defaults: data.json, store/ beside the exe)
// Every zyzx/client/* call needs HTTP Basic credentials of a user in the data file, else 401; the code
// tables and the latest version are open (the stage dialog runs before the first sign-in).
// JSON answers: {"result":true,"content":...} or {"result":false,"message":"..."} (400 bad input, 404 unknown path).
// GET  zyzx/client/getUserInfo                              content [{loginid,username,photoaddress,xd,km}]
// GET  zyzx/client/getUserQx                                text true | false (the user's permission)
// GET  zyzx/client/getStudySection                          content [{code,codedesc}]
// GET  zyzx/client/getGrade                                 content [{code,codedesc,xd}]
// GET  zyzx/client/getSubjectByGrade?nj=                    content [{code,codedesc}]
// GET  zyzx/client/getResourceCategory?parentId=            content [{id,zylmmc}] ("0" = first level)
// GET  zyzx/client/getIssuer?xd=&nj=&km=                    content [{id,jcbbmc}]
// GET  zyzx/client/getVersionByIssuer?jcbbid=               content [{id,jccb}]
// GET  zyzx/client/getDirectory?jcid=                       content [{id,jczjmlmc,jczjmlbh,jczjmlpx,childnode}] (tree)
// GET  zyzx/client/getKnowledgePoint?xd=&km=&id=            content [{id,zsdmc,childnode:[]}] (children of id; empty id = first level)
// GET  zyzx/client/searchKnowledgePoint?xd=&km=&keyword=    content [{id,zsdmc,childnode}] (matches with their subtrees)
// GET  zyzx/client/getLatestVersion                         content "1.0.1"
// POST zyzx/client/saveZl   multipart, one file: zip with SKJL.db3 + document   [{zlid,id,result,message}] per paper
// POST zyzx/client/saveSt   multipart, one file: zip with questions.json + images/   {"result":true,"count":N}
// GET  zyzx/client/getPaperList?xd=&km=&zylm=&pageIndex=&pageSize=  content [{id,zymc,zygs,xd,km}], total (zylm: that category and those under it)
// GET  zyzx/client/getQuestionList?xd=&km=&pageIndex=&pageSize=   content [{id,tx,tg,xx,da,jx}], total
// GET  zyzx/client/getPaperFile?id=                         the stored document's bytes
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ResourceServer
{
    static class Program
    {
        static JObject _data;
        static string _store;

        static void Main(string[] args)
        {
            string home = AppDomain.CurrentDomain.BaseDirectory;
            _data = JObject.Parse(File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(home, "data.json")));
            _store = Path.GetFullPath(args.Length > 2 ? args[2] : Path.Combine(home, "store"));
            Directory.CreateDirectory(Path.Combine(_store, "papers"));
            Directory.CreateDirectory(Path.Combine(_store, "questions"));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("ResourceServer listening on http://127.0.0.1:" + args[0] + "/, store " + _store);
            while (true)
            {
                var ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex is ArgumentException ? ex.Message : ex.ToString());
                    try { Send(ctx, ex is ArgumentException ? 400 : 500, Fail(ex.Message)); } catch (Exception) { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
            if (!path.StartsWith("zyzx/client/")) { Send(ctx, 404, Fail("未知的接口：" + path)); return; }
            JObject user = Authenticate(ctx.Request.Headers["Authorization"]);
            string[] open = { "getStudySection", "getGrade", "getSubjectByGrade", "getLatestVersion" };
            if (user == null && !open.Contains(path.Substring(12))) { Send(ctx, 401, Fail("用户名或密码错误")); return; }
            JToken content;
            switch (path.Substring(12))
            {
                case "getUserInfo":
                    content = new JArray(Pick(user, "loginid", "username", "photoaddress", "xd", "km")); break;
                case "getUserQx":
                    Send(ctx, 200, (bool)user["qx"] ? "true" : "false", "text/plain; charset=utf-8"); return;
                case "getStudySection": content = _data["stages"]; break;
                case "getGrade": content = _data["grades"]; break;
                case "getSubjectByGrade":
                    content = Select("subjects", s => s["nj"].Values<string>().Contains(Param(q, "nj")), "code", "codedesc"); break;
                case "getResourceCategory":
                    content = Select("categories", c => (string)c["parentId"] == Param(q, "parentId"), "id", "zylmmc"); break;
                case "getIssuer":
                    content = Select("issuers", i => (string)i["xd"] == Param(q, "xd") && (string)i["km"] == Param(q, "km")
                        && i["nj"].Values<string>().Contains(Param(q, "nj")), "id", "jcbbmc"); break;
                case "getVersionByIssuer":
                    content = Select("volumes", v => (string)v["jcbbid"] == Param(q, "jcbbid"), "id", "jccb"); break;
                case "getDirectory":
                    var volume = _data["volumes"].FirstOrDefault(v => (string)v["id"] == Param(q, "jcid"));
                    if (volume == null) throw new ArgumentException("没有该教材：" + q["jcid"]);
                    content = Chapters(volume["chapters"]); break;
                case "getKnowledgePoint":
                    var id = q["id"] ?? "";
                    var parent = id == "" ? null : Flatten(KnowledgeRoots(q)).FirstOrDefault(p => (string)p["id"] == id);
                    var children = id == "" ? KnowledgeRoots(q) : (parent?["childnode"] ?? new JArray());
                    content = new JArray(children.Select(p => Point(p, false))); break;
                case "searchKnowledgePoint":
                    var found = new JArray();
                    Search(KnowledgeRoots(q), Param(q, "keyword"), found);
                    content = found; break;
                case "getLatestVersion": content = _data["latestVersion"]; break;
                case "saveZl": Send(ctx, 200, SaveZl(ctx.Request, user).ToString(Formatting.None)); return;
                case "saveSt":
                    Send(ctx, 200, new JObject { ["result"] = true, ["count"] = SaveSt(ctx.Request, user) }.ToString(Formatting.None)); return;
                case "getPaperList": Send(ctx, 200, List("papers", q, "id", "zymc", "zygs", "xd", "km")); return;
                case "getQuestionList": Send(ctx, 200, List("questions", q, "id", "tx", "tg", "xx", "da", "jx")); return;
                case "getPaperFile":
                    var paperId = Param(q, "id");
                    if (!int.TryParse(paperId, out _) || !File.Exists(StoreFile("papers", paperId + ".json")))
                    { Send(ctx, 404, Fail("没有该试卷：" + paperId)); return; }
                    var paper = JObject.Parse(File.ReadAllText(StoreFile("papers", paperId + ".json")));
                    byte[] bytes = File.ReadAllBytes(StoreFile("papers", paperId, (string)paper["file"]));
                    ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString((string)paper["file"]) + "\"");
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                    return;
                default: Send(ctx, 404, Fail("未知的接口：" + path)); return;
            }
            Send(ctx, 200, new JObject { ["result"] = true, ["content"] = content }.ToString(Formatting.None));
        }

        static JObject Authenticate(string header)
        {
            if (header == null || !header.StartsWith("Basic ")) return null;
            string[] pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2); }
            catch (FormatException) { return null; }
            return pair.Length < 2 ? null : _data["users"].OfType<JObject>()
                .FirstOrDefault(u => (string)u["loginid"] == pair[0] && (string)u["password"] == pair[1]);
        }

        static string Param(System.Collections.Specialized.NameValueCollection q, string name)
        {
            string value = q[name];
            if (string.IsNullOrEmpty(value)) throw new ArgumentException("缺少参数：" + name);
            return value;
        }

        static JObject Pick(JToken row, params string[] names)
        {
            return new JObject(names.Select(n => new JProperty(n, row[n])));
        }

        static JArray Select(string table, Func<JToken, bool> filter, params string[] names)
        {
            return new JArray(_data[table].Where(filter).Select(r => Pick(r, names)));
        }

        /// <summary>Chapter tree with the sort order (jczjmlpx) taken from the position and childnode always present.</summary>
        static JArray Chapters(JToken list)
        {
            return new JArray((list ?? new JArray()).Select((c, i) => new JObject
            {
                ["id"] = c["id"], ["jczjmlmc"] = c["jczjmlmc"], ["jczjmlbh"] = c["jczjmlbh"], ["jczjmlpx"] = i + 1,
                ["childnode"] = Chapters(c["childnode"])
            }));
        }

        static IEnumerable<JToken> KnowledgeRoots(System.Collections.Specialized.NameValueCollection q)
        {
            string xd = Param(q, "xd"), km = Param(q, "km");
            var tree = _data["knowledgePoints"].FirstOrDefault(t => (string)t["xd"] == xd && (string)t["km"] == km);
            return tree == null ? Enumerable.Empty<JToken>() : tree["points"];
        }

        static IEnumerable<JToken> Flatten(IEnumerable<JToken> points)
        {
            return points.SelectMany(p => new[] { p }.Concat(Flatten(p["childnode"] ?? new JArray())));
        }

        static JObject Point(JToken p, bool deep)
        {
            var children = deep ? (p["childnode"] ?? new JArray()).Select(c => Point(c, true)) : Enumerable.Empty<JObject>();
            return new JObject { ["id"] = p["id"], ["zsdmc"] = p["zsdmc"], ["childnode"] = new JArray(children) };
        }

        static void Search(IEnumerable<JToken> points, string keyword, JArray found)
        {
            foreach (var p in points)
            {
                if (((string)p["zsdmc"]).Contains(keyword)) found.Add(Point(p, true));
                else Search(p["childnode"] ?? new JArray(), keyword, found);
            }
        }

        static string StoreFile(params string[] parts)
        {
            return Path.Combine(new[] { _store }.Concat(parts).ToArray());
        }

        static int NextId(string kind)
        {
            return Directory.GetFiles(StoreFile(kind), "*.json")
                .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
        }

        static string List(string kind, System.Collections.Specialized.NameValueCollection q, params string[] names)
        {
            int pageIndex = Math.Max(1, int.TryParse(q["pageIndex"], out int i) ? i : 1);
            int pageSize = Math.Max(1, int.TryParse(q["pageSize"], out int s) ? s : 10);
            string xd = Param(q, "xd"), km = Param(q, "km"), zylm = q["zylm"];
            var rows = Directory.GetFiles(StoreFile(kind), "*.json").Select(f => JObject.Parse(File.ReadAllText(f)))
                .Where(r => (string)r["xd"] == xd && (string)r["km"] == km && (string.IsNullOrEmpty(zylm) || Under((string)r["zylm"], zylm)))
                .OrderByDescending(r => (int)r["id"]).ToList();
            return new JObject
            {
                ["result"] = true, ["total"] = rows.Count,
                ["content"] = new JArray(rows.Skip((pageIndex - 1) * pageSize).Take(pageSize).Select(r => Pick(r, names)))
            }.ToString(Formatting.None);
        }

        /// <summary>True when the category is root or lies under it in the category tree.</summary>
        static bool Under(string category, string root)
        {
            for (string c = category; !string.IsNullOrEmpty(c); c = (string)_data["categories"].FirstOrDefault(x => (string)x["id"] == c)?["parentId"])
                if (c == root) return true;
            return false;
        }

        /// <summary>Unpacks the single uploaded file of a multipart/form-data body into a new temp folder.</summary>
        static string ReceiveZip(HttpListenerRequest request)
        {
            string type = request.ContentType ?? "";
            int b = type.IndexOf("boundary=");
            if (!type.StartsWith("multipart/form-data") || b < 0) throw new ArgumentException("需要以 multipart/form-data 上传文件");
            byte[] boundary = Encoding.ASCII.GetBytes("--" + type.Substring(b + 9).Trim('"'));
            byte[] body;
            using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); body = ms.ToArray(); }
            for (int pos = IndexOf(body, boundary, 0); pos >= 0;)
            {
                int head = pos + boundary.Length + 2, data = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), head);
                int next = data < 0 ? -1 : IndexOf(body, boundary, data);
                if (next < 0) break;
                if (Encoding.UTF8.GetString(body, head, data - head).Contains("filename="))
                {
                    string dir = Path.Combine(Path.GetTempPath(), "resourceserver-" + Guid.NewGuid().ToString("N"));
                    using (var zip = new MemoryStream(body, data + 4, next - 2 - data - 4))
                        new FastZip().ExtractZip(zip, dir, FastZip.Overwrite.Always, null, null, null, false, true);
                    return dir;
                }
                pos = next;
            }
            throw new ArgumentException("上传的内容中没有文件");
        }

        static int IndexOf(byte[] data, byte[] find, int start)
        {
            for (int i = start; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j]) j++;
                if (j == find.Length) return i;
            }
            return -1;
        }

        static List<JObject> Rows(SqliteConnection conn, string sql, object id)
        {
            var rows = new List<JObject>();
            using (var cmd = new SqliteCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@id", id);
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new JObject();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i));
                        rows.Add(row);
                    }
            }
            return rows;
        }

        /// <summary>Stores each paper of the uploaded SKJL.db3 (its rows and its document) under store/papers.</summary>
        static JArray SaveZl(HttpListenerRequest request, JObject user)
        {
            string dir = ReceiveZip(request);
            var answer = new JArray();
            try
            {
                string db = Directory.GetFiles(dir, "SKJL.db3", SearchOption.AllDirectories).FirstOrDefault();
                if (db == null) throw new ArgumentException("上传的压缩包中没有 SKJL.db3");
                var docs = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => f != db).ToList();
                using (var conn = new SqliteConnection("Data Source=" + db + ";Version=3"))
                {
                    conn.Open();
                    foreach (var zl in Rows(conn, "select id, zymc, zylm, zygs from t_zyzx_zlb", null))
                    {
                        string zlid = (string)zl["id"];
                        string doc = docs.FirstOrDefault(f => Path.GetFileName(f) == (string)zl["zymc"])
                            ?? docs.FirstOrDefault(f => Path.GetExtension(f).TrimStart('.').ToUpper() == (string)zl["zygs"]) ?? docs.FirstOrDefault();
                        if (string.IsNullOrEmpty((string)zl["zymc"]) || doc == null)
                        {
                            answer.Add(new JObject { ["zlid"] = zlid, ["result"] = false, ["message"] = "试卷名称或试卷文档缺失" });
                            continue;
                        }
                        string id = NextId("papers").ToString();
                        var paper = new JObject { ["id"] = id, ["owner"] = user["loginid"], ["file"] = Path.GetFileName(doc), ["time"] = DateTime.Now };
                        paper.Merge(zl);
                        paper["id"] = id;
                        foreach (var row in Rows(conn, "select zyjf, xd, nj, km, jcbbid, jcid, jcmlid from t_zyzx_zl_cb where zlid = @id", zlid)
                            .Concat(Rows(conn, "select zysyfwlx from t_zyzx_tob_zlb_qx where zyid = @id", zlid)))
                            paper.Merge(row);
                        Directory.CreateDirectory(StoreFile("papers", id));
                        File.Copy(doc, StoreFile("papers", id, Path.GetFileName(doc)));
                        File.WriteAllText(StoreFile("papers", id + ".json"), paper.ToString());
                        answer.Add(new JObject { ["zlid"] = zlid, ["id"] = id, ["result"] = true, ["message"] = "上传成功" });
                    }
                }
            }
            catch (SqliteException ex) { throw new ArgumentException("SKJL.db3 无法读取：" + ex.Message); }
            finally { Directory.Delete(dir, true); }
            return answer;
        }

        /// <summary>Stores each question of the uploaded questions.json under store/questions; images go to one folder per upload.</summary>
        static int SaveSt(HttpListenerRequest request, JObject user)
        {
            string dir = ReceiveZip(request);
            try
            {
                string file = Path.Combine(dir, "questions.json");
                if (!File.Exists(file)) throw new ArgumentException("上传的压缩包中没有 questions.json");
                var batch = JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
                var questions = batch["questions"] as JArray;
                if (string.IsNullOrEmpty((string)batch["xd"]) || string.IsNullOrEmpty((string)batch["km"]) || questions == null || questions.Count == 0)
                    throw new ArgumentException("questions.json 缺少学段、学科或试题");
                int id = NextId("questions");
                string images = Path.Combine(dir, "images"), imageFolder = null;
                if (Directory.Exists(images))
                {
                    imageFolder = "img" + id;
                    foreach (string f in Directory.GetFiles(images, "*", SearchOption.AllDirectories))
                    {
                        string target = StoreFile("questions", imageFolder, f.Substring(images.Length + 1));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.Copy(f, target);
                    }
                }
                foreach (JObject question in questions)
                {
                    string questionId = (id++).ToString();
                    var row = Pick(question, "tx", "tg", "xx", "da", "jx", "zsd");
                    row["id"] = questionId;
                    row["xd"] = batch["xd"]; row["km"] = batch["km"]; row["images"] = imageFolder; row["owner"] = user["loginid"];
                    File.WriteAllText(StoreFile("questions", questionId + ".json"), row.ToString());
                }
                return questions.Count;
            }
            finally { Directory.Delete(dir, true); }
        }

        static string Fail(string message)
        {
            return new JObject { ["result"] = false, ["message"] = message }.ToString(Formatting.None);
        }

        static void Send(HttpListenerContext ctx, int status, string text, string contentType = "application/json; charset=utf-8")
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
