using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Runs the steps of document information entry that the program start and the entry dialog
    /// call: button import, start-up of the documents and the user settings, registration of each
    /// document with its document type and attributes, and the error messages. Each step reports a
    /// CResultFM code whose detail names the step and whose result names the fault.
    /// </summary>
    internal class CFunctionManager
    {
        #region フィールド

        /// <summary>Longest full path of a registered file.</summary>
        private const int maxFilePathLength = 259;

        /// <summary>Folder where documents for the Working Folder are made before the upload.</summary>
        private static string wfTempPath
        {
            get { return Path.Combine(ConstData.TempPath, "WorkingFolder"); }
        }

        /// <summary>User settings (dwdiini.xml) with the started button's settings read in.</summary>
        private UserConfigration userConfigration = new UserConfigration();

        /// <summary>Documents given at start, in order.</summary>
        private List<string> orgFiles = new List<string>();

        /// <summary>Folder for the operation log.</summary>
        private string userLogFolder = string.Empty;

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// Folder of the documents given at start.
        /// </summary>
        public string OrgDocPath { get; private set; }

        /// <summary>
        /// Document controller holding the started documents (original, copy, preview).
        /// </summary>
        public CDocumentController DocumentController { get; private set; }

        /// <summary>
        /// Documents to register (the supported ones given at start), in order.
        /// </summary>
        public IList<string> OrgFiles
        {
            get { return this.orgFiles.AsReadOnly(); }
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CFunctionManager()
        {
            this.OrgDocPath = string.Empty;
            this.DocumentController = new CDocumentController();
        }

        #endregion コンストラクタ

        #region publicメソッド

        /// <summary>
        /// User settings with the started button's settings.
        /// </summary>
        /// <returns>ユーザ設定</returns>
        public UserConfigration UserConfigration()
        {
            return this.userConfigration;
        }

        /// <summary>
        /// Takes the documents to register: the given files, or the documents in the given folder
        /// when no file is given. Unsupported files are left out.
        /// </summary>
        /// <param name="dir">文書のフォルダ</param>
        /// <param name="files">文書のパス</param>
        /// <returns>結果コード</returns>
        public ulong Init(string dir, List<string> files)
        {
            DevLog.WriteInfo(DevLog.ModFuncMgr, string.Format("Start dir={0} files={1}", dir, files.Count));
            this.OrgDocPath = dir;
            try
            {
                Directory.CreateDirectory(ConstData.PreViewPath);
                Directory.CreateDirectory(ConstData.OCRPath);
                Directory.CreateDirectory(ConstData.CsvPath);
            }
            catch (Exception e)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_INIT, CResultFM.RESULT_EXCEPTION_INIT_CONF, e);
            }
            this.DocumentController.SetTempForlderPath(ConstData.PreViewPath, ConstData.OCRPath);

            List<string> paths = new List<string>(files);
            if (paths.Count == 0 && !string.IsNullOrEmpty(dir))
            {
                paths.AddRange(Directory.GetFiles(dir).Where(isSupportedFile).OrderBy(path => path, StringComparer.Ordinal));
                if (paths.Count == 0)
                {
                    return fmResult(CResultCommon.LEVEL_WARN_EXIT, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_INIT, CResultFM.RESULT_NO_FILES_IN_THE_FOLDER, dir);
                }
            }
            if (paths.Count == 0 || !paths.All(File.Exists))
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_INIT, CResultFM.RESULT_SELECT_FILE_NOT_EXIST, string.Join(";", paths));
            }

            this.orgFiles = paths.Where(isSupportedFile).ToList();
            if (this.orgFiles.Count == 0)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_INIT, CResultFM.RESULT_SUPPORT_FILE_NOT_EXIST, string.Join(";", paths));
            }
            if (this.orgFiles.Count != paths.Count)
            {
                return fmResult(CResultCommon.LEVEL_INFO, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_INIT, CResultFM.RESULT_NOSUPPORT_FILE, string.Join(";", paths.Except(this.orgFiles)));
            }
            return 0;
        }

        /// <summary>
        /// Reads the user settings (written with defaults when there are none), the started
        /// button's settings and the log folder, and opens the documents.
        /// </summary>
        /// <param name="cloneName">ボタン名</param>
        /// <returns>結果コード</returns>
        public ulong InitUserConfig(string cloneName)
        {
            DevLog.WriteInfo(DevLog.ModFuncMgr, string.Format("Start cloneName={0}", cloneName));
            if (readUserConfig(this.userConfigration) != 0)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_INIT_USERCONFIG, CResultFM.RESULT_EXCEPTION_INIT_CONF, ConstData.UserConfigPath);
            }
            this.userConfigration.ReadButtonInformation(cloneName);

            ulong result = 0;
            // The operation log goes to the set folder, else to the product's own log folder.
            string logFolder = this.userConfigration.Config.StrUserLogOputPath;
            this.userLogFolder = string.IsNullOrEmpty(logFolder) ? ConstData.LogPath : logFolder;
            try
            {
                Directory.CreateDirectory(this.userLogFolder);
            }
            catch (Exception e)
            {
                result = fmResult(CResultCommon.LEVEL_INFO, CResultCommon.TYPE_LOG, CResultFM.DETAIL_INIT_USERLOG, CResultFM.RESULT_USERLOG_PATH_WARN, e);
                this.userLogFolder = ConstData.LogPath;
            }

            if (CResultCommon.IsErr(this.DocumentController.SetOriginalDocuments(this.orgFiles, this.userConfigration.Config.NotPreviewDocument)))
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_INIT_DOCCONT, CResultFM.RESULT_FILEOPEN_ERROR, string.Join(";", this.orgFiles));
            }
            return result;
        }

        /// <summary>
        /// Imports a button's settings from a profile (a settings file holding the button) into
        /// dwdiini.xml, with the button's document type when it is not there yet. On failure the
        /// message is written into the error file and, unless told not to, shown.
        /// </summary>
        /// <param name="groupPath">エラーファイルのフォルダ</param>
        /// <param name="cloneName">ボタン名</param>
        /// <param name="profileFilePath">プロファイルのパス</param>
        /// <param name="errorFileName">エラーファイル名</param>
        /// <param name="notShowMessageBox">"1" or "true": no message box</param>
        /// <returns>結果コード</returns>
        public ulong ImportSettings(string groupPath, string cloneName, string profileFilePath, string errorFileName, string notShowMessageBox)
        {
            DevLog.WriteInfo(DevLog.ModFuncMgr, string.Format("Start cloneName={0} profile={1}", cloneName, profileFilePath));
            ulong result = importButton(cloneName, profileFilePath);
            if (CResultCommon.GetErrorLevel(result) != 0)
            {
                string message = CResultCommon.GetIndicateMessage(result);
                try
                {
                    File.WriteAllText(Path.Combine(groupPath, errorFileName), message);
                }
                catch (Exception e)
                {
                    DevLog.WriteErr(DevLog.ModFuncMgr, e.Message);
                }
                bool notShow = notShowMessageBox == "1" || string.Equals(notShowMessageBox, "true", StringComparison.OrdinalIgnoreCase);
                this.ShowErrorCheckMessage(result, null, notShow);
            }
            return result;
        }

        /// <summary>
        /// Shows the message of a result code with the icon and buttons of its level.
        /// </summary>
        /// <param name="code">結果コード</param>
        /// <param name="owner">親ウィンドウ</param>
        /// <param name="notShowMessageBox">true: the message is only logged</param>
        /// <returns>the button the user chose; OK when nothing is shown</returns>
        public DialogResult ShowErrorCheckMessage(ulong code, IWin32Window owner, bool notShowMessageBox)
        {
            byte level = CResultCommon.GetErrorLevel(code);
            string message = CResultCommon.GetIndicateMessage(code);
            DevLog.WriteInfo(DevLog.ModFuncMgr, string.Format("Code={0:x16} {1}", code, message));
            // Some results carry no message because their module has shown it already.
            if (level == CResultCommon.LEVEL_NONE || notShowMessageBox || string.IsNullOrEmpty(message))
            {
                return DialogResult.OK;
            }

            MessageBoxIcon icon = MessageBoxIcon.Information;
            if (level >= CResultCommon.LEVEL_ERROR && level <= CResultCommon.LEVEL_ERRORPARAM)
            {
                icon = MessageBoxIcon.Error;
            }
            else if ((level >= CResultCommon.LEVEL_WARN && level <= CResultCommon.LEVEL_WARNPARAM) || level == CResultCommon.LEVEL_WARN_EXIT)
            {
                icon = MessageBoxIcon.Warning;
            }
            MessageBoxButtons buttons = (level == CResultCommon.LEVEL_INFOYN || level == CResultCommon.LEVEL_WARNYN) ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            return MessageBox.Show(owner, message, Resources.PRODUCT_NAME, buttons, icon);
        }

        /// <summary>
        /// Reads a document's own attributes and keywords into the attributes of a document type.
        /// Attributes the document has no value for are left out.
        /// </summary>
        /// <param name="index">文書の番号</param>
        /// <param name="documentTypeName">文書の種類名</param>
        /// <param name="properties">読み取った属性</param>
        /// <returns>結果コード</returns>
        public ulong ReadDocumentProperties(int index, string documentTypeName, ref List<PropertyInfo> properties)
        {
            AttachedAttributes attached = new AttachedAttributes();
            string typeName = string.Empty;
            List<PropertyInfo> documentProperties = new List<PropertyInfo>();
            if (this.DocumentController.FetchDocumentAttribute(CDocumentController.DOC_TARGET_ORG, index, ref typeName, ref documentProperties) != 0)
            {
                return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_GET_DOCPROP, CResultFM.RESULT_READ_DOCPROP_ERROR, this.orgFiles[index]);
            }
            attached.DocumentTypeName = typeName;
            attached.DocumentProperties = documentProperties;

            List<PropertyInfo> keywords = new List<PropertyInfo>();
            string keywordTypeName = string.Empty;
            if (this.DocumentController.GetKeywordList(CDocumentController.DOC_TARGET_ORG, index, ref keywords, Resources.documentType, ref keywordTypeName) == 0)
            {
                attached.ApplyKeywordList(keywordTypeName, keywords);
            }

            List<AttributeInfo> attributes = new List<AttributeInfo>();
            this.userConfigration.getAttributeList(documentTypeName, ref attributes);
            properties.Clear();
            foreach (AttributeInfo attribute in attributes)
            {
                PropertyInfo property = new PropertyInfo();
                property.PropName = attribute.StrAttributeName;
                if (attached.ApplyProperties(ref property))
                {
                    properties.Add(property);
                }
            }
            return 0;
        }

        /// <summary>
        /// Registers one document: a copy of it is named and placed by the document type's folder
        /// and file rules (in the button's folder or desk tray, or uploaded into its Working Folder
        /// folder), gets the document type and the attribute values, and is written to the CSV and
        /// the operation log. The original stays.
        /// </summary>
        /// <param name="index">文書の番号</param>
        /// <param name="documentTypeName">文書の種類名</param>
        /// <param name="properties">属性の値</param>
        /// <returns>結果コード</returns>
        public ulong RegistDocument(int index, string documentTypeName, List<PropertyInfo> properties)
        {
            string orgFile = this.orgFiles[index];
            DevLog.WriteInfo(DevLog.ModFuncMgr, string.Format("Start index={0} file={1} docType={2}", index, orgFile, documentTypeName));
            RegistrationInfo info = new RegistrationInfo();
            info.fileName = Path.GetFileName(orgFile);
            string placedFile = string.Empty;
            ulong result = placeDocument(index, documentTypeName, properties, ref placedFile);

            // A notice (such as a tray renaming the file) still gets its CSV.
            if (CResultCommon.GetErrorLevel(result) < CResultCommon.LEVEL_WARN)
            {
                info.OutputFolderPath = Path.GetDirectoryName(placedFile);
                info.fileName = Path.GetFileName(placedFile);
                ulong csvResult = writeCsv(documentTypeName, properties, placedFile);
                result = (csvResult != 0) ? csvResult : result;
                if (this.userConfigration.Config.RegistDestination == RegistTo.WORKINGFOLDER)
                {
                    ulong pushResult = pushToWorkingFolder(documentTypeName, properties, placedFile, info);
                    result = (pushResult != 0) ? pushResult : result;
                }
            }
            info.Result = (CResultCommon.GetErrorLevel(result) < CResultCommon.LEVEL_WARN) ? "OK" : "NG";
            if (result != 0)
            {
                info.errorType = string.Format("{0:x16}", result);
                info.errorMsg = CResultCommon.GetIndicateMessage(result);
            }
            DevLog.WriteRegistrationResultRaw(info);

            List<string> headers = new List<string> { "Result", "FileName", "DocumentType", "OutputFolder", "User", "Error" };
            List<string> data = new List<string> { info.Result, info.fileName, documentTypeName, info.OutputFolderPath, this.getUserName(), info.errorMsg };
            if (Logger.Operation(this.userLogFolder, headers, data) != 0 && result == 0)
            {
                result = fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOG, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_WRITE_USERLOG_ERROR, this.userLogFolder);
            }
            return result;
        }

        /// <summary>
        /// Reads the text of a clipboard image by OCR.
        /// </summary>
        /// <param name="bmpFile">画像ファイル</param>
        /// <param name="text">読み取った文字列</param>
        /// <returns>結果コード</returns>
        public ulong EntryOcr(string bmpFile, ref string text)
        {
            ulong result = this.DocumentController.ApplyOcr(bmpFile, this.userConfigration.Config.OCRSetting, ref text);
            if (CResultCommon.IsErr(result))
            {
                return CResultFM.SetLevel(CResultCommon.LEVEL_WARN, result);
            }
            return 0;
        }

        /// <summary>
        /// Ends the work with the documents and removes the temporary files.
        /// </summary>
        /// <returns>結果コード</returns>
        public ulong FinalizeFunction()
        {
            ulong result = this.DocumentController.DocContFinalize();
            FileCtrl.DeleteFile(Path.Combine(ConstData.PreViewPath, "*"));
            FileCtrl.DeleteFile(Path.Combine(ConstData.OCRPath, "*"));
            if (CResultCommon.IsErr(result))
            {
                return CResultFM.SetLevel(CResultCommon.LEVEL_WARN, result);
            }
            return 0;
        }

        /// <summary>
        /// Registers every document in one step, without the entry dialog: each gets the button's
        /// document type and the values it already carries. Messages are shown at their levels; an
        /// error stops the run.
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        /// <returns>the result code last shown, 0 when none</returns>
        public ulong StartOneButtonRegistration(IWin32Window owner)
        {
            string documentTypeName = this.userConfigration.Config.SelectDocumentTypeName;
            ulong last = 0;
            for (int index = 0; index < this.orgFiles.Count; index++)
            {
                List<PropertyInfo> properties = new List<PropertyInfo>();
                ulong result = this.ReadDocumentProperties(index, documentTypeName, ref properties);
                if (result == 0)
                {
                    result = this.RegistDocument(index, documentTypeName, properties);
                }
                if (result != 0)
                {
                    last = result;
                    this.ShowErrorCheckMessage(result, owner, false);
                    if (CResultCommon.GetErrorLevel(result) >= CResultCommon.LEVEL_ERROR)
                    {
                        break;
                    }
                }
            }
            this.FinalizeFunction();
            return last;
        }

        #endregion publicメソッド

        #region privateメソッド

        /// <summary>
        /// Whether the document controller opens files of this kind.
        /// </summary>
        private static bool isSupportedFile(string path)
        {
            return new[] { ".xdw", ".xbd", ".xct", ".pdf" }.Contains(Path.GetExtension(path).ToLowerInvariant());
        }

        /// <summary>
        /// Reads dwdiini.xml, or writes it with the default settings when it does not exist.
        /// </summary>
        private static ulong readUserConfig(UserConfigration configration)
        {
            if (File.Exists(ConstData.UserConfigPath))
            {
                return configration.ReadUserConfig(ConstData.UserConfigPath);
            }
            configration.CreateDefaultSettingFromCode();
            Directory.CreateDirectory(Path.GetDirectoryName(ConstData.UserConfigPath));
            return configration.WriteUserConfig(ConstData.UserConfigPath);
        }

        /// <summary>
        /// ImportSettingsの本体
        /// </summary>
        private static ulong importButton(string cloneName, string profileFilePath)
        {
            if (!File.Exists(profileFilePath))
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_IMPORT_FILE_NOT_EXIST, profileFilePath);
            }
            try
            {
                UserConfigration profile = new UserConfigration();
                UserConfigration local = new UserConfigration();
                if (profile.ReadUserConfig(profileFilePath) != 0 || readUserConfig(local) != 0)
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_EXCEPTION_IMPORT, profileFilePath);
                }
                ButtonInformation button = profile.Config.ButtonInformations.FirstOrDefault(b => string.Compare(b.ButtonName, cloneName) == 0);
                if (button == null)
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_IMPORT_NAME_NOT_MATCH, cloneName);
                }

                // The button's document type joins the local ones unless one of that name is there.
                AttributeTemplate template = new AttributeTemplate();
                template.Set(profile.Config.dt.Where(d => d.StrDocTypeName == button.SelectDocumentTypeName).ToArray());
                DocType[] documentTypes = new UserConfig().dt;
                if (!template.Add(local.Config.dt, ref documentTypes))
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_EXCEPTION_IMPORT, button.SelectDocumentTypeName);
                }
                local.Config.dt = documentTypes;
                local.Config.ButtonInformations.RemoveAll(b => string.Compare(b.ButtonName, cloneName) == 0);
                local.Config.ButtonInformations.Add(button);
                if (local.WriteUserConfig(ConstData.UserConfigPath) != 0)
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_EXCEPTION_IMPORT, ConstData.UserConfigPath);
                }
            }
            catch (Exception e)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_IMPORT, CResultFM.RESULT_EXCEPTION_IMPORT, e);
            }
            return 0;
        }

        /// <summary>
        /// Names and places a copy of the document and writes the document type and values into it.
        /// </summary>
        private ulong placeDocument(int index, string documentTypeName, List<PropertyInfo> properties, ref string placedFile)
        {
            DocType docType = this.userConfigration.Config.dt.FirstOrDefault(d => !string.IsNullOrEmpty(d.StrDocTypeName) && d.StrDocTypeName == documentTypeName);
            if (docType == null)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_GET_DOCTYPE, CResultFM.RESULT_READ_DOCPROP_ERROR, documentTypeName);
            }
            foreach (AttributeInfo attribute in docType.ai.Where(a => a.BRequiredInput && !string.IsNullOrEmpty(a.StrAttributeName)))
            {
                if (string.IsNullOrEmpty(getRuleValue(attribute.StrAttributeName, documentTypeName, index, properties)))
                {
                    return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_NOINPUT_PROP_WARN, attribute.StrAttributeName);
                }
            }

            // 登録先フォルダ
            string folder;
            ulong result = 0;
            RegistTo destination = this.userConfigration.Config.RegistDestination;
            if (destination != RegistTo.TRAY)
            {
                folder = (destination == RegistTo.FOLDER) ? this.userConfigration.Config.StrRootDirPath : wfTempPath;
                if (destination == RegistTo.FOLDER && !Directory.Exists(folder))
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_GET_OUTPUT_DIRNAME, CResultFM.RESULT_SELECT_DIR_NOT_EXIST, folder);
                }
                foreach (DetailRule rule in docType.SortDlrRule.dr.Where(r => r.bIsDetailRule && !string.IsNullOrEmpty(r.StrDetailRule)))
                {
                    string value = getRuleValue(rule.StrDetailRule, documentTypeName, index, properties);
                    if (value == null)
                    {
                        return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_GET_OUTPUT_DIRNAME, CResultFM.RESULT_REGIST_FILENAME_ERROR, rule.StrDetailRule);
                    }
                    folder = (value.Length == 0) ? folder : Path.Combine(folder, value);
                }
                if (folder.Length > Constants.N_MAX_DIRPATH_LENGTH)
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_GET_OUTPUT_DIRNAME, CResultFM.RESULT_FOLDERPATH_TOO_LONG, folder);
                }
            }
            else
            {
                // A desk tray is a folder of the desk, named by its ID.
                folder = this.userConfigration.Config.RegistTrayInfomation.TrayID;
                if (string.IsNullOrEmpty(folder))
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_TRAY, CResultFM.DETAIL_INIT_TRAY, CResultFM.RESULT_TRAY_OPTION_NO_AVALIABLE, string.Empty);
                }
                if (!Directory.Exists(folder))
                {
                    return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_TRAY, CResultFM.DETAIL_INIT_TRAY, CResultFM.RESULT_TRAY_NOT_FOUND, folder);
                }
            }

            // 登録ファイル名
            string orgFile = this.orgFiles[index];
            List<string> nameParts = new List<string>();
            foreach (DetailRule rule in docType.SortFileRule.dr.Where(r => r.bIsDetailRule && !string.IsNullOrEmpty(r.StrDetailRule)))
            {
                string value = getRuleValue(rule.StrDetailRule, documentTypeName, index, properties);
                if (value == null)
                {
                    return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_GET_OUTPUT_FILENAME, CResultFM.RESULT_REGIST_FILENAME_ERROR, rule.StrDetailRule);
                }
                if (value.Length != 0)
                {
                    nameParts.Add(value);
                }
            }
            string baseName = (nameParts.Count != 0) ? string.Join(docType.SortFileRule.strSeparateWord, nameParts) : Path.GetFileNameWithoutExtension(orgFile);
            placedFile = getFreeFilePath(folder, baseName, Path.GetExtension(orgFile));
            if (placedFile.Length > maxFilePathLength)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_GET_OUTPUT_FILENAME, CResultFM.RESULT_FILENAME_TOO_LONG, placedFile);
            }
            if (destination == RegistTo.TRAY && Path.GetFileNameWithoutExtension(placedFile) != baseName)
            {
                result = fmResult(CResultCommon.LEVEL_INFO, CResultCommon.TYPE_TRAY, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_TRAY_CHANGE_NAME, placedFile);
            }

            // 配置と属性の書き込み
            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception e)
            {
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_REGIST_FOLDPATH_ERROR, e);
            }
            if (FileCtrl.CopyFile(orgFile, placedFile, false) != 0)
            {
                byte copyError = (destination == RegistTo.TRAY) ? CResultFM.RESULT_TRAY_PUSH_FILE_FAILED : CResultFM.RESULT_COPY_COPYFILE_ERROR;
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_FILE, CResultFM.DETAIL_REGIST_PROP, copyError, placedFile);
            }
            List<PropertyInfo> propSets = new List<PropertyInfo>(properties);
            PropertyInfo typeProperty = new PropertyInfo();
            typeProperty.PropName = Resources.documentType;
            typeProperty.PropType = (int)PropType.Text;
            typeProperty.PropValue = documentTypeName;
            propSets.Insert(0, typeProperty);
            this.DocumentController.SetCopyDocument(index, placedFile);
            ulong setResult = this.DocumentController.SetPropertySets(CDocumentController.DOC_TARGET_COPY, index, propSets);
            if (CResultCommon.IsErr(setResult))
            {
                FileCtrl.DeleteFile(placedFile);
                return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_DWAPI, CResultFM.DETAIL_REGIST_PROP, getSetPropError(setResult), placedFile);
            }
            return result;
        }

        /// <summary>
        /// Uploads a document made under the temporary folder into the button's Working Folder
        /// folder, below it into the folders its folder rules gave, with the values of the evidence
        /// attributes as the evidence fields their IDs name. The plug-in signs in when needed and
        /// shows its own errors; an upload that failed without a message of the plug-in gets one.
        /// </summary>
        private ulong pushToWorkingFolder(string documentTypeName, List<PropertyInfo> properties, string placedFile, RegistrationInfo info)
        {
            WFInformation wf = this.userConfigration.Config.RegistWFInformation;
            DWDIUrlInfo urlInfo = new DWDIUrlInfo(wf.ServerURL, wf.CabinetID, wf.FolderID, wf.WebAddress, wf.IsEfsmPublicDrawer);
            info.OutputFolderPath = Path.GetDirectoryName(placedFile).Substring(wfTempPath.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '\\');
            EfsmFileEvidenceInfoObject evidence = new EfsmFileEvidenceInfoObject();
            foreach (AttributeInfo attribute in this.userConfigration.Config.dt.First(d => d.StrDocTypeName == documentTypeName).ai.Where(a => a.bIsEvidenceAtr))
            {
                PropertyInfo property = properties.FirstOrDefault(p => p.PropName == attribute.StrAttributeName);
                FieldInfo field = typeof(EfsmFileEvidenceInfoObject).GetField(attribute.StrEvidenceID ?? string.Empty);
                if (property != null && field != null)
                {
                    field.SetValue(evidence, (property.PropValue is DateTime) ? ((DateTime)property.PropValue).ToString("yyyy-MM-dd") : Convert.ToString(property.PropValue));
                }
            }

            WFOperation.LogFolderPath = ConstData.LogPath;
            string msg;
            int hResult = new WFOperation().PushFileToWF(ref urlInfo, info.OutputFolderPath, new List<string> { placedFile }, IntPtr.Zero, evidence, IntPtr.Zero, out msg);
            if (hResult == 0)
            {
                return 0;
            }
            FileCtrl.DeleteFile(placedFile);
            byte fault = string.IsNullOrEmpty(msg) ? CResultFM.RESULT_WF_PUSH_FILE_FAILED : CResultFM.RESULT_WF_PUSH_FILE_INNER_FAILED;
            return fmResult(CResultCommon.LEVEL_ERROR, CResultCommon.TYPE_WF, CResultFM.DETAIL_REGIST_PROP, fault, string.Format("{0:x8} {1} {2}", hResult, placedFile, msg));
        }

        /// <summary>
        /// Makes a FunctionManager result code and logs it with what it concerns.
        /// </summary>
        private static ulong fmResult(byte level, byte type, byte detail, byte result, object about)
        {
            ulong code = CResultFM.Create(level, type, detail, result);
            DevLog.WriteErr(DevLog.ModFuncMgr, string.Format("Code={0:x16} {1}", code, about));
            return code;
        }

        /// <summary>
        /// FM result for a failed write of the attributes, by the document controller's detail.
        /// </summary>
        private static byte getSetPropError(ulong setResult)
        {
            switch (CResultCommon.GetDetailCode(setResult))
            {
                case CResultDC.DETAIL_API_SETMODDATE:
                    return CResultFM.RESULT_SETMODDATE_ERROR;
                case CResultDC.DETAIL_API_SETXMPDATA:
                    return CResultFM.RESULT_SETXMPPROP_ERROR;
                case CResultDC.DETAIL_API_SAVEDOCUMENT:
                    return CResultFM.RESULT_SAVEDOCUMENT_ERROR;
                case CResultDC.DETAIL_API_SETTRAILERID:
                    return CResultFM.RESULT_SETTRAILERID_ERROR;
                default:
                    return CResultFM.RESULT_SETPROP_ERROR;
            }
        }

        /// <summary>
        /// The text a folder or file rule stands for: the document type name, the original file
        /// name, or the value of the attribute of that name; null when the rule names none of them.
        /// </summary>
        private string getRuleValue(string rule, string documentTypeName, int index, List<PropertyInfo> properties)
        {
            string value;
            if (rule == Constants.strDocTypeNameLabel)
            {
                value = documentTypeName;
            }
            else if (rule == Constants.strDefaultFileName)
            {
                value = Path.GetFileNameWithoutExtension(this.orgFiles[index]);
            }
            else
            {
                PropertyInfo property = properties.FirstOrDefault(p => p.PropName == rule);
                if (property == null)
                {
                    return this.userConfigration.Config.dt.Any(d => d.StrDocTypeName == documentTypeName && d.ai.Any(a => a.StrAttributeName == rule)) ? string.Empty : null;
                }
                value = (property.PropValue is DateTime) ? ((DateTime)property.PropValue).ToString("yyyyMMdd") : Convert.ToString(property.PropValue);
            }
            // A value may not make more folders nor hold characters a file name cannot.
            return new string((value ?? string.Empty).Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray()).Trim();
        }

        /// <summary>
        /// A path in the folder that no file holds yet: the name itself, or the name with the
        /// desk's delimiter and a number of the desk's digits, such as "name_2".
        /// </summary>
        private static string getFreeFilePath(string folder, string baseName, string extension)
        {
            string path = Path.Combine(folder, baseName + extension);
            char delimiter = '_';
            int digits = 1;
            XdwapiWrapper.XDW_GetInformation(XdwapiWrapper.XDW_GI_DWDESK_FILENAME_DELIMITER, ref delimiter);
            XdwapiWrapper.XDW_GetInformation(XdwapiWrapper.XDW_GI_DWDESK_FILENAME_DIGITS, ref digits);
            for (int number = 2; File.Exists(path); number++)
            {
                path = Path.Combine(folder, baseName + delimiter + number.ToString().PadLeft(digits, '0') + extension);
            }
            return path;
        }

        /// <summary>
        /// Writes the CSV of a registered document beside it, when its document type asks for one.
        /// </summary>
        private ulong writeCsv(string documentTypeName, List<PropertyInfo> properties, string placedFile)
        {
            DocType docType = this.userConfigration.Config.dt.First(d => d.StrDocTypeName == documentTypeName);
            if (!docType.BIsCsvOutput)
            {
                return 0;
            }
            string csvPath = Path.ChangeExtension(placedFile, ConstData.CsvExtension);
            List<string> headers = new List<string> { Constants.strDocTypeNameLabel };
            List<string> data = new List<string> { documentTypeName };
            foreach (AttributeInfo attribute in docType.ai.Where(a => !string.IsNullOrEmpty(a.StrAttributeName)))
            {
                PropertyInfo property = properties.FirstOrDefault(p => p.PropName == attribute.StrAttributeName);
                object value = (property != null) ? property.PropValue : null;
                if (value is DateTime)
                {
                    DateTime date = docType.BIsUseUtcTime ? ((DateTime)value).ToUniversalTime() : (DateTime)value;
                    value = date.ToString(docType.StrDate);
                }
                headers.Add(attribute.StrAttributeName);
                data.Add(Convert.ToString(value));
            }
            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(docType.CsvEncoding);
            }
            catch (ArgumentException e)
            {
                return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_FILE, CResultFM.DETAIL_GET_CSV_FILENAME, CResultFM.RESULT_CREATE_CSV_ERROR, e);
            }
            if (AttrInfo.CsvOut(csvPath, headers, data, encoding, docType.OutputCsvHeader) != 0)
            {
                return fmResult(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_FILE, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_WRITE_CSV_ERROR, csvPath);
            }
            return 0;
        }

        /// <summary>
        /// The user named in the operation log: the logged-on user or the name in the settings.
        /// </summary>
        private string getUserName()
        {
            return this.userConfigration.Config.BIsUseWinUser ? Environment.UserName : this.userConfigration.Config.StrUserName;
        }

        #endregion privateメソッド
    }
}
