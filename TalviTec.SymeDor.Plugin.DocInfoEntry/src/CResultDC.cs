/*
 * Builds and explains 64-bit result codes for the document-handling module. Each Create overload
 * passes a zero first byte, the MSG_DOCCONT module tag, an error type, a detail byte and an int
 * API result to CResultCommon.Create. Each nonzero code it builds is written to the console and to
 * DevLog, together with the caller's file, member and line. One overload takes the error type
 * directly, and the other derives it from the kind of IDocument passed in. GetModuleMessage later
 * reads the detail, type and API result back out of a code and picks a localized resource string,
 * refining several API-failure details by the specific API result.
 */
using System;
using System.IO;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// DocCont モジュール結果コード詳細コード説明用クラス
    /// <para>※コンストラクタへのアクセスレベルは「internal」とし、</para>
    /// <para>　他の xDW モジュールからインスタンス生成不可とする</para>
    /// </summary>
    internal class CResultDC : CResultCommon
    {
        #region Detailコード定義

        /// <summary> DETAIL_NONE </summary>
        public const byte DETAIL_NONE = 0x00;

        /// <summary> DETAIL_UNKNOWN </summary>
        public const byte DETAIL_UNKNOWN = 0x01; // 未知

        /// <summary> DETAIL_INVARG </summary>
        public const byte DETAIL_INVARG = 0x02;     // 引数エラー

        /// <summary> DETAIL_NOTREADY </summary>
        public const byte DETAIL_NOTREADY = 0x03;   // 未初期化

        /// <summary> DETAIL_APIERR </summary>
        public const byte DETAIL_APIERR = 0x10;

        /// <summary> DETAIL_API_GETIMGINFO </summary>
        public const byte DETAIL_API_GETIMGINFO = 0x11; // XDWAPI_GetImageInfo でのエラー

        /// <summary> DETAIL_API_GETPROP </summary>
        public const byte DETAIL_API_GETPROP = 0x12;    // XDWAPI_GetProperty でのエラー

        /// <summary> DETAIL_API_SETPRPP </summary>
        public const byte DETAIL_API_SETPRPP = 0x13;    // XDWAPI_SetPropertyRelatesToPage でのエラー

        /// <summary> DETAIL_API_APLYOCR </summary>
        public const byte DETAIL_API_APLYOCR = 0x14;    // XDWAPI_ApplyOCR でのエラー

        /// <summary> DETAIL_API_CRTXDW </summary>
        public const byte DETAIL_API_CRTXDW = 0x15;     // XDWAPI_CreateXdwFromFile でのエラー

        /// <summary> DETAIL_API_INVALIDACCESS </summary>
        public const byte DETAIL_API_INVALIDACCESS = 0x16;  // XDWAPI_CreateXdwFromFile で E_ACCESSDENIED を返した場合

        /// <summary> DETAIL_API_SETMODDATE </summary>
        public const byte DETAIL_API_SETMODDATE = 0x17; // XDWAPI_SetModificationDate でのエラー

        /// <summary> DETAIL_API_SETXMPDATA </summary>
        public const byte DETAIL_API_SETXMPDATA = 0x18; // XDWAPI_SetXMpHasXmpData でのエラー

        /// <summary> DETAIL_API_SAVEDOCUMENT </summary>
        public const byte DETAIL_API_SAVEDOCUMENT = 0x19; // XDWAPI_SaveDocument でのエラー

        /// <summary> DETAIL_API_ISENCRYPTEDFILE </summary>
        public const byte DETAIL_API_ISENCRYPTEDFILE = 0x1A; // XDWAPI_IsEncryptedFile でのエラー

        /// <summary> DETAIL_API_SETTRAILERID </summary>
        public const byte DETAIL_API_SETTRAILERID = 0x1B; // XDWAPI_SetXdwTrailerID でのエラー

        /// <summary> DETAIL_XCT_INVALIDACCESS </summary>
        public const byte DETAIL_XCT_INVALIDACCESS = 0x1C;  // XCT API で E_ACCESSDENIED を返した場合

        #endregion

        #region 種類・詳細コード定義

        /// <summary> SEVERITY_ERROR (文書によらないエラーの種類コード) </summary>
        public const byte SEVERITY_ERROR = CResultCommon.ERR_CRITICAL;

        /// <summary> SEVERITY_FATAL (XDW 作成のエラーの種類コード) </summary>
        public const byte SEVERITY_FATAL = CResultCommon.ERR_CRITICAL_XDW;

        /// <summary> FACILITY_COMMON (引数エラーの詳細コード) </summary>
        public const byte FACILITY_COMMON = DETAIL_INVARG;

        #endregion

        /// <summary>
        /// 結果コードを作成します
        /// </summary>
        /// <param name="argErrType">エラータイプ</param>
        /// <param name="argDetail">詳細区分</param>
        /// <param name="argResult">戻り値結果</param>
        /// <param name="message">デバッグ情報</param>
        /// <returns>作成された拡張戻り値</returns>
        public static ulong Create(byte argErrType, byte argDetail, int argResult, string message = "", [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0, [System.Runtime.CompilerServices.CallerMemberName] string member = "")
        {
            ulong result = 0;                   // 結果コード
            // This is the first byte handed to CResultCommon.Create. Both overloads here pass
            // 0x00, while CResultFM.Create and CResultMF.Create put a caller-given notification
            // level in this position.
            byte cmpnt = 0x00;                  // 未使用
            byte msg = CResultCommon.MSG_DOCCONT;       // 発生モジュールコードに、DocInfoContモジュールを設定
            byte type = argErrType;             // エラータイプ
            byte detail = argDetail;            // 詳細コード
            int rslt = argResult;               // 戻り値結果
            
            if (result == 0)
            {
                // Success is signalled only when both the type and the detail equal ERR_NONE, and
                // the method then returns 0 without building or logging anything. If only one of
                // them is ERR_NONE, a code is still built through CResultCommon.Create and logged
                // if it is nonzero.
                if (argErrType == CResultCommon.ERR_NONE && argDetail == CResultCommon.ERR_NONE)
                {
                    ////エラーテストが正常だった場合は処理を抜ける
                    return 0;
                }

                // argResult goes in unchanged as the int part, which GetModuleMessage reads back
                // with GetApiCode to tell API failures apart.
                result = CResultCommon.Create(cmpnt, msg, type, detail, rslt);
            }

            if (result != 0)
              {
                  //拡張コード含む
                  string func = string.Format("{0,-22}, {1,-20}, {2,4}, Code={3:x16} , {4}",
                      Path.GetFileName(file), member, line, result, message);
                  Console.WriteLine(func);
                  // The same text goes to the console and to DevLog's error log under ModDocCont,
                  // so each nonzero code built here is recorded once, at the moment it is created.
                  DevLog.WriteErrRaw(DevLog.ModDocCont, func);
              }


            // This is zero only if CResultCommon.Create itself returned 0.
            return result;
        }

        /// <summary>
        /// 結果コードを作成する(ドキュメントクラス版)
        /// </summary>
        /// <param name="doc">ドキュメントクラスの参照</param>
        /// <param name="argDetail">詳細区分</param>
        /// <param name="argResult">戻り値結果</param>
        /// <param name="message">デバッグ情報</param>
        /// <returns>作成された拡張戻り値</returns>
        public static ulong Create(IDocument doc, byte argDetail, int argResult, string message = "", [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0, [System.Runtime.CompilerServices.CallerMemberName] string member = "")
        {
            ulong result = 0;                                   // 結果コード
            byte cmpnt = 0x00;                                  // 未使用
            byte msg = CResultCommon.MSG_DOCCONT;               // 発生モジュールコードに、DocInfo_Contモジュールを設定
            // This is a placeholder; the document checks below replace it on every path that
            // reaches CResultCommon.Create.
            byte type = CResultCommon.ERR_CRITICAL;             // エラータイプにクリティカルを設定(とりあえずの初期値)
            byte detail = argDetail;                            // 詳細コード
            int rslt = argResult;                               // 戻り値結果

            // エラー判定処理
            if (result == 0)
            {
                // Unlike the other overload, only the detail is tested for success here. doc is
                // not consulted, so a zero detail returns 0 even when the document is null or of
                // an unsupported class.
                if (argDetail == CResultCommon.ERR_NONE)
                {
                    //エラーテストが正常だった場合は処理を抜ける
                    return 0;
                }

                // エラーコードの決定
                if (doc == null)
                {
                    // ドキュメントクラスの参照がNULLだったら
                    type = CResultCommon.ERR_CRITICAL;
                }
                else if (doc is CXdwDocument)
                {
                    // xdw ドキュメントの場合
                    type = CResultCommon.ERR_CRITICAL_XDW;
                }
                else if (doc.GetType().Equals(typeof(CPdfDocument)))
                {
                    // pdf ドキュメントの場合
                    type = CResultCommon.ERR_CRITICAL_PDF;
                }
                else
                {
                    // 上記以外はクリティカルエラー
                    type = CResultCommon.ERR_CRITICAL;
                    // Only this fallback changes the caller's detail. A null doc gives
                    // ERR_CRITICAL with the given detail. Any CXdwDocument, subclasses included
                    // because of is, gives ERR_CRITICAL_XDW. Exactly CPdfDocument gives
                    // ERR_CRITICAL_PDF, because GetType().Equals does not match subclasses. Any
                    // other class gives ERR_CRITICAL with DETAIL_UNKNOWN.
                    detail = DETAIL_UNKNOWN;
                }

                // The type chosen above decides which branch GetModuleMessage takes: its XDW-only
                // refinements apply only to codes built with ERR_CRITICAL_XDW.
                result = CResultCommon.Create(cmpnt, msg, type, detail, rslt);

            }

            // The log line has the same format and destinations as in the other overload; here the
            // type in the code comes from the document check.
            if (result != 0)
            {
                //拡張コード含む
                string func = string.Format("{0,-22}, {1,-20}, {2,4}, Code={3:x16} , {4}",
                    Path.GetFileName(file), member, line, result, message);
                Console.WriteLine(func);
                DevLog.WriteErrRaw(DevLog.ModDocCont, func);
            }

            return result;
        }

        /// <summary>
        /// DocInfo_Contモジュール エラーメッセージを取得する
        /// </summary>
        /// <param name="resultCode">結果コード</param>
        /// <returns>エラーメッセージ</returns>
        public static string GetModuleMessage(ulong resultCode)
        {
            // message stays empty only when an XDW code with DETAIL_APIERR carries one of the API
            // results listed there. Every other path assigns a resource string.
            string message = string.Empty;                              // メッセージ

            // The switch keys on the detail byte; the type code and API result are consulted only
            // inside some cases.
            byte detail = CResultCommon.GetDetailCode(resultCode);      // 詳細区分

            switch (detail)
            {
                // These four generic details share the critical message with the default case.
                case DETAIL_NONE:
                    message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case DETAIL_UNKNOWN:
                    message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case DETAIL_INVARG:
                    message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                case DETAIL_NOTREADY:
                    message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;

                // For APIERR the text depends on the type code written by Create. XDW codes are
                // checked against specific API results, while PDF codes and any other type always
                // get the critical message.
                case DETAIL_APIERR:
                    // APIエラーの場合は、APIごとに細かくチェック
                    if (CResultCommon.GetTypeCode(resultCode) == CResultCommon.ERR_CRITICAL_XDW)
                    {
                        // XDW
                        //02795 途中でドキュメント変更が行われて発生する例外対応
                        switch (CResultCommon.GetApiCode(resultCode))
                        {
                            // A match leaves message as string.Empty, so the caller receives an
                            // empty string for these API results. This list includes -2147024885
                            // and -2146566140, which the lists under CRTXDW and the access details
                            // do not, and it lacks -2147024773.
                            case -2147221501:
                            case -2147024894:
                            case ComErrDefine.E_ACCESSDENIED:
                            case -2147024885:
                            case -2147024864:
                            case -2146566140:
                                break;
                            default:
                                message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                                break;
                        }
                    }
                    else if (CResultCommon.GetTypeCode(resultCode) == CResultCommon.ERR_CRITICAL_PDF)
                    {
                        // PDF
                        message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    }
                    else
                    {
                        message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    }
                    break;

                // Each of these four API details maps to one fixed resource string, without
                // looking at the type or the API result.
                case DETAIL_API_GETIMGINFO:
                    message = Properties.Resources.DC_MSG_ERR_GETIMGINFO;
                    break;

                case DETAIL_API_GETPROP:
                    message = Properties.Resources.DC_MSG_ERR_GETPROP;
                    break;

                case DETAIL_API_SETPRPP:
                    message = Properties.Resources.DC_MSG_ERR_SETPRPP;
                    break;

                case DETAIL_API_APLYOCR:
                    message = Properties.Resources.DC_MSG_ERR_APLYOCR;
                    break;

                case DETAIL_API_CRTXDW:
                    // Every branch of the switch below assigns message again, and the default
                    // branch sets this same string.
                    message = Properties.Resources.DC_MSG_ERR_CRTXDW;

                    // Unlike the two access details below, this refinement runs for any type code,
                    // not only ERR_CRITICAL_XDW. Example: a CRTXDW code whose API result is
                    // ComErrDefine.E_ACCESSDENIED yields DC_MSG_ERR_API_ACCESS whether it was
                    // built for XDW or PDF.
                    switch (CResultCommon.GetApiCode(resultCode))
                    {
                        case -2147221501:
                        case -2147024894:
                        case ComErrDefine.E_ACCESSDENIED:
                        case -2147024864:
                            //ファイルオープンエラー
                            message = Properties.Resources.DC_MSG_ERR_API_ACCESS;
                            break;
                        // This single API result is the only one that selects
                        // DC_MSG_ERR_API_INVNAME here.
                        case -2147024773:
                            //有効文書エラー
                            message = Properties.Resources.DC_MSG_ERR_API_INVNAME;
                            break;
                        default:
                            message = Properties.Resources.DC_MSG_ERR_CRTXDW;
                            break;
                    }

                    break;

                case DETAIL_API_INVALIDACCESS:
                    // This is the default text for this detail. It stands when the type is not
                    // ERR_CRITICAL_XDW or when the API result is not one of those listed below.
                    message = Properties.Resources.DC_MSG_ERR_NOTSUPPORTFILE;

                    // APIエラーの場合は、APIごとに細かくチェック
                    if (CResultCommon.GetTypeCode(resultCode) == CResultCommon.ERR_CRITICAL_XDW)
                    {
                        // XDW
                        switch (CResultCommon.GetApiCode(resultCode))
                        {
                            case -2147221501:
                            case -2147024894:
                            case ComErrDefine.E_ACCESSDENIED:
                            case -2147024864:
                                //ファイルオープンエラー
                                message = Properties.Resources.DC_MSG_ERR_API_ACCESS;
                                break;
                            case -2147024773:
                                //有効文書エラー
                                message = Properties.Resources.DC_MSG_ERR_API_INVNAME;
                                break;
                            // No assignment happens here, so DC_MSG_ERR_NOTSUPPORTFILE stays.
                            default:
                                break;
                        }
                    }
                    break;

                case DETAIL_API_ISENCRYPTEDFILE:
                    message = Properties.Resources.DC_MSG_ERR_ISENCRYPTEDFILE;
                    break;

                case DETAIL_XCT_INVALIDACCESS:
                    // This case has the same shape as DETAIL_API_INVALIDACCESS with one
                    // difference: the four access-related API results map to DC_MSG_ERR_XCT_ACCESS
                    // instead of DC_MSG_ERR_API_ACCESS. -2147024773 still gives
                    // DC_MSG_ERR_API_INVNAME, and any other API result keeps
                    // DC_MSG_ERR_NOTSUPPORTFILE.
                    message = Properties.Resources.DC_MSG_ERR_NOTSUPPORTFILE;

                    // APIエラーの場合は、APIごとに細かくチェック
                    if (CResultCommon.GetTypeCode(resultCode) == CResultCommon.ERR_CRITICAL_XDW)
                    {
                        // XDW
                        switch (CResultCommon.GetApiCode(resultCode))
                        {
                            case -2147221501:
                            case -2147024894:
                            case ComErrDefine.E_ACCESSDENIED:
                            case -2147024864:
                                // ファイルオープンエラー
                                message = Properties.Resources.DC_MSG_ERR_XCT_ACCESS;
                                break;
                            case -2147024773:
                                // 有効文書エラー
                                message = Properties.Resources.DC_MSG_ERR_API_INVNAME;
                                break;
                            default:
                                break;
                        }
                    }

                    break;

                // This case is reached by DETAIL_API_SETMODDATE, DETAIL_API_SETXMPDATA,
                // DETAIL_API_SAVEDOCUMENT and DETAIL_API_SETTRAILERID, which have no case of their
                // own, and by any byte not defined above.
                default:
                    message = Properties.Resources.DC_MSG_ERR_CRITICAL;
                    break;
            }

            return message;
        }
    }
}
