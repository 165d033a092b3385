// Stand-in for the Working Folder web service (the server the plug-in's WorkingFolderWebAPIInvoker
// talks to). A small working server on 127.0.0.1: cabinets, drawers, folders and documents with
// their properties, kept in a data folder; upload, download, move, lock, thumbnail and evidence
// settings. Every request must carry a bearer token that the sign-in service's user info URL
// accepts; otherwise it answers 401. While the file "busy" in the data folder holds a number N,
// the next N requests are answered 503 (server busy), as a loaded server would.
//
//   mono WorkingFolderServer.exe <port> <data folder> <sign-in user info URL>
//
// Data folder: cabinets.txt (id TAB name), evidenceSettings.txt (id TAB Japanese TAB English TAB
// type), objects/<objectId>/props.txt (name=value lines) and objects/<objectId>/content. An empty
// folder is given one cabinet with a shared, a read-only, a group and an evidence drawer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace WorkingFolderServer
{
    internal class HttpError : Exception
    {
        public readonly int Status;
        public readonly string Code;

        public HttpError(int status, string code) : base(code)
        {
            Status = status;
            Code = code;
        }
    }

    internal class User
    {
        public string Id = string.Empty;
        public string Name = string.Empty;
        public string Email = string.Empty;
    }

    internal static class Program
    {
        private static readonly object store = new object();
        private static string dataDir;
        private static string userInfoUrl;
        private static string webBase;

        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: WorkingFolderServer.exe <port> <data folder> <sign-in user info URL>");
                return 2;
            }
            dataDir = Path.GetFullPath(args[1]);
            userInfoUrl = args[2];
            webBase = "http://127.0.0.1:" + int.Parse(args[0], CultureInfo.InvariantCulture) + "/";
            Seed();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(webBase);
            listener.Start();
            Console.WriteLine("listening");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        #region requests

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            byte[] reply;
            string type = "application/json; charset=utf-8";
            try
            {
                if (TakeBusy())
                {
                    throw new HttpError(503, "ServiceTemporarilyUnavailable");
                }
                User user = Authenticate(request.Headers["Authorization"]);
                string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                byte[] body = ReadAll(request.InputStream);
                object result = Route(request.HttpMethod, path, request.QueryString, body, user);
                if (result is byte[])
                {
                    reply = (byte[])result;
                    type = "application/octet-stream";
                }
                else
                {
                    reply = Encoding.UTF8.GetBytes((string)result);
                }
            }
            catch (HttpError ex)
            {
                status = ex.Status;
                reply = Encoding.UTF8.GetBytes("{\"code\":" + Quote(ex.Code) + ",\"message\":" + Quote(ex.Code) + "}");
            }
            catch (Exception ex)
            {
                status = 500;
                reply = Encoding.UTF8.GetBytes("{\"code\":\"InternalError\",\"message\":" + Quote(ex.Message) + "}");
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = reply.Length;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private static object Route(string method, string[] p, System.Collections.Specialized.NameValueCollection query, byte[] body, User user)
        {
            if (method == "GET" && p.Length == 1 && p[0] == "version")
            {
                return "{\"version\":\"1.0\"}";
            }
            if (method == "GET" && p.Length == 1 && p[0] == "cabinets")
            {
                return "{\"items\":[" + string.Join(",", Lines("cabinets.txt").Select(c => "{\"cabinetId\":" + Quote(c[0]) + ",\"cabinetName\":" + Quote(c[1]) + "}")) + "]}";
            }
            if (p.Length < 2 || !Lines("cabinets.txt").Any(c => c[0] == p[0]))
            {
                throw new HttpError(404, "NoSuchResource");
            }
            string cabinet = p[0];
            if (p.Length == 2 && p[1] == "session")
            {
                return method == "POST" ? "{\"isIrmEnabled\":\"false\"}" : Fail(405);
            }
            if (method == "GET" && p.Length == 2 && p[1] == "evidenceSettings")
            {
                return "{\"evidenceInformationSettings\":[" + string.Join(",", Lines("evidenceSettings.txt").Select(e =>
                    "{\"id\":" + Quote(e[0]) + ",\"displayNameJa\":" + Quote(e[1]) + ",\"displayNameEn\":" + Quote(e[2]) + ",\"type\":" + Quote(e[3]) + "}")) + "]}";
            }
            if (method == "GET" && p.Length == 2 && p[1] == "children")
            {
                return List(cabinet, string.Empty, query);
            }
            if (p.Length < 3 || p[1] != "objects")
            {
                throw new HttpError(404, "NoSuchResource");
            }
            lock (store)
            {
                Dictionary<string, string> obj = Load(cabinet, p[2]);
                string verb = p.Length > 3 ? p[3] : string.Empty;
                switch (method + " " + verb)
                {
                    case "GET ":
                        return Properties(obj, query["properties"]);
                    case "GET children":
                        return List(cabinet, obj["objectId"], query);
                    case "GET permission":
                        return "{\"permission\":" + Quote(Permission(obj)) + "}";
                    case "POST folders":
                        return "{\"objectId\":" + Quote(CreateFolder(obj, Json(body, "objectName"), user)) + "}";
                    case "POST documents":
                        return "{\"objectId\":" + Quote(CreateDocument(obj, query, body, user)) + "}";
                    case "POST move":
                        Move(obj, Load(cabinet, Json(body, "destinationId")), Json(body, "duplicationMode"), user);
                        return "{}";
                    case "GET content":
                        return File.ReadAllBytes(ContentFile(obj));
                    case "POST lock":
                        Lock(obj, user, true);
                        return "{}";
                    case "DELETE lock":
                        Lock(obj, user, false);
                        return "{}";
                    case "DELETE ":
                        Delete(obj, user);
                        return "{}";
                    case "GET thumbnail":
                        return Thumbnail(obj);
                    default:
                        return Fail(404);
                }
            }
        }

        private static string Fail(int status)
        {
            throw new HttpError(status, status == 405 ? "MethodNotAllowed" : "NoSuchResource");
        }

        /// <summary>
        /// Counts down the busy file; true while it still asks for a busy answer.
        /// </summary>
        private static bool TakeBusy()
        {
            lock (store)
            {
                string file = Path.Combine(dataDir, "busy");
                int count;
                if (!File.Exists(file) || !int.TryParse(File.ReadAllText(file).Trim(), out count) || count <= 0)
                {
                    return false;
                }
                File.WriteAllText(file, (count - 1).ToString(CultureInfo.InvariantCulture));
                return true;
            }
        }

        /// <summary>
        /// Asks the sign-in service who holds the bearer token; 401 when it does not know it.
        /// </summary>
        private static User Authenticate(string authorization)
        {
            if (string.IsNullOrEmpty(authorization) || !authorization.StartsWith("Bearer ") || authorization.Length <= 7)
            {
                throw new HttpError(401, "AuthenticationFailed");
            }
            HttpWebRequest check = (HttpWebRequest)WebRequest.Create(userInfoUrl);
            check.Headers[HttpRequestHeader.Authorization] = authorization;
            check.Proxy = null;
            try
            {
                using (WebResponse response = check.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string json = reader.ReadToEnd();
                    User user = new User();
                    user.Id = Json(json, "user_name");
                    user.Name = (Json(json, "family_name") + " " + Json(json, "given_name")).Trim();
                    user.Email = Json(json, "email");
                    return user;
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new HttpError(401, "AuthenticationFailed");
                }
                throw new HttpError(502, "SignInServiceUnavailable");
            }
        }

        #endregion

        #region objects

        private static string List(string cabinet, string parentId, System.Collections.Specialized.NameValueCollection query)
        {
            bool folders = query["folders"] != "false";
            bool files = query["files"] != "false";
            List<Dictionary<string, string>> items = new List<Dictionary<string, string>>();
            lock (store)
            {
                string root = Path.Combine(dataDir, "objects");
                foreach (string dir in Directory.Exists(root) ? Directory.GetDirectories(root) : new string[0])
                {
                    Dictionary<string, string> obj = ReadProps(dir);
                    if (obj["cabinetId"] != cabinet || obj["parentId"] != parentId)
                    {
                        continue;
                    }
                    bool isDocument = obj["objectId"].StartsWith("document-");
                    if (parentId.Length == 0 || (isDocument ? files : folders))
                    {
                        obj["permission"] = Permission(obj);
                        items.Add(obj);
                    }
                }
            }
            items = items.OrderBy(o => o["objectName"], StringComparer.Ordinal).ToList();
            return "{\"items\":[" + string.Join(",", items.Select(o => Flat(o, null))) + "],\"total\":" + items.Count + "}";
        }

        private static string Properties(Dictionary<string, string> obj, string names)
        {
            obj["permission"] = Permission(obj);
            return Flat(obj, string.IsNullOrEmpty(names) ? null : names.Split(','));
        }

        private static string CreateFolder(Dictionary<string, string> parent, string name, User user)
        {
            CheckWritable(parent);
            CheckName(name);
            if (Children(parent).Any(c => c["objectName"] == name && !c["objectId"].StartsWith("document-")))
            {
                throw new HttpError(409, "FolderExists");
            }
            Dictionary<string, string> folder = NewObject("folder", parent, name, user);
            Save(folder);
            return folder["objectId"];
        }

        private static string CreateDocument(Dictionary<string, string> parent, System.Collections.Specialized.NameValueCollection query, byte[] content, User user)
        {
            CheckWritable(parent);
            string name = query["name"];
            CheckName(name);
            Dictionary<string, string> existing = Children(parent).FirstOrDefault(c => c["objectName"] == name);
            string mode = query["duplicationMode"] ?? "rename";
            if (existing != null && mode == "error")
            {
                throw new HttpError(409, "DocumentExists");
            }
            if (existing != null && mode == "rename")
            {
                name = FreeName(parent, name);
            }
            Dictionary<string, string> doc = existing != null && mode == "overwrite" ? existing : NewObject("document", parent, name, user);
            CheckUnlocked(doc, user);
            foreach (string field in new[] { "transactionAmount", "transactionDate", "customer", "ledgerNumber", "ledgerType", "ledgerRemarks" })
            {
                doc[field] = query[field] ?? string.Empty;
            }
            Touch(doc, user);
            Directory.CreateDirectory(ObjectDir(doc["objectId"]));
            File.WriteAllBytes(ContentFile(doc), content);
            Describe(doc, content);
            Save(doc);
            return doc["objectId"];
        }

        private static void Move(Dictionary<string, string> obj, Dictionary<string, string> target, string mode, User user)
        {
            CheckWritable(obj);
            CheckWritable(target);
            CheckUnlocked(obj, user);
            for (Dictionary<string, string> a = target; a != null; a = a["parentId"].Length == 0 ? null : Load(a["cabinetId"], a["parentId"]))
            {
                if (a["objectId"] == obj["objectId"])
                {
                    throw new HttpError(400, "IllegalOperation");
                }
            }
            string name = obj["objectName"];
            if (Children(target).Any(c => c["objectName"] == name))
            {
                if (mode != "rename")
                {
                    throw new HttpError(409, "ObjectExists");
                }
                obj["objectName"] = FreeName(target, name);
            }
            obj["parentId"] = target["objectId"];
            obj["parentName"] = target["objectName"];
            obj["drawerId"] = target["drawerId"];
            obj["drawerName"] = target["drawerName"];
            Touch(obj, user);
            Save(obj);
        }

        private static void Lock(Dictionary<string, string> doc, User user, bool take)
        {
            if (!doc["objectId"].StartsWith("document-"))
            {
                throw new HttpError(400, "ResourceTypeMismatch");
            }
            CheckUnlocked(doc, user);
            doc["lockedByName"] = take ? user.Name : string.Empty;
            doc["lockedByEmailAddress"] = take ? user.Email : string.Empty;
            doc["lockedById"] = take ? user.Id : string.Empty;
            doc["lockedDate"] = take ? Now() : string.Empty;
            Save(doc);
        }

        private static void Delete(Dictionary<string, string> obj, User user)
        {
            CheckWritable(obj);
            CheckUnlocked(obj, user);
            if (obj["parentId"].Length == 0 || Children(obj).Any())
            {
                throw new HttpError(400, "IllegalOperation");
            }
            Directory.Delete(ObjectDir(obj["objectId"]), true);
        }

        /// <summary>
        /// Thumbnail of a document: the image itself scaled to 128 pixels, or for other content a
        /// blank page showing the file type.
        /// </summary>
        private static string Thumbnail(Dictionary<string, string> doc)
        {
            if (!doc["objectId"].StartsWith("document-"))
            {
                throw new HttpError(400, "ResourceTypeMismatch");
            }
            Bitmap thumb;
            try
            {
                using (Image image = Image.FromFile(ContentFile(doc)))
                {
                    double scale = Math.Min(128.0 / image.Width, 128.0 / image.Height);
                    thumb = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
            catch (Exception)
            {
                thumb = new Bitmap(91, 128);
                using (Graphics g = Graphics.FromImage(thumb))
                using (Font font = new Font(FontFamily.GenericSansSerif, 10))
                {
                    g.Clear(Color.White);
                    g.DrawRectangle(Pens.Gray, 0, 0, 90, 127);
                    g.DrawString(Path.GetExtension(doc["objectName"]).TrimStart('.').ToUpperInvariant(), font, Brushes.Black, 8, 56);
                }
            }
            using (thumb)
            using (MemoryStream png = new MemoryStream())
            {
                thumb.Save(png, ImageFormat.Png);
                return "{\"paperWidth\":" + doc["paperWidth"] + ",\"paperHeight\":" + doc["paperHeight"] + ",\"thumbnail\":" + Quote(Convert.ToBase64String(png.ToArray())) + "}";
            }
        }

        /// <summary>
        /// Pages and paper size of a document: an image's frames and pixels, else one A4 page (mm).
        /// </summary>
        private static void Describe(Dictionary<string, string> doc, byte[] content)
        {
            doc["originalContentSize"] = content.Length.ToString(CultureInfo.InvariantCulture);
            doc["numberOfPages"] = "1";
            doc["paperWidth"] = "210";
            doc["paperHeight"] = "297";
            doc["contentType"] = "application/octet-stream";
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(content)))
                {
                    doc["numberOfPages"] = image.GetFrameCount(FrameDimension.Page).ToString(CultureInfo.InvariantCulture);
                    doc["paperWidth"] = image.Width.ToString(CultureInfo.InvariantCulture);
                    doc["paperHeight"] = image.Height.ToString(CultureInfo.InvariantCulture);
                    doc["contentType"] = "image/" + new ImageFormatConverter().ConvertToString(image.RawFormat).ToLowerInvariant();
                }
            }
            catch (Exception)
            {
                // Not an image.
            }
        }

        #endregion

        #region store

        private static void Seed()
        {
            Directory.CreateDirectory(dataDir);
            if (File.Exists(Path.Combine(dataDir, "cabinets.txt")))
            {
                return;
            }
            File.WriteAllText(Path.Combine(dataDir, "cabinets.txt"), "cab1\tCabinet 1\n");
            File.WriteAllText(Path.Combine(dataDir, "evidenceSettings.txt"),
                "transactionAmount\t取引金額\tTransaction amount\tnumber\n" +
                "transactionDate\t取引年月日\tTransaction date\tdate\n" +
                "customer\t取引先\tCustomer\tstring\n" +
                "ledgerNumber\t帳簿番号\tLedger number\tstring\n" +
                "ledgerType\t帳簿種別\tLedger type\tstring\n" +
                "ledgerRemarks\t備考\tRemarks\tstring\n");
            User admin = new User { Id = "admin", Name = "admin" };
            foreach (string[] drawer in new[] { new[] { "publicDrawer", "Shared", "write" }, new[] { "publicDrawer", "Reference", "readOnly" },
                new[] { "guardedPublicDrawer", "Group", "write" }, new[] { "efsmPublicDrawer", "Evidence", "write" } })
            {
                Dictionary<string, string> obj = NewObject(drawer[0], null, drawer[1], admin);
                obj["cabinetId"] = "cab1";
                obj["drawerId"] = obj["objectId"];
                obj["drawerName"] = drawer[1];
                obj["drawerPermission"] = drawer[2];
                Save(obj);
            }
        }

        private static Dictionary<string, string> NewObject(string kind, Dictionary<string, string> parent, string name, User user)
        {
            string counterFile = Path.Combine(dataDir, "counter.txt");
            int next = File.Exists(counterFile) ? int.Parse(File.ReadAllText(counterFile).Trim(), CultureInfo.InvariantCulture) + 1 : 1;
            File.WriteAllText(counterFile, next.ToString(CultureInfo.InvariantCulture));
            Dictionary<string, string> obj = new Dictionary<string, string>();
            obj["objectId"] = kind + "-" + next.ToString(CultureInfo.InvariantCulture);
            obj["objectName"] = name;
            obj["cabinetId"] = parent == null ? string.Empty : parent["cabinetId"];
            obj["parentId"] = parent == null ? string.Empty : parent["objectId"];
            obj["parentName"] = parent == null ? string.Empty : parent["objectName"];
            obj["drawerId"] = parent == null ? string.Empty : parent["drawerId"];
            obj["drawerName"] = parent == null ? string.Empty : parent["drawerName"];
            obj["creatorName"] = user.Name;
            obj["creatorEmailAddress"] = user.Email;
            obj["createdDate"] = Now();
            obj["webViewUrl"] = webBase + "web/" + obj["objectId"];
            Touch(obj, user);
            return obj;
        }

        private static void Touch(Dictionary<string, string> obj, User user)
        {
            obj["modifierName"] = user.Name;
            obj["modifierEmailAddress"] = user.Email;
            obj["modifiedDate"] = Now();
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Permission of the signed-in user: that of the object's drawer.
        /// </summary>
        private static string Permission(Dictionary<string, string> obj)
        {
            Dictionary<string, string> drawer = obj["drawerId"] == obj["objectId"] ? obj : Load(obj["cabinetId"], obj["drawerId"]);
            return drawer.ContainsKey("drawerPermission") ? drawer["drawerPermission"] : "readOnly";
        }

        private static void CheckWritable(Dictionary<string, string> obj)
        {
            if (Permission(obj) != "write")
            {
                throw new HttpError(403, "PermissionDenied");
            }
        }

        private static void CheckUnlocked(Dictionary<string, string> obj, User user)
        {
            string owner;
            if (obj.TryGetValue("lockedById", out owner) && owner.Length > 0 && owner != user.Id)
            {
                throw new HttpError(409, "LockedByOtherUser");
            }
        }

        private static void CheckName(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) >= 0)
            {
                throw new HttpError(400, "InvalidObjectName");
            }
            if (name.Length > 255)
            {
                throw new HttpError(400, "TooLongObjectName");
            }
        }

        private static string FreeName(Dictionary<string, string> parent, string name)
        {
            HashSet<string> taken = new HashSet<string>(Children(parent).Select(c => c["objectName"]));
            string stem = Path.GetFileNameWithoutExtension(name);
            string ext = Path.GetExtension(name);
            for (int i = 2; ; i++)
            {
                string candidate = stem + " (" + i + ")" + ext;
                if (!taken.Contains(candidate))
                {
                    return candidate;
                }
            }
        }

        private static IEnumerable<Dictionary<string, string>> Children(Dictionary<string, string> parent)
        {
            return Directory.GetDirectories(Path.Combine(dataDir, "objects")).Select(ReadProps).Where(o => o["parentId"] == parent["objectId"]);
        }

        private static string ObjectDir(string objectId)
        {
            if (string.IsNullOrEmpty(objectId) || objectId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || objectId.StartsWith("."))
            {
                throw new HttpError(404, "NoSuchResource");
            }
            return Path.Combine(dataDir, "objects", objectId);
        }

        private static string ContentFile(Dictionary<string, string> doc)
        {
            if (!doc["objectId"].StartsWith("document-"))
            {
                throw new HttpError(400, "ResourceTypeMismatch");
            }
            return Path.Combine(ObjectDir(doc["objectId"]), "content");
        }

        private static Dictionary<string, string> Load(string cabinet, string objectId)
        {
            string dir = ObjectDir(objectId);
            if (!File.Exists(Path.Combine(dir, "props.txt")))
            {
                throw new HttpError(404, "NoSuchResource");
            }
            Dictionary<string, string> obj = ReadProps(dir);
            if (obj["cabinetId"] != cabinet)
            {
                throw new HttpError(404, "NoSuchResource");
            }
            return obj;
        }

        private static Dictionary<string, string> ReadProps(string dir)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(dir, "props.txt"), Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    obj[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                }
            }
            return obj;
        }

        private static void Save(Dictionary<string, string> obj)
        {
            string dir = ObjectDir(obj["objectId"]);
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "props.txt"),
                obj.Where(kv => kv.Key != "permission").Select(kv => kv.Key + "=" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")), new UTF8Encoding(false));
        }

        private static IEnumerable<string[]> Lines(string file)
        {
            string path = Path.Combine(dataDir, file);
            return File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Length > 0).Select(l => l.Split('\t')) : new string[0][];
        }

        #endregion

        #region JSON

        /// <summary>
        /// A flat JSON object with objectId first; empty values are left out.
        /// </summary>
        private static string Flat(Dictionary<string, string> obj, string[] names)
        {
            IEnumerable<KeyValuePair<string, string>> pairs = obj.Where(kv => kv.Value.Length > 0 && kv.Key != "drawerPermission" && kv.Key != "cabinetId"
                && (names == null || names.Contains(kv.Key)));
            pairs = pairs.OrderBy(kv => kv.Key == "objectId" ? 0 : 1);
            return "{" + string.Join(",", pairs.Select(kv => Quote(kv.Key) + ":" + Quote(kv.Value))) + "}";
        }

        private static string Quote(string text)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in text ?? string.Empty)
            {
                if (c == '"' || c == '\\')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c < ' ')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// A string value of a flat JSON request or reply.
        /// </summary>
        private static string Json(byte[] body, string name)
        {
            return Json(Encoding.UTF8.GetString(body), name);
        }

        private static string Json(string json, string name)
        {
            Match m = Regex.Match(json, "\"" + Regex.Escape(name) + "\"\\s*:\\s*(\"(?<v>(\\\\.|[^\"\\\\])*)\"|(?<v>[^,}\\s]+))");
            return m.Success ? Regex.Unescape(m.Groups["v"].Value) : string.Empty;
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        #endregion
    }
}
