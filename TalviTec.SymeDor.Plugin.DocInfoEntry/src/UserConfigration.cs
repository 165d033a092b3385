/*
 * Holds a user configuration object in memory and moves it to and from an XML file with
 * XmlSerializer, and defines the document-type, attribute and rule classes that make up its
 * per-document-type sections. Reading takes the text as UTF-8, rewrites the older RegistToFolder
 * element into RegistDestination before deserializing, checks the XML with XmlDocument, then fills
 * in missing preview angles and pads file rules to ten entries. Writing first copies any existing
 * file to an _old.xml backup, then serializes over the path. Lookup methods search the document
 * types by exact name and append to or copy into caller-supplied containers, while the button
 * methods copy a subset of settings between the top level and a named per-button entry. Deleting a
 * button rereads the file, removes the entry and writes it back, so it replaces whatever was held
 * in memory.
 */
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Wraps one UserConfig in the public Config field, and every method reads or replaces that
    /// field; a caller holding an earlier reference to Config keeps the old object after
    /// ReadUserConfig assigns a new one.
    /// </summary>
    public class UserConfigration
    {
        /// <summary>
        /// ユーザ設定情報
        /// </summary>
        public UserConfig Config;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public UserConfigration()
        {
            // The settings stay at whatever UserConfig's own constructor gives until
            // CreateDefaultSettingFromCode or ReadUserConfig runs.
            this.Config = new UserConfig();

        }
        /// <summary>
        /// 同一プロパティ持ったクラスのインスタンスを作ります
        /// </summary>
        /// <param name="srcConfigration">コピー元</param>
        public UserConfigration(UserConfigration srcConfigration)
        {
            // Builds a separate UserConfig through UserConfig's copy constructor rather than
            // sharing the source object; srcConfigration must not be null, since its Config is
            // read directly.
            this.Config = new UserConfig(srcConfigration.Config);
        }
        #region publicメソッド      
        /// <summary>
        /// コード上でのユーザ情報を初期化する。
        /// 設定ファイルの初期化ではない
        /// </summary>
        /// <returns>リターンコード</returns>
        public ulong CreateDefaultSettingFromCode()
        {
            // Resets settings in memory only; nothing reaches disk until WriteUserConfig is
            // called.
            this.Config.BIsUseWinUser = true;          //windowsログオンユーザ情報を使用する場合はtrue
            this.Config.StrUserName = String.Empty;    //ユーザ名
            this.Config.SaveUserName = false;
            this.Config.NotPreviewDocument = false;  //プレビュー文書は作成しない場合はtrue
            this.Config.SelectDocumentTypeName = String.Empty;    //文書種類名
            this.Config.StrRootDirPath = String.Empty;
            // New defaults register to a folder, the same destination ReadButtonInformation falls
            // back to for a button with no stored entry.
            this.Config.RegistDestination = RegistTo.FOLDER;
            this.Config.BIsImageView = true;      //属性のビットマップを表示する場合はtrue
            // A fresh PreviewSetting replaces any existing one, so earlier preview view angles are
            // discarded.
            this.Config.PreviewSetting = new PreviewSetting();
            //デフォルトのユーザログ出力ファイルのファイル名
            this.Config.StrUserLogOputPath = String.Empty;
            //ビューの初期表示方向
            this.Config.IViewPoint = 0;
            //文書種類設定の初期化
            string[] ODocumentType = new System.String[]{Resources.DOCUMENTNAME_1,
															 Resources.DOCUMENTNAME_2,
															 Resources.DOCUMENTNAME_3,
															 Resources.DOCUMENTNAME_4,
															 Resources.DOCUMENTNAME_5};

            // Attribute names and type codes are kept in parallel arrays: index j of a name array
            // pairs with index j of the matching type array, and each array holds exactly three
            // entries because the inner loop writes attributes 0 to 2.
            string[] OAttributeNameSender = new System.String[]{Resources.ATTRNAMECOMMON_1,
                                                                 Resources.ATTRNAMECOMMON_2,
                                                                 Resources.ATTRNAMECOMMON_3};
            int[] attributeTypeSender = new System.Int32[]{2,
                                                           1,
                                                           0};

            // Used only for the document type whose name equals
            // Resources.USERCONFIGRATION_OTHER_24; its type codes are 2, 0, 0.
            string[] OAttributeNameCommon = new System.String[]{Resources.ATTRNAMENOUHIN_1,
                                                                Resources.ATTRNAMENOUHIN_2,
                                                                Resources.ATTRNAMENOUHIN_3};
            int[] attributeTypeCommon = new int[]{2,
                                                  0,
                                                  0};

            // Fills the first five document-type slots, one per resource name, so Config.dt must
            // already hold at least five entries, each with at least three attributes and at least
            // one directory and one file rule; slots from index five on keep their current
            // contents.
            for (int i = 0; i < ODocumentType.Length; i++)
            {
                this.Config.dt[i].StrDocTypeName = ODocumentType[i];
                this.Config.dt[i].BIsCsvOutput = false;
                this.Config.dt[i].StrDate = "yyyy/MM/dd HH:mm:ss";
                this.Config.dt[i].BIsUseUtcTime = false;
                this.Config.dt[i].CsvEncoding = Resources.ENCODING_UTF8;
                this.Config.dt[i].OutputCsvHeader = true;
                // Only rule 0 of the directory rules and of the file rules is switched on and
                // given the resource rule text; the remaining rules are left as they are.
                this.Config.dt[i].SortDlrRule.dr[0].bIsDetailRule = true;
                this.Config.dt[i].SortDlrRule.dr[0].StrDetailRule = Resources.SORTDLRRULE;
                // The file-rule separator is set to an empty string rather than left null.
                this.Config.dt[i].SortFileRule.strSeparateWord = "";
                this.Config.dt[i].SortFileRule.dr[0].bIsDetailRule = true;
                this.Config.dt[i].SortFileRule.dr[0].StrDetailRule = Resources.SORTFILERULE;

                string[] oAttributeName = new string[3];
                int[] iAttributeType = new int[3];
                // Choosing the attribute set: the document type named as USERCONFIGRATION_OTHER_24
                // gets the ATTRNAMENOUHIN names with types 2, 0, 0, and every other type gets the
                // ATTRNAMECOMMON names with types 2, 1, 0. The comparison is exact, ordinal and
                // case-sensitive.
                if (ODocumentType[i] == Resources.USERCONFIGRATION_OTHER_24)
                {
                    OAttributeNameCommon.CopyTo(oAttributeName, 0);
                    attributeTypeCommon.CopyTo(iAttributeType, 0);
                }
                else
                {
                    OAttributeNameSender.CopyTo(oAttributeName, 0);
                    attributeTypeSender.CopyTo(iAttributeType, 0);
                }

                // Only attributes 0 to 2 are overwritten; attributes from index three on keep
                // their names, so any that are already named still appear in getAttributeList.
                for (int j = 0; j < 3; j++)
                {
                    this.Config.dt[i].ai[j].StrAttributeName = oAttributeName[j];
                    this.Config.dt[i].ai[j].IAttributeType = iAttributeType[j];
                    // Each attribute value starts as a new plain object, not null.
                    this.Config.dt[i].ai[j].ObjAttributeValue = new Object();
                    this.Config.dt[i].ai[j].BRequiredInput = false;
                    this.Config.dt[i].ai[j].bIsEditBlock = false;
                }
            }
            // Always reports success; there is no failure code, though arrays shorter than the
            // indexes used above would throw IndexOutOfRangeException.
            return 0;
        }

        /// <summary>
        /// xml ファイルからユーザ情報を読み込む
        /// </summary>
        /// <param name="readFilePath"></param>
        /// <returns>リターンコード</returns>
        public ulong ReadUserConfig(string readFilePath)
        {
            //戻り値取得用
            ulong iRet = 0;

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start filepath={0}", readFilePath));

            //引数エラーチェック
            if (String.IsNullOrEmpty(readFilePath))
            {
                // Null or empty path returns the argument-error code at once and leaves Config
                // untouched.
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return iRet;
            }
            //xmlシリアライザ用変数の定義
            XmlSerializer xs = new XmlSerializer(typeof(UserConfig));
            //StreamReaderの生成
            StreamReader sr = null;

            // First pass loads the whole file as UTF-8 text to detect the older RegistToFolder
            // element; any exception here is mapped to the file-not-found code carrying the
            // exception's HResult, and the method returns before Config is changed.
            try
            {
                //ファイルオープン
                FileStream fs = File.OpenRead(readFilePath);

                sr = new StreamReader(fs, new UTF8Encoding());

                string xmlStr = sr.ReadToEnd();
                // Rewinds the file stream after the full read; when no rewrite is needed, this
                // same reader is later handed to the deserializer.
                fs.Position = 0;
                if (!String.IsNullOrEmpty(xmlStr))
                {
                    // Migration of the older boolean element: true becomes RegistDestination
                    // FOLDER and false becomes TRAY, e.g. <RegistToFolder>false</RegistToFolder>
                    // turns into <RegistDestination>TRAY</RegistDestination>. Only these two exact
                    // spellings are matched, and the rewrite happens in memory; the file on disk
                    // keeps the old element until WriteUserConfig saves.
                    if (xmlStr.Contains("<RegistToFolder>false</RegistToFolder>") || xmlStr.Contains("<RegistToFolder>true</RegistToFolder>"))
                    {
                        sr.Close();
                        // The original reader is closed and replaced by one over a MemoryStream of
                        // the rewritten text, encoded back to UTF-8, so the deserializer sees the
                        // migrated element.
                        sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(xmlStr.Replace("<RegistToFolder>true</RegistToFolder>", "<RegistDestination>FOLDER</RegistDestination>").Replace("<RegistToFolder>false</RegistToFolder>", "<RegistDestination>TRAY</RegistDestination>"))));
                    }
                }
            }
            catch (FileNotFoundException e)
            {
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_FILE_NOT_FOUND, e.HResult);
            }
            catch (IOException e)
            {
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_FILE_NOT_FOUND, e.HResult);
            }
            catch (UnauthorizedAccessException e)
            {
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_FILE_NOT_FOUND, e.HResult);
            }
            catch (Exception e)
            {
                // All four catch branches produce the same code; only the HResult differs.
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_FILE_NOT_FOUND, e.HResult);
            }

            if (iRet != 0)
            {
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Raad UserConfig File Error."));
                return iRet;
            }

            // Second, separate load of the file by path as an XmlDocument: a malformed file is
            // reported here with the common-fail code, and the loaded tree is kept to test which
            // elements were present. This check reads the file on disk, not the migrated text.
            XmlDocument docCheck = new XmlDocument();
            // With no resolver set, external resources referenced from the document are not
            // fetched during the load.
            docCheck.XmlResolver = null;
            try
            {
                docCheck.Load(readFilePath);
            }
            catch (XmlException e)
            {
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_COMMON_FAIL, e.HResult);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Raad UserConfig Infomation(xml) Error."));
                if (sr != null)
                {
                    sr.Close();
                }
                return iRet;
            }

            //シリアライザから設定情報を読み込む
            this.Config = (UserConfig)xs.Deserialize(sr);

            // Deserialization has just replaced Config with a new UserConfig. A file without any
            // PreviewSetting element gets the top-level IViewPoint copied into both the Xdw and
            // Pdf view angles, so a file that stores only IViewPoint keeps that direction in the
            // preview settings; when the element exists its own angles are kept.
            if (docCheck.DocumentElement.GetElementsByTagName("PreviewSetting").Count == 0)
            {
                this.Config.PreviewSetting.Xdw.ViewAngle = Config.IViewPoint;
                this.Config.PreviewSetting.Pdf.ViewAngle = Config.IViewPoint;
            }

            // Pads each document type's file rules to ten entries with empty DetailRule objects,
            // e.g. a file storing four rules gets six appended to fill indexes 0 to 9; arrays of
            // ten or more keep their stored length. Directory rules are not padded.
            for (int i = 0; i < this.Config.dt.Length; i++)
            {
                int iDrSortFileRuleNum = this.Config.dt[i].SortFileRule.dr.Length;
                if (iDrSortFileRuleNum < 10)
                {
                    List<DetailRule> drList = new List<DetailRule>();

                    drList.AddRange(this.Config.dt[i].SortFileRule.dr);
                    for (int j = iDrSortFileRuleNum; j < 10; j++)
                    {
                        drList.Add(new DetailRule());
                    }
                    this.Config.dt[i].SortFileRule.dr = drList.ToArray();
                }
            }

            if (sr != null)
            {
                sr.Close();
            }

            // Zero here means the file was read, checked as XML and deserialized.
            return iRet;
        }

        /// <summary>
        /// ユーザ情報を xml ファイルに書き込む
        /// </summary>
        /// <param name="writeFilePath"></param>
        /// <returns>リターンコード</returns>
        public ulong WriteUserConfig(string writeFilePath)
        {
            //戻り値取得用
            ulong iRet = 0;

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start filepath={0}", writeFilePath));

            //引数エラーチェック
            if (String.IsNullOrEmpty(writeFilePath))
            {
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return iRet;
            }

            // The backup is made before the target is opened for writing, so the previous contents
            // remain in the _old.xml copy even if serialization fails part-way; a backup error
            // stops the write and leaves the original file untouched.
            iRet = makeBackUpFile(writeFilePath);
            if (CResultCommon.IsErr(iRet))
            {
                return iRet;
            }

            //xmlシリアライザ用変数の定義
            XmlSerializer xs = new XmlSerializer(typeof(UserConfig));
            //StreamWriterの生成
            StreamWriter sw = null;

            try
            {
                // Append is false, so an existing file is truncated, and the text is UTF-8 without
                // a byte-order mark.
                sw = new StreamWriter(writeFilePath, false, new UTF8Encoding(false));
            }
            catch (DirectoryNotFoundException e)
            {
                // Any failure to open the file, a missing directory or otherwise, returns the
                // path-not-found code with the exception's HResult.
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_PATH_NOT_FOUND, e.HResult);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Wrire UserConfig Infomation(xml) Error."));
                if (sw != null)
                {
                    sw.Close();
                }
                return iRet;
            }
            catch (Exception e)
            {
                iRet = CResultUC.Create(1, CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_PATH_NOT_FOUND, e.HResult);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Wrire UserConfig Infomation(xml) Error."));
                if (sw != null)
                {
                    sw.Close();
                }
                return iRet;
            }

            //シリアライザに設定情報を登録する
            xs.Serialize(sw, this.Config);

            // Exceptions thrown by Serialize are not caught in this method and reach the caller.
            if (sw != null)
            {
                sw.Close();
            }

            return iRet;
        }

        /// <summary>
        /// 文書種類名の一覧を返す
        /// </summary>
        /// <param name="DocType">文書種類構造体配列</param>
        /// <returns>リターンコード</returns>
        public ulong getDocTypeList(ref List<DocType> DocType)
        {
            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start"));

            // Appends to the caller's list without clearing it, so calling twice lists every type
            // twice; the items added are the same DocType objects held in Config, so editing them
            // changes the configuration.
            foreach (DocType d in Config.dt)
            {
                // Slots with a null or empty name are treated as unused and skipped.
                if (!String.IsNullOrEmpty(d.StrDocTypeName))
                {
                    DocType.Add(d);
                }
            }

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("End"));

            // Always returns 0, even when nothing was added.
            return 0;
        }

        /// <summary>
        /// 指定された文書種類に対する属性の一覧を返す
        /// </summary>
        /// <param name="docTypeName">文書種類名</param>
        /// <param name="AttributeInfo">属性情報構造体配列</param>
        /// <returns>リターンコード</returns>
        public ulong getAttributeList(string docTypeName, ref List<AttributeInfo> AttributeInfo)
        {
            // Starts as the fail code so that falling out of the search reports that no document
            // type had the given name.
            ulong iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_FAIL, 0);

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start docTypeName={0}", docTypeName));

            //引数エラーチェック
            if (String.IsNullOrEmpty(docTypeName))
            {
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return (iRet);
            }

            foreach (DocType d in Config.dt)
            {
                // Exact, case-sensitive match; only the first document type with that name is
                // used.
                if (d.StrDocTypeName == docTypeName)
                {
                    foreach (AttributeInfo i in d.ai)
                    {
                        // Unnamed attribute slots are skipped; as with getDocTypeList, the
                        // caller's list is appended to and receives the stored AttributeInfo
                        // objects themselves.
                        if (!String.IsNullOrEmpty(i.StrAttributeName))
                        {
                            AttributeInfo.Add(i);
                        }
                    }

                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("End"));

                    return 0;
                }
            }

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Not Find this DocType."));

            return (iRet);
        }

        /// <summary>
        /// 指定された文書種類に対するディレクトリ規則の一覧を返す
        /// </summary>
        /// <param name="docTypeName">文書種類名</param>
        /// <param name="dirRuleList">ディレクトリ規則文字列配列</param>
        /// <returns>リターンコード</returns>
        public ulong getDirRuleList(string docTypeName, ref DirRuleList dirRuleList)
        {
            // Starts as the fail code, returned when no document type has the given name.
            ulong iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_FAIL, 0);

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start docTypeName={0}", docTypeName));

            //引数エラーチェック
            if (String.IsNullOrEmpty(docTypeName))
            {
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return (iRet);
            }

            foreach (DocType d in Config.dt)
            {
                if (d.StrDocTypeName == docTypeName)
                {
                    // Copies the rule references into the caller's existing array from index 0;
                    // that array must be at least as long as the stored one or Array.CopyTo
                    // throws, and entries beyond the stored length are left as they were. A
                    // default DirRuleList has four slots. The DetailRule objects are shared with
                    // Config, not cloned.
                    d.SortDlrRule.dr.CopyTo(dirRuleList.dr, 0);
                    iRet = 0;

                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("End"));

                    return iRet;
                }
            }

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Not Find this DocType."));

            return iRet;
        }

        /// <summary>
        /// 指定された文書種類に対するファイル規則の一覧を返す
        /// </summary>
        /// <param name="docTypeName">文書種類名</param>
        /// <param name="fileRuleList">ファイル規則文字列配列</param>
        /// <returns>リターンコード</returns>
        public ulong getFileRuleList(string docTypeName, ref FileRuleList fileRuleList)
        {
            ulong iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_FAIL, 0);

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start docTypeName={0}", docTypeName));

            //引数エラーチェック
            if (String.IsNullOrEmpty(docTypeName))
            {
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return (iRet);
            }

            foreach (DocType d in Config.dt)
            {
                if (d.StrDocTypeName == docTypeName)
                {
                    // After ReadUserConfig the stored file-rule array holds at least ten entries,
                    // matching the ten slots of a default FileRuleList; a shorter destination
                    // array makes CopyTo throw. The rule objects are shared with Config.
                    d.SortFileRule.dr.CopyTo(fileRuleList.dr, 0);
                    fileRuleList.strSeparateWord = d.SortFileRule.strSeparateWord;
                    iRet = 0;

                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("End"));

                    return iRet;
                }
            }

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Not Find this DocType."));

            return iRet;
        }

        /// <summary>
        /// ボタン情報の読み込み
        /// </summary>
        public void ReadButtonInformation(string cloneName)
        {
            // Looks up the per-button entry by name and copies its six settings into the top-level
            // fields; the first match wins.
            foreach(var buttonInformation in this.Config.ButtonInformations)
            {
                // string.Compare with no options is culture-sensitive and case-sensitive, so names
                // differing only in case do not match.
                if(string.Compare(cloneName, buttonInformation.ButtonName) == 0)
                {
                    this.Config.SelectDocumentTypeName = buttonInformation.SelectDocumentTypeName;
                    this.Config.RegistDestination = buttonInformation.RegistDestination;
                    this.Config.StrRootDirPath = buttonInformation.RootFolder;
                    this.Config.RegistTrayInfomation = buttonInformation.RegistTrayInfomation;
                    this.Config.RegistWFInformation = buttonInformation.RegistWFInformation;
                    this.Config.NotPreviewDocument = buttonInformation.NotPreviewDocument;
                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Read button Information. :{0}", cloneName));
                    return;
                }
            }
            // No entry for this button: the selected document type and destination fall back to
            // the same values as CreateDefaultSettingFromCode and the tray and WF information are
            // replaced with new instances, while NotPreviewDocument keeps its current value.
            this.Config.SelectDocumentTypeName = string.Empty;
            this.Config.RegistDestination = RegistTo.FOLDER;
            // For the button named Constants.OldButtonName the root folder is kept, so it uses the
            // top-level StrRootDirPath already loaded; any other button without an entry starts
            // with an empty root folder.
            if (string.Compare(cloneName, Constants.OldButtonName) != 0)
            {
                this.Config.StrRootDirPath = string.Empty;
            }
            this.Config.RegistTrayInfomation = new TrayInformation();
            this.Config.RegistWFInformation = new WFInformation();
            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Not found button Information. :{0}", cloneName));
            return;
        }
        /// <summary>
        /// ボタン情報の書き込み
        /// </summary>
        /// <param name="cloneName"></param>
        public void WriteButtonInformation(string cloneName)
        {
            // Reverse of ReadButtonInformation: the same six settings go from the top level into
            // the entry with the matching name, or into a new entry appended at the end. Only
            // memory changes; WriteUserConfig must be called to save it.
            foreach (var buttonInformation in this.Config.ButtonInformations)
            {
                if (string.Compare(cloneName, buttonInformation.ButtonName) == 0)
                {
                    buttonInformation.SelectDocumentTypeName = this.Config.SelectDocumentTypeName;
                    buttonInformation.RegistDestination = this.Config.RegistDestination;
                    buttonInformation.RootFolder = this.Config.StrRootDirPath;
                    buttonInformation.RegistTrayInfomation = this.Config.RegistTrayInfomation;
                    buttonInformation.RegistWFInformation = this.Config.RegistWFInformation;
                    buttonInformation.NotPreviewDocument = this.Config.NotPreviewDocument;
                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Update button Information. :{0}", cloneName));
                    return;
                }
            }
            ButtonInformation newButtonInformation = new ButtonInformation();
            newButtonInformation.ButtonName = cloneName;
            newButtonInformation.SelectDocumentTypeName = this.Config.SelectDocumentTypeName;
            newButtonInformation.RegistDestination = this.Config.RegistDestination;
            newButtonInformation.RootFolder = this.Config.StrRootDirPath;
            newButtonInformation.RegistTrayInfomation = this.Config.RegistTrayInfomation;
            newButtonInformation.RegistWFInformation = this.Config.RegistWFInformation;
            newButtonInformation.NotPreviewDocument = this.Config.NotPreviewDocument;
            this.Config.ButtonInformations.Add(newButtonInformation);
            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Add button Information. :{0}", cloneName));
            return;
        }
        /// <summary>
        /// ボタン情報の削除
        /// </summary>
        /// <param name="cloneName"></param>
        public void DeleteButtonInformation(string cloneName)
        {
            // Rereads the file first, replacing Config entirely, so unsaved in-memory changes are
            // discarded and the removal is applied to the stored state; if the read fails, Config
            // and the file stay as they were.
            if (this.ReadUserConfig(ConstData.UserConfigPath) != 0)
            {
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("UserConfig read failed. :{0}", cloneName));
                return;
            }
            try
            {
                bool isFindButtonInformation = false;
                // Position of the current entry, counted by hand because foreach gives none; it is
                // the index passed to RemoveAt.
                int count = 0;
                foreach (var buttonInformation in this.Config.ButtonInformations)
                {
                    if (string.Compare(buttonInformation.ButtonName, cloneName) == 0)
                    {
                        // Only the first entry with that name is removed, and the loop breaks at
                        // once so the enumerator is never advanced over the changed collection.
                        this.Config.ButtonInformations.RemoveAt(count);
                        isFindButtonInformation = true;
                        break;
                    }
                    count = count + 1;
                }
                if (isFindButtonInformation == false)
                {                  
                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Not Found button Informarion. :{0}", cloneName));
                    return;
                }
            }
            catch (Exception)
            {
                // An exception while searching or removing is logged and swallowed; the file is
                // not rewritten.
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Button Informarion delete failed. :{0}", cloneName));
                return;
            }
            // Saving goes through WriteUserConfig, so the file as it was before the deletion is
            // first copied to its _old.xml backup.
            if (this.WriteUserConfig(ConstData.UserConfigPath) != 0)
            {
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Button Informarion write failed. :{0}", cloneName));
                return;
            }
            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Button Informarion delete sucsess. :{0}", cloneName));
        }
        #endregion

        #region privateメソッド        

        /// <summary>
        /// バックアップファイルの作成
        /// </summary>
        /// <param name="filePath">元になるファイルのパス</param>
        /// <returns>リターンコード</returns>
        private ulong makeBackUpFile(string filePath)
        {
            //戻り値取得用
            ulong iRet = 0;

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Start filepath={0}", filePath));

            //引数エラーチェック
            if (string.IsNullOrEmpty(filePath))
            {
                iRet = CResultUC.Create(0, CResultCommon.MODID_COMMON, (int)CResultCommon.RESULT.RET_ARGUMENT_ERROR, 0);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Argument Enpty Error."));
                return iRet;
            }

            // A missing target file is not an error: there is nothing to back up and 0 is
            // returned.
            if (File.Exists(filePath))
            {
                string dirPath = null;
                string fileName = null;
                string newPath = null;

                try
                {
                    dirPath = Path.GetDirectoryName(filePath);
                    // Every ".xml" in the file name becomes "_old.xml", e.g. UserConfig.xml
                    // becomes UserConfig_old.xml in the same directory; the match is
                    // case-sensitive, so a name without lowercase ".xml" keeps its name and
                    // newPath equals filePath.
                    fileName = Path.GetFileName(filePath).Replace(".xml", "_old.xml");
                    newPath = Path.Combine(dirPath, fileName);
                }
                catch (Exception e)
                {
                    // Any exception while building the backup path returns the fail code, which
                    // stops WriteUserConfig before it opens the target.
                    iRet = CResultUC.Create(0, (int)CResultCommon.MODID_USERCONF, (int)CResultCommon.RESULT.RET_FAIL, e.HResult);
                    DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Make Backup File Error."));
                    return iRet;
                }

                // The backup name is fixed for a given file, so each save uses the same backup
                // path.
                FileCtrl.CopyFile(filePath, newPath, true);
                DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("Make Backup File."));
            }

            DevLog.WriteInfo(DevLog.ModSetInfo, string.Format("End"));

            return iRet;
        }
        #endregion
    }

    /// <summary>
    /// DocTypeクラス
    /// </summary>
    public class DocType
    {
        /// <summary>
        /// 文書種類
        /// </summary>
        public string StrDocTypeName { get; set; }

        /// <summary>
        /// CSVファイル出力設定
        /// </summary>
        public bool BIsCsvOutput { get; set; }

        /// <summary>
        /// 文字列書式
        /// </summary>
        public string StrDate { get; set; }

        /// <summary>
        /// UTC変換
        /// </summary>
        public bool BIsUseUtcTime { get; set; }

        /// <summary>
        /// 保存ディレクトリ規則
        /// </summary>
        public DirRuleList SortDlrRule = new DirRuleList();

        /// <summary>
        /// 文書ファイル名
        /// </summary>
        public FileRuleList SortFileRule = new FileRuleList();

        /// <summary>
        /// 文字コード
        /// </summary>
        public string CsvEncoding { get; set; }

        /// <summary>
        /// ヘッダ行
        /// </summary>
        public bool OutputCsvHeader { get; set; }

        /// <summary>
        /// 属性クラスの配列
        /// </summary>
        public AttributeInfo[] ai = new AttributeInfo[20];


        /// <summary>
        /// 文書種類クラスのデフォルトコンストラクタ
        /// </summary>
        public DocType()
        {
            // Each of the twenty attribute slots created by the ai field initializer gets a new
            // AttributeInfo, so no slot is null; StrDate starts empty here, unlike the format set
            // by CreateDefaultSettingFromCode.
            this.StrDocTypeName = String.Empty;
            this.BIsCsvOutput = false;
            this.StrDate = String.Empty;
            this.BIsUseUtcTime = false;
            this.CsvEncoding = Resources.ENCODING_UTF8;
            this.OutputCsvHeader = true;
            int i = 0;
            foreach (var a in this.ai)
            {
                this.ai[i] = new AttributeInfo();
                i += 1;
            }
        }

        /// <summary>
        /// 文書種類クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDocType">ドキュメンタイプ</param>
        public DocType(DocType srcDocType)
        {
            // The directory rules, file rules and each attribute are rebuilt through their own
            // copy constructors, so the rule and attribute objects of the copy are separate from
            // the source's.
            this.StrDocTypeName = srcDocType.StrDocTypeName;
            this.BIsCsvOutput = srcDocType.BIsCsvOutput;
            this.StrDate = srcDocType.StrDate;
            this.BIsUseUtcTime = srcDocType.BIsUseUtcTime;
            // Resolves to DirRuleList(DirRuleList), so a source with more than four directory
            // rules throws.
            this.SortDlrRule = new DirRuleList(srcDocType.SortDlrRule);
            this.SortFileRule = new FileRuleList(srcDocType.SortFileRule);
            this.CsvEncoding = srcDocType.CsvEncoding;
            this.OutputCsvHeader = srcDocType.OutputCsvHeader;
            int i = 0;
            // The source may hold at most twenty attributes, the size of this.ai; a longer array,
            // such as one produced by deserialization, throws IndexOutOfRangeException, while a
            // shorter one leaves the remaining slots null.
            foreach (var s in srcDocType.ai)
            {
                this.ai[i] = new AttributeInfo(srcDocType.ai[i]);
                i += 1;
            }
        }

    }

    /// <summary>
    /// AttributeInfoクラス
    /// </summary>
    public class AttributeInfo
    {

        /// <summary>
        /// 属性名
        /// </summary>
        public string StrAttributeName { get; set; }

        /// <summary>
        /// 属性のタイプ
        /// </summary>
        public int IAttributeType { get; set; }

        /// <summary>
        /// 属性の値
        /// </summary>
        public Object ObjAttributeValue { get; set; }

        /// <summary>
        /// 入力必須設定
        /// </summary>
        public bool BRequiredInput { get; set; }

        /// <summary>
        /// ブロック設定
        /// </summary>
        public bool bIsEditBlock { get; set; }

        /// <summary>
        /// 証跡属性フラグ
        /// </summary>
        public bool bIsEvidenceAtr { get; set; }

        /// <summary>
        /// 証跡属性ID
        /// </summary>
        public string StrEvidenceID { get; set; }

        public DisplayImageSetting ViewSetting { get; set; }

        /// <summary>
        /// AttributeInfoクラスのデフォルトコンストラクタ
        /// </summary>
        public AttributeInfo()
        {
            // Every member gets a non-null default: empty strings, a new plain object as the value
            // and a new DisplayImageSetting.
            this.StrAttributeName = String.Empty;
            this.IAttributeType = 0;
            this.ObjAttributeValue = new Object();
            this.BRequiredInput = false;
            this.bIsEditBlock = false;
            this.bIsEvidenceAtr = false;
            this.StrEvidenceID = String.Empty;
            this.ViewSetting = new DisplayImageSetting();
        }

        /// <summary>
        /// AttributeInfoクラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcAttributeInfo">属性情報</param>
        public AttributeInfo(AttributeInfo srcAttributeInfo)
        {
            this.StrAttributeName = srcAttributeInfo.StrAttributeName;
            this.IAttributeType = srcAttributeInfo.IAttributeType;
            // The value object is assigned, not cloned, so the copy and the source refer to the
            // same value object.
            this.ObjAttributeValue = srcAttributeInfo.ObjAttributeValue;
            this.BRequiredInput = srcAttributeInfo.BRequiredInput;
            this.bIsEditBlock = srcAttributeInfo.bIsEditBlock;
            this.bIsEvidenceAtr = srcAttributeInfo.bIsEvidenceAtr;
            this.StrEvidenceID = srcAttributeInfo.StrEvidenceID;
            this.ViewSetting = srcAttributeInfo.ViewSetting;
        }

    }

    /// <summary>
    /// 規則クラス
    /// </summary>
    public class DetailRuleList
    {
        /// <summary>
        /// ノード数
        /// </summary>
        public DetailRule[] dr = new DetailRule[10];

        /// <summary>
        /// 規則クラスのデフォルトコンストラクタ
        /// </summary>
        public DetailRuleList()
        {
            // Fills all ten slots of dr so no rule is null.
            for (int i = 0; i < 10; i++)
            {
                this.dr[i] = new DetailRule();
            }
        }

        /// <summary>
        /// 規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDetailRuleList">文書の指定ルール</param>
        public DetailRuleList(DetailRuleList srcDetailRuleList)
        {
            int i = 0;
            // Copies into the ten-slot array from the field initializer; a source with more than
            // ten rules throws IndexOutOfRangeException, and one with fewer leaves the remaining
            // slots null.
            foreach (var d in srcDetailRuleList.dr)
            {
                this.dr[i] = new DetailRule(srcDetailRuleList.dr[i]);
                i += 1;
            }
        }
    }

    /// <summary>
    /// ディレクトリ規則クラス
    /// </summary>
    public class DirRuleList : DetailRuleList
    {
        /// <summary>
        /// ディレクトリ規則クラスのデフォルトコンストラクタ
        /// </summary>
        public DirRuleList()
        {
            // The base constructor has already filled ten rules; they are dropped and replaced by
            // four, so a new directory rule list always has four entries.
            this.dr = new DetailRule[4];

            for (int i = 0; i < 4; i++)
            {
                this.dr[i] = new DetailRule();
            }
        }

        /// <summary>
        /// ディレクトリ規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDetailRuleList">srcDetailRuleList</param>
        public DirRuleList(DetailRuleList srcDetailRuleList)
            : base(srcDetailRuleList)
        {
            // The base copy constructor has already run over the source, and its result is dropped
            // for a four-slot array; a source with more than four rules throws here, and one with
            // fewer leaves the remaining slots null.
            this.dr = new DetailRule[4];
            int i = 0;
            foreach (var d in srcDetailRuleList.dr)
            {
                this.dr[i] = new DetailRule(srcDetailRuleList.dr[i]);
                i += 1;
            }
        }

        /// <summary>
        /// ディレクトリ規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDirRuleList">ディレクトリ規則</param>
        public DirRuleList(DirRuleList srcDirRuleList)
            : base(srcDirRuleList)
        {
            // Same four-slot limit as the DetailRuleList overload; this overload is chosen
            // whenever the argument's static type is DirRuleList, as in the DocType copy
            // constructor.
            this.dr = new DetailRule[4];
            int i = 0;
            foreach (var d in srcDirRuleList.dr)
            {
                this.dr[i] = new DetailRule(srcDirRuleList.dr[i]);
                i += 1;
            }
        }
    }

    /// <summary>
    /// ファイル規則クラス
    /// </summary>
    public class FileRuleList : DetailRuleList
    {
        /// <summary>
        /// 区切り文字
        /// </summary>
        public string strSeparateWord { get; set; }

        /// <summary>
        /// ファイル規則クラスのデフォルトコンストラクタ
        /// </summary>
        public FileRuleList()
        {
            // Keeps the ten rules created by the base constructor and only sets the separator.
            this.strSeparateWord = String.Empty;
        }

        /// <summary>
        /// ファイル規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDetailRuleList">srcDetailRuleList</param>
        public FileRuleList(DetailRuleList srcDetailRuleList) : base(srcDetailRuleList)
        {
        }

        /// <summary>
        /// ファイル規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcFileRuleList">ファイル規則</param>
        public FileRuleList(FileRuleList srcFileRuleList) : base(srcFileRuleList)
        {
            // The DetailRuleList overload copies only the rules and leaves strSeparateWord null;
            // this overload also carries over the separator.
            this.strSeparateWord = srcFileRuleList.strSeparateWord;
        }
    }

    /// <summary>
    /// 規則クラス
    /// </summary>
    public class DetailRule
    {
        /// <summary>
        /// ファイル規則配列の使用設定
        /// </summary>
        public bool bIsDetailRule { get; set; }

        /// <summary>
        /// ファイル規則配列
        /// </summary>
        public string StrDetailRule { get; set; }

        /// <summary>
        /// 規則クラスのデフォルトコンストラクタ
        /// </summary>
        public DetailRule()
        {
            // Defaults to a rule that is switched off, with empty text rather than null.
            this.bIsDetailRule = false;
            this.StrDetailRule = String.Empty;
        }

        /// <summary>
        /// 規則クラスのコピーコンストラクタ
        /// </summary>
        /// <param name="srcDetailRule">文書の指定規則</param>
        public DetailRule(DetailRule srcDetailRule)
        {
            // Both members are copied directly; strings are immutable, so the copy shares nothing
            // with the source that could change.
            this.bIsDetailRule = srcDetailRule.bIsDetailRule;
            this.StrDetailRule = srcDetailRule.StrDetailRule;
        }
    }
}
