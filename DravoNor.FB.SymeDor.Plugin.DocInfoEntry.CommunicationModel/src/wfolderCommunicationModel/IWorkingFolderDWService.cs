using System;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// フォルダプロパティ
    /// </summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct FolderProperty
    {
        /// <summary>
        /// キャビネットID
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string drawerID;
    }


    /// <summary>
    /// COM contract for folder operations. With no InterfaceType attribute it is exposed as a dual
    /// interface, so both the Guid and each DispId are fixed identifiers. Late-bound clients call
    /// members by DispId, and early-bound clients call them by vtable slot, which follows
    /// declaration order. Renumbering a DispId, reordering members, or inserting one in the middle
    /// breaks clients already built against this interface, so new members go at the end with an
    /// unused DispId. Every operation except SetUserCanceled, the authorization calls and
    /// GetAuthProvider takes the same CheckInfo and CommunicationOptions pair ahead of its own
    /// arguments. Array out parameters such as FolderProperty[] and ObjectNode[] cross COM as
    /// SAFEARRAYs of the sequential structs declared in this file, so those struct layouts are part
    /// of the contract as well.
    /// </summary>
    [ComVisible(true)]
    [Guid("502ABC39-BA56-47DF-B4B0-09747216A018")]
    public interface IWorkingFolderDWService
    {
        /// <summary>
        /// フォルダを作成
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strParentId">親フォルダオブジェクトID</param>
        /// <param name="strFolderName">フォルダ名</param>
        /// <param name="folderId">フォルダオブジェクトID</param>
        [DispId(1)]
        void CreateFolder(CheckInfo checkInfo, CommunicationOptions options, 
            string strParentId, string strFolderName, out string folderId);

        /// <summary>
        /// フォルダプロパティ情報を取得
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strFolderId">フォルダオブジェクトID</param>
        /// <param name="folderProp">フォルダ情報</param>
        [DispId(4)]
        void GetFolderProperty(CheckInfo checkInfo, CommunicationOptions options,
            string strFolderId, out FolderProperty[] folderProp);

        /// <summary>
        /// オブジェクト(ファイル/フォルダ)リストを取得
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        /// <param name="objectList">オブジェクトリスト</param>
        [DispId(5)]
        void GetObjectList(CheckInfo checkInfo, CommunicationOptions options, 
            string strObjectId, out ObjectNode[] objectList);

        /// <summary>
        /// プレビュー画像を取得
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        /// <param name="strImgSize">プレビュー画像のサイズ</param>
        /// <param name="nPage">画像のページ番号</param>
        /// <param name="hPreviewImgHandle">プレビュー画像のハンドル</param>
        [DispId(6)]
        void GetPreviewImage(CheckInfo checkInfo, CommunicationOptions options, 
            string strObjectId, string strImgSize, Int32 nPage, out IntPtr hPreviewImgHandle);

        /// <summary>
        /// サムネイル画像を取得
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        /// <param name="strImgSize">サムネイル画像のサイズ</param>
        /// <param name="hThumbnailHandle">サムネイル画像のハンドル</param>
        [DispId(7)]
        void GetThumbnail(CheckInfo checkInfo, CommunicationOptions options,
            string strObjectId, string strImgSize, out IntPtr hThumbnailHandle);

        /// <summary>
        /// ログイン
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        [DispId(9)]
        void Login(CheckInfo checkInfo, CommunicationOptions options);

        /// <summary>
        /// ログアウト
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        [DispId(10)]
        void Logout(CheckInfo checkInfo, CommunicationOptions options);

        /// <summary>
        /// オブジェクトを移動
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strSrcObjId">移動元オブジェクトID</param>
        /// <param name="strTargetObjId">移動先オブジェクトID</param>
        [DispId(11)]
        void MoveObject(CheckInfo checkInfo, CommunicationOptions options, 
            string strSrcObjId, string strTargetObjId);

        /// <summary>
        /// 処理キャンセルフラグを立てる
        /// </summary>
        [DispId(18)]
        void SetUserCanceled();

        /// <summary>
        /// オブジェクト(ファイル/フォルダ)リストを取得
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        /// <param name="objectList">オブジェクトリスト</param>
        /// <param name="getFolderFlag">フォルダ情報取得要求フラグ</param>
        /// <param name="getFileFlag">ファイル情報取得要求フラグ</param>
        [DispId(25)]
        void GetObjectList2(CheckInfo checkInfo, CommunicationOptions options, string strObjectId,
            out ObjectNode[] objectList, bool getFolderFlag, bool getFileFlag);

        /// <summary>
        /// 認可を行う。
        /// </summary>
        /// <param name="options">オプション情報</param>
        [DispId(28)]
        void Authorize(CommunicationOptions options);

        /// <summary>
        /// 認可情報リセット
        /// </summary>
        /// <param name="options">オプション情報</param>
        [DispId(30)]
        void ClearAuthorizationInfo(CommunicationOptions options);

        /// <summary>
        /// アクセストークンを取得する。
        /// </summary>
        /// <param name="options">オプション情報</param>
        /// <param name="strAccessToken">アクセストークン</param>
        [DispId(31)]
        void GetAccessToken(CommunicationOptions options, out string strAccessToken);

        /// <summary>
        /// 認可プロバイダを取得
        /// </summary>
        /// <param name="type">認可プロバイダ</param>
        [DispId(34)]
        void GetAuthProvider(out int type);
    }

    /// <summary>
    /// ワーキングフォルダ レジストリキー情報
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWorkingFolderRegister
    {
        /// <summary>
        /// レジストリのキー情報設定
        /// </summary>
        /// <param name="strkey">レジストリキー</param>
        [DispId(1)]
        void SetRegistryRoot(string strkey);
    }

    /// <summary>
    /// DWファイル通信サービス
    /// </summary>
    [ComVisible(true)]
    [Guid("0E826CFD-6C18-49C0-80C1-8E77D863757E")]
    public interface IDocumentService
    {
        /// <summary>
        /// ファイルをダウンロードする。
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strSrcObjectId">ダウンロード対象ファイルのオブジェクトID</param>
        /// <param name="strDestPath">ダウンロード先のパス</param>
        /// <param name="isDeleteFlg">ファイルダウンロード成功時に元ファイルを削除するかどうかのフラグ</param>
        /// <param name="strNewName">変更後のファイル名</param>
        [DispId(2)]
        void DownloadFile(CheckInfo checkInfo, CommunicationOptions options,
            string strSrcObjectId, string strDestPath, bool isDeleteFlg, out string strNewName);

        /// <summary>
        /// オブジェクトIDから、フォルダやファイルのプロパティ情報を取得する。
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        /// <param name="fileProp">ファイルプロパティ情報</param>
        [DispId(3)]
        void GetFileProperty(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, 
            out FileProperty[] fileProp);

        /// <summary>
        /// 任意のローカルファイルをサーバにアップロードする。
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">アップロード先の親オブジェクトのオブジェクトID</param>
        /// <param name="fileAttribute">作成先のファイルオブジェクトのプロパティ情報</param>
        /// <param name="strFileName">アップロードするファイルのパス</param>
        /// <param name="isDeleteFlg">ファイルアップロード成功時に元ファイルを削除するかどうかのフラグ</param>
        /// <param name="strTargetURI">アップロードに成功した時のURI</param>
        [DispId(6)]
        void UploadFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId,
            FileProperty fileAttribute, string strFileName, bool isDeleteFlg, out string strTargetURI);

        /// <summary>
        /// 通信用イベントハンドラを登録する。
        /// </summary>
        /// <param name="progEvent">通信用イベントハンドラ</param>
        [DispId(7)]
        void AddProgressEvent(IProgressEvent progEvent);

        /// <summary>
        /// 通信用イベントハンドラをリストから削除する。
        /// </summary>
        [DispId(8)]
        void RemoveProgressEvent();

        /// <summary>
        /// 処理キャンセルフラグを立てる。
        /// </summary>
        [DispId(9)]
        void SetUserCanceled();
        
        /// <summary>
        /// ファイルをロックする。
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        [DispId(10)]
        void LockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId);

        /// <summary>
        /// ファイルのロックを解除する。
        /// </summary>
        /// <param name="checkInfo">認証情報</param>
        /// <param name="options">オプション情報</param>
        /// <param name="strObjectId">オブジェクトID</param>
        [DispId(11)]
        void UnLockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId);
    }

    /// <summary>
    /// ユーザー情報ガイドサーバのメソッドリスト
    /// </summary>
    [ComVisible(true)]
    [Guid("DBE4B3D3-8254-4D51-91D6-F889B2284BD9")]
    public interface IGuideServer
    {
        /// <summary>
        /// キャビネットリスト取得  
        /// </summary>
        [DispId(1)]
        void GetCabinetList(CheckInfo checkInfo, CommunicationOptions options, 
            out CabinetItem[] cabinetArray);

        /// <summary>
        /// SPF認証でのキャビネットリスト取得
        /// </summary>
        [DispId(2)]
        void GetCabinetListFromSPFAuth(CheckInfo checkInfo, CommunicationOptions options,
            out CabinetItem[] cabinetArray);
    }

    /// <summary>
    /// Callback interface the document service calls during transfers. It is IUnknown-only, so
    /// callers bind through the vtable and not through IDispatch, and the order of its members is
    /// the contract. It has no Guid attribute, so its interface ID is generated from the type and
    /// its assembly. Renaming it or moving its namespace changes that ID for both sides.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProgressEvent
    {
        /// <summary>
        /// Called with the transfer's progress in bytes. The handler can set isContinue to false to
        /// ask for the transfer to stop. As a ref parameter it is passed in and read back after the
        /// call, so the handler must leave it true to keep going. The size is a 32-bit unsigned
        /// value, so it tops out at 4294967295. ObjectNode.fileSize is a ulong and has no such
        /// limit.
        /// </summary>
        void TransferFile(uint transferredSize, ref bool isContinue);
    }

    /// <summary>
    /// WfolderObjectクラスのstruct
    /// </summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential)]
    public struct ObjectNode
    {
        /// <summary>
        /// オブジェクトのURI
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string uri;

        /// <summary>
        /// 親オブジェクトのURI
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string parentUri;

        /// <summary>	
        /// 親オブジェクト名
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string parentName;

        /// <summary>	
        /// オブジェクト種別
        /// </summary>
        public int objectType;

        /// <summary>
        /// オブジェクト名
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string name;

        /// <summary>
        /// 登録ユーザ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string creator;

        /// <summary>
        /// 登録時刻
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string createTime;

        /// <summary>
        /// 更新ユーザ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string modifiedUser;

        /// <summary>
        /// 更新日時
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string modifiedDate;

        /// <summary>
        /// キャビネットID
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string drawerID;

        /// <summary>
        /// ドロワー名
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string drawerName;

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public ulong fileSize;

        /// <summary>
        /// ページ数
        /// </summary>
        public int pageCount;

        /// <summary>
        /// ページ高さ
        /// </summary>
        public int paperHeight;

        /// <summary>
        /// ページ幅
        /// </summary>
        public int paperWidth;

        /// <summary>
        /// コンテンツタイプ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string contentType;

        /// <summary>
        /// 読み取り可能フラグ
        /// </summary>
        public bool readable;

        /// <summary>
        /// 編集可能フラグ
        /// </summary>
        public bool writable;

        /// <summary>
        /// 説明文
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string description;

        /// <summary>
        /// フォルダ使用量
        /// </summary>
        public long usage;

        /// <summary>
        /// Web URL
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string webURL;

        /// <summary>
        /// 共有可能権限フラグ
        /// </summary>
        public bool shareableAuthority;

        /// <summary>
        /// ロック者名
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string lockedByName;

        /// <summary>
        /// ロック者ID
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string lockedById;

        /// <summary>
        /// IRM情報
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string irmInfo;

        /// <summary>
        /// 権限継承ルートかどうかのフラグ
        /// </summary>
        public bool isInheritedAclRoot;
    }
}
