/*
 * Wraps one toolkit document handle. OpenDocument opens FilePath read-only or for update and
 * stores the handle. The Get, Set and Save methods pass that handle to the matching Xdwapi call,
 * and CloseDocument releases it. Status mirrors the handle: 1 while open and 0 otherwise. Opening
 * twice, or closing while closed, returns XdwapiWrapper.Error.INVALID_OPERATION without calling
 * the toolkit.
 */
using DravoNor.FB.SymeDor.Toolkit;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// SymeDorドキュメント(xdw, xbd)。デスクのツールキットで読み書きします。
    /// </summary>
    class XdwDocument : IDocument
    {
        /// <summary>ファイルパス</summary>
        public string FilePath { get; set; }

        /// <summary>ファイル状態 (0: クローズ, 1: オープン)</summary>
        public int Status { get; set; }

        /// <summary>ドキュメント構造情報 (GetDocumentInfoで取得)</summary>
        public Xdwapi.XDW_DOCUMENT_INFO XdwDocInfo { get; private set; }

        /// <summary>アクセスタイプ: 更新 (DocumentController.DOC_ACCESSTYPE_UPDATE)</summary>
        private const int accessTypeUpdate = 1;

        /// <summary>ドキュメントハンドル (クローズ中はnull)</summary>
        private Xdwapi.XDW_DOCUMENT_HANDLE handle;

        public XdwDocument()
        {
            Status = 0;
            XdwDocInfo = new Xdwapi.XDW_DOCUMENT_INFO();
        }

        public XdwDocument(string argFilePath) : this()
        {
            FilePath = argFilePath;
        }

        /// <summary>
        /// ドキュメントオープン。DOC_ACCESSTYPE_UPDATEは更新用、それ以外は読み取り専用で開きます。
        /// </summary>
        public int OpenDocument(int accessType)
        {
            if (handle != null)
            {
                return XdwapiWrapper.Error.INVALID_OPERATION;
            }
            Xdwapi.XDW_DOCUMENT_HANDLE newHandle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX mode = new Xdwapi.XDW_OPEN_MODE_EX();
            // Only accessType 1 opens for update, and any other value, such as the 0 passed by
            // GetProtectionInformation, opens read-only.
            mode.Option = (accessType == accessTypeUpdate) ? Xdwapi.XDW_OPEN_UPDATE : Xdwapi.XDW_OPEN_READONLY;
            int ret = XdwapiWrapper.XDW_OpenDocumentHandle(FilePath, ref newHandle, mode);
            // The handle and Status change only on success, so a failed open leaves the object
            // closed and the open can be tried again.
            if (ret == 0)
            {
                handle = newHandle;
                Status = 1;
            }
            return ret;
        }

        /// <summary>
        /// ドキュメントクローズ。保存していない変更は破棄されます。
        /// </summary>
        public int CloseDocument()
        {
            if (handle == null)
            {
                return XdwapiWrapper.Error.INVALID_OPERATION;
            }
            int ret = Xdwapi.XDW_CloseDocumentHandle(handle);
            // The handle is cleared whatever the close call returns, so after a failed close the
            // object still counts as closed.
            handle = null;
            Status = 0;
            return ret;
        }

        /// <summary>
        /// ドキュメント構造情報(ページ数)をXdwDocInfoに取得します。
        /// </summary>
        public int GetDocumentInfo()
        {
            // The document must be open first, because the handle is passed on without a check.
            return Xdwapi.XDW_GetDocumentInformation(handle, XdwDocInfo);
        }

        /// <summary>
        /// ドキュメント保護情報取得。クローズ中は読み取り専用で開いて取得し、閉じます。
        /// 保護タイプ 0 は保護なしです。
        /// </summary>
        public int GetProtectionInformation(ref int protectType, ref int permission)
        {
            // True only when this call opens the document itself, so it closes only that document,
            // and a document the caller opened stays open.
            bool opened = (handle == null);
            if (opened)
            {
                int ret = OpenDocument(0);
                if (ret != 0)
                {
                    return ret;
                }
            }
            int result = Xdwapi.XDW_GetProtectionInformation(handle, ref protectType, ref permission);
            if (opened)
            {
                // The close result is not returned; the result of the protection call is.
                CloseDocument();
            }
            return result;
        }

        /// <summary>
        /// The document must be open for this and the pass-through methods below, and only this
        /// save keeps changes that CloseDocument would discard.
        /// </summary>
        public int SaveDocument()
        {
            return Xdwapi.XDW_SaveDocument(handle);
        }

        public int GetDocumentAttributeNumber()
        {
            return Xdwapi.XDW_GetDocumentAttributeNumber(handle);
        }

        public int GetDocumentAttributeByName(string attName, ref int attType, ref object attVal)
        {
            return Xdwapi.XDW_GetDocumentAttributeByName(handle, attName, ref attType, ref attVal);
        }

        /// <summary>
        /// 順番(1から)による文書ユーザアトリビュート取得
        /// </summary>
        public int GetDocumentAttributeByOrder(int order, ref string attName, ref int attType, ref object attVal)
        {
            return Xdwapi.XDW_GetDocumentAttributeByOrder(handle, order, ref attName, ref attType, ref attVal);
        }

        public int SetDocumentAttribute(string attName, int attType, object attVal)
        {
            return Xdwapi.XDW_SetDocumentAttribute(handle, attName, attType, attVal);
        }

        /// <summary>
        /// 解放処理。開いているドキュメントハンドルをすべて閉じます。
        /// </summary>
        public static int XdwFinalize()
        {
            return Xdwapi.XDW_Finalize();
        }
    }
}
