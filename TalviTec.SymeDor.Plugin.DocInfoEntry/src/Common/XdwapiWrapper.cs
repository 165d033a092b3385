/*
 * Bridges a document toolkit to its native libraries and adds small XML and file helpers.
 * XdwapiWrapper makes information queries and OCR calls through P/Invoke, turns positive native
 * results into 0, and maps thrown exceptions to the negative codes in Error. OCR goes through the
 * managed toolkit first and falls back to the native xdwapib.dll entry point, with the options
 * copied into a flat struct, only when the toolkit returns ACCESSDENIED. CustomXmlSerializer
 * round-trips objects through XmlSerializer, to files and to strings. FileCtrl deletes the files
 * that match a path or wildcard pattern, one at a time, through a pointer-based wrapper.
 */
using System;
using System.Runtime.InteropServices;
using DravoNor.FB.SymeDor.Toolkit;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// All members are static, so no state is shared between calls; the XDW_GI_ constants are
    /// values for the index argument of XDW_GetInformation.
    /// </summary>
    public class XdwapiWrapper
    {
        #region public constant definition

        /// <summary>
        /// セパレータを取得する
        /// </summary>
        public const int XDW_GI_DWDESK_FILENAME_DELIMITER = 1001;

        /// <summary>
        /// ファイル名編集における連番桁数を取得する
        /// </summary>
        public const int XDW_GI_DWDESK_FILENAME_DIGITS = 1002;

        #endregion public constant definition

        /// <summary>
        /// SymeDor Deskの各種情報を取得する
        /// </summary>
        /// <param name="index">取得する情報のインデックスを指定する</param>
        /// <param name="output">取得した情報を格納する</param>
        /// <returns></returns>
        public static int XDW_GetInformation(int index, ref char output)
        {
            int ret = Error.UNEXPECTED;
            try
            {
                // The caller's char is passed by reference as a one-element output area, with a
                // size of sizeof(char) = 2 bytes, so a single UTF-16 character is the most this
                // overload can receive.
                ret = XdwapiWrapper.NativeMethods.XDW_GetInformationW(index, ref output, sizeof(char), IntPtr.Zero);
                // Positive results collapse to 0 so callers can test for 0 as success, while zero
                // and negative codes pass through unchanged; for example 5 becomes 0 but
                // INVALIDARG is returned as it is.
                if (ret > 0)
                {
                    ret = 0;
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the P/Invoke are returned as codes and never propagate; a
                // missing xdwapi.dll, for instance, raises DllNotFoundException and so yields
                // NOT_INSTALLED.
                ret = ConvertExceptionToSymeDorErrorCode(exception);
            }

            return ret;
        }

        /// <summary>
        /// SymeDor Deskの各種情報を取得する
        /// </summary>
        /// <param name="index">取得する情報のインデックスを指定する</param>
        /// <param name="output">取得した情報を格納する</param>
        /// <returns></returns>
        public static int XDW_GetInformation(int index, ref int output)
        {
            int ret = Error.UNEXPECTED;
            try
            {
                // Same flow as the char overload, but with a 4-byte int as the output area, which
                // suits numeric items such as the one selected by XDW_GI_DWDESK_FILENAME_DIGITS.
                ret = XdwapiWrapper.NativeMethods.XDW_GetInformationW(index, ref output, sizeof(int), IntPtr.Zero);
                if (ret > 0)
                {
                    ret = 0;
                }
            }
            catch (Exception exception)
            {
                ret = ConvertExceptionToSymeDorErrorCode(exception);
            }

            return ret;
        }

        /// <summary>
        /// 文書に対して OCR処理を実行する
        /// </summary>
        /// <param name="XdwDocHandle">文書ハンドル</param>
        /// <param name="nPage">OCR 処理の対象となるページ数</param>
        /// <param name="ocrEngine">使用する OCR エンジンの種類</param>
        /// <param name="ocrOption">OCR処理オプション</param>
        /// <returns>エラーコード</returns>
        public static int XDW_ApplyOcr(Xdwapi.XDW_DOCUMENT_HANDLE XdwDocHandle, int nPage, int ocrEngine, Xdwapi.XDW_OCR_OPTION_V9 ocrOption)
        {
            int ret = 0;
            // Both arguments are dereferenced later, by the toolkit call and by
            // XdwDocHandle.Handle, so a null in either returns INVALIDARG before any OCR is
            // attempted.
            if (XdwDocHandle == null || ocrOption == null)
            {
                return Error.INVALIDARG;
            }

            // Tries the managed toolkit first. Every result except ACCESSDENIED, success included,
            // is returned as is.
            ret = Xdwapi.XDW_ApplyOcr(XdwDocHandle, nPage, ocrEngine, ocrOption);
            if (ret != Error.ACCESSDENIED)
            {
                return ret;
            }

            // This is the fallback path: an empty text-info object is set with -1 as the page
            // argument before OCR is run natively, and the result of that call is discarded, so
            // its failure does not stop the fallback.
            Xdwapi.XDW_OCR_TEXTINFO textInfo = new Xdwapi.XDW_OCR_TEXTINFO();
            Xdwapi.XDW_SetOcrData(XdwDocHandle, -1, textInfo);

            // The struct starts all zero, and convertOcrOptionClassToStruct fills every field
            // before the struct is passed on.
            XDW_OCR_OPTION_V9 structOcrOption = default(XDW_OCR_OPTION_V9);
            ret = convertOcrOptionClassToStruct(ocrOption, ref structOcrOption);
            if (ret != 0)
            {
                return ret;
            }

            // The ref-struct overload passes a pointer to this local struct, and its result is
            // returned unchanged, without the positive-to-zero collapsing that XDW_GetInformation
            // does.
            ret = XdwapiWrapper.NativeMethods.Xdwa_ApplyOcr(XdwDocHandle.Handle, nPage, ocrEngine, ref structOcrOption, IntPtr.Zero);
            return ret;
        }

        /// <summary>
        /// OCR処理オプションを構造体に変換する
        /// </summary>
        /// <param name="ocrOption">OCR処理オプション</param>
        /// <param name="structOcrOption">変換した構造体</param>
        /// <returns>エラーコード</returns>
        private static int convertOcrOptionClassToStruct(Xdwapi.XDW_OCR_OPTION_V9 ocrOption, ref XDW_OCR_OPTION_V9 structOcrOption)
        {
            // ret is never reassigned, so any non-null ocrOption yields 0.
            int ret = 0;
            if (ocrOption == null)
            {
                return Error.INVALIDARG;
            }

            // The struct records its own marshalled size in its first field. That size is 52 bytes
            // in a 32-bit process (nine 4-byte fields, a 4-byte pointer, three more ints). In a
            // 64-bit process it is 64 bytes: the pointer is aligned to offset 40 and the total is
            // padded to a multiple of 8.
            structOcrOption.nSize = Marshal.SizeOf(typeof(XDW_OCR_OPTION_V9));
            structOcrOption.nNoiseReduction = ocrOption.NoiseReduction;
            structOcrOption.nLanguage = ocrOption.Language;
            structOcrOption.nInsertSpaceCharacter = ocrOption.InsertSpaceCharacter;
            structOcrOption.nForm = ocrOption.Form;
            structOcrOption.nColumn = ocrOption.Column;
            structOcrOption.nDisplayProcess = ocrOption.DisplayProcess;
            structOcrOption.nAutoDeskew = ocrOption.AutoDeskew;
            // The area count and rectangle pointer are always sent as 0 and null, so no area list
            // is copied from ocrOption.
            structOcrOption.nAreaNum = 0;
            structOcrOption.pAreaRects = IntPtr.Zero;
            structOcrOption.nPriority = ocrOption.Priority;
            structOcrOption.nEngineLevel = ocrOption.EngineLevel;
            structOcrOption.nHalfSizeChar = ocrOption.HalfSizeChar;
            return ret;
        }

        #region XdwapiNativeMethods

        /// <summary>
        /// 例外情報をエラーコードに変換する
        /// </summary>
        /// <param name="exception">例外情報</param>
        /// <returns>エラーコード</returns>
        private static int ConvertExceptionToSymeDorErrorCode(Exception exception)
        {
            // The is checks also match derived exception types; any type not listed, for example
            // InvalidOperationException, keeps the UNEXPECTED code.
            int ret = Error.UNEXPECTED;
            if (exception is DllNotFoundException)
            {
                ret = Error.NOT_INSTALLED;
            }
            else if (exception is NullReferenceException)
            {
                ret = Error.INVALIDARG;
            }
            else if (exception is ArgumentOutOfRangeException)
            {
                ret = Error.INVALIDARG;
            }
            else if (exception is OutOfMemoryException)
            {
                ret = Error.OUTOFMEMORY;
            }

            return ret;
        }

        /// <summary>
        /// Each native function has two overloads that differ only in the type of the output or
        /// option parameter, and C# overload resolution picks one from the argument's type. The
        /// xdwapi.dll entries marshal characters as UTF-16, while the xdwapib.dll entries use the
        /// Cdecl calling convention.
        /// </summary>
        private class NativeMethods
        {
            /// <summary>
            /// SymeDor Deskの各種情報を取得する
            /// </summary>
            /// <param name="index">取得する情報のインデックスを指定する</param>
            /// <param name="lpszOutput">取得した情報を格納する</param>
            /// <param name="nSize">取得した情報を格納する領域のサイズを指定する</param>
            /// <param name="reserved"></param>
            /// <returns></returns>
            [DllImport(@"xdwapi.dll", CharSet = CharSet.Unicode)]
            public static extern int XDW_GetInformationW(int nIndex, ref char lpszOutput, int nSize, IntPtr reserved);

            /// <summary>
            /// SymeDor Deskの各種情報を取得する
            /// </summary>
            /// <param name="index">取得する情報のインデックスを指定する</param>
            /// <param name="lpszOutput">取得した情報を格納する</param>
            /// <param name="nSize">取得した情報を格納する領域のサイズを指定する</param>
            /// <param name="reserved"></param>
            /// <returns></returns>
            [DllImport(@"xdwapi.dll", CharSet = CharSet.Unicode)]
            public static extern int XDW_GetInformationW(int nIndex, ref int lpszOutput, int nSize, IntPtr reserved);

            /// <summary>
            /// 文書に対して OCR処理を実行し、テキスト認識結果をOCRレイヤに保存する。
            /// </summary>
            /// <param name="handle">[in]文書の OCR 処理対象ページの先頭ページに対応する文書ハンドルを指定する</param>
            /// <param name="nPage">[in]OCR 処理の対象なるページ数(ページ数:１～)を指定する</param>
            /// <param name="nOcrEngine">[in]使用する OCR エンジンの種類を指定する</param>
            /// <param name="lpOption">[in]OCR処理オプション</param>
            /// <param name="reserved">[in]予約パラメータのため必ず 0 を指定してください</param>
            /// <returns></returns>
            [DllImport(@"xdwapib.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int Xdwa_ApplyOcr(IntPtr handle, int nPage, int nOcrEngine, IntPtr lpOption, IntPtr reserved);

            /// <summary>
            /// 文書に対して OCR処理を実行し、テキスト認識結果をOCRレイヤに保存する。
            /// </summary>
            /// <param name="handle">[in]文書の OCR 処理対象ページの先頭ページに対応する文書ハンドルを指定する</param>
            /// <param name="nPage">[in]OCR 処理の対象なるページ数(ページ数:１～)を指定する</param>
            /// <param name="nOcrEngine">[in]使用する OCR エンジンの種類を指定する</param>
            /// <param name="lpOption">[in]OCR処理オプション</param>
            /// <param name="reserved">[in]予約パラメータのため必ず 0 を指定してください</param>
            /// <returns></returns>
            [DllImport(@"xdwapib.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int Xdwa_ApplyOcr(IntPtr handle, int nPage, int nOcrEngine, ref XDW_OCR_OPTION_V9 lpOption, IntPtr reserved);
        }

        #endregion XdwapiNativeMethods

        /// <summary>
        /// エラーコード
        /// </summary>
        public class Error
        {
            /// <summary>
            /// Results from the toolkit and native calls are compared with == against these
            /// constants; ACCESSDENIED, for instance, is what switches XDW_ApplyOcr to the native
            /// fallback.
            /// </summary>
            public const int ACCESSDENIED = -2147024891;
            public const int APPLICATION_FAILED = -2147479210;
            public const int BAD_FORMAT = -2147024885;
            public const int BAD_NETPATH = -2146566139;
            public const int CANCELED = -2147221499;
            public const int DISK_FULL = -2147024857;
            public const int FILE_EXISTS = -2147024816;
            public const int FILE_NOT_FOUND = -2147024894;
            public const int INFO_NOT_FOUND = -2147221502;
            public const int INSUFFICIENT_BUFFER = -2147024774;
            public const int INVALIDARG = -2147024809;
            public const int INVALID_ACCESS = -2147221501;
            public const int INVALID_NAME = -2147024773;
            public const int INVALID_OPERATION = -2147221500;
            public const int NEWFORMAT = -2146566140;
            public const int NOT_INSTALLED = -2147221503;
            public const int OUTOFMEMORY = -2147024882;
            public const int PROTECT_MODULE = -2146566126;
            public const int SHARING_VIOLATION = -2147024864;
            public const int SIGNATURE_MODULE = -2146566128;
            public const int UNEXPECTED = -2147418113;
            public const int WRITE_FAULT = -2147024867;
        }

        /// <summary>
        /// Field order and types fix the memory layout that is handed to the native OCR call (C#
        /// structs default to sequential layout), so reordering, adding or retyping fields changes
        /// what the native side reads at each offset.
        /// </summary>
        public struct XDW_OCR_OPTION_V9
        {
            /// <summary>
            /// 構造体のサイズ
            /// </summary>
            public Int32 nSize;

            /// <summary>
            /// 像域の浮き出した文字を自動認識する
            /// 1:ＯＮ、0:ＯＦＦ
            /// デフォルト：0
            /// </summary>
            public Int32 nNoiseReduction;

            /// <summary>
            /// 認識対象の文書言語の指定
            /// 1 日本語<br/>
            /// 2 英語<br/>
            /// 3 日本語と英語<br/>
            /// 4 中国語簡体字<br/>
            /// 5 中国語繁体字<br/>
            /// 6 韓国語<br/>
            /// 7 タイ語<br/>
            /// 8 フランス語<br/>
            /// 9 ドイツ語<br/>
            /// 10 イタリア語<br/>
            /// 11 スペイン語<br/>
            /// 12 ポルトガル語<br/>
            /// 13 オランダ語<br/>
            /// 14 ノルウェー語<br/>
            /// 15 スウェーデン語<br/>
            /// 16 デンマーク語<br/>
            /// 17 フィンランド語<br/>
            /// デフォルト：1
            /// </summary>
            public Int32 nLanguage;

            /// <summary>
            /// 文字と文字の間に空白を挿入するかどうかを指定します。
            /// 1:ＯＮ、0:ＯＦＦ
            /// デフォルト：1
            /// </summary>
            public Int32 nInsertSpaceCharacter;

            /// <summary>
            /// 認識する文書のタイプ
            /// 0 文書内の文字すべてを認識する
            /// 1 最初に見つかった文書部分だけを認識する
            /// 2 最初に見つかった文書部分（罫線や枠のない物）だけを認識する
            /// デフォルト：1
            /// </summary>
            public Int32 nForm;

            /// <summary>
            /// 認識対象とする文書部分の数
            /// nForm の指定値※が 0 または 2 の場合（文書内の文字すべて OR 罫線や枠のない物）
            ///  0 文書全体を認識対象とする
            ///  1 文書の左のみを認識対象とする
            ///  2 文書の左と右を認識対象とする
            ///  3 文書の左と右、中央を認識対象とする
            ///  4 文書の左と中央左と中央右と右を認識対象とする
            ///  デフォルト：0
            /// ※シンプル文書としてOCR関数に渡す場合は常に2固定
            /// </summary>
            public Int32 nColumn;

            /// <summary>
            /// 認識過程を表示する
            /// 1:ＯＮ、0:ＯＦＦ
            /// デフォルト：0
            /// </summary>
            public Int32 nDisplayProcess;

            /// <summary>
            /// 傾きを自動補正する
            /// 1:ＯＮ、0:ＯＦＦ
            /// デフォルト：0
            /// </summary>
            public Int32 nAutoDeskew;

            /// <summary>
            /// 認識する範囲の数
            /// デフォルト：0
            /// </summary>
            public UInt32 nAreaNum;

            /// <summary>
            /// ＯＣＲ処理を行なう範囲の座標
            /// デフォルト：NULL
            /// </summary>
            public IntPtr pAreaRects;

            /// <summary>
            /// PUBLIC
            /// 日本語認識モジュール
            /// 0 OCR 処理の速度を優先する
            /// 1 文字認識の精度を優先する
            /// 2 文字認識の精度を優先する（別方式）
            /// 4 文字認識の精度を優先する（普通紙スキャン文書専用）
            /// 5 文字認識の精度を優先する（ブック型文書専用）
            /// デフォルト：1
            /// </summary>
            public Int32 nPriority;

            /// <summary>
            /// PUBLIC
            /// 文章レベルバリエーション
            /// 0 検索されやすい文章
            /// 21 Ver.9標準
            /// 22 '0'(0)と'O'(O)の区別
            /// 23 '0'(ゼロ)と'O'(オー)と'O'(オー)と'Ｏ'(オー)の使い分け
            /// 41 '1'(1)と'l'(エル)の区別
            /// 42 '1'(いち)と'l'(エル)と'l'(エル)と'Ｉ'(アイ)とになどのの使い分け
            /// 43 使用しない
            /// 81 '-'(ハイフン)と'ー'(長音記号)の区別
            /// デフォルト：4
            /// </summary>
            public Int32 nEngineLevel;

            /// <summary>
            /// PUBLIC
            /// 認識対象文書の文字の大きさ
            /// 0 通常の文書（10.5ポイント以上の文書）
            /// 1 小さな文字を含む文書
            /// デフォルト：0
            /// </summary>
            public Int32 nHalfSizeChar;
        }
    }

    /// <summary>
    /// XML読み書きクラス
    /// </summary>
    public class CustomXmlSerializer
    {
        /// <summary>
        /// XMLファイル読み込み
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ns"></param>
        /// <param name="configurationFilePath"></param>
        /// <returns></returns>
        public T Read<T>(string ns, string configurationFilePath = null)
        {
            // Every failure is swallowed and returns default(T). This includes a missing file,
            // malformed XML, or the default null path, where StreamReader throws
            // ArgumentNullException. Callers therefore cannot tell a missing file from one whose
            // content deserialises to null.
            try
            {
                // XMLファイル読み込み
                using (var streamReader = new System.IO.StreamReader(configurationFilePath))
                {
                    // The ns argument becomes the serializer's default namespace, so the root
                    // element in the file must be in that namespace to deserialise.
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), ns);
                    return (T)serializer.Deserialize(streamReader);
                }
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// XMLファイル書き込み
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ns"></param>
        /// <param name="outputFilePath"></param>
        /// <param name="instance"></param>
        public void Write<T>(string ns, string outputFilePath, T instance)
        {
            try
            {
                // ディレクトリがなかったら作る
                string outDir = System.IO.Path.GetDirectoryName(outputFilePath);
                // Missing parent folders are created before the file is opened; unlike in Read,
                // any exception from this method reaches the caller, because the catch only
                // rethrows.
                if (!System.IO.Directory.Exists(outDir))
                {
                    System.IO.Directory.CreateDirectory(outDir);
                }

                // XMLファイル書き込み
                using (var streamWriter = new System.IO.StreamWriter(outputFilePath, false, System.Text.Encoding.UTF8))
                {
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), ns);
                    serializer.Serialize(streamWriter, instance);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// XML文字列に変換する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public string GetText<T>(T input)
        {
            // Starts as string.Empty, which is what callers get back on failure, because the catch
            // discards every exception.
            string ret = string.Empty;
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    // XML文字列に変換する
                    serializer.Serialize(stream, input);
                    // ToArray copies only the bytes actually written to the stream, and these are
                    // decoded as UTF-8 into the returned text.
                    ret = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch
            {
                // MemoryStream へのStreamWriter作成時に起こる例外は外部に投げたくない
            }
            return ret;
        }

        /// <summary>
        /// XML文字列をインスタンスに変換する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlText"></param>
        /// <returns></returns>
        public T GetInstance<T>(string xmlText)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                // The text is turned into UTF-8 bytes for the serializer to read. A null xmlText
                // makes GetBytes throw inside the try, so it ends as default(T).
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlText)))
                {
                    // XML文字列をインスタンスに変換する
                    return (T)serializer.Deserialize(stream);
                }
            }
            catch
            {
                // MemoryStream へのStreamWriter作成時に起こる例外は外部に投げたくない
            }
            // Reached only after a swallowed exception, such as malformed XML or a root element
            // that does not match T.
            return default(T);
        }
    }

    internal partial class FileCtrl
    {
        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="TargetPath"></param>
        /// <returns></returns>
        public static unsafe uint DeleteFile(string TargetPath)
        {
            Wrapper pWrapper = new Wrapper();

            // Ret keeps the first nonzero result of any deletion, and later failures do not
            // overwrite it. It is 0 when every matched file returned 0, or when nothing matched.
            uint Ret = 0;

            string DirectoryPath = System.IO.Path.GetDirectoryName(TargetPath);
            string SearchPath = System.IO.Path.GetFileName(TargetPath);

            // A missing folder is reported with the not-found code here, rather than letting
            // Directory.GetFiles throw DirectoryNotFoundException.
            if (!System.IO.Directory.Exists(DirectoryPath))
            {
                return 0x08000002/*ERROR_EX_FILE_NOT_FOUND*/;
            }

            // Wildcard patterns are only accepted under the user's roaming application data
            // folder, and the check is a substring test on the folder path. For example, *.tmp in
            // a subfolder of that folder proceeds, while the same pattern anywhere else returns
            // 0x57 and deletes nothing.
            if (SearchPath.Contains("*"))
            {
                string AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                if (!DirectoryPath.Contains(AppDataPath))
                {
                    return 0x57/*ERROR_INVALID_PARAMETER*/;
                }
            }

            uint Res = 0;
            // A name without wildcards matches at most the one file it names. For an absolute
            // TargetPath each entry is already a full path, and Path.Combine returns a rooted
            // second argument unchanged.
            foreach (string it in System.IO.Directory.GetFiles(DirectoryPath, SearchPath))
            {
                // The wrapper reads the path up to its terminating zero.
                char[] FilePathC = (System.IO.Path.Combine(DirectoryPath, it) + "\0").ToCharArray();
                // fixed pins the array so its address stays valid while Wrap_DeleteFile uses it;
                // the pointer must not outlive this block.
                fixed (char* pFilePath = FilePathC)
                {
                    Res = pWrapper.Wrap_DeleteFile(pFilePath);
                    // Deletion continues past failures; for results 0, 5 and 7 in turn, Ret ends
                    // as 5.
                    if ((Res != 0) && (Ret == 0))
                    {
                        Ret = Res;
                    }
                }
            }

            return Ret;
        }
    }
}
