/*
 * Acts as a facade that forwards folder, login and document operations to two service objects, one
 * for the working folder and one for document transfer, keeping the latest instance of each in a
 * field. Most methods build a fresh service object and call it right away, so the object from an
 * earlier call is replaced. DownloadFile, UploadFile and the two cancel methods instead reuse
 * whatever object is already in the field and create one only when the field is still null.
 * Because of this, which object a cancel or transfer reaches depends on the order of earlier calls
 * on the same WFServer. SetRegistryRoot writes a static value on Utility, so it affects every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;
using System.Xml.Serialization;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// Keeps the latest service objects in fields and exposes them through pass-through methods,
    /// most of which take a CheckInfo and CommunicationOptions pair and return results through out
    /// parameters.
    /// </summary>
    public class WFServer
    {
        /// <summary>
        /// ドキュメント転送機能
        /// </summary>
        private DocumentServiceImp docServiceImp;
        /// <summary>
        /// ワーキングフォルダ機能
        /// </summary>
        private WorkingFolderDWServiceImp wfloderServiceImp;
        /// <summary>
        /// ギュイド機能
        /// </summary>
        private GuideServerImp cabinetServiceImp;

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        public void Login(CheckInfo checkInfo, CommunicationOptions options)
        {
            // A new working-folder object replaces the stored one on each login, so
            // SetWFUserCanceled afterwards reaches this object until another working-folder call
            // replaces it.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.Login(checkInfo, options);
        }

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        public void LoginBySPFAuth(CheckInfo checkInfo, CommunicationOptions options)
        {
            // Unlike Login, only options goes to Authorize; checkInfo is accepted but not passed
            // on.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.Authorize(options);
        }

        /// <summary>
        /// 認証プロバイダ情報取得
        /// </summary>
        /// <param name="providerType"></param>
        public void GetAuthProvider(out int providerType)
        {
            // providerType is whatever the new working-folder object writes to its out parameter;
            // this method adds no default of its own.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.GetAuthProvider(out providerType);
        }

        /// <summary>
        /// フォルダ作成
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strParentId"></param>
        /// <param name="strFolderName"></param>
        /// <param name="folderId"></param>
        public void CreateFolder(CheckInfo checkInfo, CommunicationOptions options, string strParentId, string strFolderName, out string folderId)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.CreateFolder(checkInfo, options, strParentId, strFolderName, out folderId);
        }

        /// <summary>
        /// itemId 指定したフォルダのプロパティを取得します
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strFolderId"></param>
        /// <param name="folderProp"></param>
        public void GetFolderProperty(CheckInfo checkInfo, CommunicationOptions options, string strFolderId, out FolderProperty[] folderProp)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            // The folderProp array is handed back exactly as the service object fills it, with no
            // copying or checks here.
            this.wfloderServiceImp.GetFolderProperty(checkInfo, options, strFolderId, out folderProp);
        }

        /// <summary>
        /// 指定したフォルダを参照できるオブジェクトのリストを取得します
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="objectList"></param>
        public void GetObjectList(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out ObjectNode[] objectList)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.GetObjectList(checkInfo, options, strObjectId, out objectList);
        }

        /// <summary>
        /// 指定したフォルダを参照できるオブジェクトのリストを取得します
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="objectList"></param>
        /// <param name="getFolderFlag">フォルダで取得をするかどうか</param>
        /// <param name="getFileFlag">ファイルで取得をするかどうか</param>
        public void GetObjectList2(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out ObjectNode[] objectList, bool getFolderFlag, bool getFileFlag)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            // The two flags pass straight through, so any filtering of folders or files in the
            // result is done by GetObjectList2 of the service object.
            this.wfloderServiceImp.GetObjectList2(checkInfo, options, strObjectId, out objectList, getFolderFlag, getFileFlag);
        }

        /// <summary>
        /// 指定したオブジェクトのプレビュー画像を取得します
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="strImgSize"></param>
        /// <param name="nPage"></param>
        /// <param name="hPreviewImgHandle"></param>
        public void GetPreviewImage(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, string strImgSize, int nPage, out IntPtr hPreviewImgHandle)
        {
            // The image handle comes back as a raw IntPtr from the service object; this class does
            // nothing further with it.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.GetPreviewImage(checkInfo, options, strObjectId, strImgSize, nPage, out hPreviewImgHandle);
        }

        /// <summary>
        /// 指定したオブジェクトのサムネール画像を取得します
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="strImgSize"></param>
        /// <param name="hThumbnailHandle"></param>
        public void GetThumbnail(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, string strImgSize, out IntPtr hThumbnailHandle)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.GetThumbnail(checkInfo, options, strObjectId, strImgSize, out hThumbnailHandle);
        }

        /// <summary>
        /// ログアウト
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        public void Logout(CheckInfo checkInfo, CommunicationOptions options)
        {
            // Logout and Disconnect both run on this one new object, Logout first; if Logout
            // throws, Disconnect is skipped.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.Logout(checkInfo, options);
            this.wfloderServiceImp.Disconnect(checkInfo, options);
        }

        /// <summary>
        /// 認証情報削除
        /// </summary>
        /// <param name="options"></param>
        public void ClearAuthorizationInfo(CommunicationOptions options)
        {
            // Clears stored authorization through a new object; the registry root it works under
            // may be set by SetRegistryRoot, which writes a static value.
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.ClearAuthorizationInfo(options);
        }

        /// <summary>
        /// 移動
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strSrcObjId"></param>
        /// <param name="strTargetObjId"></param>
        public void MoveObject(CheckInfo checkInfo, CommunicationOptions options, string strSrcObjId, string strTargetObjId)
        {
            this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            this.wfloderServiceImp.MoveObject(checkInfo, options, strSrcObjId, strTargetObjId);
        }

        /// <summary>
        /// ユーザ中止
        /// </summary>
        public void SetWFUserCanceled()
        {
            // The object is reused here instead of replaced, so the cancel reaches the object left
            // by the last working-folder call, for example the one a running CreateFolder is
            // using; a new one is made only if no call has been made yet.
            if (this.wfloderServiceImp == null)
            {
                this.wfloderServiceImp = new WorkingFolderDWServiceImp();
            }
            this.wfloderServiceImp.SetUserCanceled();
        }

        /// <summary>
        /// 認証情報を削除するレジストリのRoot
        /// </summary>
        /// <param name="strkey"></param>
        public void SetRegistryRoot(string strkey)
        {
            // Utility.strKeyRoot is static, so this value is shared by every WFServer and service
            // object in the process, not just this instance.
            Utility.strKeyRoot = strkey;
        }

        /// <summary>
        /// ファイルダウンロード
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strSrcObjectId"></param>
        /// <param name="strDestPath"></param>
        /// <param name="isDeleteFlg"></param>
        /// <param name="strNewName"></param>
        public void DownloadFile(CheckInfo checkInfo, CommunicationOptions options, string strSrcObjectId, string strDestPath, bool isDeleteFlg, out string strNewName)
        {
            // Reuses the stored document object, so one prepared by AddProgressEvent stays in
            // place for the download unless a later call such as LockFile or GetFileProperty has
            // replaced it.
            if (this.docServiceImp == null)
            {
                this.docServiceImp = new DocumentServiceImp();
            }
            this.docServiceImp.DownloadFile(checkInfo, options, strSrcObjectId, strDestPath, isDeleteFlg, out strNewName);
        }

        /// <summary>
        /// ファイルプロパティ取得
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="fileProp"></param>
        public void GetFileProperty(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out FileProperty[] fileProp)
        {
            // Replaces the stored document object, so a later DownloadFile or UploadFile runs on
            // this object rather than on one made by AddProgressEvent.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.GetFileProperty(checkInfo, options, strObjectId, out fileProp);
        }

        /// <summary>
        /// ファイルアップロード
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        /// <param name="fileAttribute"></param>
        /// <param name="strFileName"></param>
        /// <param name="isDelteFlg"></param>
        /// <param name="strTargetURI"></param>
        public void UploadFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, FileProperty fileAttribute, string strFileName, bool isDelteFlg, out string strTargetURI)
        {
            // Same reuse rule as DownloadFile: an existing document object is kept, and a new one
            // is created only when the field is null.
            if (this.docServiceImp == null)
            {
                this.docServiceImp = new DocumentServiceImp();
            }
            this.docServiceImp.UploadFile(checkInfo, options, strObjectId, fileAttribute, strFileName, isDelteFlg, out strTargetURI);
        }

        /// <summary>
        /// 進捗ダイアログ表示状態通知追加
        /// </summary>
        /// <param name="progEvent"></param>
        public void AddProgressEvent(IProgressEvent progEvent)
        {
            // Creates a new document object and registers the progress receiver on it, so a
            // DownloadFile or UploadFile called next will run on this same object.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.AddProgressEvent(progEvent);
        }

        /// <summary>
        /// 進捗ダイアログ表示状態通知解除
        /// </summary>
        public void RemoveProgressEvent()
        {
            // A new object is created before removal, so RemoveProgressEvent runs on that new
            // object, not on the one AddProgressEvent registered on.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.RemoveProgressEvent();
        }

        /// <summary>
        /// Document通信でユーザ中止
        /// </summary>
        public void SetDocUserCanceled()
        {
            // Cancels on the stored document object, so it reaches the download or upload in
            // progress only while that transfer's object is still the one held in the field.
            if (this.docServiceImp == null)
            {
                this.docServiceImp = new DocumentServiceImp();
            }
            this.docServiceImp.SetUserCanceled();
        }

        /// <summary>
        /// ロック
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        public void LockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId)
        {
            // Replaces the stored document object, which changes the target of any later
            // SetDocUserCanceled.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.LockFile(checkInfo, options, strObjectId);
        }

        /// <summary>
        /// アンロック
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="strObjectId"></param>
        public void UnLockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId)
        {
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.UnLockFile(checkInfo, options, strObjectId);
        }

        /// <summary>
        /// キャビネットリスト取得
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="cabinetArray"></param>
        public void GetCabinetList(CheckInfo checkInfo, CommunicationOptions options, out CabinetItem[] cabinetArray)
        {
            // The cabinet list is fetched through GetCabinetListFromSPFAuth, the same service
            // object method name used for the SPF-style login path.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.GetCabinetListFromSPFAuth(checkInfo, options, out cabinetArray);
        }

        /// <summary>
        /// 電子ファイル証拠保全エンジン情報取得
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <param name="options"></param>
        /// <param name="efsmFileEvidenceSettingInfo"></param>
        public void GetEfsmFileEvidenceSettingInfo(CheckInfo checkInfo, CommunicationOptions options, out EvidenceSettingInfoProperty[] efsmFileEvidenceSettingInfo)
        {
            // Creates a new document object for each call and returns its array as is.
            this.docServiceImp = new DocumentServiceImp();
            this.docServiceImp.GetEfsmFileEvidenceSettingInfo(checkInfo, options, out efsmFileEvidenceSettingInfo);
        }
    }

    /// <summary>
    /// Holds the per-request objects and results together so they can be passed around as a single
    /// value while a request is being handled.
    /// </summary>
    internal class RequestState
    {
        // This class stores the request state of the request.
        public List<byte> requestDataByteList;
        /// <summary>
        /// Fixed 1024-byte buffer created once in the constructor; each read can fill at most this
        /// many bytes.
        /// </summary>
        public byte[] BufferRead;
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;
        /// <summary>
        /// Starts at 0 and stays 0 unless code handling the request sets it.
        /// </summary>
        public int errCode;
        public RequestState()
        {
            // Both the buffer and the list are created here, so neither is null on a new instance;
            // the request, response and stream begin as null until a request is attached.
            BufferRead = new byte[1024];
            requestDataByteList = new List<byte>();
            response = null;
            request = null;
            streamResponse = null;
            errCode = 0;
        }
    }
}
