/*
 * Gives COM callers working-folder operations (property lookup, evidence settings, cabinet list,
 * upload, download, lock, unlock), each of which delegates to a web API invoker that
 * Classes.ProxyManager builds afresh from the caller's CheckInfo and CommunicationOptions. Each
 * operation stores its invoker in mWebApiInvoker, which SetUserCanceled uses to cancel the current
 * request, and UploadFile and DownloadFileSub also attach any progress sink registered through
 * AddProgressEvent. Failures are logged and rethrown as COMException: COM errors keep their code,
 * WebException is mapped through ErrorMessageCreator into DWWFError.HTTP_HRESULT_INFOS, and other
 * exceptions use Marshal.GetHRForException. UploadFile and DownloadFile run their work in a retry
 * loop, and the retry count, retry delay and debug flag are read lazily and cached in fields.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Threading;
using WFWebAPICommunicationModel = DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel;
using Classes = DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    ///////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// ワーキングフォルダ通信処理実装クラスです。
    /// ワーキングフォルダ通信クラスを実装したクラスです。
    /// </summary>
    [ComVisible(true)]
    [Guid("B03495A1-B88F-4653-A27B-9ACFDBC623BA")]
    public class DocumentServiceImp : IDocumentService
    {

        #region メンバ変数
        /// <summary>進捗イベント</summary>
        IProgressEvent pEvent;

        /// <summary>リトライ回数</summary>
        private int m_nRetryTimes = -1;
        /// <summary>リトライ間隔(ミリ秒)</summary>
        private int m_nRetryInterval = -1;
        /// <summary>デバッグモードフラグ</summary>
        private int m_nDebugModeFlag = -1;

        /// <summary>
        /// Invoker of the most recent operation. Each operation method overwrites it, and
        /// SetUserCanceled calls DoCancel on whichever invoker it holds, so a cancel reaches only
        /// the latest request. DownloadFileSub points it back at its own invoker after the property
        /// lookup.
        /// </summary>
        private WFWebAPICommunicationModel.WorkingFolderWebAPIInvoker mWebApiInvoker;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// DocumentServiceImp クラスのすべてのフィールドを既定値に初期化し、 DocumentServiceImp クラスの新規インスタンスを初期化します。
        /// </summary>
        public DocumentServiceImp() : base()
        {
            //Https通信でもBasic認証を通過するのにコレが必要らしい
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;


        }
        #endregion

        #region 公開メソッド
        ///////////////////////////////////////////////////////////////////////////////
        //
        //  <公開メソッド>
        //  

        #region GetProperty
        /// <summary>
        /// ワーキングフォルダ通信－GetProperty
        /// ファイルのプロパティ情報を取得する
        /// </summary>
        /// <param name="strObjectId">操作対象のバージョン番号無しのオブジェクトID</param>
        /// <param name="fileProp">取得結果のファイルプロパティ</param>
        /// 以下、戻り値
        /// ■正常時戻り値
        /// S_OK:正常終了時
        /// ■エラー時戻り値
        /// <exception cref="COMException">COM例外エラー</exception>
        /// DWWF_GETPROP_CONNECT:ExchangeReceiveFileProperty-通信エラー
        /// DWWF_GETPROP_INDEX:ExchangeReceiveFileProperty-無効なフォルダ
        /// DWWF_GETPROP_INTERNAL:ExchangeReceiveFileProperty-異常な応答データ
        /// ＊DWWFプロパティシート特有のHRESULT
        /// DWWF_GETPROP_INTERNAL:ExchangeReceiveFileProperty-異常な応答データ
        /// DWWF_INVALID_FILE_FORMAT:不正な応答受領
        /// その他:COMエラー(E_FAIL(0x80004005)/E_NOTIMPL(0x80004001)/E_OUTMEMORY(0x8007000E)等))
        public void GetFileProperty(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out FileProperty[] fileProp)
        {
            // Cleared first. The output is assigned only at the end of the success path, so
            // callers get null when the invoker returns no properties and also when any step
            // throws.
            fileProp = null;

            try
            {
                // A new invoker is built on every call and kept in the field, so SetUserCanceled
                // can cancel the GetProperty request below while it is in progress.
                this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if (IsDebugMode())
                {
                    ArrayList args = new ArrayList();
                    args.Add("document:DOCUMENT|" + strObjectId);
                    // The attribute list is logged as this fixed text, not as the names actually
                    // requested below.
                    args.Add("attributeNames:" + "ConstData.GETFILE_ATTRIBUTES");
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[2], "Begin", args), options.logPath);
                }

                // Requests nineteen properties of the unversioned object ID in one call. The
                // switch below maps each returned name to a FileProperty field, and any name it
                // does not list falls to the default branch and is ignored.
                var fileProperties = this.mWebApiInvoker.GetProperty(strObjectId, new WFWebAPICommunicationModel.WFObjectPropertyName[]{
                    WFWebAPICommunicationModel.WFObjectPropertyName.objectId,
                    WFWebAPICommunicationModel.WFObjectPropertyName.objectName,
                    WFWebAPICommunicationModel.WFObjectPropertyName.creatorName,
                    WFWebAPICommunicationModel.WFObjectPropertyName.creatorEmailAddress,
                    WFWebAPICommunicationModel.WFObjectPropertyName.createdDate,
                    WFWebAPICommunicationModel.WFObjectPropertyName.modifierName,
                    WFWebAPICommunicationModel.WFObjectPropertyName.modifierEmailAddress,
                    WFWebAPICommunicationModel.WFObjectPropertyName.modifiedDate,
                    WFWebAPICommunicationModel.WFObjectPropertyName.drawerId,
                    WFWebAPICommunicationModel.WFObjectPropertyName.drawerName,
                    WFWebAPICommunicationModel.WFObjectPropertyName.originalContentSize,
                    WFWebAPICommunicationModel.WFObjectPropertyName.numberOfPages ,
                    WFWebAPICommunicationModel.WFObjectPropertyName.paperHeight,
                    WFWebAPICommunicationModel.WFObjectPropertyName.paperWidth,
                    WFWebAPICommunicationModel.WFObjectPropertyName.lockedByName,
                    WFWebAPICommunicationModel.WFObjectPropertyName.lockedByEmailAddress,
                    WFWebAPICommunicationModel.WFObjectPropertyName.webViewUrl,
                    WFWebAPICommunicationModel.WFObjectPropertyName.securityInfo,
                    WFWebAPICommunicationModel.WFObjectPropertyName.permission,
                });

                // Records whether the response carried a permission entry. If it did not, a
                // separate GetPermission request further down fills readable and writable instead.
                bool hasPermissionProperty = false;
                if (fileProperties != null)
                {
                    // One FileProperty collects every returned value. A name repeated in the
                    // response overwrites the earlier value, and a name missing from it leaves
                    // that field at its default.
                    FileProperty filePropertyTmp = new FileProperty();

                    foreach(var fileProperty in fileProperties)
                    {
                        // Names arrive as strings, and WFPropertyManager converts each one to the
                        // enum so that it can be switched on.
                        switch(WFWebAPICommunicationModel.WFPropertyManager.GetPropertyEnumValue(fileProperty.Name))
                        {
                            case WFWebAPICommunicationModel.WFObjectPropertyName.objectId:
                                filePropertyTmp.uri = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.objectName:
                                filePropertyTmp.name = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.creatorName:
                                filePropertyTmp.creator = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.creatorEmailAddress:
                                // The creator's email address fills creatorID. The modifier and
                                // lock-holder cases below follow the same pattern and store email
                                // addresses in their ID fields.
                                filePropertyTmp.creatorID = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.createdDate:
                                // DateTime.Parse uses the current culture, and the result is
                                // rewritten as four-digit year, two-digit month, day, 24-hour
                                // hour, minute and second. DownloadFileSub later parses
                                // modifiedDate back from this form. Text that cannot be parsed
                                // throws FormatException, which the general catch turns into a
                                // COMException and which ends the whole lookup.
                                filePropertyTmp.createTime = DateTime.Parse(fileProperty.Value).ToString("yyyy/MM/dd HH:mm:ss");
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.modifierName:
                                filePropertyTmp.modifiedUser = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.modifierEmailAddress:
                                filePropertyTmp.modifiedUserID = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.drawerId:
                                filePropertyTmp.drawerID = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.drawerName:
                                filePropertyTmp.drawerName = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.webViewUrl:
                                // Every backslash is removed from the URL, so an escaped slash
                                // sent as \/ becomes /.
                                filePropertyTmp.webURL = fileProperty.Value.Replace("\\", "");
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.modifiedDate:
                                filePropertyTmp.modifiedDate = DateTime.Parse(fileProperty.Value).ToString("yyyy/MM/dd HH:mm:ss");
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.originalContentSize:
                                // uint.Parse throws on a negative, non-numeric or over-large value
                                // (above 4294967295). The page and paper size fields below use
                                // int.Parse and throw in the same way, and any of these throws
                                // ends the whole call through the general catch.
                                filePropertyTmp.fileSize = uint.Parse(fileProperty.Value);
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.numberOfPages:
                                filePropertyTmp.pageCount = int.Parse(fileProperty.Value);
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.paperHeight:
                                filePropertyTmp.paperHeight = int.Parse(fileProperty.Value);
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.paperWidth:
                                filePropertyTmp.paperWidth = int.Parse(fileProperty.Value);
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.lockedByName:
                                filePropertyTmp.lockedByName = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.lockedByEmailAddress:
                                filePropertyTmp.lockedById = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.securityInfo:
                                filePropertyTmp.irmInfo = fileProperty.Value;
                                break;
                            case WFWebAPICommunicationModel.WFObjectPropertyName.permission:
                                hasPermissionProperty = true;
                                // Permission text is compared, case-sensitively, with the enum
                                // member names. readOnly gives read without write, and write gives
                                // both. Any other string gives neither, unlike the fallback path
                                // below, where an unrecognised value still leaves the file
                                // readable.
                                if(fileProperty.Value.Equals(WFWebAPICommunicationModel.WFPermisssion.readOnly.ToString()))
                                {
                                    filePropertyTmp.readable = true;
                                    filePropertyTmp.writable = false;
                                }
                                else if(fileProperty.Value.Equals(WFWebAPICommunicationModel.WFPermisssion.write.ToString()))
                                {
                                    filePropertyTmp.readable = true;
                                    filePropertyTmp.writable = true;
                                }
                                else
                                {
                                    filePropertyTmp.readable = false;
                                    filePropertyTmp.writable = false;
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // Every result from this method gets this same fixed fileType value, whatever
                    // the server returned.
                    filePropertyTmp.fileType = "6";

                    if (!hasPermissionProperty)
                    {
                        if (IsDebugMode())
                        {
                            ArrayList args = new ArrayList();
                            args.Add("document:DOCUMENT|" + strObjectId);
                            args.Add("attributeNames:" + "ConstData.GETFILE_ATTRIBUTES");
                            Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                                Classes.ConstData.LOGCODE_DEBUG[13], "Begin", args), options.logPath);
                        }
                        // A second request on the same invoker, made only when the property list
                        // had no permission entry. It is logged with its own debug code.
                        var targetFilePermission = this.mWebApiInvoker.GetPermission(strObjectId);
                        if(targetFilePermission == WFWebAPICommunicationModel.WFPermisssion.write)
                        {
                            filePropertyTmp.readable = true;
                            filePropertyTmp.writable = true;
                        }
                        else if(targetFilePermission == WFWebAPICommunicationModel.WFPermisssion.readOnly)
                        {
                            filePropertyTmp.readable = true;
                            filePropertyTmp.writable = false;
                        }
                        else
                        {
                            // Any value other than write or readOnly is treated here as readable
                            // but not writable.
                            filePropertyTmp.readable = true;
                            filePropertyTmp.writable = false;
                        }
                        if (IsDebugMode())
                        {
                            Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                                Classes.ConstData.LOGCODE_DEBUG[13], "End"), options.logPath);
                        }
                    }

                    // These two fields are also fixed for every result. saveBehavior is the field
                    // that UploadFile sends as the duplication mode for a plain upload.
                    filePropertyTmp.shareableAuthority = false;
                    filePropertyTmp.saveBehavior = "save";
                    //ファイルのプロパティを返します
                    fileProp = new FileProperty[]{filePropertyTmp};
                }

                // Reached only on the success path, and also when the invoker returned null, so an
                // "End" entry does not by itself mean properties were found.
                if (IsDebugMode())
                {
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[2], "End"), options.logPath);
                }
            }
            catch (COMException ex)
            {
                // The original exception goes to the logger. It is then replaced by a new
                // COMException with the same message and HRESULT, so the thrown object carries no
                // inner exception.
                Classes.Logger.HrError(options.logPath, options.logFlag, "GetFileProperty", 
                    Classes.ConstData.LOGCODE_LONE[10], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, ex.ErrorCode);
            }
            catch (WebException ex)
            {
                // One index, taken from the WebException, selects both the log code and the
                // HRESULT in DWWFError.HTTP_HRESULT_INFOS. This keeps the log entry and the error
                // the caller sees paired.
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("GetFileProperty", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                    strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
            catch (Exception ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "GetFileProperty", 
                    Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                // Gives an HRESULT for any other exception, for example the FormatException or
                // OverflowException that the Parse calls above can raise.
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }
        #endregion

        #region GetEfsmFileEvidenceSettingInfo
        /// <summary>
        /// ワーキングフォルダ通信－GetEfsmFileEvidenceSettingInfo
        /// ファイルの証跡設定を取得する
        /// </summary>
        /// <param name="checkInfo">接続チェック構造体</param>
        /// <param name="options">共通のオプション情報</param>
        /// <param name="efsmFileEvidenceSettingInfo">取得結果のファイルの証跡設定プロパティ</param>
        /// ■正常時戻り値
        /// S_OK:正常終了時
        /// ■エラー時戻り値
        /// <exception cref="COMException">COM例外エラー</exception>
        /// DWWF_GET_EFSMFILE_EVIDENCE_CONNECT:ExchangeReceiveEfsmFileEvidenceProperty-通信エラー
        /// DWWF_GET_EFSMFILE_EVIDENCE_INDEX:ExchangeReceiveEfsmFileEvidenceProperty-無効なフォルダ
        /// DWWF_GET_EFSMFILE_EVIDENCE_INTERNAL:ExchangeReceiveEfsmFileEvidenceProperty-異常な応答データ
        /// ＊DWWFプロパティシート特有のHRESULT
        /// DWWF_GETPROP_INTERNAL:ExchangeReceiveFileProperty-異常な応答データ
        /// DWWF_INVALID_FILE_FORMAT:不正な応答受領
        /// その他:COMエラー(E_FAIL(0x80004005)/E_NOTIMPL(0x80004001)/E_OUTMEMORY(0x8007000E)等))
        public void GetEfsmFileEvidenceSettingInfo(CheckInfo checkInfo, CommunicationOptions options
            , out EvidenceSettingInfoProperty[] efsmFileEvidenceSettingInfo)
        {
            // Starts as null. A null list from the invoker, or any failure, leaves it null rather
            // than empty.
            efsmFileEvidenceSettingInfo = null;

            try
            {
                // A fresh invoker for this call, stored in the field so that a cancel can reach
                // it.
                this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if (IsDebugMode())
                {
                    string strDebugStr = "GetEfsmFileEvidenceSettingInfo|";

                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[49], "Begin", strDebugStr), options.logPath);
                }
                // Takes no object ID. The list from the invoker is converted with ToArray and
                // returned without any filtering or mapping.
                var efsmFileEvidenceSettingInfoList = this.mWebApiInvoker.GetEfsmFileEvidenceSettingInfoList();
                //戻り値をそのまま返します
                if(efsmFileEvidenceSettingInfoList != null)
                {
                    efsmFileEvidenceSettingInfo = efsmFileEvidenceSettingInfoList.ToArray();
                }

                if (IsDebugMode())
                {
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[49], "End"), options.logPath);
                }
            }
            catch (COMException ex)
            {
                // Log entries for this method use the name GetEfsmFileEvidenceInfo, which differs
                // from the method name. Search the logs for that name.
                Classes.Logger.HrError(options.logPath, options.logFlag, "GetEfsmFileEvidenceInfo",
                    Classes.ConstData.LOGCODE_LONE[10], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, ex.ErrorCode);
            }
            catch (WebException ex)
            {
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("GetEfsmFileEvidenceInfo", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                    strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
            catch (Exception ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "GetEfsmFileEvidenceInfo",
                    Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }
        #endregion

        #region GetCabinetListFromSPFAuth
        /// <summary>
        /// 利用可能キャビネット一覧を取得
        /// </summary>
        /// <param name="checkInfo">チェック情報</param>
        /// <param name="options">共通オプション</param>
        /// <param name="cabinetArray">キャビネット配列(キャビネット名順)</param>
        /// 以下、戻り値
        /// ■正常時戻り値
        /// S_OK:正常終了時
        /// ■異常時戻り値
        /// <exception cref="COMException">COM例外エラー</exception>
        public void GetCabinetListFromSPFAuth(CheckInfo checkInfo, CommunicationOptions options, out CabinetItem[] cabinetArray)
        {
            // Only a non-empty list ever replaces this null. Every other outcome ends in an
            // exception.
            cabinetArray = null;

            try
            {
                // A fresh invoker for this call. BaseUrl on this invoker is used below to build
                // each cabinet URL.
                this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                //----Webサービスコール前のデバッグメッセージ
                if (IsDebugMode())
                {
                    ArrayList args = new ArrayList();
                    args.Add("address:" + checkInfo.baseUrl);
                    args.Add("method:POST");
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[0], "Begin", args), options.logPath);
                }

                // This method has only a WebException handler. The COMExceptions thrown below, and
                // any other exception from the invoker, reach the caller unchanged and are not
                // logged with the cabinet ID.
                Classes.CabinetsListInfoObject result = this.mWebApiInvoker.GetCabinetListFromSPFAuth();

                // A null result, a null item list and an empty item list are all handled the same
                // way. Client log code 7 is written and CLIENTERROR_HRESULT_INFOS[7] is thrown, so
                // a caller never receives an empty array.
                if(result != null)
                {
                    if(result.items != null)
                    {
                        if(result.items.Count > 0)
                        {
                            // Sized to the item count. The loop fills every slot in order, so
                            // count always ends equal to the length.
                            cabinetArray = new CabinetItem[result.items.Count];
                            int count = 0;
                            // Sorts the result's own list in place before copying, using
                            // string.Compare with the current culture, so the output is in
                            // cabinet-name order. Two cabinets with the same name keep no
                            // guaranteed relative order.
                            result.items.Sort((x, y) => string.Compare(x.cabinetName, y.cabinetName));
                            foreach(var item in result.items)
                            {
                                // A missing cabinetId leaves that slot's cabinetId at its default.
                                // A missing name is stored as an empty string, so cabinetName is
                                // never null in the output.
                                if(!string.IsNullOrEmpty(item.cabinetId))
                                {
                                    cabinetArray[count].cabinetId = item.cabinetId;
                                }
                                if (!string.IsNullOrEmpty(item.cabinetName))
                                {
                                    cabinetArray[count].cabinetName = item.cabinetName;
                                }
                                else
                                {
                                    cabinetArray[count].cabinetName = string.Empty;
                                }
                                // The URL is the invoker's BaseUrl, then the cabinet ID, then a
                                // slash. For example, a BaseUrl of base/ and an ID of c01 give
                                // base/c01/. With no ID, the URL is BaseUrl plus a slash.
                                cabinetArray[count].cabinetURL = this.mWebApiInvoker.BaseUrl + cabinetArray[count].cabinetId + "/";
                                count++;
                            }
                        }
                        else
                        {
                            // Client error index 7 supplies both the log code and the HRESULT. The
                            // exception message is empty, so callers must rely on the code.
                            string strLogCode = ErrorMessageCreator.GetClientLogCode("GetCabinetList", 7);
                            Classes.Logger.Error("," + strLogCode, options.logFlag, options.logPath);
                            throw new COMException(string.Empty, Classes.DWWFError.CLIENTERROR_HRESULT_INFOS[7]);
                        }
                    }
                    else
                    {
                        string strLogCode = ErrorMessageCreator.GetClientLogCode("GetCabinetList", 7);
                        Classes.Logger.Error("," + strLogCode, options.logFlag, options.logPath);
                        throw new COMException(string.Empty, Classes.DWWFError.CLIENTERROR_HRESULT_INFOS[7]);
                    }
                }
                else
                {
                    string strLogCode = ErrorMessageCreator.GetClientLogCode("GetCabinetList", 7);
                    Classes.Logger.Error("," + strLogCode, options.logFlag, options.logPath);
                    throw new COMException(string.Empty, Classes.DWWFError.CLIENTERROR_HRESULT_INFOS[7]);
                }
                //----Webサービスコールが正常に戻った後のデバッグメッセージ
                if (IsDebugMode())
                {
                    // Written only after a non-empty list has been copied, because every other
                    // branch has already thrown.
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[0], "End", "ReturnValue:"), options.logPath);
                }
            }
            catch(WebException ex)
            {
                // Unlike the other handlers, this log line has no cabinet ID prefix, and the
                // thrown COMException has an empty message. Only the HRESULT from
                // HTTP_HRESULT_INFOS reaches the caller.
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("getCabinets", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(strLogCode,
                    ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(string.Empty, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
        }
        #endregion

        #region UploadFile
        /// <summary>
        /// ワーキングフォルダ通信－UploadFile
        /// ファイルを施錠未解除状態としてアップロードする
        /// </summary>
        /// <param name="strObjectId">操作対象のバージョン番号無しのオブジェクトID</param>
        /// <param name="fileAttribute">アップロードファイルの属性[IN]</param>
        /// <param name="strFileName">一時ファイルパス[IN]</param>
        /// <param name="isDeleteFlg">削除フラグ</param>
        /// <param name="strTargetURI">アップロードしたファイルの施錠対象版のバージョン番号有りのオブジェクトID</param>
        /// 以下、戻り値
        /// ■正常時戻り値
        /// S_OK:正常終了時
        /// ■エラー時戻り値
        /// <exception cref="COMException">COM例外エラー</exception>
        /// DWWF_UPLOADFILE_CONNECT:ExchangeSendFile-通信エラー
        /// DWWF_UPLOADFILE_CONFLICT:ExchangeSendFile-書込みロック
        /// DWWF_UPLOADFILE_INDEX:ExchangeSendFile-無効なフォルダ
        /// DWWF_UPLOADFILE_INTERNAL:ExchangeSendFile-異常な応答データ
        /// ＊DWWFアップロードファイル追加特有のHRESULT
        /// DWWF_UPLOADFILE_INTERNAL:ExchangeSendFile-異常な応答データ
        /// DWWF_INVALID_FILE_INPUT:不正なファイル形式
        /// その他:COMエラー(E_FAIL(0x80004005/E_NOTIMPL(0x80004001)/E_OUTMEMORY(0x8007000E)等))
        public void UploadFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, FileProperty fileAttribute,
            string strFileName, bool isDeleteFlg, out string strTargetURI)
        {
            // Remains empty unless an upload attempt succeeds.
            strTargetURI = string.Empty;

            // リトライ対象外のとき使用するエラーコード
            int nLastRetryHrErr = -2146951168;

            // リトライ回数
            int nTryCount = GetRetryTimes();
            // GetRetryTimes gives the number of extra attempts, so a value of 2 allows three
            // tries. Each retryable failure decrements nTryCount: 2 goes to 1, then 0, then -1,
            // which ends the loop and leads to the throw below. A success breaks out while
            // nTryCount is still zero or more.
            while (nTryCount >= 0)
            {
                try
                {
                    // The file path is logged between <<< and >>> markers together with the
                    // duplication mode. It is logged on every attempt, not only the first.
                    if (IsDebugMode())
                    {
                        ArrayList args = new ArrayList();
                        args.Add("UploadFile|" + strObjectId);
                        args.Add("fileName: <<<" + strFileName + ">>>" + "|" + "duplicationMode: " + fileAttribute.saveBehavior);
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[33], "Begin", args), options.logPath);
                    }

                    // The invoker is rebuilt on each attempt, so a retry never reuses an invoker
                    // that failed or was cancelled. The field always follows the current attempt,
                    // so SetUserCanceled reaches it.
                    this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);
                    // The progress sink is read when each attempt builds its invoker. Adding or
                    // removing a sink mid-transfer therefore affects only later attempts.
                    if (this.pEvent != null)
                    {
                        this.mWebApiInvoker.ProgressEvent = this.pEvent;
                    }

                    // fileInfoが全部属性なしの場合、既存のAPIを実装する
                    if(string.IsNullOrEmpty(fileAttribute.transactionAmount) && 
                        string.IsNullOrEmpty(fileAttribute.transactionDate) && 
                        string.IsNullOrEmpty(fileAttribute.customer) && 
                        string.IsNullOrEmpty(fileAttribute.ledgerNumber) && 
                        string.IsNullOrEmpty(fileAttribute.ledgerType) && 
                        string.IsNullOrEmpty(fileAttribute.ledgerRemarks))
                    {
                        // When all six ledger attributes are null or empty, the plain Upload call
                        // is used, with saveBehavior as the duplication mode. If even one of them
                        // is set, UploadEvidenceDocument receives the whole FileProperty instead.
                        strTargetURI = this.mWebApiInvoker.Upload(strFileName, strObjectId, fileAttribute.saveBehavior, isDeleteFlg);
                    }
                    else // fileInfoの属性が一つでもある場合、新しいAPIを実装する
                    {
                        strTargetURI = this.mWebApiInvoker.UploadEvidenceDocument(strFileName, strObjectId, fileAttribute, isDeleteFlg);
                    }

                    if (IsDebugMode())
                    {
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[33], "End"), options.logPath);
                    }
                }
                catch (COMException ex)
                {
                    // The code is recorded before the check, so that if retries run out on this
                    // error, the final throw reports it.
                    nLastRetryHrErr = ex.ErrorCode;
                    Classes.Logger.Error(ex.Message, options.logFlag, options.logPath);
                    // Only the one COMException code compared here is retried. Any other code is
                    // logged and rethrown at once, ending the loop.
                    if (-2146951146 != ex.ErrorCode || nTryCount < 0)
                    {
                        throw new COMException(ex.Message, ex.ErrorCode);
                    }
                    nTryCount--;
                    // The same fixed delay, in milliseconds, is applied before every retry, with
                    // no backoff.
                    Thread.Sleep(GetRetryInterval());
                    continue;
                }
                catch (WebException ex)
                {
                    // A WebException is retried whatever its status, and it does not update
                    // nLastRetryHrErr. If every failure is a WebException, the initial code is the
                    // one thrown at the end.
                    int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                    string strLogCode = ErrorMessageCreator.GetHttpLogCode("UploadFile", nIndex);
                    Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                        strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                    nTryCount--;
                    Thread.Sleep(GetRetryInterval());
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other exception is also retried, and its HRESULT is kept for the final
                    // throw if the retries run out.
                    nLastRetryHrErr = Marshal.GetHRForException(ex);
                    Classes.Logger.HrError(options.logPath, options.logFlag, "UploadFile",
                        Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                    nTryCount--;
                    Thread.Sleep(GetRetryInterval());
                    continue;
                }
                // Reached only when the try block completed, because every catch path either
                // throws or continues.
                break;
            }

            // nTryCount is negative only when retries are exhausted. A successful attempt leaves
            // it at zero or more, so this throw happens only after the last failed attempt.
            if (nTryCount < 0)
            {
                // リトライ回数超過エラー
                Classes.Logger.Error("retry times < 0", options.logFlag, options.logPath);
                // The message is empty, and the HRESULT is the one recorded from the last COM or
                // general failure.
                throw new COMException(string.Empty, nLastRetryHrErr);
            }
        }
        #endregion

        #region DownloadFile
        /// <summary>
        /// ワーキングフォルダ通信－DownloadFile
        /// ファイルをダウンロードする
        /// </summary>
        /// <param name="strSrcObjectId">操作対象のバージョン番号無しのオブジェクトID</param>
        /// <param name="strDestPath">一時ファイルパス</param>
        /// <param name="isDeleteFlg">削除フラグ</param>
        /// <param name="strNewName">リネームされたファイル名</param>
        /// 以下、戻り値
        /// ■正常時戻り値
        /// S_OK:正常終了時
        /// ■エラー時戻り値
        /// <exception cref="COMException">COM例外エラー</exception>
        /// DWWF_DOWNLOADFILE_CONNECT:ExchangeReceiveFile-通信エラー
        /// DWWF_DOWNLOADFILE_CONFLICT:ExchangeReceiveFile-ロック不整合
        /// DWWF_DOWNLOADFILE_INDEX:ExchangeReceiveFile-無効なフォルダ
        /// DWWF_DOWNLOADFILE_INTERNAL:ExchangeReceiveFile-異常な応答データ
        /// ＊DWWFダウンロードファイル特有のHRESULT
        /// DWWF_DOWNLOADFILE_INVALID_DESTPATH:メインルーチンの引数が不正な値
        /// DWWF_DOWNLOADFILE_INTERNAL:ExchangeReceiveFile-異常な応答データ
        /// DWWF_INVALID_FILE_INPUT:不正なファイル形式保存
        /// その他:COMエラー(E_FAIL(0x80004005/E_NOTIMPL(0x80004001)/E_OUTMEMORY(0x8007000E)等))
        public void DownloadFile(CheckInfo checkInfo, CommunicationOptions options, string strSrcObjectId, string strDestPath, 
            bool isDeleteFlg, out string strNewName)
        {
            // Holds the name from the last attempt that got far enough to set it. DownloadFileSub
            // clears it at the start of each try.
            strNewName = string.Empty;

            // リトライ対象外のとき使用するエラーコード
            int nLastRetryHrErr = -2146951168;
            // リトライ回数
            int nTryCount = GetRetryTimes();

            // Same count semantics as UploadFile, but the retry set differs. Only the one
            // COMException code and general exceptions are retried. PathTooLongException,
            // WebException and one specific general HRESULT fail at once.
            while (nTryCount >= 0)
            {
                try
                {
                    // Each attempt repeats the whole sequence: lock, property lookup, download,
                    // timestamp, and unlock and delete when requested. DownloadFileSub's own
                    // handlers convert the exceptions they catch into COMException, so this branch
                    // receives those.
                    DownloadFileSub(checkInfo, options, strSrcObjectId, strDestPath, isDeleteFlg, out strNewName);
                }
                catch (COMException ex)
                {
                    // The code is recorded for the final throw before deciding whether this error
                    // can be retried.
                    nLastRetryHrErr = ex.ErrorCode;
                    Classes.Logger.Error(ex.Message, options.logFlag, options.logPath);
                    if (-2146951146 != ex.ErrorCode || nTryCount < 0)
                    {
                        throw new COMException(ex.Message, ex.ErrorCode);
                    }
                    nTryCount--;
                    System.Threading.Thread.Sleep(GetRetryInterval());
                    continue;
                }
                catch (PathTooLongException ex)
                {
                    // Must stay above catch (Exception) because it is more specific. A path that
                    // is too long is not retried and is reported with client error index 10.
                    string strLogCode = ErrorMessageCreator.GetClientLogCode("DownloadFile", 10);

                    Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," + strLogCode,
                        string.Empty, ex.Message, ex.StackTrace, typeof(PathTooLongException).ToString()), options.logFlag, options.logPath);

                    throw new COMException(ex.Message, Classes.DWWFError.CLIENTERROR_HRESULT_INFOS[10]);
                }
                catch (WebException ex)
                {
                    // Not retried here, unlike in UploadFile. The HTTP error is mapped and thrown
                    // on the first occurrence.
                    int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                    string strLogCode = ErrorMessageCreator.GetHttpLogCode("DownloadFile", nIndex);
                    Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                        strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                    throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
                }
                catch (Exception ex)
                {
                    nLastRetryHrErr = Marshal.GetHRForException(ex);
                    Classes.Logger.HrError(options.logPath, options.logFlag, "DownloadFile",
                        Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                    // リトライ
                    if (-2147024784 == Marshal.GetHRForException(ex))
                    {
                        throw new COMException(ex.Message, -2147024784);
                    }
                    // Uses the same retry delay as UploadFile.
                    nTryCount--;
                    System.Threading.Thread.Sleep(GetRetryInterval());
                    continue;
                }
                break;
            }

            // As in UploadFile, nTryCount goes below zero only after the last retryable failure.
            if (nTryCount < 0)
            {
                // リトライ回数超過エラー
                Classes.Logger.Error("retry times < 0", options.logFlag, options.logPath);
                // Reports the last recorded code with an empty message.
                throw new COMException(string.Empty, nLastRetryHrErr);
            }
        }

        /// <summary>
        /// ファイルをダウンロードする
        /// </summary>
        /// <param name="checkInfo">チェック情報</param>
        /// <param name="options">共通オプション</param>
        /// <param name="strSrcObjectId">操作対象のバージョン番号無しのオブジェクトID</param>
        /// <param name="strDestPath">一時ファイルパス</param>
        /// <param name="isDeleteFlg">削除フラグ</param>
        /// <param name="strNewName">リネームされたファイル名</param>
        public void DownloadFileSub(CheckInfo checkInfo, CommunicationOptions options, string strSrcObjectId,
            string strDestPath, bool isDeleteFlg, out string strNewName)
        {
            // strfileDownTarget stays empty until GetDownloadFilePath succeeds.
            // isDownLoadSuccessed decides whether the finally block deletes the local file.
            // isLocked decides whether the finally block tries an unlock.
            strNewName = string.Empty;
            string strfileDownTarget = string.Empty;
            bool isDownLoadSuccessed = false;
            bool isLocked = false;
            // This invoker is local. It is stored in the field after the GetFileProperty call
            // below, so SetUserCanceled reaches it during the download.
            WFWebAPICommunicationModel.WorkingFolderWebAPIInvoker serviceProxy = null;
            // Every exception from the steps below is logged and rethrown as COMException, and the
            // finally block always runs the unlock and cleanup checks.
            try
            {
                ///削除指定の場合はダウンロードの前に施錠を行う
                serviceProxy = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);
                // The progress sink is attached to this local invoker, which performs the
                // download.
                if (this.pEvent != null)
                {
                    serviceProxy.ProgressEvent = this.pEvent;
                }

                // With isDeleteFlg, the document is locked before anything else. isLocked is set
                // only after Lock returns, so a failed Lock never triggers the unlock in finally.
                if (isDeleteFlg)
                {
                    //ドキュメントの施錠を行う。
                    if (IsDebugMode())
                    {
                        string args = "document:DOCUMENT|" + strSrcObjectId;
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[5], "Begin", args), options.logPath);
                    }
                    serviceProxy.Lock(strSrcObjectId);
                    isLocked = true;

                    if (IsDebugMode())
                    {
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[5], "End"), options.logPath);
                    }
                }

                // ファイルの情報を取得する（ダウンロード元が日本語ファイル名になっている場合を考慮する）（ファイルが消えている場合を考慮する）
                FileProperty[] fileProp;
                // Called only for modifiedDate, which is used below to stamp the local file. If it
                // yields null, reading fileProp[0] throws after the download; the general catch
                // converts that, and because the success flag is still false, the local file is
                // deleted.
                GetFileProperty(checkInfo, options, strSrcObjectId,  out fileProp);
                this.mWebApiInvoker = serviceProxy;

                // GetDownloadFilePath builds the local target path from strDestPath and fills
                // strNewName. An empty path is treated as failure with client error index 4,
                // before any download takes place.
                strfileDownTarget = Classes.Utility.GetDownloadFilePath(strDestPath, null, null, out strNewName);
                if (string.IsNullOrEmpty(strfileDownTarget))
                {
                    // 一時ファイルパス作成失敗エラー
                    string strLogCode = ErrorMessageCreator.GetClientLogCode("DownloadFile", 4);

                    Classes.Logger.Error(checkInfo.cabinetId + "," + strLogCode,
                        options.logFlag, options.logPath);

                    throw new COMException(string.Empty, Classes.DWWFError.CLIENTERROR_HRESULT_INFOS[4]);
                }

                //ダウンロード処理
                if (IsDebugMode())
                {
                    string args = "document:" + "|" + strSrcObjectId;
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[34], "Begin", args), options.logPath);
                }

                // The invoker is given strDestPath, while the timestamp and cleanup steps use
                // strfileDownTarget, the path that GetDownloadFilePath produced.
                serviceProxy.Download(strSrcObjectId, strDestPath);

                if (IsDebugMode())
                {
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[34], "End"), options.logPath);
                }

                // Parses back the date text that GetFileProperty formatted, using the current
                // culture. This parse is outside the inner try, so a failure here fails the whole
                // download and removes the file.
                DateTime modifDate = DateTime.Parse(fileProp[0].modifiedDate);
                try
                {
                    // Failures to set the file time are swallowed, so a file whose time cannot be
                    // set still counts as downloaded.
                    File.SetLastWriteTime(strfileDownTarget, modifDate);
                }
                catch
                {
                    // Do nothing.
                }
                // Set after the timestamp and before unlock and delete. From here on, a failure in
                // Unlock or Delete still throws, but the local file is kept.
                isDownLoadSuccessed = true;

                if (isDeleteFlg)
                {
                    //ドキュメントの解除を行う。
                    if (IsDebugMode())
                    {
                        string args = "document:DOCUMENT|" + strSrcObjectId;
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[31], "Begin", args), options.logPath);
                    }
                    // Unlocking comes before the server-side delete. isLocked is cleared right
                    // after, so the finally block does not unlock a second time.
                    serviceProxy.Unlock(strSrcObjectId);
                    isLocked = false;

                    if (IsDebugMode())
                    {
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[31], "End"), options.logPath);
                    }

                    if (IsDebugMode())
                    {
                        string args = "document:DOCUMENT|" + strSrcObjectId;
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[1], "Begin", args), options.logPath);
                    }
                    // Removes the source document on the server. If this throws, the document has
                    // already been unlocked and the local copy is kept.
                    serviceProxy.Delete(strSrcObjectId);
                    if (IsDebugMode())
                    {
                        Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                            Classes.ConstData.LOGCODE_DEBUG[1], "End"), options.logPath);
                    }
                }
            }
            catch (COMException ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "DownloadFile",
                    Classes.ConstData.LOGCODE_LONE[10], checkInfo.cabinetId, ex);
                // For this one code, the success flag is reset. The finally block then deletes the
                // local file even if the download had already completed.
                if (ex.ErrorCode == -2146951098)
                {
                    isDownLoadSuccessed = false;
                }
                throw new COMException(ex.Message, ex.ErrorCode);
            }
            catch (WebException ex)
            {
                // Same HTTP mapping as the other operations, logged under the DownloadFile name.
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("DownloadFile", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                    strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
            catch (Exception ex)
            {
                // Covers failures such as the date parse or an empty fileProp. The HRESULT comes
                // from Marshal.GetHRForException.
                Classes.Logger.HrError(options.logPath, options.logFlag, "DownloadFile",
                    Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
            finally
            {
                // ロック中であれば解除
                if (isLocked)
                {
                    // Any unlock failure in this block is ignored, so the exception already in
                    // flight is the one that reaches DownloadFile.
                    try
                    {
                        if (IsDebugMode())
                        {
                            string args = "document:DOCUMENT|" + strSrcObjectId;
                            Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                                Classes.ConstData.LOGCODE_DEBUG[31], "Begin", args), options.logPath);
                        }
                        serviceProxy.Unlock(strSrcObjectId);
                        if (IsDebugMode())
                        {
                            Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                                Classes.ConstData.LOGCODE_DEBUG[31], "End"), options.logPath);
                        }
                    }
                    catch
                    { }// 例外を無視
                }

                // エラー時にダウンロードしたファイルを削除する
                try
                {
                    // Deletes the local file whenever the sequence stopped before the success flag
                    // was set. If the failure came before the path was built, strfileDownTarget is
                    // still empty and no file is found to delete.
                    if (!isDownLoadSuccessed && File.Exists(strfileDownTarget))
                    {
                        File.Delete(strfileDownTarget);
                    }
                }
                catch (Exception)
                {
                    // A failure in File.Exists or File.Delete is rethrown. An exception thrown
                    // from a finally block replaces any exception that was already propagating.
                    throw;
                }
            }
        }
        #endregion

        #region AddProgressEvent
        /// <summary>
        /// 進捗のイベント
        /// </summary>
        /// <param name="progEvent">進捗イベントインタフェース</param>
        public void AddProgressEvent(IProgressEvent progEvent)
        {
            // Stored only. It is read when UploadFile or DownloadFileSub build their invoker, so
            // it takes effect on the next attempt, not on a running one.
            this.pEvent = progEvent;
        }
        #endregion

        #region RemoveProgressEvent
        /// <summary>
        /// 進捗のイベント解除
        /// </summary>
        public void RemoveProgressEvent()
        {
            // Clearing the field does not detach a sink already attached to an invoker that is in
            // use.
            this.pEvent = null;
        }
        #endregion

        #region SetUserCanceled
        ///////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// ユーザキャンセル通知関数
        /// </summary>
        public void SetUserCanceled()
        {
            // Cancels only the invoker currently held in the field. Before any operation has run,
            // the field is null and the call does nothing.
            if(this.mWebApiInvoker != null)
            {
                this.mWebApiInvoker.DoCancel();
            }
        }
        #endregion
        #endregion

        #region LockFile

        /// <summary>
        /// Locks one document through a fresh invoker stored in the field, logging Begin and End in
        /// debug mode. Errors follow the same three-way mapping as GetFileProperty and are logged
        /// under the name LockDocument.
        /// </summary>
        public void LockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId)
        {
            try
            {
                this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if (IsDebugMode())
                {
                    string args = "document:DOCUMENT|" + strObjectId;
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[5], "Begin", args), options.logPath);
                }
                // Unlike the lock inside DownloadFileSub, nothing here unlocks again on failure.
                // The caller is expected to call UnLockFile.
                this.mWebApiInvoker.Lock(strObjectId);

                if (IsDebugMode())
                {
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[5], "End"), options.logPath);
                }

            }
            catch (COMException ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "LockDocument",
                    Classes.ConstData.LOGCODE_LONE[10], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, ex.ErrorCode);
            }
            catch (WebException ex)
            {
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("LockDocument", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                    strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
            catch (Exception ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "LockDocument",
                    Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        #endregion

        #region UnLockFile

        /// <summary>
        /// Counterpart of LockFile. It unlocks one document through a fresh invoker, with the same
        /// error mapping, logged under the name UnlockDocument.
        /// </summary>
        public void UnLockFile(CheckInfo checkInfo, CommunicationOptions options, string strObjectId)
        {
            try
            {
                this.mWebApiInvoker = Classes.ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if (IsDebugMode())
                {
                    string args = "document:DOCUMENT|" + strObjectId;
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[31], "Begin", args), options.logPath);
                }
                // Uses the same debug log code as the unlock steps in DownloadFileSub, so log
                // entries from both paths look alike.
                this.mWebApiInvoker.Unlock(strObjectId);

                if (IsDebugMode())
                {
                    Classes.Logger.Debug(Classes.Logger.CreateDebugMessage(checkInfo.cabinetId,
                        Classes.ConstData.LOGCODE_DEBUG[31], "End"), options.logPath);
                }
            }
            catch (COMException ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "UnlockDocument",
                    Classes.ConstData.LOGCODE_LONE[10], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, ex.ErrorCode);
            }
            catch (WebException ex)
            {
                int nIndex = ErrorMessageCreator.GetHttpHRESULTIndex(ex);
                string strLogCode = ErrorMessageCreator.GetHttpLogCode("UnlockDocument", nIndex);
                Classes.Logger.Error(Classes.Logger.CreateLogMessage(checkInfo.cabinetId + "," +
                    strLogCode, ex.Status.ToString(), ex.Message, ex.StackTrace), options.logFlag, options.logPath);
                throw new COMException(ex.Message, Classes.DWWFError.HTTP_HRESULT_INFOS[nIndex]);
            }
            catch (Exception ex)
            {
                Classes.Logger.HrError(options.logPath, options.logFlag, "UnlockDocument",
                    Classes.ConstData.LOGCODE_LONE[13], checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        #endregion

        #region 非公開メソッド
        ///////////////////////////////////////////////////////////////////////////////
        //
        //  <非公開メソッド>
        //

        #region GetRetryTimes
        /// <summary>
        /// リトライ回数取得
        /// </summary>
        /// <returns></returns>
        private int GetRetryTimes()
        {
            // -1 marks the value as not yet read. A value of zero or more from Utility is cached
            // for the life of the instance, while a negative value is fetched again on the next
            // call.
            if (m_nRetryTimes < 0)
            {
                m_nRetryTimes = Classes.Utility.GetRetryTimes();
            }
            return this.m_nRetryTimes;
        }
        #endregion

        #region GetRetryInterval
        /// <summary>
        /// リトライ間隔(ミリ秒)を取得
        /// </summary>
        /// <returns></returns>
        private int GetRetryInterval()
        {
            // The cached value is passed to Thread.Sleep in milliseconds before each retry. As
            // with the retry count, only a value of zero or more is kept.
            if (m_nRetryInterval < 0)
            {
                m_nRetryInterval = Classes.Utility.GetRetryInterval();
            }
            return this.m_nRetryInterval;
        }
        #endregion

        /// <summary>
        /// デバッグモードか
        /// </summary>
        /// <returns>True/False</returns>
        private bool IsDebugMode()
        {
            // -1 marks the flag as unread. Any other value from Utility is cached, so a -1 from
            // Utility causes a fresh read on every call.
            if (this.m_nDebugModeFlag == -1)
            {
                this.m_nDebugModeFlag = Classes.Utility.GetDebugModeFlag();
            }

            // Only a value of exactly 1 enables debug logging. 0, 2 or any other value turns it
            // off.
            return (this.m_nDebugModeFlag == 1) ? true : false;
        }
        #endregion
    }
}
