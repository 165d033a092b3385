/*
 * Starts the search window for a folder named on the command line, after a chain of checks that
 * can each end the program. A named mutex allows one running instance; a second start brings the
 * first one forward and exits. Next come the host version check and a subscription or licence
 * check, and the results of both decide whether startup goes on. Registry readers under the
 * product keys supply the edition, language, version and offline values that the licence and
 * version-registration steps compare. Four command-line arguments are then checked, the main form
 * is centred over the host window when one is found, and it runs modally, with exceptions in Main
 * logged rather than shown.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualBasic;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;
using System.Threading;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Common;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Holds only static members; the static constructor below runs before Main, so its culture
    /// setting is in place before any resource string is read.
    /// </summary>
    static class Program
    {
        #region ASSEMBLYGUID
        /// <summary>
        /// Name of the machine-wide mutex that marks a running instance; a start that cannot take
        /// it activates the earlier process instead of opening a second window.
        /// </summary>
        const string AssemblyGuid = "D90FB6B7-5D5A-4B46-8E36-400B3AF82020";
        #endregion ASSEMBLYGUID

        #region User32.dll
        /// <summary>
        /// These window functions are used by WakeupWindow to restore and raise the main window of
        /// the instance that already holds the mutex.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, uint nCmdShow);

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, uint nCmdShow);

        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);
        #endregion

        #region 定数
        /// <summary>
        /// Show commands for ShowWindow and ShowWindowAsync; WakeupWindow passes SW_RESTORE, which
        /// returns a minimized window to its normal size and position.
        /// </summary>
        private const uint SW_RESTORE = 9;
        private const uint SW_SHOWNORMAL = 1;
        private const uint SW_SHOW = 5;


        //レジストリ(DWDIE)
        private const string key_Entry = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry";
        /// <summary>
        /// SystemInfo is always opened under LocalMachine, while VersionRegistration is opened
        /// under CurrentUser in checkDDIEVer, so the recorded version is per user and the installed
        /// one is per machine.
        /// </summary>
        private const string key_Entry_systeminfo = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\SystemInfo";
        private const string key_Entry_version = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\VersionRegistration";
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

        //レジストリ(オフライン)
        private const string value_Edition_vol = "VOL";
        /// <summary>
        /// getEdition returns VOL, ACT or SUB for ProductType 0, 1 and 2, and returns TRIAL in
        /// place of ACT when the trial flag is set.
        /// </summary>
        private const string value_Edition_act = "ACT";
        private const string value_Edition_sub = "SUB";
        /// <summary>
        /// Read by getOffline from key_Entry; IsActivated compares it against value_Offline_mode2
        /// to decide whether licence dialogs are shown.
        /// </summary>
        private const string value_Offline = "Offline";

        //レジストリ(サブスク)
        private const string value_Edition_newsub = "NEW_SUB";
        /// <summary>
        /// NEW_SUB is what getEdition returns for ProductType 3 and for any value it does not list.
        /// </summary>
        private const string value_Edition_trial = "TRIAL";
        /// <summary>
        /// These codes form the index table in getLanguage, where the stored number picks the code
        /// by its position.
        /// </summary>
        private const string value_Language_jp = "JP";
        private const string value_Language_eng = "ENG";
        private const string value_Language_kor = "KOR";
        private const string value_Language_sc = "SC";
        private const string value_Language_tc = "TC";
        private const string value_Language_thi = "THI";
        private const string value_Language_vie = "VIE";
        /// <summary>
        /// The empty code sits at index 6 of that table, so a stored 6 maps to no language, the
        /// same as a missing key.
        /// </summary>
        private const string value_Language_none = "";

        //トライアル
        private const int value_Trial = 1;

        // ライセンス
        private const int value_Licensed = 0;
        /// <summary>
        /// MsgExpiredSoon warns once this many seconds or fewer are left: 60 days × 86400 seconds =
        /// 5184000.
        /// </summary>
        private const int value_ExpirationSeconds = 5184000; // 60日分(秒数)

        //オフライン分類
        private const int value_Offline_mode2 = 2;

        // UnixTimeに変換するための基準値
        private static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        /// <summary>
        /// Copies the thread's formatting culture name into its UI culture, so resource lookups
        /// follow the OS culture for the rest of the run.
        /// </summary>
        static Program()
        {
            //OSで設定されているカルチャ情報を継承する
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
        }
        #endregion

        #region DWVerの情報取得

        /// <summary>
        /// Returns InstallPath from key_Entry, or empty when the key is absent; when the key exists
        /// but the value does not, the cast yields null.
        /// </summary>
        private static string getDWVerReg()
        {
            string DWPath = string.Empty;

            // With writable set to false the key opens read-only, and OpenSubKey returns null
            // rather than throwing when the key is absent.
            using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry, false))
            {
                if (rkey_Entry == null)
                {
                    return string.Empty;
                }
                DWPath = (string)rkey_Entry.GetValue(value_Install_path);
            }

            return DWPath;
        }

        /// <summary>
        /// Maps ProductType to the edition code that checkDDIEVer compares. A missing key_Entry
        /// gives an empty string. Example: ProductType 1 with TrialVersion 1 under SystemInfo gives
        /// TRIAL, and with any other TrialVersion it gives ACT.
        /// </summary>
        private static string getEdition()
        {
            string edition = "";
            using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry, false))
            {
                if (rkey_Entry == null)
                {
                    return edition;
                }

                // The value is unboxed as int, so it must be stored as a DWORD; a missing or
                // differently typed value throws to the caller.
                int type =  (int)rkey_Entry.GetValue(value_Poduct_type);
                switch (type)
                {
                    case 0:
                        edition = value_Edition_vol;
                        break;
                    case 1:
                        edition = value_Edition_act;
                        using (RegistryKey rkey_Version = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false))
                        {
                            // TRIAL needs both the SystemInfo key and a TrialVersion equal to
                            // value_Trial; if the key is absent the result stays ACT.
                            if (rkey_Version != null && (int)rkey_Version.GetValue(value_Trial_version) == value_Trial )
                            {
                                edition = value_Edition_trial;
                            }
                        }
                        break;
                    case 2:
                        edition = value_Edition_sub;
                        break;
                    case 3:
                        edition = value_Edition_newsub;
                        break;
                    default:
                        edition = value_Edition_newsub;
                        break;
                }
            }

            return edition;
        }

        /// <summary>
        /// Turns the numeric Language value under SystemInfo into a code by its index. Example: 0
        /// gives JP, 1 and 2 both give ENG, 7 gives THI. Values below 0 or above 8 leave the result
        /// empty.
        /// </summary>
        private static string getLanguage()
        {
            string language = "";
            using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false))
            {
                if (rkey_Entry == null)
                {
                    return language;
                }

                int type = (int)rkey_Entry.GetValue(value_Language);
                string[] list = {value_Language_jp ,value_Language_eng, value_Language_eng, value_Language_kor, value_Language_sc, value_Language_tc, value_Language_none, value_Language_thi, value_Language_vie };
                if (type >= 0 && type < list.Length)
                {
                    language = list[type];
                }

            }

            return language;
        }

        /// <summary>
        /// Returns true only when the edition, version and language last recorded for the current
        /// user equal those derived now from the machine keys. A missing key on either side gives
        /// false, so exeDWVerReg then runs the registration tool.
        /// </summary>
        private static bool checkDDIEVer()
        {
            bool ret = false;
            using (RegistryKey rkey_Entry = Registry.CurrentUser.OpenSubKey(key_Entry_version, false))
            {
                if (rkey_Entry == null)
                {
                    return ret;
                }

                // Read as strings; a missing value is null, and null never equals the derived
                // string, so the check fails.
                string Edition = (string)rkey_Entry.GetValue(value_Edition);
                string Language = (string)rkey_Entry.GetValue(value_Language);
                string Version = (string)rkey_Entry.GetValue(value_Version);

                using (RegistryKey rkey_Version = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false))
                {

                    if (rkey_Version == null)
                    {
                        return ret;
                    }
                    int Major = (int)rkey_Version.GetValue(value_Major_version);
                    int Minor = (int)rkey_Version.GetValue(value_Minor_version);
                    int Patch = (int)rkey_Version.GetValue(value_Patch_version);

                    string edition = getEdition();
                    // Example: Major 3, Minor 1 and Patch 0 form "3.1.0", which must equal the
                    // stored Version exactly, with no padding or extra parts.
                    string dwver = Major + "." + Minor + "." + Patch;
                    string language = getLanguage();

                    if (Edition == edition && Version == dwver && Language == language)
                    {
                        ret = true;
                    }

                }
            }
            return ret;
        }

        /// <summary>
        /// Returns ActivatorPath from key_Entry, or empty when the key is absent. exeDWVerReg
        /// appends the tool's file name directly to this path, so the stored path has to end with a
        /// separator.
        /// </summary>
        private static string getDWActPath()
        {

            string DWActPath = string.Empty;

            using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry, false))
            {
                if (rkey_Entry == null)
                {
                    return string.Empty;
                }
                DWActPath = (string)rkey_Entry.GetValue(value_Activator_path);
            }
            return DWActPath;
        }

        /// <summary>
        /// Runs the registration tool from the activator folder only when an activator path exists
        /// and the recorded version no longer matches. It blocks until the tool exits. Any
        /// exception is logged and swallowed, so Main goes on either way.
        /// </summary>
        private static void exeDWVerReg()
        {
            try
            {
                if (!string.IsNullOrEmpty(getDWActPath()))
                {
                    if (checkDDIEVer() == false)
                    {
                        Cursor PreCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;

                        // The working directory is saved and then set to the activator folder for
                        // the tool's run, and put back after the tool exits.
                        string current = Directory.GetCurrentDirectory();

                        Directory.SetCurrentDirectory(getDWActPath());

                        Process Proc = new Process();

                        Proc.StartInfo.FileName = getDWActPath() + "DWVerRegBG.exe";
                        Proc.StartInfo.CreateNoWindow = true;
                        Proc.StartInfo.Arguments = "5 0";
                        Proc.Start();
                        // Waiting here means the tool has finished before Main reads anything
                        // further or shows a form.
                        Proc.WaitForExit();

                        Directory.SetCurrentDirectory(current);

                        Cursor.Current = PreCursor;
                    }
                }
            }
            catch (Exception ex)
            {
                DevLog.WriteWarn(DevLog.ModMainForm, string.Format("{0:x} : {1} : {2}", ex.HResult, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Returns -1 when the SystemInfo key is absent, a value kept apart from any stored trial
        /// flag.
        /// </summary>
        private static int getTrialVersionReg()
        {
            int ret = -1;
            using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry_systeminfo, false))
            {
                if (rkey_Entry == null)
                {
                    return ret;
                }
                ret = (int)rkey_Entry.GetValue(value_Trial_version);
            }

            return ret;
        }

        /// <summary>
        /// Unlike the other readers, it turns any failure, such as a missing or non-integer Offline
        /// value, into 0. Only a stored 2 changes IsActivated, where it suppresses the expiry
        /// dialogs.
        /// </summary>
        private static int getOffline()
        {
            int ret = 0;
            try
            {
                using (RegistryKey rkey_Entry = Registry.LocalMachine.OpenSubKey(key_Entry, false))
                {
                    if (rkey_Entry == null)
                    {
                        return ret;
                    }
                    ret = (int)rkey_Entry.GetValue(value_Offline);
                }
            }
            catch (Exception)
            {
                ret = 0;
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            DevLog.WriteInfo(DevLog.ModMainForm, "Main() start");
            try
            {
                // The mutex is created unowned, and WaitOne(0) tries to take it without waiting,
                // so false means another process already holds it.
                using (Mutex m = new Mutex(false, AssemblyGuid))
                {
                    #region 2重起動チェック
                    if (!m.WaitOne(0, false))
                    {
                        // When no matching process is found, for example one started from another
                        // folder, only the log entry is written before returning.
                        Process prevProcess = GetPreviousProcess();
                        if (prevProcess != null)
                        {
                            // 既に起動しているプロセスを画面の最前面に表示する
                            WakeupWindow(prevProcess.MainWindowHandle);
                            Interaction.AppActivate(prevProcess.Id);
                        }
                        string msg = Resources.LOGMESSAGE_1;
                        DevLog.WriteInfo(DevLog.ModMainForm, msg);
                        return;
                    }
                    #endregion
                    #region DW確認メイン画面起動チェック
                    if (!Utility.IsInstalledDW(ConstData.SupportedVersionMin))
                    {
                        string msg = Resources.LOGMESSAGE_2;
                        DevLog.WriteWarn(DevLog.ModMainForm, msg);
                        string errMessage = string.Format(Resources.PRG_MSG_ERR_VERSION, ConstData.SupportedVersionMin);
                        MessageBox.Show(Parent, errMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    #endregion

                    #region DW本製品サブスク確認(DW + L(1,2) > DW(ERR) + L(1,2) > DW + L(3,4))
                    try
                    {
                        //DWDIEのサブスク確認
                        string errMessage = string.Empty;
                        // When this product is subscription-based, the host product's subscription
                        // decides. Otherwise the local licence check in IsActivated decides.
                        InstallInfo di = new InstallInfo(ConstData.ProductKey);
                        if (di.IsSubscribed)
                        {
                            //SymeDorのサブスク確認(DWがフリー[新規インストール直後]の場合はDW(FX)側で再確認)
                            InstallInfo dw = new InstallInfo(ConstData.ProductDWKey);
                            // An empty InstallPath under the first host key means no install is
                            // registered there, so the FX key is read instead.
                            if (string.IsNullOrEmpty(dw.InstallPath))
                            {
                                dw = new InstallInfo(ConstData.ProductDWKey_FX);
                            }
                            if (!dw.IsSubscribed)
                            {
                                errMessage = string.Format(Resources.PRG_MSG_ERR_SUBSCRIPTION);
                                MessageBox.Show(Parent, errMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        else
                        {
                            //編集支援本体のサブスクでない場合
                            if (!IsActivated(ref errMessage))
                            {
                                MessageBox.Show(Parent, errMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                //オフラインのライセンス確認がNGの時にバージョンレジストリを更新
                                exeDWVerReg();
                                return;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // An exception anywhere in the subscription and licence checks is only
                        // logged, and startup continues to the main form.
                        DevLog.WriteWarn(DevLog.ModMainForm, string.Format("{0:x} : {1} : {2}", ex.HResult, ex.Message, ex.StackTrace));
                    }
                    #endregion

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    //DWバージョン変更時に自動更新
                    exeDWVerReg();

                    #region 起動時コマンドライン引数チェック
                    // GetCommandLineArgs puts the executable path at index 0. Indexes 1 to 4 must
                    // be the marker "dwdis_main", the target folder, the send-log path and a 0 or
                    // 1 flag. Any other shape ends the program with only a log entry.
                    string[] args = Environment.GetCommandLineArgs();
                    string targetFolder = string.Empty;
                    string sendLogPath = string.Empty;
                    DevLog.WriteInfo(DevLog.ModMainForm, Resources.PROGRAM_OTHER_4 + Environment.CommandLine);

                    if (args[1] != "dwdis_main")
                    {
                        DevLog.WriteInfo(DevLog.ModMainForm, Resources.PROGRAM_OTHER_5);
                        return;
                    }
                    if (args.Length != 5)
                    {
                        DevLog.WriteInfo(DevLog.ModMainForm, string.Format(Resources.PROGRAM_OTHER_6, args.Length));
                        return;
                    }
                    targetFolder = args[2].Trim();

                    // The comparison ignores case and trailing backslashes, so "C:\Desk\" and
                    // "c:\desk" count as the same folder, and the desk root itself is refused as a
                    // target.
                    if (string.Compare(targetFolder.TrimEnd('\\'), XdwDeskInformation.GetDeskRootPath().TrimEnd('\\'), true) == 0)
                    {
                        MessageBox.Show(Parent, Resources.PRG_MSG_ERR_ROOT_FOLDER, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    sendLogPath = args[3];
                    if (args[4].Equals("0") == false && args[4].Equals("1") == false)
                    {
                        DevLog.WriteInfo(DevLog.ModMainForm, Resources.PROGRAM_OTHER_7);
                        return;
                    }
                    // Only "1" turns on automatic window moving; "0" was already checked as the
                    // only other accepted value.
                    bool isAutoMoveWindow = (args[4].Equals("1") == true);

                    // The desk's link folder is refused in the same way, comparing
                    // case-insensitively and without a trailing backslash.
                    string wcheck = System.IO.Path.Combine(XdwDeskInformation.GetDeskRootPath(), Utility.GetDWDeskLinkFolerPath());
                    wcheck = wcheck.TrimEnd('\\');
                    if (string.Compare(targetFolder.TrimEnd('\\'), wcheck, true) == 0)
                    {
                        string errMessage = Resources.PRG_MSG_ERR_LINK_FOLDER;
                        MessageBox.Show(Parent, errMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    #endregion

                    DevLog.WriteInfo(DevLog.ModMainForm, Resources.PROGRAM_OTHER_8);
                    DwdisMainForm main_form = new DwdisMainForm(targetFolder, sendLogPath, isAutoMoveWindow);

                    #region メインウィンドウ起動位置・画面設定

                    // The form is placed only outside tablet mode; in tablet mode its own start
                    // position is kept.
                    if (!Utility.IsTabletMode())
                    {
                        int pw = 0;
                        int ph = 0;
                        int fw = main_form.Right - main_form.Left;
                        int fh = main_form.Bottom - main_form.Top;
                        RECT rect = new RECT
                        {
                            left = -1,
                            top = -1,
                            right = -1,
                            bottom = 1
                        };
                        // Parent looks up the host window each time it is read, so the check and
                        // the GetWindowRect call each make their own lookup.
                        if (Parent != null)
                        { 
                            GetWindowRect(Parent.Handle, ref rect);
                            // Centres the form on the host window. Example: a host at left 100 and
                            // 800 wide, with a form 400 wide, gives 100 + 400 − 200 = 300.
                            // Negative results are clamped to 0.
                            pw = rect.left + (rect.right - rect.left) / 2 - (fw / 2);
                            ph = rect.top + (rect.bottom - rect.top) / 2 - (fh / 2);
                            // 位置指定する時は必須
                            // これがないと、Leftプロパティが無効になる
                            main_form.StartPosition = FormStartPosition.Manual;

                            main_form.Left = pw > 0 ? pw : 0;
                            main_form.Top = ph > 0 ? ph : 0;
                        }
                        else
                        {
                            // With no host window found, Windows Forms centres the form on the
                            // screen instead.
                            main_form.StartPosition = FormStartPosition.CenterScreen;
                        }
                    }
                    #endregion

                    // ShowDialog blocks until the form closes; ExitThread then ends this thread's
                    // message loop before the mutex is disposed.
                    main_form.ShowDialog();
                    Application.ExitThread();
                }
            }
            catch (Exception ex)
            {
                DevLog.WriteWarn(DevLog.ModMainForm, string.Format("{0:x} : {1} : {2}", ex.HResult, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// The field order matches the Win32 RECT that GetWindowRect fills: left, top, right and
        /// bottom in screen coordinates.
        /// </summary>
        struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);

        private static IWin32Window Parent
        {
            get
            {
                // Without the host window there is no owner: Mono shows no message over a zero
                // handle, and the failure would pass over the licence check.
                Common.WindowHandleWrapper wrapper = new Common.WindowHandleWrapper("dwdesk");
                return (wrapper.Handle == IntPtr.Zero) ? null : wrapper;
            }
        }

        /// <summary>
        /// 製品アクティベーションしてあるかどうかを返します
        /// </summary>
        /// <param name="errMessage">エラーが発生した原因</param>
        /// <returns>アクティベーションしていればtrue。そうでなければfalseです</returns>
        private static bool IsActivated(ref string errMessage)
        {
            // Returns true for trial, for authorized, and for authorized-but-stopped when the
            // reason is only a passed confirmation deadline. Every other mode returns false with
            // errMessage set from resources. An exception before result is set leaves it false.
            bool result = false;
            try
            {
                using (AppLicense license = new AppLicense())
                {
                    // Offline mode 2 hides the expiry dialogs below without changing the result.
                    int offlineMode = getOffline();

                    switch (license.CurrentMode)
                    {
                        case AppLicense.LicenseMode.InTrial:
                            string msg = string.Format(Resources.MESSAGE, license.DaysLeft);                            
                            result = true;
                            break;
                        case AppLicense.LicenseMode.Authorized:
                            // An authorized licence always passes, and the near-expiry warning is
                            // checked only when not in offline mode 2.
                            if (offlineMode != value_Offline_mode2)
                            {
                                MsgExpiredSoon(license);
                            }
                            result = true;
                            break;
                        case AppLicense.LicenseMode.AuthorizedAndStopped:
                            {
                                try
                                {
                                    // errMessage is filled before deciding, so the warning text
                                    // below and the caller's error dialog both use the
                                    // reason-specific message.
                                    errMessage = GetErrMsgReasonForStopFunctions(errMessage, license);

                                    // Only ConfirmationExpired lets startup go on; any other stop
                                    // reason returns false, and Main shows errMessage and exits.
                                    if (license.GetReasonForStopFunctions() == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsConfirmationExpired)
                                    {
                                        if (offlineMode != value_Offline_mode2)
                                        {
                                            MessageBox.Show(Parent, errMessage, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        result = true;
                                    }
                                    else
                                    {
                                        result = false;
                                    }
                                }
                                catch(Exception ex)
                                {
                                    DevLog.WriteWarn(DevLog.ModMainForm, string.Format("{0:x} : {1} : {2}", ex.HResult, ex.Message, ex.StackTrace));
                                }
                                break;
                            }
                        default:
                            // Any unlisted mode fails with the generic licence message.
                            string msg2 = string.Format(Resources.LOGMESSAGE_3, license.CurrentMode);
                            errMessage = string.Format(Resources.PRG_MSG_ERR_LICENSE);
                            break;
                    }
                }
            }
            catch
            {
                string msg = string.Format(Resources.LOGMESSAGE_3, AppLicense.LicenseMode.Unexpected);
            }
            return result;
        }

        /// <summary>
        /// メソッド名 : MsgExpiredSoon
        /// 引数       : appLicense
        /// 戻値       : なし
        /// 説明       : 認証期限が迫っているときは警告メッセージを表示する。
        /// </summary>
        private static void MsgExpiredSoon(AppLicense appLicense)
        {
            try
            {
                // Both values are seconds since 1970 in UTC. A negative expiration date means none
                // is set, and no warning is shown. Example: 864001 seconds left gives
                // Math.Ceiling(10.0000116) = 11 days in the message.
                long unixTime = GetUnixTime(DateTime.Now);

                // UnixTimeから認証期限までの日数を計算
                int ExpirationDate = appLicense.GetConfirmationExpirationDate();
                if (ExpirationDate >= 0)
                {
                    double timeLeft = ExpirationDate - unixTime;
                    double daysLeft = Math.Ceiling(timeLeft / 60 / 60 / 24);

                    if (timeLeft <= value_ExpirationSeconds)
                    {
                        // 認証期限が残りVALUE_EXPIRATION_SECONDS秒の時
                        string mes = string.Format(Resources.MESSAGE, daysLeft);
                        MessageBox.Show(Parent, mes, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps each of four stop reasons to its resource message. Any other reason, or an
        /// exception while reading it, returns the incoming errMessage unchanged.
        /// </summary>
        private static string GetErrMsgReasonForStopFunctions(string errMessage, AppLicense appLicense)
        {
            try
            {
                AppLicense.ReasonForStopFunctions reasonForStopFunctions = appLicense.GetReasonForStopFunctions();
                if (reasonForStopFunctions == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsRevoked)
                {
                    //(1)	認証期限に達しているにも関わらず認証報告をしていない
                    errMessage = string.Format(Resources.PRG_MSG_ERR_REVOKED);
                }
                else if (reasonForStopFunctions == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsLockCodeInvalid)
                {
                    //(2)	ロックコードが不正と判定できる
                    errMessage = string.Format(Resources.PRG_MSG_ERR_LOCK_CODE_INVALID);
                }
                else if (reasonForStopFunctions == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsExpired)
                {
                    //(3)	認証機能の利用期限の切れ
                    errMessage = string.Format(Resources.PRG_MSG_ERR_EXPIRED);
                }
                else if (reasonForStopFunctions == AppLicense.ReasonForStopFunctions.ReasonForStopFunctionsConfirmationExpired)
                {
                    //(4)	認証期限の切れ
                    errMessage = string.Format(Resources.PRG_MSG_ERR_CONFIRMATION_EXPIRED);
                }
            }
            catch(Exception ex)
            {
                DevLog.WriteWarn(DevLog.ModMainForm, string.Format("{0:x} : {1} : {2}", ex.HResult, ex.Message, ex.StackTrace));
            }

            return errMessage;
        }

        /// <summary>
        /// Unixタイムを返す処理
        /// </summary>
        /// <param name="targetTime"></param>
        /// <returns></returns>
        public static long GetUnixTime(DateTime targetTime)
        {
            // UNIX_EPOCH has Kind Unspecified and is treated as UTC, so targetTime is converted
            // first; a Local or Unspecified value is shifted by the local offset. The cast drops
            // fractional seconds, so 1970-01-02 00:00:00.9 UTC gives 86400.
            targetTime = targetTime.ToUniversalTime();

            //與えられた日付をUnixTimeに変換
            return (long)(targetTime - UNIX_EPOCH).TotalSeconds;
        }

        /// <summary>
        /// 起動している画面を画面の最前面に表示する
        /// </summary>
        /// <param name="hWnd">表示するプロセスのウィンドウハンドル</param>
        public static void WakeupWindow(IntPtr hWnd)
        {
            // A minimized window is first restored asynchronously. ShowWindow then restores it
            // again synchronously, and SetForegroundWindow raises it.
            if (IsIconic(hWnd))
            {
                // 表示するプロセスが最小化されているときは
                // 表示するプロセスを元に戻す
                ShowWindowAsync(hWnd, SW_RESTORE);
            }

            ShowWindow(hWnd, SW_RESTORE);

            // 表示するプロセスを前面に移動する
            SetForegroundWindow(hWnd);
        }

        /// <summary>
        /// 同名のプロセスのうち、現在のプロセスを除いた
        /// プロセスの中で最初に見つかったものを返す
        /// </summary>
        /// <returns>見つかったプロセス。
        /// 同名のプロセスのうち、現在のプロセスを除いたものがないときはnull</returns>
        public static Process GetPreviousProcess()
        {
            // 現在のプロセスを取得
            Process curProcess = Process.GetCurrentProcess();

            // メインモジュールのファイル名が一致するプロセスを取得
            foreach (Process p in Process.GetProcessesByName(curProcess.ProcessName))
            {
                // Skips this process by id and then matches on the full executable path, ignoring
                // case, so a same-named program from another folder is never returned.
                if (p.Id != curProcess.Id)
                {
                    if (string.Compare(p.MainModule.FileName, curProcess.MainModule.FileName, true) == 0)
                    {
                        // 同じファイルのプロセスが他にあった時は、そのプロセスを返す
                        return p;
                    }
                }
            }

            // 同じファイルのプロセスがなかったときはnullを返す
            return null;
        }
    }
}
