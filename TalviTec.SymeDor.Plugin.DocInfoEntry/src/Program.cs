/*
 * Runs the startup path of the document information entry tool. A named mutex keeps a single
 * instance, and the first command-line argument picks a mode. Version and licence checks gate
 * every mode except import and button deletion. Import mode hands five further arguments to the
 * function manager and sets exit code -1 on failure. The main mode parses a clone name, a folder,
 * a file count and file paths, prepares the function manager through InitClass, then either
 * registers in one step or shows the entry form. Registry helpers read install, edition, language
 * and version values, and exeDWVerReg uses them to decide whether to run the registration tool
 * before any dialog opens.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry {
    using global::TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using Microsoft.Win32;
    using System.Diagnostics;
    using AppLicense = global::TalviTec.SymeDor.Plugin.DocInfoSearch.Common.AppLicense;

    /// <summary>
    /// SymeDor文書情報入力ダイアログを起動します。
    /// </summary>
    internal static class Program {
        /// <summary>
        /// 複数起動しないようにするためのmutex用アセンブリGUID。
        /// </summary>
        private const string AssemblyGuid = "AB27BB37-04EB-41D7-A463-E6AB9BBBB4C3";

        // 文書情報入力のインストール情報レジストリ
        private const string key_Entry = "SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry";
        /// <summary>
        /// Per-machine system information key holding the version numbers, Language and
        /// TrialVersion; its path is key_Entry plus a SystemInfo subkey.
        /// </summary>
        private const string key_Entry_systeminfo = "SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry\\SystemInfo";
        /// <summary>
        /// Holds the registered Edition, Language and Version strings that checkDDIEVer compares
        /// with the current install.
        /// </summary>
        private const string key_Entry_version = "SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry\\VersionRegistration";
        /// <summary>
        /// These value names must match the registry exactly, because a missing integer value makes
        /// the casts in the helpers below throw.
        /// </summary>
        private const string value_Install_path = "InstallPath";
        private const string value_Poduct_type = "ProductType";
        private const string value_Trial_version = "TrialVersion";
        private const string value_Edition = "Edition";
        private const string value_Language = "Language";
        private const string value_Version = "Version";
        private const string value_Major_version = "MajorVersion";
        private const string value_Minor_version = "MinorVersion";
        private const string value_Patch_version = "PatchVersion";
        private const string value_Activator_path = "ActivatorPath";
        /// <summary>
        /// Edition strings produced by getEdition from ProductType; checkDDIEVer compares them as
        /// strings with the registered Edition.
        /// </summary>
        private const string value_Edition_vol = "VOL";
        private const string value_Edition_act = "ACT";
        private const string value_Edition_sub = "SUB";
        private const string value_Offline = "Offline";
        private const string value_Edition_newsub = "NEW_SUB";
        private const string value_Edition_trial = "TRIAL";
        /// <summary>
        /// Language codes that getLanguage indexes by the SystemInfo Language value;
        /// value_Language_none fills index 6.
        /// </summary>
        private const string value_Language_jp = "JP";
        private const string value_Language_eng = "ENG";
        private const string value_Language_kor = "KOR";
        private const string value_Language_sc = "SC";
        private const string value_Language_tc = "TC";
        private const string value_Language_thi = "THI";
        private const string value_Language_vie = "VIE";
        private const string value_Language_none = "";
        /// <summary>
        /// TrialVersion value that marks a trial; getEdition reports TRIAL only when the stored
        /// value equals this.
        /// </summary>
        private const int value_Trial = 1;
        private const int value_Licensed = 0;

        /// <summary>
        /// Sixty days in seconds, 60 * 60 * 24 * 60 = 5,184,000; compared against the seconds left
        /// until the confirmation expiry date.
        /// </summary>
        private const int value_ExpirationSeconds = 5184000;     //60 * 60 * 24 * 60 = 【60日（5,184,000秒）】
        /// <summary>
        /// Offline registry value for which IsActivated suppresses the expiry messages; any other
        /// value, including the default 0, still shows them.
        /// </summary>
        private const int value_Offline_mode2 = 2;

        private const UInt64 ERROR_SUCCESS_TOOL = 0;
        /// <summary>
        /// Kind is Unspecified, so GetUnixTime relies on converting the input to UTC before
        /// subtracting.
        /// </summary>
        private static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        /// <summary>
        /// 静的コンストラクタ。
        /// </summary>
        static Program() {

            // DocumentAttributeの日付処理を見るとCurrentUICultureまでは影響を与えていないように見える。
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
        }

        /// <summary>
        /// インストールパスをレジストリから取得します。
        /// </summary>
        private static string getDWVerReg() {
            string installPath = string.Empty;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry, false)) {
                if (key == null) {
                    return string.Empty;
                }
                // A missing InstallPath value gives null here rather than an empty string, since
                // GetValue returns null and the string cast passes it through.
                installPath = (string)key.GetValue(value_Install_path);
            }
            return installPath;
        }

        /// <summary>
        /// エディションをレジストリから取得します。
        /// </summary>
        private static string getEdition() {
            // Starts empty and is returned unchanged when the install key is absent.
            string edition = "";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry, false)) {
                if (key == null) {
                    return edition;
                }
                // A missing ProductType value makes this unbox throw; callers either catch it or
                // fail there.
                int productType = (int)key.GetValue(value_Poduct_type);
                // Example: ProductType 2 gives SUB, and ProductType 1 gives ACT unless SystemInfo
                // marks a trial.
                switch (productType) {
                    case 0:
                        edition = value_Edition_vol;
                        break;
                    case 1:
                        edition = value_Edition_act;
                        // When SystemInfo is absent the edition stays ACT; when it exists,
                        // TrialVersion must be stored as an integer for the comparison to run.
                        using (RegistryKey systemInfoKey = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false)) {
                            // Only an ACT product with TrialVersion equal to 1 is reported as
                            // TRIAL.
                            if (systemInfoKey != null && (int)systemInfoKey.GetValue(value_Trial_version) == value_Trial) {
                                edition = value_Edition_trial;
                            }
                        }
                        break;
                    case 2:
                        edition = value_Edition_sub;
                        break;
                    // Type 3 and any unknown value both map to NEW_SUB.
                    case 3:
                    default:
                        edition = value_Edition_newsub;
                        break;
                }
            }
            return edition;
        }

        /// <summary>
        /// 言語をレジストリから取得します。
        /// </summary>
        private static string getLanguage() {
            // Returns an empty string both when SystemInfo is absent and when the index is out of
            // range, so callers cannot tell these cases apart.
            string language = "";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false)) {
                if (key == null) {
                    return language;
                }
                // Like the other integer reads, this cast needs a stored integer; a missing
                // Language value throws instead of returning empty.
                int languageIndex = (int)key.GetValue(value_Language);
                // Index is the registry Language value: 1 and 2 both map to ENG, 6 maps to an
                // empty string, and any index outside 0..8 leaves the result empty.
                string[] languages = new string[] { value_Language_jp, value_Language_eng, value_Language_eng, value_Language_kor, value_Language_sc, value_Language_tc, value_Language_none, value_Language_thi, value_Language_vie };
                // Example: index 3 gives KOR, while index 9 or -1 leaves the empty default.
                if (0 <= languageIndex && languageIndex < languages.Length) {
                    language = languages[languageIndex];
                }
            }
            return language;
        }

        /// <summary>
        /// バージョン登録済みの情報が現在のインストール情報と一致するか確認します。
        /// </summary>
        private static bool checkDDIEVer() {
            bool ret = false;
            // The registered version lives under the current user's hive, while the install
            // information comes from the local machine hive.
            using (RegistryKey versionKey = Registry.CurrentUser.OpenSubKey(key_Entry_version, false)) {
                // Without a registered-version key the result is false, which makes exeDWVerReg
                // run the registration tool.
                if (versionKey == null) {
                    return ret;
                }
                // These three are read as strings; a missing value gives null, which never equals
                // the computed non-null strings, so the check fails.
                string registeredEdition = (string)versionKey.GetValue(value_Edition);
                string registeredLanguage = (string)versionKey.GetValue(value_Language);
                string registeredVersion = (string)versionKey.GetValue(value_Version);
                using (RegistryKey systemInfoKey = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false)) {
                    if (systemInfoKey == null) {
                        return ret;
                    }
                    // The version parts must be stored as integers; a missing one throws out of
                    // checkDDIEVer, and exeDWVerReg then logs it and skips the tool.
                    int majorVersion = (int)systemInfoKey.GetValue(value_Major_version);
                    int minorVersion = (int)systemInfoKey.GetValue(value_Minor_version);
                    int patchVersion = (int)systemInfoKey.GetValue(value_Patch_version);
                    // Edition and language come from the same helpers that describe the install
                    // state, so the registered strings must use their codes, such as ACT or JP.
                    string edition = getEdition();
                    // Built as "major.minor.patch", for example 4.1.2 gives "4.1.2", and compared
                    // as a string with the per-user registered Version value.
                    string version = majorVersion + "." + minorVersion + "." + patchVersion;
                    string language = getLanguage();
                    // All three values must match exactly, case included; any difference returns
                    // false.
                    if (registeredEdition == edition && registeredVersion == version && registeredLanguage == language) {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// activatorフォルダのパスをレジストリから取得します。
        /// </summary>
        private static string getDWActPath() {
            string activatorPath = string.Empty;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry, false)) {
                if (key == null) {
                    return string.Empty;
                }
                // A null or empty ActivatorPath makes exeDWVerReg skip registration entirely.
                activatorPath = (string)key.GetValue(value_Activator_path);
            }
            return activatorPath;
        }

        /// <summary>
        /// オフラインモードをレジストリから取得します。
        /// </summary>
        private static int getOffline() {
            int offline = 0;
            try {
                // Unlike the other helpers, every failure here falls back to 0.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry, false)) {
                    if (key == null) {
                        return offline;
                    }
                    // A missing or non-integer Offline value throws and is treated as 0.
                    offline = (int)key.GetValue(value_Offline);
                }
            }
            catch (Exception) {
                offline = 0;
            }
            return offline;
        }

        /// <summary>
        /// エントリ。
        /// </summary>
        [STAThread]
        private static void Main() {
            DevLog.WriteInfo(DevLog.ModMainForm, "Main() start");
            try {
                // The mutex is held for the whole run of Main, because every mode runs inside this
                // using block.
                using (var mutex = new Mutex(false, AssemblyGuid)) {
                    // A zero timeout makes a second instance return at once instead of waiting;
                    // the mutex name is shared system-wide through the constant.
                    if (!mutex.WaitOne(0, false)) {
                        // A second instance only logs this message and shows no dialog.
                        string message = TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.LOGMESSAGE_1;
                        DevLog.WriteInfo(DevLog.ModMainForm, message);
                        return;
                    }

                    // パラメータを解析する
                    string[] cmdArray = Environment.GetCommandLineArgs();
                    // Defaults used by the main mode when its arguments are short: no clone name,
                    // no folder and no files.
                    string cloneName = string.Empty;
                    string dirpath = string.Empty;
                    string cmdFile = string.Empty;
                    List<String> fileList = new List<String>();

                    // SymeDorからエントリ起動
                    if (cmdArray[1] == "dwdiset_import") {

                        // インポート
                        if (cmdArray.Length >= 7) {
                            // Import argument layout is 2 group path, 3 clone name, 4 profile
                            // file, 5 error file name and 6 a flag passed on as a string; extra
                            // arguments are ignored.
                            string groupPath = cmdArray[2];
                            cloneName = cmdArray[3];
                            string profileFilePath = cmdArray[4];
                            string errorFileName = cmdArray[5];
                            string notShowMessageBox = cmdArray[6];
                            CFunctionManager functionManager = new CFunctionManager();
                            UInt64 errorCode = functionManager.ImportSettings(groupPath, cloneName, profileFilePath, errorFileName, notShowMessageBox);
                            // Only the error level of the combined result decides failure; a
                            // nonzero level sets the process exit code to -1.
                            if (CResultCommon.GetErrorLevel(errorCode) != 0) {
                                Environment.ExitCode = -1;
                                DevLog.WriteErr(DevLog.ModMainForm, "Button Import Failed!");
                            }
                        } else {
                            // Too few import arguments also exit with -1, and no dialog is shown.
                            Environment.ExitCode = -1;
                            DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_6);
                        }

                        // 処理終了
                        return;
                    }
                    else if (cmdArray[1] != "dwdiset_buttonDelete") {
                        //  アプリケーションのバージョンを確認して、ダイアログを出すかどうか決める。
                        if (false == Utility.IsInstalledDW(ConstData.SupportedVersionMin)) {
                            // A version check failure is both logged and shown, and the process
                            // exits before any licence or registration step.
                            string message = TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.LOGMESSAGE_2;
                            DevLog.WriteWarn(DevLog.ModMainForm, message);
                            // 対応バージョン不足のエラーを出して終了。
                            string errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_VERSION, ConstData.SupportedVersionMin);
                            MessageBox.Show(Parent, errMessage, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // ライセンス状態を確認し、まだ来てなかったらダイアログを出す前にガイダンスを表示して終了。
                        try {
                            string errorMessage = string.Empty;    // ダイアログを直接呼び出す場合に、path情報設定の代用としても使用する
                            // This product's subscription state chooses the licence path: a
                            // subscription install needs the related product subscribed too, and
                            // any other install goes through IsActivated.
                            InstallInfo subScriptionDEInfo = new InstallInfo(ConstData.ProductKey);
                            if (subScriptionDEInfo.IsSubscribed) {
                                // [DEのサブスクリプションインストールの場合]
                                // インストールされていない場合、DWがサブスクリプションインストールされているかを確認する。両方のパス情報がとれてきたらサブスク判定
                                InstallInfo subScriptionDWInfo = new InstallInfo(ConstData.ProductDWKey);
                                // If the first product key yields no install path, the alternative
                                // key is tried before deciding on the subscription state.
                                if (string.IsNullOrEmpty(subScriptionDWInfo.InstallPath)) {
                                    subScriptionDWInfo = new InstallInfo(ConstData.ProductDWKey_FX);
                                }

                                // A non-subscribed result for the related product ends startup
                                // after the error dialog.
                                if (!subScriptionDWInfo.IsSubscribed) {
                                    // DWがサブスクリプションでない場合はエラーにする
                                    string errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_SUBSCRIPTION);
                                    MessageBox.Show(Parent, errMessage, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            else {
                                // A false result shows whatever message IsActivated set, which may
                                // be empty if it failed before setting one.
                                if (!IsActivated(ref errorMessage)) {
                                    MessageBox.Show(Parent, errorMessage, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // The registration tool also runs when activation fails,
                                    // before returning.
                                    exeDWVerReg();// ライセンスがまだ来てなかったら、起動遅延時間とATR情報を登録する
                                    return;
                                }
                            }
                        }
                        catch (Exception ex) {
                            // An exception in the licence checks is only logged, and startup
                            // continues to the dialogs below.
                            DevLog.WriteWarn(DevLog.ModMainForm, ex.HResult.ToString("x") + " : " + ex.Message + " : " + ex.StackTrace);

                        }

                    }

                    // These must run before the first form of the process is created.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // ライセンスがまだ来てなかったら、起動遅延時間とATR情報を登録する
                    exeDWVerReg();

                    // The full command line is logged for every mode that reaches this point,
                    // including button deletion.
                    DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_4 + Environment.CommandLine);

                    // ボタン登録からエントリ起動
                    if (cmdArray[1] == "dwdiset_main") {

                        // Index 5 is the first file path, and the files take indexes 5 through 5 +
                        // count - 1.
                        if (cmdArray.Length >= 6) {
                            // Main mode argument layout is 2 clone name, 3 folder, 4 file count
                            // and 5 onward file paths.
                            cloneName = cmdArray[2];
                            string trimedPath = cmdArray[3];
                            trimedPath = trimedPath.Trim();
                            // The folder is used only if it exists after trimming; otherwise
                            // dirpath stays empty and Init receives an empty folder.
                            if (Directory.Exists(trimedPath)) {
                                dirpath = trimedPath;
                            }
                            int FileCount = 0;
                            try {
                                // If the count does not parse, it stays 0, so no files are added
                                // even when paths are given.
                                FileCount = int.Parse(cmdArray[4].ToString());
                            }
                            catch {
                                DevLog.WriteErr(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_5);
                            }

                            // EntryForm receives the same files as FilePathAll, joined by '|'.
                            if (cmdArray[5] == null || cmdArray[5] == "") {
                                // An empty first path leaves both cmdFile and fileList empty,
                                // whatever the count says.
                                cmdFile = String.Empty;
                            }
                            else {
                                // A count larger than the number of path arguments throws
                                // IndexOutOfRange, which goes to the outer catch.
                                for (int n = 0; n < FileCount; n++) {
                                    // Example: a count of 2 with paths a and b at indexes 5 and 6
                                    // adds both, and cmdFile becomes a|b.
                                    fileList.Add(cmdArray[5 + n]);
                                }
                                cmdFile = String.Join("|", fileList);
                            }
                        }
                        else {
                            DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_6);
                        }

                        // Created even when the arguments are short, so Init runs with the empty
                        // defaults.
                        CFunctionManager functionManager = new CFunctionManager();

                        // A false result means a fatal error has already been shown to the user,
                        // so Main just returns.
                        if (!InitClass(functionManager, dirpath, fileList, cloneName)) {
                            return;
                        }

                        // When document preview is turned off, the properties are entered in one
                        // step without showing the dialog.
                        if(functionManager.UserConfigration().Config.NotPreviewDocument){
                            // The configuration checked here is the one InitUserConfig loaded for
                            // this clone name.
                            DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_10);

                            functionManager.StartOneButtonRegistration(Parent);
                        } else {
                            DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_7);

                            // FilePathAll carries the joined file list, and OrgDocPath comes from
                            // the manager that InitClass set up.
                            EntryForm entryForm = new EntryForm() {
                                FilePathAll = cmdFile,
                                CloneName = cloneName,
                                OrgDocPath = functionManager.OrgDocPath
                            };

                            // タブレット
                            if (Utility.IsTabletMode()) {
                                // In tablet mode the form is shown without the host window as
                                // owner.
                                entryForm.ShowDialog();
                            } else {
                                entryForm.ShowDialog(Parent);
                            }
                        }
                        // Ends the UI thread's message loop once the modal dialog or the one-step
                        // registration returns.
                        Application.ExitThread();
                    }
                    // ボタン登録設定からエントリ起動
                    else if (cmdArray[1] == "dwdiset_config") {
                        DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_8);
                        // Assumes at least three arguments; fewer throws into the outer catch.
                        cloneName = cmdArray[2];

                        // The settings dialog receives only the clone name; this mode makes no
                        // InitClass call.
                        UserSetting userSetting = new UserSetting() {
                            CloneName = cloneName,
                        };
                        userSetting.ShowDialog(Parent);
                        Application.ExitThread();
                    }
                    // ボタン登録削除実行
                    else if (cmdArray[1] == "dwdiset_buttonDelete") {
                        // Deletion runs without a dialog and without the version or licence
                        // checks, though the registration tool may still have run above.
                        cloneName = cmdArray[2];

                        UserConfigration configration = new UserConfigration();
                        configration.DeleteButtonInformation(cloneName);
                    }
                    else {
                        // An unknown mode is logged, and the process exits without any window.
                        DevLog.WriteInfo(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PROGRAM_OTHER_9);
                    }
                }
            }
            catch (Exception ex) {
                // Every exception escaping a mode, bad argument indexes included, ends here as a
                // logged warning, and the exit code is left as it was.
                DevLog.WriteWarn(DevLog.ModMainForm, ex.HResult.ToString("x") + " : " + ex.Message + " : " + ex.StackTrace);
            }
        }


        /// <summary>
        /// 親ウィンドウハンドルのラッパー。
        /// </summary>
        /// <value>
        /// 親ウィンドウのハンドル。
        /// </value>
        private static IWin32Window Parent {
            // Builds a new wrapper on every access, so each dialog looks up the host window again.
            // Without the host window there is no owner: Mono shows no message over a zero handle,
            // and the failure would pass over the licence check.
            get {
                WindowHandleWrapper wrapper = new WindowHandleWrapper("dwdesk");
                // A zero handle returns null, so MessageBox and ShowDialog fall back to having no
                // owner.
                return (wrapper.Handle == IntPtr.Zero) ? null : wrapper;
            }
        }


        /// <summary>
        /// DLをアクティベートしているか取得します。
        /// </summary>
        /// <param name="errMessage">エラー時に設定するエラーメッセージ。</param>
        /// <returns>
        /// アクティベートしていればtrue、そうでなければfalse。
        /// </returns>
        private static bool IsActivated(ref string errMessage) {
            bool ret = false;
            try {
                // The licence object is disposed before returning, after any message box it
                // triggered has closed.
                using (AppLicense appLicense = new AppLicense()) {

                    // オフラインか取得
                    var offline = getOffline();
                    // The mode is read once, and every branch below uses this value.
                    AppLicense.LicenseMode currentMode = appLicense.CurrentMode;

                    switch (currentMode) {
                        // A trial licence lets startup proceed without any message.
                        case AppLicense.LicenseMode.InTrial:
                            string.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.MESSAGE, appLicense.DaysLeft);
                            ret = true;
                            break;
                        case AppLicense.LicenseMode.Authorized:
                            // ソフト起動時オフラインモードで表示しない
                            if (offline != value_Offline_mode2) {
                                // An authorized licence can still warn about a near confirmation
                                // expiry, unless offline mode 2 is set.
                                MsgExpiredSoon(appLicense);
                            }

                            ret = true;
                            break;
                        case AppLicense.LicenseMode.AuthorizedAndStopped:
                            try {
                                // The reason-specific message is built first so it is ready both
                                // for the warning below and for the caller's error dialog.
                                errMessage = GetErrMsgReasonForStopFunctions(errMessage, appLicense);
                                // ソフト起動時オフラインモードで表示しない
                                if (appLicense.GetReasonForStopFunctions() == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsConfirmationExpired) {
                                    if (offline != value_Offline_mode2) {
                                        //使用OKだが再確認ディスク、PRD_MSG_LICENSE_CONFIRMATION_EXP満了のときはメッセージを出す
                                        MessageBox.Show(Parent, errMessage, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    // A confirmation-expired stop still lets the tool start, and
                                    // the warning is shown unless offline mode 2 is set.
                                    ret = true;
                                }
                                else {
                                    // Any other stop reason refuses startup, and the caller shows
                                    // errMessage.
                                    ret = false;
                                }
                            }
                            catch (Exception ex) {
                                // An exception here leaves ret false, so startup is refused.
                                DevLog.WriteWarn(DevLog.ModMainForm, ex.HResult.ToString("x") + " : " + ex.Message + " : " + ex.StackTrace);

                            }
                            break;
                        // Any other mode refuses to start with the generic licence error.
                        default:
                            string.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.LOGMESSAGE_3, currentMode);
                            errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_LICENSE);
                            break;
                    }
                }
            }
            catch (Exception) {
                // A failure while creating or querying the licence also returns false, with
                // errMessage unchanged.
                string.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.LOGMESSAGE_3, AppLicense.LicenseMode.Unexpected);
            }
            return ret;
        }

        /// <summary>
        /// ライセンスの有効期限間近のメッセージを出力します。
        /// </summary>
        /// <remarks>
        /// PRD_MSG_LICENSE_CONFIRMATION_EXP満了日までの残りが60日以内のとき、
        /// 残り日数を切り上げ計算してメッセージを表示します。
        /// </remarks>
        /// <param name="appLicense">ライセンス情報。</param>
        private static void MsgExpiredSoon(AppLicense appLicense) {
            try {
                //変数を定義
                long an32Length = GetUnixTime(DateTime.Now);
                // 満了日を取得
                int confirmationExpirationDate = appLicense.GetConfirmationExpirationDate();

                // A negative expiry date means there is none to report, so no message is shown.
                if (confirmationExpirationDate >= 0) {
                    // dif is seconds from now to the expiry date, both as Unix seconds. Example:
                    // 90,000 seconds left gives 90000 / 86400 = 1.04, which Ceiling rounds up to 2
                    // days.
                    double dif = confirmationExpirationDate - an32Length;
                    double rst = Math.Ceiling(dif / 60 / 60 / 24);

                    // 60日以内のときメッセージ表示
                    if (dif <= value_ExpirationSeconds) {
                        // The check compares raw seconds, so exactly 5,184,000 seconds still shows
                        // the message with 60 days; a date already passed gives a zero or negative
                        // day count and is shown as well.
                        string message = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.MESSAGE, rst);

                        MessageBox.Show(Parent, message, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// 機能停止理由に応じたエラーメッセージを取得します。
        /// </summary>
        /// <param name="errMessage">現在のエラーメッセージ。</param>
        /// <param name="appLicense">ライセンス情報。</param>
        /// <returns>エラーメッセージ。</returns>
        private static string GetErrMsgReasonForStopFunctions(string errMessage, AppLicense appLicense) {
            try {
                // Reasons not listed here return the incoming message unchanged.
                switch (appLicense.GetReasonForStopFunctions()) {
                    // Each known reason maps to its own resource message.
                    case AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsRevoked:
                        errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_REVOKED);
                        break;
                    case AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsLockCodeInvalid:
                        errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_LOCK_CODE_INVALID);
                        break;
                    case AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsExpired:
                        errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_EXPIRED);
                        break;
                    case AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsConfirmationExpired:
                        errMessage = String.Format(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRG_MSG_ERR_CONFIRMATION_EXPIRED);
                        break;
                }
            }
            catch (Exception ex) {
                // A failure while reading the reason returns the incoming message unchanged.
                DevLog.WriteWarn(DevLog.ModMainForm, ex.HResult.ToString("x") + " : " + ex.Message + " : " + ex.StackTrace);
            }
            return errMessage;
        }

        /// <summary>
        /// AppLicense GetUnixTime
        /// </summary>
        /// <param name="targetTime"></param>
        /// <returns></returns>
        public static long GetUnixTime(DateTime targetTime) {
            // UTCに変換
            targetTime = targetTime.ToUniversalTime();

            // UNIX EPOCH からの経過時間を秒単位で取得
            return (long)(targetTime - UNIX_EPOCH).TotalSeconds;
        }

        /// <summary>
        /// 共通部分
        /// </summary>
        /// <returns></returns>
        private static bool InitClass(CFunctionManager functionManager, string dirpath, List<String> fileList, string cloneName) {
            UInt64 errorCode = 0;

            // InitClassの初期化
            errorCode = functionManager.Init(dirpath, fileList);
            if (CResultCommon.GetErrorLevel(errorCode) != 0) {
                DevLog.WriteErr(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.ENTRYFORM_OTHER_2);
                functionManager.ShowErrorCheckMessage(errorCode, Parent, false);
                // Error levels below 7 are reported but do not stop the launch; level 7 and above
                // abort.
                if (CResultCommon.GetErrorLevel(errorCode) >= 7) {
                    return false;
                }
            }

            // Runs even after a non-fatal Init error, so the user configuration is always loaded
            // when startup proceeds.
            errorCode = functionManager.InitUserConfig(cloneName);
            // A configuration error below level 7 is shown, but the dialog still opens with
            // whatever configuration was loaded.
            if (CResultCommon.GetErrorLevel(errorCode) != 0) {
                DevLog.WriteErr(DevLog.ModMainForm, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.ENTRYFORM_OTHER_3);
                functionManager.ShowErrorCheckMessage(errorCode, Parent, false);
                if (CResultCommon.GetErrorLevel(errorCode) >= 7) {
                    return false;
                }
            }

            // Reached only when neither step reported level 7 or above.
            return true;
        }

        /// <summary>
        ///  ライセンスがまだ来てなかったら、起動遅延時間とATR情報を登録する
        /// </summary>
        private static void exeDWVerReg() {
            try {
                // activatorフォルダのDWVerRegBG.exeを直接呼び出して起動する
                // 管理者権限が必要（管理者として実行で動くようにapplication.manifest）を編集。
                if (!string.IsNullOrEmpty(getDWActPath())) {
                    // The tool runs only when the registered edition, version and language differ
                    // from the current install.
                    if (!checkDDIEVer()) {
                        // The previous cursor is saved so it can be restored after the tool exits.
                        Cursor tmp = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;

                        // カレントディレクトリの退避
                        var curentDirPath = Directory.GetCurrentDirectory();

                        // The tool starts from its own folder as the working directory; the
                        // previous directory is restored after it exits.
                        Directory.SetCurrentDirectory(getDWActPath());
                        // The executable path is the activator path followed directly by the file
                        // name with no separator, so ActivatorPath must end with a backslash.
                        Process p = new Process() {
                            StartInfo = { FileName = getDWActPath() + "DWVerRegBG.exe", CreateNoWindow = true, Arguments = "5 0" },
                        };
                        p.Start();
                        // Blocks until the tool exits, with a wait cursor shown.
                        p.WaitForExit();

                        // カレントディレクトリの復帰
                        Directory.SetCurrentDirectory(curentDirPath);

                        // If Start or a directory change throws, the catch below logs it, and the
                        // working directory and cursor are not restored.
                        Cursor.Current = tmp;
                    }
                }
            }

            catch (Exception ex) {
                DevLog.WriteWarn(DevLog.ModMainForm, ex.HResult.ToString("x") + " : " + ex.Message + " : " + ex.StackTrace);
            }
        }


        ///*******************************************************************************
        ///関数名 getTrialVersionReg
        ///機能　 ライセンスのお試しかどうかをレジストリ情報(TrialVersion)から取得する
        ///戻り値 TrialVersion  　0:製品版[記録]、1:製品版[お試し中]、-1:取得できない
        /// ******************************************************************************
        private static int getTrialVersionReg() {
            // Returns -1 only when SystemInfo is absent; a present key without TrialVersion throws
            // from the cast.
            int installPath = -1;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false)) {
                if (key == null) {
                    return installPath;
                }
                installPath = (int)key.GetValue(value_Trial_version);
            }

            return installPath;
        }

    }
}
