/*
 * Builds request bodies for a work-folder web API and turns its JSON responses into plain values
 * and object models. Request builders add keys to a JSONDictionary and return its ToString text.
 * Most parsers run DWJSONHelper.DeserializeObject on the response and read one or two keys,
 * sometimes after deserializing a nested value a second time. When a key is absent they return an
 * empty string, null or a default enum. Object listings take a separate path: ParseObject uses
 * regular expressions to cut the "items" array into flat key/value dictionaries, CheckObjectType
 * classifies each by its objectId, and ParseForGetObject maps it onto a drawer, folder or file
 * model. Every member is static and no state is shared, so calls may come in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    /// <summary>
    /// Holds only static helpers and has no instance state. Each call creates its own helper,
    /// dictionary and encoder objects, so nothing is carried from one call to the next.
    /// </summary>
    internal class WFJSONHelper
    {
        /// <summary>
        /// Key read from the top-level object by ParseError, and from the nested "error" object by
        /// ParseErrorOfNotification.
        /// </summary>
        private const string WF_JSON_CODE = "code";
        private const string WF_JSON_MSG = "message";
        /// <summary>
        /// Key whose value ParsePermissionType turns back into text and deserializes a second time
        /// to reach "permission".
        /// </summary>
        private const string WF_JSON_DATA = "data";
        /// <summary>
        /// Also used as a regex group name in ParseObject, so it must keep matching the "items"
        /// group in that pattern.
        /// </summary>
        private const string WF_JSON_ITEM = "items";
        /// <summary>
        /// Also used as a regex group name in ParseObject, so it must keep matching the "total"
        /// group in that pattern.
        /// </summary>
        private const string WF_JSON_TOTAL = "total";
        private const string WF_JSON_ITEM_NUM_0 = "0";
        private const string WF_JSON_LIMITED = "limited";


        /// <summary>
        /// The private constructor stops the class from being instantiated, so every caller goes
        /// through the static members.
        /// </summary>
        private WFJSONHelper()
        {
        }

        /// <summary>
        /// Deserializes jsonString into T with DataContractJsonSerializer. Any exception is caught,
        /// including the one from a null string reaching Encoding.GetBytes, malformed JSON or a
        /// shape that does not fit T, so a reference type T comes back as null instead of the call
        /// throwing.
        /// </summary>
        public static T SerializeJsonClass<T>(string jsonString)
        {
            object result = null;

            try
            {
                DataContractJsonSerializer instanceSetting = new DataContractJsonSerializer(typeof(T));
                // The text is encoded as UTF-8 because the serializer reads bytes from a stream.
                // The using block disposes the stream whether ReadObject succeeds or throws.
                using (MemoryStream sm = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
                {
                    result = instanceSetting.ReadObject(sm);
                }
            }
            catch (Exception)
            {
                // Every failure collapses into null. Callers such as
                // ParseForGetEfsmFileEvidenceSettingInfo test for null and do not catch
                // exceptions.
                result = null;
            }
            return (T)result;
        }

        /// <summary>
        /// ワークフォルダ、EFSMファイルの評価情報用JSON文字列解析(getEfsmFileEvidenceSettingsInfoレスポンス)
        /// </summary>
        /// <param name="jsonString">JSON文字列</param>
        /// <returns>評価情報のリスト</returns>
        public static List<EvidenceSettingInfoProperty> ParseForGetEfsmFileEvidenceSettingInfo(string jsonString)
        {
            // A null or empty input returns null, not an empty list. An empty list means the
            // response parsed and its evidenceInformationSettings collection held no entries.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            //まず、JSONレスポンス全体としてクラス変換してみる
            var wFClassConverter = SerializeJsonClass<ItemEvidenceSettingObjectList>(jsonString);

            // SerializeJsonClass returns null for any deserialization failure, so a malformed
            // response also ends here with null.
            if (wFClassConverter == null) //変換失敗
            {
                return null;
            }

            List<EvidenceSettingInfoProperty> evidenceSettingInfos = new List<EvidenceSettingInfoProperty>();
            EvidenceSettingInfoProperty evidenceSettingInfo;
            // Copies id, both display names and type from each deserialized entry into a new
            // EvidenceSettingInfoProperty. The output keeps the response order, one output item
            // per entry.
            foreach (ItemEvidenceSettingObjectInfo obj in wFClassConverter.evidenceInformationSettings)
            {
                evidenceSettingInfo = new EvidenceSettingInfoProperty();
                evidenceSettingInfo.id = obj.id;
                evidenceSettingInfo.displayNameJa = obj.displayNameJa;
                evidenceSettingInfo.displayNameEn = obj.displayNameEn;
                evidenceSettingInfo.type = obj.type;
                evidenceSettingInfos.Add(evidenceSettingInfo);
            }
            return evidenceSettingInfos;
        }

        /// <summary>
        /// ワークフォルダログイン用JSON文字列作成
        /// </summary>
        /// <param name="userId">WFユーザ名</param>
        /// <param name="password">WFユーザパスワード</param>
        /// <returns>JSON文字列</returns>
        public static string ConstructForLogin(string userId, string password)
        {
            // The result nests credentials inside params, alongside the method name "login". The
            // key order in the text depends on JSONDictionary.ToString.
            string jsonString = string.Empty;

            #region JSON文字列作成 ※ クラス使用ver

            JSONDictionary dictionary = new JSONDictionary();
            JSONDictionary dicCredentials = new JSONDictionary();
            dictionary.Add("method", "login");

            // When userId is null or empty, credentials is still sent but as an empty object, and
            // the password is left out as well. The password is added only together with a
            // non-empty userId, without any check of its own.
            if (!string.IsNullOrEmpty(userId))
            {
                dicCredentials.Add("userId", userId);
                dicCredentials.Add("password", password);
            }

            JSONDictionary dicParams = new JSONDictionary();
            dicParams.Add("credentials", dicCredentials);
            dictionary.Add("params", dicParams);

            // The request text comes from JSONDictionary.ToString, which serializes the nested
            // dictionaries added above.
            jsonString = dictionary.ToString();
            #endregion

            return jsonString;
        }
    
        /// <summary>
        /// ワークフォルダログイアウト用JSON文字列作成
        /// </summary>
        /// <returns>ログアウト用JSON文字列</returns>
        public static string ConstructForLogout()
        {
            string jsonString = string.Empty;

            #region JSON文字列作成 ※ クラス使用ver

            // The logout body has only the method key and takes no parameters.
            JSONDictionary logoutJSonDictionary = new JSONDictionary();
            logoutJSonDictionary.Add("method", "logout");
            jsonString = logoutJSonDictionary.ToString();
            #endregion

            return jsonString;
        }

        /// <summary>
        /// 新規作成用JSON文字列作成
        /// </summary>
        /// <param name="folderName">作成フォルダ名</param>
        /// <returns>新規作成用JSON文字列</returns>
        public static string ConstructForCreateFolder(string folderName)
        {
            string jsonString = string.Empty;

            #region JSON文字列作成 ※ クラス使用ver

            // The create-folder body has the single key objectName. folderName goes in without any
            // check, so null or empty names reach the request unchanged.
            JSONDictionary createFolderJSonDictionary = new JSONDictionary();
            createFolderJSonDictionary.Add("objectName", folderName);
            jsonString = createFolderJSonDictionary.ToString();
            #endregion

            return jsonString;
        }

        /// <summary>
        /// 移動用JSON文字列作成
        /// </summary>
        /// <param name="destId">移動先ID</param>
        /// <returns>移動用JSON文字列</returns>
        public static string ConstructForMove(String destId, DuplicationMode mode)
        {
            string jsonString = string.Empty;

            #region JSON文字列作成 ※ クラス使用ver

            // The move body has two keys: destinationId, which is destId as given, and
            // duplicationMode, which is derived from the enum below.
            JSONDictionary createFolderJSonDictionary = new JSONDictionary();
            createFolderJSonDictionary.Add("destinationId", destId);
            string modeStr = string.Empty;
            // Only DuplicationMode.rename produces "rename". DuplicationMode.error and any other
            // enum value, including one added later, send "error" unless it gets its own case.
            switch (mode)
            {
                case DuplicationMode.rename:
                    modeStr = "rename";
                    break;
                case DuplicationMode.error:
                    modeStr = "error";
                    break;
                default:
                    modeStr = "error";
                    break;
            }
            createFolderJSonDictionary.Add("duplicationMode", modeStr);
            jsonString = createFolderJSonDictionary.ToString();
            #endregion

            return jsonString;
        }



        /// <summary>
        /// JSON文字列解析(エラー用)
        /// </summary>
        /// <param name="strJsonString">JSON文字列</param>
        /// <returns>JSONからエラーコードのみ抜き取った文字列</returns>
        public static string ParseError(string strJsonString)
        {
            // Null or empty input returns an empty string, the same value returned when the
            // response has no "code" key. Callers cannot tell the two cases apart.
            if (string.IsNullOrEmpty(strJsonString))
            {
                return string.Empty;
            }

            string strResult = string.Empty;

            #region JSON文字列解析 ※ クラス使用ver

            //dictionary → No.0~ の値を取り出して保管
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();
            // The top-level object is deserialized once and the "code" value is returned through
            // ToString. For example, a response shaped like {"code":"X"} yields the text of X, and
            // a response without "code" yields an empty string.
            JSONDictionary resultDic = jsonHelper.DeserializeObject(strJsonString, dictionary, jsonEncode);

            if (resultDic.ContainsKey(WF_JSON_CODE))
            {
                strResult = resultDic[WF_JSON_CODE].ToString();
            }

            #endregion

            return strResult;
        }


        /// <summary>
        /// 戻り値JSON文字列解析(getPermission)
        /// </summary>
        /// <param name="strJsonString">JSON文字列</param>
        /// <returns>JSONアクセス権取得文字列</returns>
        public static string ParsePermissionType(string strJsonString)
        {
            // "unknownErrorData" is the sentinel for every failure: empty input, no "data" key, or
            // no "permission" inside data. A caller cannot tell these cases apart.
            if (string.IsNullOrEmpty(strJsonString))
            {
                return "unknownErrorData";
            }

            string strResult = "unknownErrorData";
            string strData = string.Empty;

            #region JSON文字列解析 ※ クラス使用ver

            //dictionary → No.0~ の値を取り出して保管
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();
            JSONDictionary resultDic = jsonHelper.DeserializeObject(strJsonString, dictionary, jsonEncode);

            // The permission sits one level down, so the "data" value is turned back into text and
            // deserialized again. This depends on that value's ToString giving JSON text that
            // DeserializeObject can read.
            if (resultDic.ContainsKey(WF_JSON_DATA))
            {
                // The second pass uses a new helper, dictionary and encoder, so nothing from the
                // first pass's objects is reused.
                DWJSONHelper jsonHelper2 = new DWJSONHelper();
                dictionary = new JSONDictionary();
                jsonEncode = new JSONEncode();


                strData = resultDic[WF_JSON_DATA].ToString();
                resultDic = jsonHelper2.DeserializeObject(strData, dictionary, jsonEncode);
                if (resultDic.ContainsKey("permission"))
                {
                    // The raw permission string is returned as it is, unlike
                    // ParseForGetPermission, which maps the value onto the WFPermisssion enum.
                    strResult = resultDic["permission"].ToString();
                }
            }

            #endregion

            return strResult;
        }
        /// <summary>
        /// 通知API戻り値JSON文字列解析
        /// </summary>
        /// <param name="strJsonString">JSON文字列</param>
        /// <returns>エラーコードストリング</returns>
        public static string ParseErrorOfNotification(string strJsonString)
        {
            // Same contract as ParseError, except that the notification API nests the code under
            // "error". A top-level "code" key is therefore ignored here.
            if (string.IsNullOrEmpty(strJsonString))
            {
                return string.Empty;
            }

            string strResult = string.Empty;
            string strData = string.Empty;

            #region JSON文字列解析 ※ クラス使用ver

            //dictionary → No.0~ の値を取り出して保管
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();
            JSONDictionary resultDic = jsonHelper.DeserializeObject(strJsonString, dictionary, jsonEncode);

            if (resultDic.ContainsKey("error"))
            {
                strData = resultDic["error"].ToString();

                //has Child
                dictionary = new JSONDictionary();
                // The same jsonHelper and jsonEncode are reused for the nested pass, but a fresh
                // JSONDictionary is passed in for the "error" object.
                resultDic = jsonHelper.DeserializeObject(strData, dictionary, jsonEncode);

                if (resultDic.ContainsKey(WF_JSON_CODE))
                {
                    strResult = resultDic[WF_JSON_CODE].ToString();
                }
            }

            #endregion

            return strResult;
        }

        /// <summary>
        /// サムネイルJSON文字列解析
        /// </summary>
        /// <param name="jsonString">JSON文字列</param>
        /// <param name="strPaperWidth">解析データ- ページ横幅(戻り値)</param>
        /// <param name="strPaperHight">解析データ- ページ縦幅(戻り値)</param>
        /// <returns>JSON文字列のサムネイル画像情報
        /// </returns>
        public static string ParseForGetThumbInfo(string jsonString, out string strPaperWidth, out string strPaperHight)
        {
            // Both out parameters start as empty strings, so they are defined on every return.
            // Width, height and thumbnail are each read on their own, and a missing key leaves its
            // value empty. There is no empty-input check here, unlike ParseError.
            string strResult = string.Empty;
            strPaperWidth = string.Empty;
            strPaperHight = string.Empty;

            #region JSON文字列解析 ※ クラス使用ver

            //dictionary → No.0~ の値を取り出して保管
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();
            JSONDictionary resultDic = jsonHelper.DeserializeObject(jsonString, dictionary, jsonEncode);

            // Key names come from WFPropertyManager.GetPropertyName rather than literals, so these
            // lookups follow whatever names that mapping returns for paperWidth, paperHeight and
            // thumbnail.
            if (resultDic.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperWidth)))
            {
                strPaperWidth = resultDic[WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperWidth)].ToString();
            }
            if (resultDic.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperHeight)))
            {
                strPaperHight = resultDic[WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperHeight)].ToString();
            }
            if (resultDic.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.thumbnail)))
            {
                strResult = resultDic[WFPropertyManager.GetPropertyName(WFObjectPropertyName.thumbnail)].ToString();
            }

            #endregion

            return strResult;
        }

        /// <summary>
        /// 指定したプロパティのみの形式でJSON文字列解析
        /// </summary>
        /// <param name="jsonString">応答のJSON文字列</param>
        /// <param name="propList">指定したプロパティリスト</param>
        /// <returns>WFObjectProperty情報のリスト</returns>
        public static List<WFObjectProperty> ParseForGetProperty(string jsonString, params WFObjectPropertyName[] propList)
        {
            // The result holds one entry for each requested property found in the response, in
            // propList order. Missing properties are skipped without notice, so the list can be
            // shorter than propList. An empty propList gives an empty list, and a property
            // repeated in propList appears twice.
            List<WFObjectProperty> result = new List<WFObjectProperty>();

            #region JSON文字列解析 ※ クラス使用ver

            //dictionary → No.0~ の値を取り出して保管
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();
            JSONDictionary resultDic = jsonHelper.DeserializeObject(jsonString, dictionary, jsonEncode);

            for (int i = 0; i < propList.Length; i++)
            {
                WFObjectProperty tempProp = new WFObjectProperty();
                // GetPropertyName is called again for the name and the value lookup, so all three
                // uses resolve to the same key for propList[i].
                if (resultDic.ContainsKey(WFPropertyManager.GetPropertyName(propList[i])))
                {
                    tempProp.Name = WFPropertyManager.GetPropertyName(propList[i]);
                    tempProp.Value = resultDic[WFPropertyManager.GetPropertyName(propList[i])].ToString();
                    result.Add(tempProp);
                }
            }

            #endregion

            return result;
        }

        /// <summary>
        /// アップロード用JSON文字列解析
        /// </summary>
        /// <param name="jsonString">応答のJSON文字列</param>
        /// <returns>アップロード対象のフォルダのID</returns>
        public static string ParseForUpload(string jsonString)
        {
            #region JSON文字列解析 ※ クラス使用ver

            // Returns the top-level objectId of the upload response, or an empty string when that
            // key is absent.
            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();

            JSONDictionary resultDic = jsonHelper.DeserializeObject(jsonString, dictionary, jsonEncode);

            string strResult = string.Empty;
            if (resultDic.ContainsKey("objectId"))
            {
                strResult = resultDic["objectId"].ToString();
            }

            return strResult;

            #endregion
        }

        #region アクセス

        /// <summary>
        /// Maps the response's "permission" value onto the enum. Exactly "write" gives write, and
        /// any other value present, not only "readOnly", gives readOnly. Only an absent key leaves
        /// unknown. This is looser than the drawer, folder and file mapping in ParseForGetObject,
        /// where an unrecognized string means no access at all.
        /// </summary>
        public static WFPermisssion ParseForGetPermission(string jsonString)
        {
            WFPermisssion result = WFPermisssion.unknown;

            #region JSON文字列解析 ※ クラス使用ver

            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();

            JSONDictionary resultDic = jsonHelper.DeserializeObject(jsonString, dictionary, jsonEncode);

            if (resultDic.ContainsKey("permission"))
            {
                // Equals is an ordinal, case-sensitive comparison, so "Write" is mapped to
                // readOnly.
                if (resultDic["permission"].ToString().Equals("write"))
                {
                    result = WFPermisssion.write;
                }
                else
                {
                    result = WFPermisssion.readOnly;
                }
            }

            return result;

            #endregion
        }

        #endregion

        #region フォルダ操作

        /// <summary>
        /// フォルダ作成用JSON文字列解析
        /// </summary>
        /// <param name="jsonString">応答のJSON文字列</param>
        /// <returns>作成したフォルダのID</returns>
        public static string ParseForCreateFolder(string jsonString)
        {
            // Same lookup as ParseForUpload: the new folder's objectId, or an empty string when
            // the key is absent.
            string result = string.Empty;

            #region JSON文字列解析 ※ クラス使用ver

            DWJSONHelper jsonHelper = new DWJSONHelper();
            JSONDictionary dictionary = new JSONDictionary();
            JSONEncode jsonEncode = new JSONEncode();

            JSONDictionary resultDic = jsonHelper.DeserializeObject(jsonString, dictionary, jsonEncode);
            if (resultDic.ContainsKey("objectId"))
            {
                result = resultDic["objectId"].ToString();
            }

            return result;

            #endregion
        }
        #endregion

        #region オブジェクト操作

        /// <summary>
        /// JSON文字列解析
        /// </summary>
        /// <param name="jsonString">応答のJSON文字列</param>
        /// <returns></returns>

        public static List<WFObject> ParseForGetObject(string jsonString)
        {
            // Returns null for empty input and also when ParseObject reports zero items or a count
            // mismatch, so all three cases look the same to the caller. A non-null result can
            // still be empty if no item had a recognized objectId.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            //まずDictionaryに変換する
            JSONCollection jsons;
            // ParseObject gives back the total declared by the server together with one flat
            // string dictionary per item. jsons stays null or is cleared when the text cannot be
            // grouped consistently.
            int total = ParseObject(jsonString, out jsons);

            if (total == 0 || jsons == null)
            {
                return null;
            }
            
            //次にドローワ、フォルダ、文書クラスに変換する
            List<WFObject> result = new List<WFObject>();

            // jsons is known to be non-null here because the check above has already returned when
            // it was null.
            if(jsons != null)
            {
                foreach( Dictionary<string,object> temp in jsons)
                {
                    // An item with no objectId, or one whose id CheckObjectType does not
                    // recognize, keeps ObjectType.error. The switch has no case for error, so that
                    // item is dropped from the result.
                    ObjectType type = ObjectType.error;
                    string strObjectId = string.Empty;
                    if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectId)))
                    {
                        strObjectId = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectId)].ToString();
                        type = CheckObjectType(strObjectId);
                    }

                    switch (type)
                    {
                        #region ドローワ
                        case ObjectType.privateDrawer:
                        case ObjectType.publicDrawer:
                        case ObjectType.guardedPublicDrawer:
                        case ObjectType.irmPublicDrawer:
                        case ObjectType.efsmPublicDrawer:

                            // Drawer variants all map to WFDrawerObject. Each property is copied
                            // only when its key is present; otherwise the model's default is left
                            // in place.
                            WFDrawerObject wFDrawerObject = new WFDrawerObject();
                            wFDrawerObject.ObjectID = strObjectId;
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)))
                            {
                                wFDrawerObject.ObjectName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)))
                            {
                                wFDrawerObject.CreatedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)))
                            {
                                wFDrawerObject.CreatorName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)))
                            {
                                wFDrawerObject.CreatorEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)))
                            {
                                wFDrawerObject.ModifiedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)))
                            {
                                wFDrawerObject.ModifierName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)))
                            {
                                wFDrawerObject.ModifierEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)].ToString();
                            }

                            // A drawer is its own drawer, so DrawerID and DrawerName are copied
                            // from its own id and name. This line must stay after the objectName
                            // copy, or DrawerName would take the unset default.
                            wFDrawerObject.DrawerID = strObjectId;
                            wFDrawerObject.DrawerName = wFDrawerObject.ObjectName;
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)))
                            {
                                wFDrawerObject.WebViewUrl = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.description)))
                            {
                                wFDrawerObject.Description = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.description)].ToString();
                            }

                            // "write" sets readable and writable, "readOnly" sets readable only,
                            // and any other string clears both. When the key is absent, Readable
                            // and Writable keep the model's defaults.
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)))
                            {
                                string strPermission = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)].ToString();
                                if (strPermission.Equals("write"))
                                {
                                    wFDrawerObject.Readable = true;
                                    wFDrawerObject.Writable = true;
                                }
                                else if (strPermission.Equals("readOnly"))
                                {
                                    wFDrawerObject.Readable = true;
                                    wFDrawerObject.Writable = false;
                                }
                                else
                                {
                                    wFDrawerObject.Readable = false;
                                    wFDrawerObject.Writable = false;
                                }
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.usage)))
                            {
                                // Values from ParseObject are strings, so usage is converted here.
                                // A value that is not an integer, or one outside the long range,
                                // makes long.Parse throw, and the exception leaves
                                // ParseForGetObject.
                                wFDrawerObject.Usage = long.Parse(temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.usage)].ToString());
                            }

                            result.Add(wFDrawerObject);

                            break;
                        #endregion

                        #region フォルダ

                        // Folders and IRM folders both become WFFolderObject. Unlike drawers,
                        // their drawer id and name and their parent id and name come from their
                        // own keys.
                        case ObjectType.folder:
                        case ObjectType.irmFolder:

                            //folder作成
                            WFFolderObject wFfolderObj = new WFFolderObject();
                            wFfolderObj.ObjectID = strObjectId;
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)))
                            {
                                wFfolderObj.ObjectName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)))
                            {
                                wFfolderObj.CreatedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)))
                            {
                                wFfolderObj.CreatorName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)))
                            {
                                wFfolderObj.CreatorEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)))
                            {
                                wFfolderObj.ModifiedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)))
                            {
                                wFfolderObj.ModifierName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)))
                            {
                                wFfolderObj.ModifierEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerId)))
                            {
                                wFfolderObj.DrawerID = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerId)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerName)))
                            {
                                wFfolderObj.DrawerName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)))
                            {
                                wFfolderObj.WebViewUrl = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentId)))
                            {
                                wFfolderObj.ParentID = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentId)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentName)))
                            {
                                wFfolderObj.ParentName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentName)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)))
                            {
                                string strPermission = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)].ToString();
                                if (strPermission.Equals("write"))
                                {
                                    wFfolderObj.Readable = true;
                                    wFfolderObj.Writable = true;
                                }
                                else if (strPermission.Equals("readOnly"))
                                {
                                    wFfolderObj.Readable = true;
                                    wFfolderObj.Writable = false;
                                }
                                else
                                {
                                    wFfolderObj.Readable = false;
                                    wFfolderObj.Writable = false;
                                }
                            }

                            // Only the exact lowercase text "true" sets the flag. ParseObject
                            // captures an unquoted JSON true as the bare token "true", so a normal
                            // boolean matches.
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.isInheritedAclRoot)))
                            {
                                if (temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.isInheritedAclRoot)].ToString().Equals("true"))
                                {
                                    wFfolderObj.IsInheritedAclRoot = true;
                                }
                                else
                                {
                                    wFfolderObj.IsInheritedAclRoot = false;
                                }
                            }

                            result.Add(wFfolderObj);
                        
                            break;
                        #endregion

                        #region 文書

                        // Documents and IRM documents both become WFFileObject, which adds
                        // content, page, lock and security fields to the common ones.
                        case ObjectType.document:
                        case ObjectType.irmDocument:
                        
                            WFFileObject wFFileObject = new WFFileObject();
                            wFFileObject.ObjectID = strObjectId;
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)))
                            {
                                wFFileObject.ObjectName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.objectName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)))
                            {
                                wFFileObject.CreatedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.createdDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)))
                            {
                                wFFileObject.CreatorName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)))
                            {
                                wFFileObject.CreatorEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.creatorEmailAddress)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)))
                            {
                                wFFileObject.ModifiedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifiedDate)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)))
                            {
                                wFFileObject.ModifierName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)))
                            {
                                wFFileObject.ModifierEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.modifierEmailAddress)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerId)))
                            {
                                wFFileObject.DrawerID = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerId)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerName)))
                            {
                                wFFileObject.DrawerName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.drawerName)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)))
                            {
                                wFFileObject.WebViewUrl = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.webViewUrl)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentId)))
                            {
                                wFFileObject.ParentID = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentId)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentName)))
                            {
                                wFFileObject.ParentName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.parentName)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.contentType)))
                            {
                                wFFileObject.ContentType = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.contentType)].ToString();
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.numberOfPages)))
                            {
                                // Page count, width and height go through int.Parse. ParseObject
                                // strips any surrounding quotes, so both 12 and "12" parse, but
                                // text that is not an integer throws out of the whole call.
                                wFFileObject.NumberOfPages = int.Parse(temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.numberOfPages)].ToString());
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperWidth)))
                            {
                                wFFileObject.PaperWidth = int.Parse(temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperWidth)].ToString());
                            }
                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperHeight)))
                            {
                                wFFileObject.PaperHeight = int.Parse(temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.paperHeight)].ToString());
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.originalContentSize)))
                            {
                                // uint.Parse rejects negative sizes and values above 4294967295 by
                                // throwing, and the exception ends the whole listing.
                                wFFileObject.OriginalContentSize = uint.Parse(temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.originalContentSize)].ToString());
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedDate)))
                            {
                                wFFileObject.LockedDate = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedDate)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedByName)))
                            {
                                wFFileObject.LockedByName = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedByName)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedByEmailAddress)))
                            {
                                wFFileObject.LockedByEmailAddress = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.lockedByEmailAddress)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.securityInfo)))
                            {
                                wFFileObject.SecurityInfo = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.securityInfo)].ToString();
                            }

                            if (temp.ContainsKey(WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)))
                            {
                                string strPermission = temp[WFPropertyManager.GetPropertyName(WFObjectPropertyName.permission)].ToString();
                                if (strPermission.Equals("write"))
                                {
                                    wFFileObject.Readable = true;
                                    wFFileObject.Writable = true;
                                }
                                else if (strPermission.Equals("readOnly"))
                                {
                                    wFFileObject.Readable = true;
                                    wFFileObject.Writable = false;
                                }
                                else
                                {
                                    wFFileObject.Readable = false;
                                    wFFileObject.Writable = false;
                                }
                            }

                            result.Add(wFFileObject);

                            break;

                        #endregion
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// オブジェクトIDからオブジェクトの種別を判断
        /// </summary>
        /// <param name="objectId">オブジェクトID</param>
        /// <returns>オブジェクト種別</returns>
        public static ObjectType CheckObjectType(string objectId)
        {
            // Classifies an id by substring, testing the checks in the order written, and the
            // first hit wins. String.Contains is ordinal and case-sensitive, so "irmFolder" does
            // not contain "folder" and "guardedPublicDrawer" does not contain "publicDrawer". For
            // example, an id containing "irmFolder" passes every earlier test and returns
            // irmFolder.
            if (string.IsNullOrEmpty(objectId))
            {
                return ObjectType.error;
            }

            //publicDrawer
            if (objectId.Contains("publicDrawer"))
            {
                return ObjectType.publicDrawer;
            }

            //guarderdPublicDrawer
            if (objectId.Contains("guardedPublicDrawer"))
            {
                return ObjectType.guardedPublicDrawer;
            }

            //privateFolder
            if (objectId.Contains("privateDrawer"))
            {
                return ObjectType.privateDrawer;
            }

            //folder
            if (objectId.Contains("folder"))
            {
                return ObjectType.folder;
            }

            //documet
            if (objectId.Contains("document"))
            {
                return ObjectType.document;
            }


            //irmPublicDrawer
            if (objectId.Contains("irmPublicDrawer"))
            {
                return ObjectType.irmPublicDrawer;
            }

            //irmFolder
            if (objectId.Contains("irmFolder"))
            {
                return ObjectType.irmFolder;
            }

            //irmDocument
            if (objectId.Contains("irmDocument"))
            {
                return ObjectType.irmDocument;
            }

            //efsmPublicDrawer
            if (objectId.Contains("efsmPublicDrawer"))
            {
                return ObjectType.efsmPublicDrawer;
            }

            // Null, empty, or no known token: error, which ParseForGetObject skips.
            return ObjectType.error;
        }

        #endregion

        #region JSON文字列置換

        /// <summary>
        /// 特定の制御文字を一時的に置き換える
        /// (解析、クラス化した後は制御文字を特殊文字列に置き換える)
        /// </summary>
        /// <param name="strInput"></param>
        /// <param name="isReplace">trueの場合は特殊文字列に置換、falseの場合は制御文字に置換</param>
        /// <returns>置換済文字列</returns>
        public static string ReplaceJsonEscapeChar(string strInput, bool isReplace)
        {
            // When isReplace is true, JSON escape pairs become placeholder tokens. When it is
            // false, the tokens become the literal characters, not the escapes, so a
            // true-then-false round trip gives unescaped text rather than the original input.
            string strOutput = strInput;
            // Each position here lines up with afterStringTemp, and afterStringTemp lines up with
            // afterString, so all three arrays must keep the same length and order. The escaped
            // backslash comes first. In the text a\\nb it becomes a placeholder before the \n pass
            // runs, so the trailing n is never read as a newline escape.
            string[] beforeString = new string[] { "\\\\", @"\""", @"\/", @"\t", @"\n" };

            string[] afterStringTemp = new string[] { "@@@BACKSLASH@@@", "@@@DOUBLEQUOTE@@@", "@@@SLASH@@@", "@@@TAB@@@", "@@@NEWLINE@@@" };
            string[] afterString = new string[] { @"\", @"""", @"/", "\t", "\n" };

            string singleColumnValueString = @"@@@SINGLECOLUMNVALUE@@@";

            if (isReplace)
            {
                for (int i = 0; i < beforeString.Length; i++)
                {
                    strOutput = strOutput.Replace(beforeString[i], afterStringTemp[i]);
                }

                //サムネイルのみ特例対応(サムネイルのみ制御文字が入っていないから)
                string singleColumn1 = @":""" + singleColumnValueString + @"""";
                // Rewrites each :"," sequence, meaning a string value that is a single comma, as
                // :"@@@SINGLECOLUMNVALUE@@@". The comma then no longer sits between quotes where
                // the regex in ParseObject could treat it as a separator. The else branch later
                // restores it as ",".
                strOutput = strOutput.Replace(@":"",""", singleColumn1); //:","を:"サムネイル文字列"に置換

            }
            else
            {
                for (int i = 0; i < afterStringTemp.Length; i++)
                {
                    // Placeholders become real characters, so a restored double quote or backslash
                    // is no longer escaped JSON and the output should not be parsed as JSON again.
                    strOutput = strOutput.Replace(afterStringTemp[i], afterString[i]);
                }

                //サムネイルのみ特例対応(サムネイルのみ制御文字が入っていないから)
                strOutput = strOutput.Replace(singleColumnValueString, ",");
            }

            return strOutput;
        }

        #endregion

        #region 正規表現でのデータ解析

        /// <summary>
        /// Returns the server's declared total and fills jsons with one flat dictionary per item.
        /// Possible outcomes: 0 with jsons null when nothing matches; total with jsons null when
        /// total is zero or less; 0 with jsons null when no key/value pairs are found; 0 with an
        /// empty collection on a count mismatch; otherwise total with exactly that many
        /// dictionaries.
        /// </summary>
        private static int ParseObject(string text, out JSONCollection jsons)
        {
            jsons = null;
            int total = 0;

            #region フォルダ内オブジェクト一覧指定のプロパティ取得用Step.1 「items」対象部分の抜き出し

            //先頭「{」 → 先頭空白の「"items":[」までの間、
            //「items」対象部分の値(名前付きグループit) ※但し、subItems内の[は除外、解析が終わったら[]は削除
            //解析対象の末尾は「],"total":1}」 途中「],"total":」も除外

            //キー「items」、「total」
            Match mcItems = Regex.Match(text,
                "\"items\":\\[(?<items>.*)\\],\"total\":(?<total>[0-9]+)");

            // The greedy .* runs from the first "items":[ to the last ],"total":N in the text, so
            // nested brackets inside items stay in the captured group. Without
            // RegexOptions.Singleline the dot does not match a newline, and the exact ],"total":
            // text allows no whitespace, so such responses do not match and yield 0.
            if (!mcItems.Success)
            {
                return total;
            }

            //該当オブジェクト数を記録
            total = int.Parse(mcItems.Groups[WF_JSON_TOTAL].Value);
            // A total of zero returns before the items are scanned, leaving jsons null.
            // ParseForGetObject then returns null.
            if (total <= 0)
            {
                //解析終了、戻り値は無い状態
                return total;
            }

            #endregion

            #region 取り出したデータを解析
            //itemの値を抜き出し
            string textItems = mcItems.Groups[WF_JSON_ITEM].Value;

            // strKey keeps the first key name seen in the whole items text. Every later occurrence
            // of that name marks the start of a new item.
            string strKey = string.Empty;
            string strPop = string.Empty;
            string strValue = string.Empty;
            Dictionary<string, object> dic = null;

            #region フォルダ内オブジェクト一覧の1つ分のデータを1データ毎に配列dicに記録するためのまとめ処理用

            //データ1件分の最初のキー名の発見時にそれまでのデータ記録
            //初めてキー名を発見した際はそのキー名のみを記録
            

            #endregion

            //必要な個所だけ抜き出し、データ取得
            MatchCollection mc = Regex.Matches(textItems,
                "\\\"(?<key>[^\\\"]+)\\\":(\\[(?<value>[^\\]]+)\\]|\\\"(?<value>[^\\\"]+)\\\"|(?<value>[0-9]+)|(?<value>[^,\\\"]+))");

            //以下、各値的な動き
            //「subItems」内の名前付きグループ「value」 ※「[」括弧で開始タグ付、そこは無視
            //「"」クォーテーションで囲まれた対象、記号文字は 
            //「,」,「/」,「\」の前には「\」が付く paperHeigthは「"」で囲まれたデータには無いから単体で対処
            //paperHeigth は数値のみだから「"」対象外の単純対処 valueは[value"]と取得されるので文字列の出力時はjsons(JSON連想配列)から出力する


            //文字列は「"」～「"」の間が値

            if (mc.Count <= 0)
            {
                // No key/value pairs were found even though total was positive. The method returns
                // 0 with jsons still null, so the caller treats the response as empty.
                return 0;
            }

            // Each match is "key": followed by the first alternative that fits: bracket content up
            // to the first ], a quoted string up to the next quote, digits, or a bare token up to
            // a comma or quote. All four fill the same group "value", so quotes and brackets are
            // stripped. A "" value fits none of them, so that key is left out of its item.
            jsons = new JSONCollection();

            // Items are grouped by the boundary key. For the key sequence objectId, objectName,
            // objectId, objectName, the second objectId closes the first dictionary and opens
            // another, giving two items. This only works if every item starts with the same key
            // and that key does not reappear inside an item, for example in nested subItems.
            foreach (Match m in mc)
            {
                strPop = m.Groups["key"].Value;
                if (!string.IsNullOrEmpty(strPop)) //もし、「""」「,」等の値が取れなかったら無視する
                {
                    strValue = m.Groups["value"].Value;
                    if (string.IsNullOrEmpty(strKey))
                    {
                        strKey = strPop;
                    }

                    if (strPop.Equals(strKey))
                    {
                        //最初のキーと一緒、Jsons確定
                        
                        //保存 (初期時はnullだからスルー)
                        if (dic != null)
                        {
                            // The finished item is saved only when the next boundary key arrives.
                            // On the first boundary dic is still null and nothing is saved.
                            jsons.Add(dic);
                        }

                        //初期化
                        dic = new Dictionary<string, object>();
                    }

                    // Every value is stored as its captured text. Numbers and booleans reach
                    // ParseForGetObject as strings and are converted there.
                    dic.Add(strPop, strValue);

                }
            }

            //終了処理 ※「]},{」を含むデータがあり
            if (dic != null)
            {
                // The last item has no boundary key after it, so it is added here or it would be
                // lost.
                jsons.Add(dic);
            }

            #endregion 取り出したデータを解析

            //以下データ数チェック、おかしい場合は0件処理する

            if (total != jsons.Count)
            {
                // The grouping is checked against the server's total. If, for example, total is 3
                // but a repeated boundary key inside an item split the text into 4 dictionaries,
                // everything is discarded and 0 is returned, so the caller gets null rather than
                // mixed-up items.
                jsons.Clear();
                return 0;
            }

            return total;
        }

        #endregion

    }
}
