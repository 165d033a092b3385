/*
 * Exposes working-folder operations to COM clients by turning each call into a request on a
 * WorkingFolderWebAPIInvoker built by ProxyManager, or into a call on AuthManager for token and
 * authorization work. Most public methods follow one shape: obtain an invoker, write Begin and End
 * debug lines when debug mode is on, call the web layer, copy its results into the COM-facing
 * structures, and turn any failure into a logged COMException. Most methods that talk to the
 * server store their invoker in a field, so SetUserCanceled can reach the request in progress. The
 * debug flag is read once and cached per instance. Login records a cookie through ProxyManager and
 * a server version in a static field of the invoker type, which happens only when the server's
 * login reply is non-empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// ワーキングフォルダのSymeDor Service実装クラス
    /// </summary>
    [Guid("36A6CBFF-DD3D-48DA-8464-F6124E8C9C3D")]
    [ComVisible(true)]
    public class WorkingFolderDWServiceImp : IWorkingFolderDWService
    {
        /// <summary>
        /// WebAPI
        /// </summary>
        private WorkingFolderWebAPIInvoker mWebApiInvoker;

        /// <summary>
        /// デバッグモード
        /// </summary>
        private int m_nDebugModeFlag = -1;
		
        /// <summary>
        /// WorkingFolderDWServiceImpの新しいインスタンスを初期化します。
        /// </summary>
        public WorkingFolderDWServiceImp()
        {
            //TLS1.2のみ使える環境も存在するため、.net3.5対策Apiを利用できるように設定
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
		
		/// <summary>
        /// フォルダに設定するEFSMFile証跡情報取得を行います。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="efsmFileEvidenceSettingInfo">EvidenceSettingInfoProperty構造体の変数</param>
        public void GetEfsmFileEvidenceSettingInfo(CheckInfo checkInfo, CommunicationOptions options, out EvidenceSettingInfoProperty[] efsmFileEvidenceSettingInfo)
        {
            // Stays null when the server returns no list, so callers must treat a null array as
            // "nothing returned", distinct from an empty array.
            efsmFileEvidenceSettingInfo = null;

            try
            {
                // A fresh invoker is built from checkInfo and options on every call and replaces
                // the one held in the field, so SetUserCanceled, if called while this request
                // runs, cancels this request rather than an earlier one.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                List<EvidenceSettingInfoProperty> lstReturn = null;

                // IsDebugMode reads the debug flag only on its first call, so both the Begin and
                // End checks in this method see the same answer.
                if ( IsDebugMode() == true )
                {
                    string strLogMsg = "GetEfsmFileEvidenceSettingInfo|";
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[49], "Begin", strLogMsg), options.logPath);
                }
                // A null result leaves the out array null; an empty list becomes a zero-length
                // array, because only null is tested.
                lstReturn = mWebApiInvoker.GetEfsmFileEvidenceSettingInfoList();
                if (lstReturn != null)
                {
                    efsmFileEvidenceSettingInfo = lstReturn.ToArray();
                }

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[49], "End"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                // A COMException from the web layer is logged with LOGCODE_LONE[10] under the
                // label GetEfsmFileEvidenceInfo, not the method's own name, and then thrown again
                // as a new COMException with the same message and HRESULT, so the caller keeps the
                // code but loses the original stack trace.
                Logger.HrError(options.logPath, options.logFlag,
                    "GetEfsmFileEvidenceInfo", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                // The same index chooses both the log code and the HRESULT taken from
                // HTTP_HRESULT_INFOS, so entries in the two lookups correspond by position;
                // WebException is not a COMException, so it reaches this clause rather than the
                // one above.
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("GetEfsmFileEvidenceInfo", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // The COM caller receives the WebException message with the HRESULT chosen by the
                // index; the HTTP status text and stack trace appear only in the log written
                // above.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                // Any other exception is logged with LOGCODE_LONE[13] and converted through
                // Marshal.GetHRForException, which derives the HRESULT from the exception itself.
                Logger.HrError(options.logPath, options.logFlag,
                    "GetEfsmFileEvidenceInfo", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

		/// <summary>
        /// 認証情報をクリアします。
        /// </summary>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        public void ClearAuthorizationInfo(CommunicationOptions options)
        {
            // No invoker is created here, so the stored invoker and SetUserCanceled are
            // unaffected, and the log calls pass an empty cabinet id because no CheckInfo is
            // given.
            try
            {
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[42], "Begin", logArray), options.logPath);
                }

                // All of the clearing work is delegated to AuthManager; this method adds only
                // debug logging and error translation.
                AuthManager.ClearAuthorizationInfo();

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[42], "End", "ReturnValue:"), options.logPath);
                }
            }
            catch (Exception ex)
            {
                // With a single general clause, every failure, COMException included, is logged
                // with LOGCODE_LONE[13] and rethrown with the code from Utility.GetErrCode rather
                // than its own HRESULT.
                Logger.HrError(options.logPath, options.logFlag,
                    "ClearAuthorizationInfo", ConstData.LOGCODE_LONE[13], string.Empty, ex);
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }
		
		/// <summary>
        /// アクセストークンを取得します。
        /// </summary>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strAccessToken">アクセストークン</param>
        public void GetAccessToken(CommunicationOptions options, out string strAccessToken)
		{
			// 出力パラメータ初期値設定
            strAccessToken = string.Empty;

            // The out value is set to an empty string before the try, so a caller that sees an
            // exception also sees an empty token.
            try
            {
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    // The logged cabinetId is always empty because this method has no CheckInfo to
                    // take one from.
                    logArray.Add("cabinetId:" + string.Empty);
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[43], "Begin", logArray), options.logPath);
                }
				
				// まずはAccess Tokenを保持していないかチェック
				strAccessToken = AuthManager.GetToken(false);
				// Access Tokenがない場合
				if(string.IsNullOrEmpty(strAccessToken) == true )
				{
					// 再認証を行う
					strAccessToken = AuthManager.GetToken(true);
				}
				// Access Tokenがとれなかった場合
				if(string.IsNullOrEmpty(strAccessToken) == true )
				{
					// Reached only when both the cached lookup and the forced re-authentication
					// return null or empty; this exception is thrown inside the try, so the
					// COMException clause below logs it and throws it again with the same code.
					throw new COMException("getAccessTokenError", -2146951101);
				}
				
				if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[43], "End", "ReturnValue:"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                // Handles both the token failure above and any COMException raised inside
                // AuthManager.GetToken, keeping their HRESULT.
                Logger.HrError(options.logPath, options.logFlag,
                    "GetAccessToken", ConstData.LOGCODE_LONE[10],
                    string.Empty, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "GetAccessToken", ConstData.LOGCODE_LONE[13], string.Empty, ex);
                // Failures other than COMException get their HRESULT from Utility.GetErrCode, as
                // in ClearAuthorizationInfo.
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダ内にフォルダを作成します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strParentId">作成先の親オブジェクトID</param>
        /// <param name="strFolderName">作成するフォルダ名</param>
        /// <param name="folderId">作成後のフォルダオブジェクトID</param>
        public void CreateFolder(CheckInfo checkInfo, CommunicationOptions options, string strParentId, string strFolderName, out string folderId)
        {
            // 出力パラメータ初期値設定
            folderId = string.Empty;

            // The name is checked before the try and before any invoker is built, so a bad name
            // sends no request, leaves the stored invoker unchanged, and its exceptions skip the
            // catch clauses below, reaching the caller exactly as thrown here.
            if (Utility.CheckName(strFolderName) == false)
            {
                // Client log code index 3 pairs with CLIENTERROR_HRESULT_INFOS[3] used in the
                // generic branch below; the log line is written whichever of the two HRESULTs is
                // then thrown.
                string logCode = ErrorMessageCreator.GetClientLogCode("CreateFolder", 3);
                Logger.Error(checkInfo.cabinetId + "," + logCode, options.logFlag, options.logPath);

                // The length test only chooses which HRESULT to raise: a name that fails the
                // general check and is also too long gets the dedicated code, any other failing
                // name gets the generic client error; both exceptions carry an empty message.
                if (Utility.CheckNameLength(strFolderName) == false)
                {
                    //TooLongName
                    throw new COMException(string.Empty, -2147221298);
                }
                else
                {
                    //Error
                    throw new COMException(string.Empty, DWWFError.CLIENTERROR_HRESULT_INFOS[3]);
                }
            }

            try
            {
                // The invoker is created only after validation passes, so it is stored only when a
                // request will actually be attempted.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    logArray.Add("parent:" + strParentId);
                    // The folder name is written between <<< and >>> so its exact boundaries,
                    // including leading or trailing spaces, can be seen in the debug log.
                    logArray.Add("@object(name|parent):<<<"+ strFolderName +">>>|" + strParentId);
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[11], "Begin", logArray), options.logPath);
                }
                // folderId takes whatever id the server returns; if the call throws, it stays the
                // empty string set at the top.
                folderId = mWebApiInvoker.CreateFolder(strParentId, strFolderName);
                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[11], "End", "ReturnValue:" + folderId), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                // Log entries for this method use the lower-case label createFolder, in every
                // catch clause.
                Logger.HrError(options.logPath, options.logFlag,
                    "createFolder", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("createFolder", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures follow the same index-based mapping as the other methods, under
                // the createFolder label.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "createFolder", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Unlike GetFolderProperty, the HRESULT for other failures comes from
                // Utility.GetErrCode, not Marshal.GetHRForException.
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }

        /// <summary>
        /// フォルダのプロパティ情報を取得します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strFolderId">プロパティを取得したいフォルダオブジェクトのID</param>
        /// <param name="folderProp">フォルダプロパティ</param>
        public void GetFolderProperty(CheckInfo checkInfo, CommunicationOptions options, string strFolderId, out FolderProperty[] folderProp)
        {
            // 出力パラメータ初期値設定
            folderProp = null;

            try
            {
                // Creating the invoker replaces the stored one, as in the other server calls.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[14], "Begin", "strFolderId:" + strFolderId), options.logPath);
                }

                List<WFObjectProperty> propList = null;
                // Only the drawerId property is requested, so drawerID is the only FolderProperty
                // field this method ever fills.
                propList = mWebApiInvoker.GetProperty(strFolderId, new[] { WFObjectPropertyName.drawerId });

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[14], "End"), options.logPath);
                }

                // A null list leaves folderProp null; any non-null list, even an empty one, yields
                // an array of exactly one FolderProperty, whose drawerID keeps its default when no
                // entry matches.
                if (propList != null)
                {
                    FolderProperty fp = new FolderProperty();
                    foreach (WFObjectProperty prop in propList)
                    {
                        // Each returned name is mapped to the enum and every other property is
                        // ignored; if several drawerId entries come back, the last one assigned
                        // wins.
                        WFObjectPropertyName propNameEnum = WFPropertyManager.GetPropertyEnumValue(prop.Name);

                        if (propNameEnum == WFObjectPropertyName.drawerId)
                        {
                            fp.drawerID = prop.Value;
                        }
                    }

                    folderProp = new FolderProperty[] { fp };
                }
            }
            catch (COMException comEx)
            {
                // COMException handling keeps the original HRESULT and logs under
                // GetFolderProperty with LOGCODE_LONE[10].
                Logger.HrError(options.logPath, options.logFlag,
                    "GetFolderProperty", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("GetFolderProperty", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures use the shared index mapping under the GetFolderProperty label.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "GetFolderProperty", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Remaining exceptions are converted with Marshal.GetHRForException after logging
                // with LOGCODE_LONE[13].
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダ以下のオブジェクト情報を取得します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strObjectId">一覧を取得したいフォルダのオブジェクトID</param>
        /// <param name="objectList">オブジェクト一覧情報</param>
        public void GetObjectList(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out ObjectNode[] objectList)
        {
            // GetObjectList is GetObjectList2 with both flags true, so folders and files are both
            // requested and every result rule there applies here too.
            bool getFolderFlag = true;
            bool getFileFlag = true;
            GetObjectList2(checkInfo, options, strObjectId, out objectList, getFolderFlag, getFileFlag);
        }


        /// <summary>
        /// ワーキングフォルダ以下のオブジェクト情報を取得します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strObjectId">一覧を取得したいフォルダのオブジェクトID</param>
        /// <param name="objectList">オブジェクト一覧情報</param>
        /// <param name="getFolderFlag">オブジェクト情報にフォルダを含めるか</param>
        /// <param name="getFileFlag">オブジェクト情報にファイルを含めるか</param>
        public void GetObjectList2(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, out ObjectNode[] objectList, bool getFolderFlag, bool getFileFlag)
        {
            // 出力パラメータ初期値設定
            objectList = null;
            try
            {
                // The invoker stored here is the one SetUserCanceled will cancel while the listing
                // runs.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    logArray.Add("object:" + strObjectId);
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[15], "Begin", logArray), options.logPath);
                }

                // The list created here is passed as an out argument, so the invoker's own
                // assignment replaces it; the null test below checks what the invoker produced.
                List<WFObject> innerObjectList = new List<WFObject>();
                mWebApiInvoker.GetObjectList(strObjectId, out innerObjectList, getFolderFlag, getFileFlag );

                // If the invoker yields null, objectList stays null rather than empty, and the End
                // log reports a count of 0.
                if (innerObjectList != null)
                {
                    Int32 objectArrayCount = 0;
                    // The array is first sized to the full server count; cabinets filtered out
                    // further down leave unused slots at the end, which the Resize after the loop
                    // removes.
                    objectList = new ObjectNode[innerObjectList.Count];
                    Int32 objectNodeCount = 0;
                    // Each WFObject is classified by trying three as-casts; the branches are
                    // tested drawer, folder, file, and an object matching none of them is added
                    // with only the values a new ObjectNode starts with.
                    foreach (WFObject node in innerObjectList)
                    {
                        ObjectNode objectNode = new ObjectNode();
                        WFDrawerObject drawerObject = node as WFDrawerObject;
                        WFFolderObject folderObject = node as WFFolderObject;
                        WFFileObject fileObject = node as WFFileObject;
                        // Name, id and permissions are copied first; the substring tests below may
                        // then replace the name, the permissions and the type.
                        if (drawerObject != null)
                        {
                            objectNode.name = drawerObject.ObjectName;
                            objectNode.uri = drawerObject.ObjectID;
                            objectNode.readable = drawerObject.Readable;
                            objectNode.writable = drawerObject.Writable;
                            // ユーザの個人用キャビネットの場合は、表示を「ユーザ名」にする                            
                            if (drawerObject.ObjectID.Contains("privateDrawer") == true)
                            {
                                // For these drawers the displayed name is the creator's name
                                // instead of the object name, and the node is typed PUBLIC_CAB.
                                objectNode.name = drawerObject.CreatorName;
                                objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_CAB;

                                //パブリック権限(readable, writable)を取得しない仕組みになっているため、
                                //readableに常にtrue, writableに常にtrueであることで固定。
                                objectNode.readable = true;
                                // Both permissions are forced to true, overriding the values
                                // copied from drawerObject just above.
                                objectNode.writable = true;
                            }
                            else if (drawerObject.ObjectID.Contains("guardedPublicDrawer") == true)
                            {
                                // Nodes given this type or the next one are excluded by the test
                                // after the branches, so guardedPublicDrawer and irmPublicDrawer
                                // drawers never reach the caller.
                                objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_GROUP_CAB_WITHOUT_FILE;
                            }
                            else if (drawerObject.ObjectID.Contains("irmPublicDrawer") == true)
                            {
                                objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_GROUP_CAB_WITH_FILE;
                            }
                            else if (drawerObject.ObjectID.Contains("efsmPublicDrawer") == true)
                            {
                                // efsmPublicDrawer drawers are kept and typed EFSM_PUBLIC_CAB.
                                objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.EFSM_PUBLIC_CAB;
                            }
                            else
                            {
                                //ここには来ない想定
                                objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.DEDICATE_CAB;
                            }
                            // Every backslash is removed from the URL, so a value such as a\/b
                            // becomes a/b; a null WebViewUrl here raises NullReferenceException,
                            // which the general catch turns into a COMException.
                            objectNode.webURL = drawerObject.WebViewUrl.Replace("\\", "");
                            // 上位オブジェクトIDは取得しない
                            objectNode.parentUri = "";
                        }
                        else if (folderObject != null)
                        {
                            // Folders keep their own name, id and permissions, are typed FOLDER,
                            // and get the same backslash stripping with the same null behaviour.
                            objectNode.name = folderObject.ObjectName;
                            objectNode.uri = folderObject.ObjectID;
                            objectNode.readable = folderObject.Readable;
                            objectNode.writable = folderObject.Writable;
                            objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.FOLDER;
                            objectNode.webURL = folderObject.WebViewUrl.Replace("\\", "");
                        }
                        else if (fileObject != null)
                        {
                            // Files are the only branch where a null WebViewUrl is allowed: it is
                            // passed on as null instead of being stripped.
                            objectNode.uri = fileObject.ObjectID;
                            objectNode.name = fileObject.ObjectName;
                            objectNode.readable = true;
                            objectNode.writable = false;
                            if (fileObject.WebViewUrl == null)
                            {
                                objectNode.webURL = null;
                            }
                            else
                            {
                                objectNode.webURL = fileObject.WebViewUrl.Replace("\\", "");
                            }
                            objectNode.objectType = (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.FILE;
                            // These assignments set the file node's final permissions, replacing
                            // the fixed true and false set a few lines above.
                            objectNode.readable = fileObject.Readable;
                            objectNode.writable = fileObject.Writable;
                        }

                        // Only the two group-cabinet types are dropped; every other node,
                        // including one that matched no branch, is stored.
                        if (objectNode.objectType != (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_GROUP_CAB_WITHOUT_FILE &&
                            objectNode.objectType != (Int32)ConstData.DYNAMIC_STRUCTURE_TYPE.PUBLIC_GROUP_CAB_WITH_FILE)
                        {
                            // objectNodeCount and objectArrayCount advance together, so both end
                            // equal to the number of kept nodes and the filled slots are always a
                            // prefix of the array.
                            objectList[objectNodeCount++] = objectNode;
                            ++objectArrayCount;
                        }
                    }
                    // Worked case: 5 server objects of which 2 are guardedPublicDrawer drawers
                    // fill slots 0 to 2, objectArrayCount is 3, and the array is cut from 5 to 3
                    // entries.
                    Array.Resize(ref objectList, objectArrayCount);
                }

                if ( IsDebugMode() == true )
                {
                    // The count stays 0 when objectList is null, so the End line can be written
                    // even when nothing was returned.
                    int nCnt = 0;
                    if (objectList != null)
                    {
                        nCnt = objectList.Length;
                    }
                    // The count is appended to the cabinet id with a comma, so the End line shows
                    // the number of nodes actually returned after filtering.
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId + "," + nCnt, ConstData.LOGCODE_DEBUG[15], "End"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                // Logged under the label getObjectList, which also covers calls made through
                // GetObjectList.
                Logger.HrError(options.logPath, options.logFlag,
                    "getObjectList", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("getObjectList", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures use the shared index mapping under the getObjectList label.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "getObjectList", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Remaining exceptions are converted with Marshal.GetHRForException.
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダサーバーにログインします。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        public void Login(CheckInfo checkInfo, CommunicationOptions options)
        {
            try
            {
                // The invoker's login returns a string whose emptiness decides whether the session
                // data below is recorded.
                string isIrmEnabled = string.Empty;
                // The invoker created for login is stored, so a cancel during login reaches it.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    logArray.Add("cabinetId:" + checkInfo.cabinetId);
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[16], "Begin", logArray), options.logPath);
                }
                //　ワーキングフォルダのログインを行います。
                isIrmEnabled = mWebApiInvoker.Login();
                // A null or empty reply is not treated as an error: no version is fetched, no
                // cookie is added, useSPFAuth is left as it was, and the method returns normally.
                if (string.IsNullOrEmpty(isIrmEnabled) == false)
                {
                    string strVersion = string.Empty;
                    try
                    {
                        // A failure while reading the version is swallowed on purpose here: the
                        // version becomes empty and the login still goes on to store the cookie.
                        strVersion = mWebApiInvoker.GetVersion();
                        // strCommonVersion is static, so the value is shared by every invoker in
                        // the process, not only the one created by this call.
                        WorkingFolderWebAPIInvoker.strCommonVersion = strVersion;
                    }
                    catch (Exception)
                    {
                        // On failure the static version is cleared to empty as well, so no version
                        // from an earlier login stays in place; the cookie is then added with that
                        // empty version.
                        strVersion = string.Empty;
                        WorkingFolderWebAPIInvoker.strCommonVersion = strVersion;
                    }

                    // クッキー保持
                    ProxyManager.AddCookie(checkInfo.cabinetId, isIrmEnabled, strVersion);

                    // 通常ログイン成功時、SPFの処理は行わないのでfalseを入れとく（真だったらあかん）
                    AuthManager.useSPFAuth = false;
                }

                if ( IsDebugMode() == true )
                {
                    // The End line records the raw login reply, which is empty when nothing was
                    // stored.
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[16], "End", "ReturnValue:" + isIrmEnabled), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                // COMExceptions from login keep their HRESULT and are logged under the label
                // login.
                Logger.HrError(options.logPath, options.logFlag,
                    "login", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("login", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures during login or version retrieval reach here only from the login
                // call, because version errors are caught inside.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "login", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Other failures are converted with Marshal.GetHRForException.
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダサーバーからログアウトします。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        public void Logout(CheckInfo checkInfo, CommunicationOptions options)
        {
            // Logout clears local authorization exactly like ClearAuthorizationInfo, with the same
            // debug code and log label, and sends nothing to the server; Disconnect is the method
            // that calls the invoker's logout.
            try
            {
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[42], "Begin", logArray), options.logPath);
                }

                // No invoker is created here, so the stored invoker is left as it was.
                AuthManager.ClearAuthorizationInfo();

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[42], "End", "ReturnValue:"), options.logPath);
                }
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "ClearAuthorizationInfo", ConstData.LOGCODE_LONE[13], string.Empty, ex);
                // Every failure is converted with Utility.GetErrCode, as in
                // ClearAuthorizationInfo.
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }

        /// <summary>
        /// 認証種別を取得します。
        /// </summary>
        /// <param name="typeres">認証種別</param>
        public void GetAuthProvider(out int typeres)
        {
            // There is no try or logging here, so any exception from AuthManager.GetAuthProvider
            // reaches the COM caller unchanged.
            typeres = AuthManager.GetAuthProvider();
        }

        /// <summary>
        /// 認証を行います。
        /// </summary>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        public void Authorize(CommunicationOptions options)
        {
            // Authorize builds no WorkingFolderWebAPIInvoker, so the stored invoker is not
            // replaced.
            try
            {
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[46], "Begin", logArray), options.logPath);
                }

                // A new AuthManager is created from options on every call, and its Login performs
                // the authorization; any WebException it raises is mapped like the server calls.
                AuthManager authManager = new AuthManager(options);
                authManager.Login();

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(string.Empty, ConstData.LOGCODE_DEBUG[46], "End", "ReturnValue:"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "Authorize", ConstData.LOGCODE_LONE[10],
                    string.Empty, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("Authorize", index);

                // The cabinet id part of the log line is empty because Authorize has no CheckInfo.
                Logger.Error(Logger.CreateLogMessage(string.Empty + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "Authorize", ConstData.LOGCODE_LONE[13], string.Empty, ex);
                // Failures other than COMException and WebException take their code from
                // Utility.GetErrCode.
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダサーバーを切断し、セッションを終了させます。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        public void Disconnect(CheckInfo checkInfo, CommunicationOptions options)
        {
            try
            {
                // A new invoker is created for the logout request and stored, replacing the one
                // from the previous call.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[17], "Begin"), options.logPath);
                }
                // This is the server-side logout; it does not clear the local authorization data
                // that Logout and ClearAuthorizationInfo clear.
                mWebApiInvoker.Logout();
                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[17], "End"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "Disconnect", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("Disconnect", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "Disconnect", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Other failures use Utility.GetErrCode rather than Marshal.GetHRForException.
                throw new COMException(ex.Message, Utility.GetErrCode(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダにあるファイルのプレビュー画像を取得します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strObjectId">プレビュー画像を取得するオブジェクトのID</param>
        /// <param name="strImgSize">プレビューの画像サイズ</param>
        /// <param name="nPage">プレビュー画像のページ(今は未使用)</param>
        /// <param name="hPreviewImgHandle">プレビュー画像のハンドル</param>
        public void GetPreviewImage(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, string strImgSize, int nPage, out IntPtr hPreviewImgHandle)
        {
            throw new COMException("Not Implemented", unchecked((int)0x80004001));
        }

        /// <summary>
        /// ワーキングフォルダにあるファイルのサムネイル画像を取得します。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strObjectId">プレビュー画像を取得するオブジェクトのID</param>
        /// <param name="strImgSize">プレビューの画像サイズ</param>
        /// <param name="hThumbnailHandle">サムネイル画像のハンドル</param>
        public void GetThumbnail(CheckInfo checkInfo, CommunicationOptions options, string strObjectId, string strImgSize, out IntPtr hThumbnailHandle)
        {
            // The handle starts as IntPtr.Zero, so a caller that receives an exception also holds
            // a zero handle.
            hThumbnailHandle = IntPtr.Zero;
            try
            {
                // This invoker is kept in a local variable, not the field, so SetUserCanceled
                // during a thumbnail request cancels the invoker from the previous stored call, if
                // there is one.
                WorkingFolderWebAPIInvoker proxy = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);

                byte[] thumbnailByte;
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    // The logged object reference is the fixed text DOCUMENT followed by the
                    // object id.
                    logArray.Add("document:" + "DOCUMENT" + "|" + strObjectId);
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[19], "Begin", logArray), options.logPath);
                }
                thumbnailByte = proxy.GetThumbnail( strObjectId ); 
                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[19], "End"), options.logPath);
                }
                // The raw image bytes are turned into a handle by Utility.GetImageHandle; a
                // failure there is caught by the general clause below.
                hThumbnailHandle = Utility.GetImageHandle(thumbnailByte);
            }
            catch (COMException comEx)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "GetThumbnail", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("GetThumbnail", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures use the shared index mapping under the GetThumbnail label.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "GetThumbnail", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }

        /// <summary>
        /// ワーキングフォルダ上のコピー先指定したフォルダに移動(もしくは名称変更)を行います。
        /// </summary>
        /// <param name="checkInfo">CheckInfo構造体の変数</param>
        /// <param name="options">CommunicationOptions構造体の変数</param>
        /// <param name="strSrcObjId">移動するオブジェクトID</param>
        /// <param name="strTargetObjId">移動（もしくは変更）先のオブジェクトID</param>
        public void MoveObject(CheckInfo checkInfo, CommunicationOptions options, string strSrcObjId, string strTargetObjId)
        {
            try
            {
                // The invoker stored here is the one SetUserCanceled cancels during the move.
                mWebApiInvoker = ProxyManager.CreateWorkingFolderWebApiInvoker(checkInfo, options);
                if ( IsDebugMode() == true )
                {
                    ArrayList logArray = new ArrayList();
                    logArray.Add("@object:" + strSrcObjId);
                    logArray.Add("to:" + strTargetObjId);
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[21], "Begin", logArray), options.logPath);
                }
                //重複時はリネームして移動する
				mWebApiInvoker.Move(strSrcObjId, strTargetObjId, DuplicationMode.rename);	
                // The End line is written only after Move returns, so a failed move leaves only
                // the Begin line and the error entry.
                if ( IsDebugMode() == true )
                {
                    Logger.Debug(Logger.CreateDebugMessage(checkInfo.cabinetId, ConstData.LOGCODE_DEBUG[21], "End"), options.logPath);
                }
            }
            catch (COMException comEx)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "moveObject", ConstData.LOGCODE_LONE[10],
                    checkInfo.cabinetId, comEx);
                throw new COMException(comEx.Message, comEx.ErrorCode);
            }
            catch (WebException webEx)
            {
                int index = ErrorMessageCreator.GetHttpHRESULTIndex(webEx);
                string logCode = ErrorMessageCreator.GetHttpLogCode("moveObject", index);

                Logger.Error(Logger.CreateLogMessage(checkInfo.cabinetId + "," + logCode,
                    webEx.Status.ToString(), webEx.Message, webEx.StackTrace), options.logFlag, options.logPath);

                // HTTP failures use the shared index mapping under the moveObject label.
                throw new COMException(webEx.Message, DWWFError.HTTP_HRESULT_INFOS[index]);
            }
            catch (Exception ex)
            {
                Logger.HrError(options.logPath, options.logFlag,
                    "moveObject", ConstData.LOGCODE_LONE[13],
                    checkInfo.cabinetId, ex);
                // Remaining exceptions are converted with Marshal.GetHRForException.
                throw new COMException(ex.Message, Marshal.GetHRForException(ex));
            }
        }
		
		/// <summary>
        /// ユーザによる処理中断を反映させます。
        /// </summary>
        public void SetUserCanceled()
        {
            // The field is null until a method that stores an invoker has run, so a cancel before
            // then does nothing; after that, only the most recently stored invoker is cancelled.
            if ( mWebApiInvoker != null )
            {
                mWebApiInvoker.DoCancel();
            }
        }

        #region プライベートメソッド群

        /// <summary>
        /// デバッグモードか取得する。
        /// </summary>
        /// <returns>true: デバッグモード/ false: デバッグモードでない</returns>
        private Boolean IsDebugMode()
        {
            // -1 marks "not read yet"; the first call loads the flag from Utility.GetDebugModeFlag
            // and later calls reuse it for the life of this instance.
            if ( -1 == m_nDebugModeFlag )
            {
                m_nDebugModeFlag = Utility.GetDebugModeFlag();
            }

            // Only the exact value 1 enables debug logging; 0, 2 or any other stored value returns
            // false.
            if ( 1 != m_nDebugModeFlag )
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
