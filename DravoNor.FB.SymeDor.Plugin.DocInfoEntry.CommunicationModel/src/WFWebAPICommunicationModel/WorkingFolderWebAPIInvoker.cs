using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    /// <summary>
    /// HTTP layer of the Working Folder web API for one cabinet. Every request carries the bearer
    /// token; paths are relative to the base URL:
    /// cabinets, version, {cabinet}/session, {cabinet}/children (drawers),
    /// {cabinet}/objects/{id}[/children|/permission|/folders|/move|/documents|/content|/lock|/thumbnail],
    /// {cabinet}/evidenceSettings. Replies are flat JSON. A busy server (503) is thrown as the
    /// server-busy HRESULT; other HTTP errors stay WebExceptions for the services to map. The token
    /// is checkInfo's one when given, else the sign-in's; a sign-in token the server refuses (401)
    /// is refreshed once and the request sent again.
    /// </summary>
    public class WorkingFolderWebAPIInvoker
    {
        /// <summary>
        /// Server version from the last login, shared by all invokers.
        /// </summary>
        public static string strCommonVersion = string.Empty;

        /// <summary>HRESULT of a busy server.</summary>
        private const int SERVER_BUSY = unchecked((int)0x80082016);

        /// <summary>HRESULT of a cancelled transfer.</summary>
        private const int CANCELLED = unchecked((int)0x800704C7);

        /// <summary>Size of one transfer block.</summary>
        private const int BLOCK_SIZE = 64 * 1024;

        private readonly string baseUrl;
        private readonly CheckInfo checkInfo;
        private readonly CommunicationOptions options;
        private readonly bool tokenFromSignIn;
        private string accessToken;
        private readonly IWebProxy proxy;
        private volatile bool canceled;
        private HttpWebRequest currentRequest;

        /// <summary>
        /// Makes an invoker for the cabinet of checkInfo.
        /// </summary>
        public WorkingFolderWebAPIInvoker(CheckInfo checkInfo, CommunicationOptions options, IWebProxy proxy)
        {
            string url = checkInfo.baseUrl ?? string.Empty;
            this.baseUrl = url.EndsWith("/") ? url : url + "/";
            this.checkInfo = checkInfo;
            this.options = options;
            this.tokenFromSignIn = string.IsNullOrEmpty(checkInfo.accessToken);
            this.accessToken = tokenFromSignIn ? AuthManager.GetToken(false) : checkInfo.accessToken;
            this.proxy = proxy;
        }

        /// <summary>
        /// Base URL with a trailing slash; base URL + cabinet ID is the cabinet's address.
        /// </summary>
        public string BaseUrl
        {
            get { return baseUrl; }
        }

        /// <summary>
        /// Told of the bytes moved during upload and download; it can stop the transfer.
        /// </summary>
        public IProgressEvent ProgressEvent { get; set; }

        #region session

        /// <summary>
        /// Opens a session with the user name and password of checkInfo; returns the IRM flag.
        /// </summary>
        public string Login()
        {
            string reply = Send("POST", CabinetPath("session"), WFJSONHelper.ConstructForLogin(checkInfo.userName, checkInfo.password));
            return Value(reply, "isIrmEnabled");
        }

        /// <summary>
        /// Ends the session.
        /// </summary>
        public void Logout()
        {
            Send("POST", CabinetPath("session"), WFJSONHelper.ConstructForLogout());
        }

        /// <summary>
        /// Version of the server.
        /// </summary>
        public string GetVersion()
        {
            return Value(Send("GET", "version", null), "version");
        }

        /// <summary>
        /// Cabinets the signed-in user can use.
        /// </summary>
        public CabinetsListInfoObject GetCabinetListFromSPFAuth()
        {
            return WFJSONHelper.SerializeJsonClass<CabinetsListInfoObject>(Send("GET", "cabinets", null));
        }

        /// <summary>
        /// Evidence fields of the cabinet; null when the reply cannot be read.
        /// </summary>
        public List<EvidenceSettingInfoProperty> GetEfsmFileEvidenceSettingInfoList()
        {
            return WFJSONHelper.ParseForGetEfsmFileEvidenceSettingInfo(Send("GET", CabinetPath("evidenceSettings"), null));
        }

        #endregion

        #region objects

        /// <summary>
        /// Objects under an object (drawers of the cabinet for an empty ID); null when there are none.
        /// </summary>
        public void GetObjectList(string objectId, out List<WFObject> objectList, bool getFolderFlag, bool getFileFlag)
        {
            string path = string.IsNullOrEmpty(objectId) ? CabinetPath("children") : ObjectPath(objectId, "children");
            path += "?folders=" + (getFolderFlag ? "true" : "false") + "&files=" + (getFileFlag ? "true" : "false");
            objectList = WFJSONHelper.ParseForGetObject(Send("GET", path, null));
        }

        /// <summary>
        /// The named properties of an object.
        /// </summary>
        public List<WFObjectProperty> GetProperty(string objectId, WFObjectPropertyName[] propList)
        {
            string names = string.Join(",", propList.Select(WFPropertyManager.GetPropertyName));
            return WFJSONHelper.ParseForGetProperty(Send("GET", ObjectPath(objectId, null) + "?properties=" + names, null), propList);
        }

        /// <summary>
        /// The signed-in user's permission on an object.
        /// </summary>
        public WFPermisssion GetPermission(string objectId)
        {
            return WFJSONHelper.ParseForGetPermission(Send("GET", ObjectPath(objectId, "permission"), null));
        }

        /// <summary>
        /// Creates a folder under a parent and returns its ID.
        /// </summary>
        public string CreateFolder(string parentId, string folderName)
        {
            return WFJSONHelper.ParseForCreateFolder(Send("POST", ObjectPath(parentId, "folders"), WFJSONHelper.ConstructForCreateFolder(folderName)));
        }

        /// <summary>
        /// Moves an object under another one.
        /// </summary>
        public void Move(string objectId, string destinationId, DuplicationMode mode)
        {
            Send("POST", ObjectPath(objectId, "move"), WFJSONHelper.ConstructForMove(destinationId, mode));
        }

        /// <summary>
        /// Deletes an object.
        /// </summary>
        public void Delete(string objectId)
        {
            Send("DELETE", ObjectPath(objectId, null), null);
        }

        /// <summary>
        /// Locks a document for the signed-in user.
        /// </summary>
        public void Lock(string objectId)
        {
            Send("POST", ObjectPath(objectId, "lock"), null);
        }

        /// <summary>
        /// Releases the lock of a document.
        /// </summary>
        public void Unlock(string objectId)
        {
            Send("DELETE", ObjectPath(objectId, "lock"), null);
        }

        /// <summary>
        /// Thumbnail image of a document.
        /// </summary>
        public byte[] GetThumbnail(string objectId)
        {
            string width, height;
            return Convert.FromBase64String(WFJSONHelper.ParseForGetThumbInfo(Send("GET", ObjectPath(objectId, "thumbnail"), null), out width, out height));
        }

        #endregion

        #region transfer

        /// <summary>
        /// Uploads a local file into a folder; saveBehavior is the duplication mode
        /// (overwrite, rename or error). Returns the new document's ID.
        /// </summary>
        public string Upload(string fileName, string parentId, string saveBehavior, bool isDeleteFlg)
        {
            return UploadFile(fileName, parentId, saveBehavior, string.Empty, isDeleteFlg);
        }

        /// <summary>
        /// Uploads a local file with the evidence fields of fileAttribute.
        /// </summary>
        public string UploadEvidenceDocument(string fileName, string parentId, FileProperty fileAttribute, bool isDeleteFlg)
        {
            string fields = Query("transactionAmount", fileAttribute.transactionAmount) + Query("transactionDate", fileAttribute.transactionDate)
                + Query("customer", fileAttribute.customer) + Query("ledgerNumber", fileAttribute.ledgerNumber)
                + Query("ledgerType", fileAttribute.ledgerType) + Query("ledgerRemarks", fileAttribute.ledgerRemarks);
            return UploadFile(fileName, parentId, fileAttribute.saveBehavior, fields, isDeleteFlg);
        }

        /// <summary>
        /// Writes a document's content to a local file.
        /// </summary>
        public void Download(string objectId, string destPath)
        {
            Request("GET", ObjectPath(objectId, "content"), null, response =>
            {
                using (Stream source = response.GetResponseStream())
                using (FileStream target = new FileStream(destPath, FileMode.Create, FileAccess.Write))
                {
                    Copy(source, target);
                }
                return true;
            });
        }

        /// <summary>
        /// Stops the request in progress and any later one of this invoker.
        /// </summary>
        public void DoCancel()
        {
            canceled = true;
            HttpWebRequest request = currentRequest;
            if (request != null)
            {
                request.Abort();
            }
        }

        private string UploadFile(string fileName, string parentId, string saveBehavior, string fields, bool isDeleteFlg)
        {
            string path = ObjectPath(parentId, "documents") + "?name=" + Uri.EscapeDataString(Path.GetFileName(fileName))
                + Query("duplicationMode", string.IsNullOrEmpty(saveBehavior) ? "rename" : saveBehavior) + fields;
            string reply = Request("POST", path, request =>
            {
                request.ContentType = "application/octet-stream";
                request.AllowWriteStreamBuffering = false;
                using (FileStream source = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    request.ContentLength = source.Length;
                    using (Stream target = request.GetRequestStream())
                    {
                        Copy(source, target);
                    }
                }
            }, ReadReply);
            if (isDeleteFlg)
            {
                File.Delete(fileName);
            }
            return WFJSONHelper.ParseForUpload(reply);
        }

        /// <summary>
        /// Copies a stream in blocks, telling the progress event and stopping when it says so.
        /// </summary>
        private void Copy(Stream source, Stream target)
        {
            byte[] buffer = new byte[BLOCK_SIZE];
            uint total = 0;
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
                total += (uint)read;
                bool isContinue = true;
                if (ProgressEvent != null)
                {
                    ProgressEvent.TransferFile(total, ref isContinue);
                }
                if (!isContinue || canceled)
                {
                    DoCancel();
                    throw new COMException("canceled", CANCELLED);
                }
            }
        }

        #endregion

        #region HTTP

        private string CabinetPath(string rest)
        {
            return Uri.EscapeDataString(checkInfo.cabinetId ?? string.Empty) + "/" + rest;
        }

        private string ObjectPath(string objectId, string rest)
        {
            return CabinetPath("objects/" + Uri.EscapeDataString(objectId ?? string.Empty)) + (rest == null ? string.Empty : "/" + rest);
        }

        private static string Query(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : "&" + name + "=" + Uri.EscapeDataString(value);
        }

        private static string Value(string json, string name)
        {
            JSONDictionary dic = new DWJSONHelper().DeserializeObject(json, new JSONDictionary(), new JSONEncode());
            return dic.ContainsKey(name) ? Convert.ToString(dic[name]) : string.Empty;
        }

        private HttpWebRequest CreateRequest(string method, string path)
        {
            if (canceled)
            {
                throw new COMException("canceled", CANCELLED);
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUrl + path);
            request.Method = method;
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            if (!string.IsNullOrEmpty(options.userAgent))
            {
                request.UserAgent = options.userAgent;
            }
            if (options.operationTimeOut > 0)
            {
                request.Timeout = options.operationTimeOut;
                request.ReadWriteTimeout = options.operationTimeOut;
            }
            if (proxy != null)
            {
                request.Proxy = proxy;
            }
            currentRequest = request;
            return request;
        }

        /// <summary>
        /// Sends a request with an optional JSON body and returns the reply text.
        /// </summary>
        private string Send(string method, string path, string jsonBody)
        {
            Action<HttpWebRequest> writeBody = null;
            if (jsonBody != null)
            {
                writeBody = request =>
                {
                    byte[] body = Encoding.UTF8.GetBytes(jsonBody);
                    request.ContentType = "application/json; charset=utf-8";
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                };
            }
            else if (method != "GET")
            {
                writeBody = request => request.ContentLength = 0;
            }
            return Request(method, path, writeBody, ReadReply);
        }

        private static string ReadReply(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Sends a request and reads its response. A busy server becomes the server-busy
        /// COMException, a cancelled request the cancel one; a refused sign-in token is refreshed
        /// once and the request sent again.
        /// </summary>
        private T Request<T>(string method, string path, Action<HttpWebRequest> writeBody, Func<HttpWebResponse, T> readReply)
        {
            for (bool refreshed = false; ; refreshed = true)
            {
                HttpWebRequest request = CreateRequest(method, path);
                try
                {
                    if (writeBody != null)
                    {
                        writeBody(request);
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        return readReply(response);
                    }
                }
                catch (WebException ex)
                {
                    if (canceled)
                    {
                        throw new COMException("canceled", CANCELLED);
                    }
                    HttpWebResponse response = ex.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized && tokenFromSignIn && !refreshed)
                    {
                        string token = AuthManager.GetToken(true);
                        if (!string.IsNullOrEmpty(token) && token != accessToken)
                        {
                            accessToken = token;
                            continue;
                        }
                    }
                    if (response != null && response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        throw new COMException(WFJSONHelper.ParseError(ReadReply(response)), SERVER_BUSY);
                    }
                    throw;
                }
            }
        }

        #endregion
    }
}
