/*
 * Builds 64-bit result codes for the document-controller module and maps them back to user
 * messages. Both Create overloads fix the module and module-detail bytes, pass the target type,
 * detail and API code to ResultCommon.Create, and log any nonzero code to the console and to
 * DevLog together with the caller's file, line and member, which the compiler fills in through the
 * caller-info attributes. One overload takes the type byte directly; the other derives it from the
 * document's concrete class. GetModuleMessage reads the detail, type and API code back out through
 * ResultCommon and picks a resource string.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Runtime.CompilerServices;
    using System.IO;

    /// <summary>
    /// 署名操作共通の制御にて使用するエラー/警告コードを提供するクラスです。
    /// </summary>
    /// <seealso cref="TalviTec.SymeDor.Plugin.DocInfoSearch.ResultCommon" />
    internal class ResultDocumentController : ResultCommon
    {
        /// <summary>
        ///   <para>署名操作に関するエラーの詳細コードで、とくになし。</para>
        /// </summary>
        public const byte DETAIL_NONE = 0x00;

        /// <summary>
        ///   <para>署名操作に関するエラーの詳細コードで、原因不明のエラー。</para>
        /// </summary>
        public const byte DETAIL_UNKNOWN = 0x01;

        /// <summary>
        ///   <para>署名操作に関するエラーの詳細コードで、引数が不正なエラー。</para>
        /// </summary>
        public const byte DETAIL_INVARG = 0x02;

        /// <summary>
        ///   <para>署名操作に関するエラーの詳細コードで、許可されていない操作順序。</para>
        /// </summary>
        public const byte DETAIL_NOTREADY = 0x03;

        /// <summary>
        ///   <para>署名操作に関するエラーの詳細コードで、API実行時のエラー。</para>
        /// </summary>
        public const byte DETAIL_APIERR = 0x10;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、プロパティ取得のための Get~ 系APIでエラー発生。</para>
        /// </summary>
        public const byte DETAIL_API_GETPROP = 0x12;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、プロパティ設定のための Set~ 系APIでエラー発生。</para>
        /// </summary>
        public const byte DETAIL_API_SETPRPP = 0x13;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、文書署名のための i_to.SecureDocument(~) でエラー発火。</para>
        /// </summary>
        public const byte DETAIL_API_SECUREDOC = 0x14;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、i_to.SetModDate(~) でエラー発火。</para>
        /// </summary>
        public const byte DETAIL_API_SETMODDATE = 0x15;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、i_to.SetXmpData(~) でエラー発火。</para>
        /// </summary>
        public const byte DETAIL_API_SETXMPDATA = 0x16;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、文書署名による結果の XDW-Doc ファイルのコピーに際して元ファイル発見に失敗した。</para>
        /// </summary>
        public const byte DETAIL_API_FILENOTFOUND = 0x17;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、文書署名による結果の XDW-Doc ファイル本体が保存に失敗した。</para>
        /// </summary>
        public const byte DETAIL_API_SAVEDOCUMENT = 0x18;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、Id ブロック設定のための i_to.i_drw_id.SetTrailerId(~) に際してエラー発火。</para>
        /// </summary>
        public const byte DETAIL_API_SETTRAILERID = 0x19;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、SymeDor へのアクセスに失敗(XD の場合)。</para>
        /// </summary>
        public const byte DETAIL_XCT_INVALIDACCESS = 0x1A;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、SymeDor へのアクセスに失敗(API の場合)。</para>
        /// </summary>
        public const byte DETAIL_API_INVALIDACCESS = 0x1B;

        /// <summary>
        ///   <para>DETAIL_APIERR に対する詳細で、SymeDor へのアクセスに失敗(暗号化ファイルかどうかのAPIの場合)。</para>
        /// </summary>
        public const byte DETAIL_API_ISENCRYPTEDFILE = 0x1C;

        /// <summary>
        ///   <para>リザルトコードの作成を試みると共に、ログにコードを記録します。</para>
        /// </summary>
        /// <remarks>
        /// <para><paramref name="argErrType" /> と <paramref name="argDetail" />
        /// の値が0である場合は 0 のリザルト コードを返します。</para>
        /// </remarks>
        /// <param name="argErrType">署名操作に関するエラーの分類。<paramref name="TYPE_DOC_CRIT" /> ～。</param>
        /// <param name="argDetail">署名操作に関するエラーの詳細。<paramref name="DETAIL_NONE" /> ～。</param>
        /// <param name="argResult">結果コード。API から得たエラーコードといったものの指定を想定しています。 0b 符号 31ビット符号なし整数。</param>
        /// <param name="message">A message for logging.</param>
        /// <param name="file">A file with an error source.</param>
        /// <param name="line">A code line of an error.</param>
        /// <param name="member">A member name of an error.</param>
        /// <returns>
        ///   <para>作成したリザルト コードを返します。失敗した場合は 0 を返します。</para>
        /// </returns>
        public static ulong Create(byte argErrType, byte argDetail, Int32 argResult, String message = "",
                                   [CallerFilePath] String file = "", [CallerLineNumber] Int32 line = 0, [CallerMemberName] String member = "")
        {
            // Starts at zero, so the result == 0 test below always holds and the early return
            // depends only on the type and detail bytes.
            UInt64 result = 0x0;
            // Module and module-detail bytes are fixed for every code this class builds; callers
            // choose only the target type, detail and API code.
            byte argMod = ResultCommon.MOD_PLG_DIS;
            byte argModDetail = ResultCommon.MOD_DETAIL_DOCCONT;
            byte argTarget = argErrType;
            byte argTargDetail = argDetail;
            Int32 argApiCode = argResult;

            // When both type and detail are their none values the method returns 0 without calling
            // ResultCommon or logging, even if argResult is nonzero; a nonzero type or detail with
            // argResult 0 still builds and logs a code.
            if ((result == 0) && (argErrType == ResultCommon.TYPE_NONE) && (argDetail == ResultDocumentController.DETAIL_NONE))
            {
                return 0;
            }

            // A zero from ResultCommon.Create is returned as is and skips the log.
            result = ResultCommon.Create(argMod, argModDetail, argTarget, argTargDetail, argApiCode);

            if (result != 0)
            {
                String logStr = String.Format("{0,-22}, {1,-20}, {2,4}, Code={3:x16} , {4}",
                                              Path.GetFileName(file), member, line, result, message);

                // The same line goes to standard output and to the DevLog error log under the
                // document-controller module id.
                System.Console.WriteLine(logStr);
                DevLog.WriteErrRaw(DevLog.ModDocCont, logStr);
            }

            return result;
        }

        /// <summary>
        ///   <para>リザルトコードの作成を試みると共に、ログにコードを記録します。</para>
        /// </summary>
        /// <remarks>
        /// <para><paramref name="argErrType" /> と <paramref name="argDetail" />
        /// の値が0である場合は 0 のリザルト コードを返します。</para>
        /// </remarks>
        /// <param name="doc"><see cref="T:XdwDocument" /> or <see cref="T:PdfDocument" />.</param>
        /// <param name="argDetail">署名操作に関するエラーの詳細。<paramref name="DETAIL_NONE" /> ～。</param>
        /// <param name="argResult">結果コード。API から得たエラーコードといったものの指定を想定しています。 0b 符号 31ビット符号なし整数。</param>
        /// <param name="message">A message for logging.</param>
        /// <param name="file">A file with an error source.</param>
        /// <param name="line">A code line of an error.</param>
        /// <param name="member">A member name of an error.</param>
        /// <returns>
        ///   <para>作成したリザルト コードを返します。失敗した場合は 0 を返します。</para>
        /// </returns>
        public static ulong Create(IDocument doc, byte argDetail, Int32 argResult, String message = "",
                                   [CallerFilePath] String file = "", [CallerLineNumber] Int32 line = 0, [CallerMemberName] String member = "")
        {
            UInt64 result = 0x0;
            byte argMod = ResultCommon.MOD_PLG_DIS;
            byte argModDetail = ResultCommon.MOD_DETAIL_DOCCONT;
            // This is the default type when doc is null or of an unrecognised class; the checks
            // below overwrite it.
            byte argTarget = ResultCommon.TYPE_DOC_CRIT;
            byte argTargDetail = argDetail;
            Int32 argApiCode = argResult;

            // Only the detail decides the early return here, so a none detail yields 0 whatever
            // doc is, and doc is not inspected.
            if ((result == 0) && (argTargDetail == ResultDocumentController.DETAIL_NONE))
            {
                return 0;
            }

            // Create argTarget from doc.
            if (doc == null)
            {
                argTarget = ResultCommon.TYPE_DOC_CRIT;
            }
            else if (doc.GetType().Equals(typeof(XdwDocument)))
            {
                argTarget = ResultCommon.TYPE_DOC_XDW;
            }
            else if (doc.GetType().Equals(typeof(PdfDocument)))
            {
                argTarget = ResultCommon.TYPE_DOC_PDF;
            }
            else
            {
                // An unrecognised document class also replaces the caller's detail with
                // DETAIL_UNKNOWN, so the original detail is lost from the code, though the logged
                // message text still appears.
                argTarget = ResultCommon.TYPE_DOC_CRIT;
                argTargDetail = ResultDocumentController.DETAIL_UNKNOWN;
            }

            // From here on the steps match the other overload: build the code, then log it only if
            // it is nonzero, in the same column format.
            result = ResultCommon.Create(argMod, argModDetail, argTarget, argTargDetail, argApiCode);

            if (result != 0)
            {
                String logStr = String.Format("{0,-22}, {1,-20}, {2,4}, Code={3:x16} , {4}",
                                              Path.GetFileName(file), member, line, result, message);

                System.Console.WriteLine(logStr);
                DevLog.WriteErrRaw(DevLog.ModDocCont, logStr);
            }

            return result;
        }

        /// <summary>
        ///   <para>リザルトコードからコードに対応するメッセージ文字列を取得します。</para>
        /// </summary>
        /// <param name="resultCode">リザルトコード</param>
        /// <returns>
        ///   <para>コードに対応する文字列を返します。取得できない場合は空文字を返します。</para>
        /// </returns>
        public static String GetModuleMessage(UInt64 resultCode)
        {
            // The message stays empty only for the XDW API codes listed under DETAIL_APIERR; every
            // other path assigns a resource string, so an empty return marks exactly those cases.
            String tMessage = String.Empty;
            Byte tDetailCode = ResultCommon.GetDetailCode(resultCode);

            // Detail codes without a case of their own, such as DETAIL_API_SETPRPP,
            // DETAIL_API_SAVEDOCUMENT or the access-failure codes, fall to the critical message at
            // the end.
            switch (tDetailCode)
            {
                // The four general details share the critical message.
                case ResultDocumentController.DETAIL_NONE:
                    tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case ResultDocumentController.DETAIL_UNKNOWN:
                    tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case ResultDocumentController.DETAIL_INVARG:
                    tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case ResultDocumentController.DETAIL_NOTREADY:
                    tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case ResultDocumentController.DETAIL_APIERR:
                    // Only XDW documents look at the API code; PDF and any other type get the
                    // critical message whatever the code.
                    if (ResultCommon.GetTypeCode(resultCode) == ResultCommon.TYPE_DOC_XDW)
                    {
                        // The API code is a signed Int32, so values with the top bit set are
                        // matched through unchecked casts of their hex form.
                        Int32 apiCode = ResultCommon.GetApiCode(resultCode);

                        switch (apiCode)
                        {
                            // These six codes break without setting a message, which leaves the
                            // result empty; any other code gives the critical message.
                            case unchecked((Int32)0x80040003):
                            case unchecked((Int32)0x80070002):	// ERROR_FILE_NOT_FOUND
                            case unchecked((Int32)0x80070005):	// E_ACCESSDENIED
                            case unchecked((Int32)0x8007000B):	// ERROR_BAD_FORMAT
                            case unchecked((Int32)0x80070020):	// ERROR_SHARING_VIOLATION
                            case unchecked((Int32)0x800E0004):
                                break;

                            default:
                                tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                                break;
                        }
                    }
                    else if (ResultCommon.GetTypeCode(resultCode) == ResultCommon.TYPE_DOC_PDF)
                    {
                        tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    }
                    else
                    {
                        tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    }

                    break;

                // The GETPROP detail has its own message, which does not depend on the type or the
                // API code.
                case ResultDocumentController.DETAIL_API_GETPROP:
                    tMessage = Properties.Resources.DC_MSG_ERR_GETPROP;
                    break;

                case ResultDocumentController.DETAIL_API_SECUREDOC:
                    // For XDW documents the API code picks among three messages: for example,
                    // 0x80070005 gives DC_MSG_ERR_API_ACCESS, 0x8007007B gives
                    // DC_MSG_ERR_API_INVNAME, and any unlisted code gives DC_MSG_ERR_SECUREDOC.
                    // PDF and other types always get DC_MSG_ERR_SECUREDOC.
                    if (ResultCommon.GetTypeCode(resultCode) == ResultCommon.TYPE_DOC_XDW)
                    {
                        Int32 apiCode = ResultCommon.GetApiCode(resultCode);

                        switch (apiCode)
                        {
                            case unchecked((Int32)0x80040003):
                            case unchecked((Int32)0x80070002):	// ERROR_FILE_NOT_FOUND
                            case unchecked((Int32)0x80070005):	// E_ACCESSDENIED
                            case unchecked((Int32)0x80070020):	// ERROR_SHARING_VIOLATION
                                tMessage = Properties.Resources.DC_MSG_ERR_API_ACCESS;
                                break;

                            case unchecked((Int32)0x8007007B):	// ERROR_INVALID_NAME
                                tMessage = Properties.Resources.DC_MSG_ERR_API_INVNAME;
                                break;

                            default:
                                tMessage = Properties.Resources.DC_MSG_ERR_SECUREDOC;
                                break;
                        }
                    }
                    else if (ResultCommon.GetTypeCode(resultCode) == ResultCommon.TYPE_DOC_PDF)
                    {
                        tMessage = Properties.Resources.DC_MSG_ERR_SECUREDOC;
                    }
                    else
                    {
                        tMessage = Properties.Resources.DC_MSG_ERR_SECUREDOC;
                    }

                    break;

                default:
                    tMessage = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;
            }

            return tMessage;
        }
    }
}
