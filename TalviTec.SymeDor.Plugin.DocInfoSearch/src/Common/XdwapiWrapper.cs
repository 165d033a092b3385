/*
 * Opens a document handle through the native xdwapi.dll entry XDW_OpenV8DocumentHandleW and
 * reports every outcome as an int code instead of an exception. XDW_OpenDocumentHandle picks one
 * of two P/Invoke overloads depending on whether an open mode was given. It copies the mode's
 * Option and AuthMode into a locally sized struct and stores the native handle on the caller's
 * handle object. Exceptions raised along the way, including a missing DLL, are turned into Error
 * constants by ConvertExceptionToSymeDorErrorCode, so callers compare the result against those or
 * the native return value.
 */
using System;
using System.Runtime.InteropServices;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    /// <summary>
    /// XdwapiWrapper
    /// </summary>
    public class XdwapiWrapper
    {
        /// <summary>エラーコード定義クラス</summary>
        public class Error
        {
            /// <summary>アクセスが拒否されました。</summary>
            public const int ACCESSDENIED = -2147024891;
            /// <summary>アプリケーションの初期化に失敗しました。</summary>
            public const int APPLICATION_FAILED = -2147479210;
            /// <summary>ファイルの構造またはデータが無効です。</summary>
            public const int BAD_FORMAT = -2147024885;
            /// <summary>ネットワークパスが無効です。</summary>
            public const int BAD_NETPATH = -2146566139;
            /// <summary>キャンセルされました。</summary>
            public const int CANCELED = -2147221499;
            /// <summary>ディスクが満杯か、割り当て量のディスク容量を超えています。</summary>
            public const int DISK_FULL = -2147024857;
            /// <summary>ファイルが存在します。</summary>
            public const int FILE_EXISTS = -2147024816;
            /// <summary>ファイル名またはパスが見つかりません。</summary>
            public const int FILE_NOT_FOUND = -2147024894;
            /// <summary>情報がありません。</summary>
            public const int INFO_NOT_FOUND = -2147221502;
            /// <summary>バッファーが小さすぎます。</summary>
            public const int INSUFFICIENT_BUFFER = -2147024774;
            /// <summary>1つ以上の引数が無効です。</summary>
            public const int INVALIDARG = -2147024809;
            /// <summary>無効なアクセスコードです。</summary>
            public const int INVALID_ACCESS = -2147221501;
            /// <summary>パス文字列の構文が無効です。</summary>
            public const int INVALID_NAME = -2147024773;
            /// <summary>許可されない操作です。</summary>
            public const int INVALID_OPERATION = -2147221500;
            /// <summary>ファイルの書式が新しすぎます。</summary>
            public const int NEWFORMAT = -2146566140;
            /// <summary>DLL(Dynamic Link Library)がインストールされていません。</summary>
            public const int NOT_INSTALLED = -2147221503;
            /// <summary>メモリ不足により、処理が失敗しました。</summary>
            public const int OUTOFMEMORY = -2147024882;
            /// <summary>モジュール情報が改ざんされています。</summary>
            public const int PROTECT_MODULE = -2146566126;
            /// <summary>プロセスがファイルにアクセスできません。 別のプロセスによってファイルがロックされています。</summary>
            public const int SHARING_VIOLATION = -2147024864;
            /// <summary>モジュール情報が改ざんされています。</summary>
            public const int SIGNATURE_MODULE = -2146566128;
            /// <summary>エラーが発生しました。</summary>
            public const int UNEXPECTED = -2147418113;
            /// <summary>書き込みエラーが発生しました。</summary>
            public const int WRITE_FAULT = -2147024867;
        }

        /// <summary>
        /// Holds the raw P/Invoke declarations. It is private so callers go through
        /// XDW_OpenDocumentHandle, which sizes the struct and maps exceptions.
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// CharSet.Unicode marshals lpszFilePath as UTF-16 for the wide W entry point. This
            /// overload takes pMode as a raw pointer and is called with IntPtr.Zero when no mode is
            /// given.
            /// </summary>
            [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenV8DocumentHandleW", CharSet = CharSet.Unicode)]
            public static extern int XDW_OpenV8DocumentHandleW(string lpszFilePath, ref IntPtr pHandle, IntPtr pMode);

            /// <summary>
            /// Same native entry point, but the mode struct is passed by reference, so the native
            /// side receives a pointer to these fields.
            /// </summary>
            [DllImport("xdwapi.dll", EntryPoint = "XDW_OpenV8DocumentHandleW", CharSet = CharSet.Unicode)]
            public static extern int XDW_OpenV8DocumentHandleW(string lpszFilePath, ref IntPtr pHandle, ref XDW_OPEN_MODE_EX pMode);

            /// <summary>
            /// As a C# struct its fields are marshalled in declaration order, so reordering or
            /// adding fields changes the layout the DLL reads.
            /// </summary>
            public struct XDW_OPEN_MODE_EX
            {
                public int nSize;
                public int nOption;
                public int nAuthMode;
            }

            /// <summary> XDW_OPEN_MODE_EX構造体を作成します。 </summary>
            /// <returns> XDW_OPEN_MODE_EX構造体 </returns>
            public static XDW_OPEN_MODE_EX create_XDW_OPEN_MODE_EX()
            {
                // nSize is the marshalled size of three 4-byte ints, so 12 bytes. nOption and
                // nAuthMode start at 0 and are filled in by the caller.
                return new XDW_OPEN_MODE_EX
                {
                    nSize = Marshal.SizeOf(typeof(XDW_OPEN_MODE_EX))
                };
            }
        }

        /// <summary>
        /// 例外情報をSymeDorのエラーコードに変換します。
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <returns>SymeDorのエラーコード</returns>
        private static int ConvertExceptionToSymeDorErrorCode(Exception exception)
        {
            // Returned for any exception type not matched below, for example
            // EntryPointNotFoundException.
            int errorCode = Error.UNEXPECTED;

            // Xdwapi.dllの例外情報と、DocInfoSearchのエラーコードの対応。DllNotFoundExceptionとOutOfMemoryException以外は、DocInfoSearchにエラーコードが存在しないため便宜上で割り付けを行っている。

            if (exception is DllNotFoundException)
            {
                // Thrown when xdwapi.dll cannot be loaded on a call into NativeMethods, and
                // reported as NOT_INSTALLED.
                errorCode = Error.NOT_INSTALLED;
            }
            else if (exception is NullReferenceException)
            {
                // Null-reference and out-of-range exceptions both map to INVALIDARG.
                errorCode = Error.INVALIDARG;
            }
            else if (exception is ArgumentOutOfRangeException)
            {
                errorCode = Error.INVALIDARG;
            }
            else if (exception is OutOfMemoryException)
            {
                errorCode = Error.OUTOFMEMORY;
            }

            return errorCode;
        }

        /// <summary>
        /// XDW_OpenDocumentHandle  指定されたSymeDorファイルを規定のサイズのワークのメモリを持ってSymeDorドキュメントハンドルを開きます。
        /// </summary>
        /// <param name="filePath">開くSymeDorファイルのパス</param>
        /// <param name="documentHandle">取得するドキュメントハンドル</param>
        /// <param name="mode">ドキュメントハンドルを開くファイルオープンモード</param>
        /// <returns>関数が成功した時はERROR_SUCCESS</returns>
        public static int XDW_OpenDocumentHandle(string filePath, ref DravoNor.FB.SymeDor.Toolkit.Xdwapi.XDW_DOCUMENT_HANDLE documentHandle, DravoNor.FB.SymeDor.Toolkit.Xdwapi.XDW_OPEN_MODE_EX mode)
        {
            int retVal = Error.UNEXPECTED;

            try
            {
                // The handle object's Handle property receives the result, so a null object cannot
                // be filled. The method returns INVALIDARG without calling the DLL.
                if (null == documentHandle)
                {
                    // 引数が不正な場合
                    return Error.INVALIDARG;
                }

                // Passed by ref to the native call. It stays IntPtr.Zero unless the native call
                // writes to it.
                IntPtr handle = IntPtr.Zero;

                // With no mode, IntPtr.Zero is passed as pMode instead of a struct.
                if (null == mode)
                {
                    // 文書のオープンモードが未選択状態で、指定したSymeDorファイルを規定のサイズのワークのメモリを持ってSymeDorドキュメントハンドルを開きます
                    retVal = NativeMethods.XDW_OpenV8DocumentHandleW(filePath, ref handle, IntPtr.Zero);
                }
                else
                {
                    // ドキュメントハンドルを開くファイルオープンモードを設定します
                    NativeMethods.XDW_OPEN_MODE_EX unmanagedMode = NativeMethods.create_XDW_OPEN_MODE_EX();
                    // Only Option and AuthMode come from the caller. nSize is always the value set
                    // by create_XDW_OPEN_MODE_EX.
                    unmanagedMode.nOption = mode.Option;
                    unmanagedMode.nAuthMode = mode.AuthMode;

                    // 指定したSymeDorファイルを規定のサイズのワークのメモリを持ってSymeDorドキュメントハンドルを開きます
                    retVal = NativeMethods.XDW_OpenV8DocumentHandleW(filePath, ref handle, ref unmanagedMode);
                }

                // Copied whatever retVal holds, so after a failing native code the caller's handle
                // may be Zero or whatever the DLL wrote. Check the return value before using it.
                // If an exception is thrown earlier, Handle is left unchanged.
                documentHandle.Handle = handle;
            }
            catch (Exception ex)
            {
                // No exception escapes. The caller receives one of the negative Error codes
                // instead.
                retVal = ConvertExceptionToSymeDorErrorCode(ex);
            }

            // Either the native function's own result or a code mapped from an exception.
            return retVal;
        }

    }

}
