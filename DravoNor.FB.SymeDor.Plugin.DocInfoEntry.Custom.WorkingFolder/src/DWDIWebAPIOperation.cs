/*
 * Runs one web API operation at a time on a worker thread and turns its outcome into an HRESULT
 * and, where needed, a message box. StartOperationWithAuth makes sure an AuthManager token exists,
 * running GetUserInfo to log in when it does not, and then calls Run or RunWithoutCancelForm. Run
 * starts SubTreadProc, which calls the subtype's DoWork, while the calling thread polls in Watch
 * for a user cancel or an elapsed time limit and reaches CancelSoap if either occurs. Once the
 * worker ends, ShowError maps result to a message. Credentials load from the registry the first
 * time the class is used, and timeouts are read on demand and cached; these, the server object,
 * the options, the flags and the logged-in cabinet list are all static and shared by every
 * operation.
 */
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Globalization;

using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;

using System.Reflection;

using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Threading;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// 実際の処理内容を記述するクラスのスーパークラスです。
    /// </summary>
    public abstract class DWDIWebAPIOperation : wfolderCommunicationModel.IProgressEvent,
        IDisposable, IWorkingFolderRegister
    {
        /// <summary>
        /// Implemented by each concrete operation and called only from SubTreadProc on the worker
        /// thread. It reports failure by throwing, and a COMException's ErrorCode becomes the
        /// HRESULT that Run returns.
        /// </summary>
        protected abstract void DoWork();

        // 戻り値はHRESULT固定
        private int result = 0;

        /// <summary>
        /// Set only by the constructor that takes a DWDIUrlInfo. CheckInfo and IsLogin read its
        /// CabinetID.
        /// </summary>
        private DWDIUrlInfo urlInfo;

        /// <summary>
        /// webapi通信 Logのフォルダパス
        /// </summary>
        private static string logFolderPath = @"C:\Log";

        /// <summary>
        /// WebAPI識別情報
        /// </summary>
        private static CommunicationOptions webapiOptions;

        /// <summary>
        /// WebAPI通信サーバ
        /// </summary>
        private static WFServer webapiServer = new WFServer();
        /// <summary>
        /// Dispose済みかどうか
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Static list shared by every operation; the getter returns the live list rather than a
        /// copy, so callers add and clear entries on it directly.
        /// </summary>
        public static List<string> HasMoveFileList
        {
            get { return DWDIWebAPIOperation.hasMoveFileList; }
        }

        /// <summary>
        /// ページが無いファイルのリスト
        /// </summary>
        public static List<string> NoPageFileList
        {
            // Returns the same shared list instance on each call, so changes made through it are
            // seen by all operations.
            get { return DWDIWebAPIOperation.noPageFileList; }
        }

        #region レジストリ取得

        /// <summary>
        /// ネットワーク経由でファイルをキャビネットにプッシュする通信のタイムアウト秒[ミリ秒] 
        /// </summary>
        private static int m_THREAD_TIMEOUT = -1;
        /// <summary>
        /// Limit in milliseconds that Watch uses for the PushFile subtype. It is computed on the
        /// first read and cached in m_THREAD_TIMEOUT, whose starting value of -1 marks it as not
        /// yet read.
        /// </summary>
        private static int THREAD_TIMEOUT
        {
            get
            {
                //レジストリから値を取得
                if (m_THREAD_TIMEOUT < 0)
                {
                    // A missing key or a missing value yields the 7200-second default.
                    m_THREAD_TIMEOUT = ReadRegisterInt(DWDIRegisterInfo.subKey, Thread_TimeOut, THREAD_TIMEOUT_DEFAULT_SECOND);

                    // A value equal to the default is taken as plain seconds, so 7200 becomes
                    // 7,200,000 ms with no retry factor and no added operation time.
                    if (m_THREAD_TIMEOUT == THREAD_TIMEOUT_DEFAULT_SECOND)
                    {
                        m_THREAD_TIMEOUT = m_THREAD_TIMEOUT * 1000;//ミリ秒に変換
                        return m_THREAD_TIMEOUT;
                    }
                    else
                    {
                        //リトライ時間=[タイムアウトの時間 * リトライ回数]ミリ秒 + [他の処理のタイムアウトの時間]ミリ秒
                        int retryTimes = RetryTimes;

                        // Any other value is multiplied by the retry count, and the
                        // other-operation timeout is added: 600 s with 2 retries and the 1800 s
                        // default gives 600*1000*2 + 1,800,000 = 3,000,000 ms.
                        m_THREAD_TIMEOUT = m_THREAD_TIMEOUT * 1000 * retryTimes + ThreadOtherOperationTimeOut;

                        return m_THREAD_TIMEOUT;
                    }
                }
                else
                {
                    return m_THREAD_TIMEOUT;
                }
            }
        }


        /// <summary>
        /// リトライ回数
        /// </summary>
        private static int m_RetryTimes = -1;
        /// <summary>
        /// Count read once from HKEY_LOCAL_MACHINE and cached. Within this class it only feeds the
        /// THREAD_TIMEOUT formula.
        /// </summary>
        private static int RetryTimes
        {
            get
            {
                if (m_RetryTimes < 0)
                {
                    // Kept as a plain count with no millisecond scaling; a stored 0 makes the
                    // retry part of THREAD_TIMEOUT zero, leaving only the other-operation timeout.
                    m_RetryTimes = ReadRegisterInt(DWDIRegisterInfo.subKey, Retry_Times, RETRYTIMES_DEFAULT_SECOND);

                    return m_RetryTimes;
                }
                else
                {
                    return m_RetryTimes;
                }
            }
        }

        /// <summary>
        /// レジストリから値を取得する。
        /// </summary>
        /// <param name="subKey"></param>
        /// <param name="valueName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private static int ReadRegisterInt(string subKey, string valueName, int defaultValue)
        {
            // Starts from the default, so an absent key leaves the default as the result.
            int searchValue = defaultValue;

            // Opens the key read-only under HKEY_LOCAL_MACHINE; OpenSubKey returns null when the
            // key does not exist.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey))
            {
                if (key != null)
                {
                    // GetValue returns defaultValue when the value name is absent; the stored data
                    // must be a 32-bit integer for the int cast to succeed.
                    searchValue = (int)key.GetValue(valueName, defaultValue);

                    key.Close();
                }
            }

            return searchValue;
        }


        /// <summary>
        /// ログインの時WEBAPIのコネクションタイムアウト[ミリ秒]
        /// </summary>
        private static int m_ThreadLoginTimeOut = -1;
        /// <summary>
        /// Login limit, read on first use and multiplied by 1000; the 30-second default gives
        /// 30,000 ms.
        /// </summary>
        private static int ThreadLoginTimeOut
        {
            get
            {
                //レジストリから値を取得
                if (m_ThreadLoginTimeOut < 0)
                {
                    m_ThreadLoginTimeOut = ReadRegisterInt(DWDIRegisterInfo.subKey, LoginTimeOut, THREADLOGIN_TIMEOUT_DEFAULT_SECOND);

                    // Scaled to milliseconds before caching, so later reads return the
                    // already-converted value.
                    m_ThreadLoginTimeOut = m_ThreadLoginTimeOut * 1000;

                    return m_ThreadLoginTimeOut;
                }
                else
                {
                    return m_ThreadLoginTimeOut;
                }
            }
        }

        /// <summary>
        /// 取得以外の操作の時WEBAPIのコネクションタイムアウト[ミリ秒]
        /// </summary>
        private static int m_ThreadOtherOperationTimeOut = -1;
        /// <summary>
        /// Limit for operations other than login and push, in milliseconds; the 1800-second default
        /// gives 1,800,000 ms. It is also added into THREAD_TIMEOUT and copied into
        /// WebapiOptions.operationTimeOut.
        /// </summary>
        private static int ThreadOtherOperationTimeOut
        {
            get
            {
                //レジストリから値を取得
                if (m_ThreadOtherOperationTimeOut < 0)
                {
                    m_ThreadOtherOperationTimeOut = ReadRegisterInt(DWDIRegisterInfo.subKey, OperationTimeOut,
                        THREADOTHEROPERATION_TIMEOUT_DEFAULT_SECOND);

                    // Scaled before caching, like the login timeout.
                    m_ThreadOtherOperationTimeOut = m_ThreadOtherOperationTimeOut * 1000;

                    return m_ThreadOtherOperationTimeOut;
                }
                else
                {
                    return m_ThreadOtherOperationTimeOut;
                }
            }
        }


        /// <summary>
        /// Picks the Watch limit by exact runtime type: Login uses the login timeout, PushFile the
        /// push timeout, and every other type, including any class derived from those two, the
        /// other-operation timeout.
        /// </summary>
        private int ThreadTimeOut
        {
            get
            {
                int threadTimeout = ThreadOtherOperationTimeOut;
                if (GetType() == typeof(DWDIWebAPIOperation_Login))
                {
                    threadTimeout = ThreadLoginTimeOut;
                }
                else if (GetType() == typeof(DWDIWebAPIOperation_PushFile))
                {
                    threadTimeout = THREAD_TIMEOUT;
                }
                return threadTimeout;
            }
        }

        /// <summary>
        /// WEBAPIのコネクションタイムアウトのレジストリのキー名
        /// </summary>
        private const string LoginTimeOut = "LOGIN_TIMEOUT";

        /// <summary>
        /// WEBAPIのコネクションタイムアウトのレジストリのキー名
        /// </summary>
        private const string OperationTimeOut = "TIMEOUT";

        /// <summary>
        /// 経過時間監視のスリープ時間
        /// </summary>
        private const int ThreadCommonSleepInterval = 500;

        /// <summary>
        /// ネットワーク経由でファイルをキャビネットにプッシュする通信のタイムアウトのレジストリのキー名
        /// </summary>
        private const string Thread_TimeOut = "THREAD_TIMEOUT";

        /// <summary>
        /// リトライ回数のレジストリのキー名
        /// </summary>
        private const string Retry_Times = "RETRY_TIMES";

        /// <summary>
        /// リトライ秒のデフォルト値
        /// </summary>
        private const int THREAD_TIMEOUT_DEFAULT_SECOND = 7200;

        /// <summary>
        /// ログインの時WEBAPIのコネクションタイムアウトのデフォルト値
        /// </summary>
        private const int THREADLOGIN_TIMEOUT_DEFAULT_SECOND = 30;

        /// <summary>
        /// 取得以外の操作の時WEBAPIのコネクションタイムアウトのデフォルト値
        /// </summary>
        private const int THREADOTHEROPERATION_TIMEOUT_DEFAULT_SECOND = 1800;

        /// <summary>
        /// リトライ回数のデフォルト値
        /// </summary>
        private const int RETRYTIMES_DEFAULT_SECOND = 2;
        #endregion

        /// <summary>
        /// Created anew by each Run call and disposed in Dispose(true); RunWithoutCancelForm does
        /// not create one, so ShowError and Dispose check it for null.
        /// </summary>
        DWDICancelFormController cancelFormController = null;
        public const string ColonLetter = ":";

        /// <summary>
        /// ホストの最大文字数
        /// </summary>
        private const int HOST_LENGTH = 255;

        /// <summary>
        /// ポートのデフォルト値
        /// </summary>
        private const int PORT_DEFAULT = 0;

        /// <summary>
        /// ユーザ名の最大文字数
        /// </summary>
        private const int USERNAME_LENGTH = 255;

        /// <summary>
        /// パスワードの最大文字数
        /// </summary>
        private const int PASSWORD_LENGTH = 255;

        // SOAPが成功して返す値
        private const int SUCCED_RETURN = 0;

        #region HRESULT

        /// <summary>
        /// 想定外のエラー
        /// </summary>
        private const int UNEXPECTED_RETURN = unchecked((int)0x8000FFFF);

        /// <summary>
        /// 操作がキャンセルされた
        /// </summary>
        private const int CANCELLED_RETURN = unchecked((int)0x800704C7);

        /// <summary>
        /// タイムアウトした
        /// </summary>
        private const int TIMEOUT_RETURN = unchecked((int)0x800705B4);

        /// <summary>
        /// ディスクの空き容量不足
        /// </summary>
        private const int DISK_FULL_RETURN = unchecked((int)0x80070070);

        /// <summary>
        /// ネットワークアクセスが拒否された
        /// </summary>
        private const int NETWORK_ACCESS_DENIED_RETURN = unchecked((int)0x80070041);

        /// <summary>
        /// パスが見つからない
        /// </summary>
        private const int PATH_NOT_FOUND_RETURN = unchecked((int)0x80070003);

        /// <summary>
        /// アクセスが拒否された
        /// </summary>
        private const int ACCESS_DENIED_RETURN = unchecked((int)0x80070005);

        /// <summary>
        /// ログオンに失敗した
        /// </summary>
        private const int LOGON_FAILURE_RETURN = unchecked((int)0x8007052E);

        /// <summary>
        /// フォルダ展開が想定外
        /// </summary>
        private const int WF_FOLDER_EXPANDED_ERROR = unchecked((int)0x80082001);

        /// <summary>
        /// 使用できるキャビネットがない
        /// </summary>
        private const int WF_NO_CABINET_ERROR = unchecked((int)0x80082002);

        /// <summary>
        /// アクセス権がない
        /// </summary>
        private const int WF_NOT_ACCESS_ERROR = unchecked((int)0x80082013);

        /// <summary>
        /// サーバがビジー
        /// </summary>
        private const int WF_SERVER_BUSY_ERROR = unchecked((int)0x80082016);

        /// <summary>
        /// 不正なユーザ
        /// </summary>
        private const int WF_UNFAIR_USER_ERROR = unchecked((int)0x80082017);

        /// <summary>
        /// 不正なユーザ
        /// </summary>
        private const int WF_UNFAIR_USER_ERROR2 = unchecked((int)0x80082018);

        /// <summary>
        /// サーバの接続数超過
        /// </summary>
        private const int WF_SERVER_NUM_EXCEEDED_ERROR = unchecked((int)0x80082019);

        /// <summary>
        /// 使用できるキャビネットがない
        /// </summary>
        private const int WF_NO_CABINET_ERROR2 = unchecked((int)0x80082020);

        /// <summary>
        /// 認証エラー
        /// </summary>
        private const int WF_AUTH_ERROR = unchecked((int)0x80082042);

        /// <summary>
        /// 再認証が必要
        /// </summary>
        private const int RELOGIN_REQUIRED_RETURN = unchecked((int)0x80082043);

        /// <summary>
        /// ログイン時にメッセージを表示しない
        /// </summary>
        private const int LOGIN_NO_MESSAGE_RETURN = unchecked((int)0x80082044);

        /// <summary>
        /// 認証マネージャのエラー
        /// </summary>
        private const int AUTHMGR_ERROR_1 = unchecked((int)0x8004B001);
        /// <summary>
        /// Further authentication manager codes; GetLoginErrorForHResult maps all six, together
        /// with WF_AUTH_ERROR, to the same ErrorAuth message.
        /// </summary>
        private const int AUTHMGR_ERROR_2 = unchecked((int)0x8004B008);
        private const int AUTHMGR_ERROR_3 = unchecked((int)0x8004B009);
        private const int AUTHMGR_ERROR_4 = unchecked((int)0x8004B010);
        private const int AUTHMGR_ERROR_5 = unchecked((int)0x8004B011);
        private const int AUTHMGR_ERROR_6 = unchecked((int)0x8004B012);

        /// <summary>
        /// WebView2ランタイムが見つからない
        /// </summary>
        private const int WEBVIEW2_RUNTIME_NOT_FOUND = unchecked((int)0x8004B015);

        #endregion

        /// <summary>
        /// 「個人用引出」ドロアのID
        /// </summary>
        public const string EFSMPUBLICDRAWER = "efsmPublicDrawer";

        /// <summary>
        /// Worker created by Run or RunWithoutCancelForm; the watch loops poll IsAlive on it, and
        /// SubTreadProc sets its UI culture.
        /// </summary>
        private System.Threading.Thread thread;


        #region Properties

        /// <summary>
        /// 新規キャビネット指定の場合に返す文字列
        /// </summary>
        private const string NoCabinetID = "NoCabinetID";

        /// <summary>
        /// webapi通信 Logのフォルダパスを取得・設定する
        /// </summary>
        public static string LogFolderPath
        {
            get { return logFolderPath; }
            // A new folder takes effect for options read afterwards, because WebapiOptions formats
            // the log path on every get.
            set { logFolderPath = value; }
        }

        /// <summary>
        /// User-agentフォーマット
        /// </summary>
        private const string UserAgent = "SymeDor Document Property Entry/2.4.1/{0}";

        /// <summary>
        /// ログパスのフォーマット
        /// </summary>
        private const string LogPathTemplete = "{0}|dwdiplgwf_";

        /// <summary>
        /// WebAPI通信サーバ
        /// </summary>
        public static DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.WFServer WebapiServer
        {
            get
            {
                // The registry root is set again on every read, before the shared server instance
                // is returned.
                webapiServer.SetRegistryRoot(DWDIRegisterInfo.subKey);

                return webapiServer;
            }
        }

        /// <summary>
        /// WebAPI識別情報
        /// </summary>
        public static DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.CommunicationOptions WebapiOptions
        {
            // Refreshes the static options on each read: both timeouts from the cached registry
            // values, logging switched on, the log path built from LogFolderPath, and a user agent
            // that carries the OS version string.
            get
            {
                // Both values are already in milliseconds when copied here.
                webapiOptions.loginTimeOut = ThreadLoginTimeOut;
                webapiOptions.logFlag = true;
                webapiOptions.logPath = string.Format(LogPathTemplete, LogFolderPath);
                webapiOptions.operationTimeOut = ThreadOtherOperationTimeOut;

                // ユーザーエージェント
                webapiOptions.userAgent = string.Format(CultureInfo.InvariantCulture, UserAgent, Environment.OSVersion.VersionString);
                return webapiOptions;
            }
        }



        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public static string ErrorMsg { get; set; }

        /// <summary>
        /// ファンクションのパラメータにオーナウインドウが設定されていない場合に使用する
        /// </summary>
        public static IWin32Window Owner { get; set; }

        /// <summary>
        /// URL情報を取得する
        /// </summary>
        protected DWDIUrlInfo UrlInfo
        {
            get
            {
                return urlInfo;
            }
        }
        #endregion

        /// <summary>
        /// MD5ハッシュ値を計算する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static byte[] CalcMD5Hash(byte[] value)
        {
            byte[] hash = null;

            // Within this class the digest is used only to check that a stored registry string
            // matches the Base64 hash stored beside it.
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(value);
            }

            return hash;
        }

        private static byte[] CalcMD5Hash(string value)
        {
            // Strings are hashed as their UTF-8 bytes, so a stored digest must have been made from
            // the UTF-8 form of the text.
            return CalcMD5Hash(Encoding.UTF8.GetBytes(value));
        }


        #region レジストリの追記
        /// <summary>
        /// Guards the writes to result in SubTreadProc's catch blocks.
        /// </summary>
        private object resultLock = new object();

        /// <summary>
        /// ユーザ情報が正しいかどうか
        /// </summary>
        public static Boolean UserIsCredible
        {
            // Set from whether AuthManager returns a non-empty token; StartOperationWithAuth runs
            // the operation only while it is true.
            get { return DWDIWebAPIOperation.userIsCredible; }
            set { DWDIWebAPIOperation.userIsCredible = value; }
        }
        /// <summary>
        /// 認証ダイアログから実行される認証処理かどうか
        /// </summary>
        public static Boolean IsLoginBySettingDlg
        {
            get { return DWDIWebAPIOperation.isLoginBySettingDlg; }
            set { DWDIWebAPIOperation.isLoginBySettingDlg = value; }
        }

        /// <summary>
        /// 認証画面を表示しないかどうか
        /// </summary>
        public static Boolean IsHideAuthenticationForm
        {
            // Loaded from the saved-password flag when the class is first used, and reset to false
            // when the stored credentials fail to load.
            get { return DWDIWebAPIOperation.isHideAuthenticationForm; }
            set { DWDIWebAPIOperation.isHideAuthenticationForm = value; }
        }

        /// <summary>
        /// 「パスワードを保存する」チェックの有無
        /// </summary>
        public static bool SavePasswordFlag
        {
            get { return DWDIWebAPIOperation.savePasswordFlag; }
            set { DWDIWebAPIOperation.savePasswordFlag = value; }
        }

        /// <summary>
        /// 認証情報
        /// </summary>
        public static CheckInfo AuthInfo
        {
            // The setter replaces the whole credential object shared by every operation, including
            // the one GetUserInfo passes to LoginBySPFAuth.
            get { return DWDIWebAPIOperation.authInfo; }
            set { DWDIWebAPIOperation.authInfo = value; }
        }

        /// <summary>
        /// パスワードをクリアする
        /// </summary>
        public static void ClearPassword()
        {
            // Clears only the password; user name, cabinet ID and base URL stay as they were.
            DWDIWebAPIOperation.authInfo.password = string.Empty;
        }
        /// <summary>
        /// ユーザ情報をクリアするかどうか
        /// </summary>
        public static bool IsUserInfoCleared
        {
            get { return _isUserInfoCleared; }
            set { _isUserInfoCleared = value; }
        }
        private static List<string> hasMoveFileList = new List<string>();
        private static List<string> noPageFileList = new List<string>();

        #region 認証情報取得
        /// <summary>
        /// Registry value names read under the current user's settings key.
        /// </summary>
        private const string UserNameItem = "name";
        private const string PasswordItem = "pass";
        private const string SavePasswordFlagItem = "SaveFlag";
        /// <summary>
        /// Separator between a stored text and the Base64 MD5 digest of that text.
        /// </summary>
        private const string HashSeparater = ".";
        private static Boolean userIsCredible = false;
        private static Boolean isLoginBySettingDlg = false;
        private static Boolean isHideAuthenticationForm = false;
        private static Boolean savePasswordFlag = false;

        /// <summary>
        /// Field order matters here: the flag fields declared just above are set to false first, so
        /// the values GetAuthInfoForRegister writes into them through their properties are not
        /// overwritten afterwards.
        /// </summary>
        private static CheckInfo authInfo = GetAuthInfoForRegister();

        /// <summary>
        /// Builds the startup credentials in two independent steps: user name, password and save
        /// flag from the current user's key, then the server URL from the local machine key. A
        /// failure in either step blanks only the fields of that step.
        /// </summary>
        private static CheckInfo GetAuthInfoForRegister()
        {
            CheckInfo authInfo = new CheckInfo();
            try
            {
                // If the key is absent, key is null, so the GetValue call below throws
                // NullReferenceException and the catch blanks the credentials.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry\\Settings\\WFS"))
                {
                    string[] baseText;
                    // The stored name has the form text, separator, digest. An empty value or one
                    // without a separator gives a single part, so reading baseText[1] throws and
                    // the catch takes over.
                    baseText = ((string)key.GetValue(UserNameItem, string.Empty)).Split(HashSeparater.ToCharArray());
                    // The first part must hash, as UTF-8 MD5 in Base64, to exactly the second
                    // part; any mismatch throws on purpose so the catch falls back to empty
                    // credentials.
                    if (Convert.ToBase64String(CalcMD5Hash(baseText[0])) != baseText[1])
                    {
                        throw new Exception();
                    }
                    authInfo.userName = baseText[0];
                    // Read as an integer where 1 means the box was checked; any other number
                    // counts as unchecked.
                    SavePasswordFlag = ((int)key.GetValue(SavePasswordFlagItem, 0)) == 1;

                    string password = (string)key.GetValue(PasswordItem, string.Empty);
                    // An empty password is accepted and leaves authInfo.password unset here; a
                    // non-empty one goes through the same digest check as the name.
                    if (!string.IsNullOrEmpty(password))
                    {
                        baseText = password.Split(HashSeparater.ToCharArray());
                        if (Convert.ToBase64String(CalcMD5Hash(baseText[0])) != baseText[1])
                        {
                            throw new Exception();
                        }
                        authInfo.password = baseText[0];
                    }

                    //認証ダイアログ非表示フラグを設定
                    IsHideAuthenticationForm = SavePasswordFlag;

                    authInfo.cabinetId = String.Empty;
                }
            }
            catch
            {
                // Any failure above, including a digest mismatch or a missing key, clears name,
                // password and cabinet, and clears the hide flag so the authentication dialog is
                // not suppressed.
                authInfo.userName = string.Empty;
                authInfo.password = string.Empty;
                authInfo.cabinetId = string.Empty;

                IsHideAuthenticationForm = false;
            }
            #region サーバURL
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry\\ExtDWDI"))
                {
                    // A missing SERVER value yields an empty URL; a missing key makes the GetValue
                    // call throw, and the catch also sets an empty URL.
                    string serverUri = (string)key.GetValue("SERVER", string.Empty);

                    authInfo.baseUrl = serverUri;

                    key.Close();
                }
            }
            catch
            {
                authInfo.baseUrl = string.Empty;
            }
            #endregion

            return authInfo;
        }

        #endregion

        #region キャビネット情報取得

        /// <summary>
        /// 使用する認証情報
        /// </summary>
        protected CheckInfo CheckInfo
        {
            // Returns the shared credentials with cabinetId set to this operation's cabinet just
            // before they are handed on.
            get
            {
                CheckInfo ai = DWDIWebAPIOperation.authInfo;
                ai.cabinetId = this.urlInfo.CabinetID;
                return ai;
            }
        }

        /// <summary>
        /// ユーザがログイン済みかどうかを示す値を取得する
        /// </summary>
        protected bool IsLogin
        {
            get
            {
                // Login state is kept per cabinet: true only if AddLoginedCabinet has recorded
                // this cabinet ID and no DeleteLoginedCabinet call has removed it since.
                return loginedCabinetList.Contains(this.urlInfo.CabinetID);
            }
        }


        /// <summary>
        /// ログイン済みのキャビネットIDのリスト
        /// </summary>
        public static IList<string> LoginedCabinetList
        {
            // Exposes the live static list, so code outside the class can add or remove IDs
            // without the duplicate check that AddLoginedCabinet applies.
            get { return loginedCabinetList; }
        }

        #endregion


        #endregion
        /// <summary>
        /// ログイン済みのキャビネットのリスト
        /// </summary>
        private static IList<string> loginedCabinetList = new List<string>();

        /// <summary>
        /// ユーザ情報をクリアするかどうか
        /// </summary>
        private static bool _isUserInfoCleared = false;

        /// <summary>
        /// 認証したキャビネットを登録する
        /// </summary>
        /// <param name="cabinetID">キャビネットID</param>
        protected static void AddLoginedCabinet(string cabinetID)
        {
            // Skips IDs already present, so each cabinet appears once and the single Remove in
            // DeleteLoginedCabinet is enough to drop it.
            if (loginedCabinetList.Contains(cabinetID))
            {
                return;
            }
            loginedCabinetList.Add(cabinetID);
        }

        /// <summary>
        /// 認証済みのキャビネットを削除する
        /// </summary>
        /// <param name="cabinetID">キャビネットID</param>
        protected static void DeleteLoginedCabinet(string cabinetID)
        {
            // Removing an ID that is not in the list leaves the list unchanged.
            loginedCabinetList.Remove(cabinetID);
        }



        #region IDisposable メンバ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="info">URL情報</param>
        protected DWDIWebAPIOperation(DWDIUrlInfo info)
        {
            // Stores the URL info read by UrlInfo, CheckInfo and IsLogin.
            this.urlInfo = info;
        }

        /// <summary>
        /// Leaves urlInfo null; CheckInfo and IsLogin read its CabinetID, so subtypes built this
        /// way must not use them.
        /// </summary>
        protected DWDIWebAPIOperation()
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~DWDIWebAPIOperation()
        {
            // The finalizer passes false, so the cancel form controller is not touched from the
            // finalizer thread.
            this.Dispose(false);
        }

        /// <summary>
        /// 停止操作用
        /// </summary>
        private bool isStop = false;
        /// <summary>
        /// Set by the watch loops when the time limit passes; SubTreadProc's finally block then
        /// forces result to TIMEOUT_RETURN, whatever DoWork returned or threw.
        /// </summary>
        private bool isTimeOut = false;

        /// <summary>
        /// ファイル転送中の経過
        /// </summary>
        /// <param name="transferredSize"></param>
        /// <param name="isContinue"></param>
        public void TransferFile(uint transferredSize, ref bool isContinue)
        {
            // This is called during file transfer; the transfer goes on until CancelSoap sets
            // isStop for PushFile.
            isContinue = !isStop;
        }

        /// <summary>
        /// 関連リソースを解放する
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the controller, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// リソースを解放する
        /// </summary>
        /// <param name="disposing">
        /// マネージリソースを解放するには true、アンマネージリソースのみを解放するには false
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless; isDisposed is set after it in every
            // case.
            if (!isDisposed)
            {
                if (disposing)
                {
                    if (cancelFormController != null)
                    {
                        cancelFormController.Dispose();
                    }
                }
            }

            isDisposed = true;
        }
        private bool IsTimeOut
        {
            get { return isTimeOut; }
            set { isTimeOut = value; }
        }

        /// <summary>
        /// Blocks the caller for the whole operation: it shows the cancel form, starts DoWork on a
        /// new thread, polls that thread from the calling thread until it ends, then closes the
        /// form and reports any error.
        /// </summary>
        public int Run()
        {
            this.cancelFormController = new DWDICancelFormController();

            this.cancelFormController.ShowCancelForm();

            // PushFile runs outside webapiLock and can overlap other operations. Every other
            // subtype holds the static lock for the whole run, so those run one at a time across
            // all instances.
            if (GetType() == typeof(DWDIWebAPIOperation_PushFile))
            {
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(SubTreadProc));

                thread.Start();

                // Watch returns only when the worker thread has ended.
                this.Watch();
            }
            else
            {
                lock (webapiLock)
                {
                    thread = new System.Threading.Thread(new System.Threading.ThreadStart(SubTreadProc));

                    thread.Start();

                    this.Watch();
                }
            }

            this.cancelFormController.CloseCancelForm();

            // ShowError reads result and the cancel state, so it is called only after the worker
            // has ended and the form is closed.
            this.ShowError();

            // Returns the HRESULT left by SubTreadProc, which is 0 on success.
            return result;
        }

        /// <summary>
        /// Same flow as Run but without a cancel form of its own; cancel requests come from the
        /// shared progress form through WatchWithProgressForm.
        /// </summary>
        public int RunWithoutCancelForm()
        {
            if (GetType() == typeof(DWDIWebAPIOperation_PushFile))
            {
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(SubTreadProc));

                thread.Start();

                WatchWithProgressForm();
            }
            else
            {
                // Non-push operations are serialized on the same static lock that Run uses.
                lock (webapiLock)
                {
                    thread = new System.Threading.Thread(new System.Threading.ThreadStart(SubTreadProc));

                    thread.Start();

                    WatchWithProgressForm();
                }
            }

            this.ShowError();

            return result;
        }


        /// <summary>
        /// キャンセル処理を監視する
        /// </summary>
        private void Watch()
        {
            int timeCount = 0;

            // The limit is fixed once at the start. With the 30,000 ms login default and 500 ms
            // sleeps, timeCount reaches the limit after 60 sleeps and the check on the next pass
            // fires.
            int dynamicThreadTimeout = this.ThreadTimeOut;

            // The loop ends only when the worker finishes; a cancel or a timeout only requests a
            // stop, and polling goes on until the thread exits.
            while (thread.IsAlive)
            {
                if (this.cancelFormController.IsCancel)
                {
                    // CancelSoap is called again on every pass for as long as IsCancel stays true.
                    this.CancelSoap();
                }

                //処理結果返却がタイムアウトの時間を超えた場合は、，キャンセルしてエラーメッセージを表示する。
                if (timeCount >= dynamicThreadTimeout)
                {
                    // IsTimeOut is set before cancelling, so SubTreadProc's finally block records
                    // TIMEOUT_RETURN even if the cancel comes back as some other error.
                    this.IsTimeOut = true;
                    this.CancelSoap();
                }

                // Elapsed time is counted in sleep intervals, not read from a clock, so time spent
                // outside Sleep is not added.
                System.Threading.Thread.Sleep(ThreadCommonSleepInterval);
                timeCount += ThreadCommonSleepInterval;
            }
        }


        /// <summary>
        /// キャンセル処理を監視する
        /// </summary>
        private void WatchWithProgressForm()
        {
            int timeCount = 0;

            int dynamicThreadTimeout = this.ThreadTimeOut;

            while (thread.IsAlive)
            {
                // The shared progress form is checked for null first; while it is absent, only the
                // time limit can stop the worker.
                if (WFOperation.wfProgressFormController != null && WFOperation.wfProgressFormController.IsCancel)
                {
                    this.CancelSoap();
                }

                //処理結果返却がタイムアウトの時間を超えた場合は、，キャンセルしてエラーメッセージを表示する。
                if (timeCount >= dynamicThreadTimeout)
                {
                    // Same timeout handling as in Watch: the flag is set before the cancel
                    // request.
                    this.IsTimeOut = true;
                    this.CancelSoap();
                }

                System.Threading.Thread.Sleep(ThreadCommonSleepInterval);
                timeCount += ThreadCommonSleepInterval;
            }
        }

        /// <summary>
        /// エラーがある場合、表示する
        /// </summary>
        /// <param name="result">戻り値</param>
        private static void ShowLoginError(int result)
        {
            // Success, cancel and the no-message code show nothing.
            if (result == SUCCED_RETURN || result == CANCELLED_RETURN || result == LOGIN_NO_MESSAGE_RETURN)
            {
                return;
            }

            string errorMsg = GetLoginErrorForHResult(result);

            // An empty message also shows nothing.
            if (string.IsNullOrEmpty(errorMsg))
            {
                return;
            }

            // ErrorMsg is set to the text before the box is shown.
            ErrorMsg = errorMsg;

            DWDIRtlAwareMessageBox.Show(errorMsg, DWDIResources.DWDIWFResource.PluginName, MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
        }

        /// <summary>
        /// Maps login HRESULTs to resource messages; any code not listed falls to a generic
        /// login-failed message formatted with the code itself.
        /// </summary>
        private static string GetLoginErrorForHResult(int hResult)
        {
            switch (hResult)
            {
                case NETWORK_ACCESS_DENIED_RETURN:
                    return DWDIWFResource.ErrorConnectFail;

                case ACCESS_DENIED_RETURN:
                    return DWDIWFResource.ErrorConnectFail;

                case TIMEOUT_RETURN:
                    return DWDIWFResource.ErrorConnectTimeOut;

                case LOGON_FAILURE_RETURN:
                case WF_UNFAIR_USER_ERROR:
                case WF_UNFAIR_USER_ERROR2:
                    return DWDIWFResource.ErrorLoginUnfairUser;
                case WF_NOT_ACCESS_ERROR:
                    return DWDIWFResource.ErrorLoginNotAccess;
                case PATH_NOT_FOUND_RETURN:
                case WF_NO_CABINET_ERROR:
                case WF_NO_CABINET_ERROR2:
                    return DWDIWFResource.ErrorNoUseableCabinet;

                // The folder-expanded message is formatted with the HRESULT as its argument.
                case WF_FOLDER_EXPANDED_ERROR:
                    return String.Format(
                        CultureInfo.InvariantCulture, DWDIWFResource.ErrorFolderExpandedIsUnexpected, hResult);

                case WF_SERVER_BUSY_ERROR:
                    return DWDIWFResource.ErrorServerBusy;
                case WF_SERVER_NUM_EXCEEDED_ERROR:
                    return DWDIWFResource.ErrorServerNumExceeded;
                case WEBVIEW2_RUNTIME_NOT_FOUND:
                    return DWDIWFResource.ErrorWebView2RunTimeNotFound;
                case AUTHMGR_ERROR_1:
                case AUTHMGR_ERROR_2:
                case AUTHMGR_ERROR_3:
                case AUTHMGR_ERROR_4:
                case AUTHMGR_ERROR_5:
                case AUTHMGR_ERROR_6:
                case WF_AUTH_ERROR:
                    return DWDIWFResource.ErrorAuth;
                default:
                    return String.Format(
                        CultureInfo.InvariantCulture, DWDIWFResource.ErrorLoginFailed, hResult);
            }
        }

        /// <summary>
        /// エラーがある場合、表示する
        /// </summary>
        private void ShowError()
        {
            // Logout and GetEfsmFileEvidence report nothing here, whatever their result.
            var type = this.GetType();
            if (type == typeof(DWDIWebAPIOperation_Logout) || type == typeof(DWDIWebAPIOperation_GetEfsmFileEvidence))
            {
                return;
            }

            // A relogin request shows nothing, because StartOperationWithAuth answers it by
            // authenticating and running the operation again.
            if (result == SUCCED_RETURN || result == CANCELLED_RETURN || result == RELOGIN_REQUIRED_RETURN)
            {
                return;
            }

            // A cancel by the user shows nothing, even if the worker then ended with some other
            // code.
            if (cancelFormController != null && cancelFormController.IsCancel)
            {
                return;
            }

            if (WFOperation.wfProgressFormController != null && WFOperation.wfProgressFormController.IsCancel)
            {
                return;
            }

            // The virtual lookup lets subtypes supply messages for their own codes; an empty
            // string means no box.
            string errorMsg = GetErrorForHResult(result);

            if (string.IsNullOrEmpty(errorMsg))
            {
                return;
            }

            // The progress form is closed only when a message is actually about to be shown.
            if (WFOperation.wfProgressFormController != null)
            {
                WFOperation.wfProgressFormController.CloseProgressForm();
            }

            ErrorMsg = errorMsg;

            DWDIRtlAwareMessageBox.Show(errorMsg, DWDIResources.DWDIWFResource.PluginName, MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0);
        }

        /// <summary>
        /// WSでエラー発生する場合、返ってくるHRESULTに対応してエラーメッセージを表示する
        /// </summary>
        protected virtual string GetErrorForHResult(int hResult)
        {
            // The base mapping covers only timeout and network access denied; every other code
            // returns empty, so ShowError stays silent unless a subtype overrides this method.
            switch (hResult)
            {
                case TIMEOUT_RETURN:
                    return DWDIWFResource.ErrorConnectTimeOut;
                case NETWORK_ACCESS_DENIED_RETURN:
                    return DWDIWFResource.ErrorConnectFail;
                default:
                    return string.Empty;
            }
        }

        #endregion
        #region プライベートメソッド

        /// <summary>
        /// スレッド処理
        /// </summary>
        private void SubTreadProc()
        {
            // Reset at the start, so a reused instance does not report the code from its previous
            // run.
            result = 0;

            try
            {
                // Runs on the worker itself: its UI culture is set from its own culture name, so
                // resource lookups made inside DoWork follow that culture.
                thread.CurrentUICulture = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

                this.DoWork();
            }
            catch (COMException ex)
            {

                lock (this.resultLock)
                {
                    // A COMException carries the operation's HRESULT straight into result.
                    this.result = ex.ErrorCode;
                }
            }
            catch (ThreadAbortException)
            {
                lock (this.resultLock)
                {
                    // An aborted worker keeps a timeout or cancel code already recorded; any other
                    // value becomes UNEXPECTED_RETURN.
                    if (this.result != TIMEOUT_RETURN && this.result != CANCELLED_RETURN)
                    {
                        this.result = UNEXPECTED_RETURN;
                    }
                }
            }
            catch (SystemException sysEx)
            {
                // Other system exceptions report an unexpected error unless their HRESULT is the
                // disk-full code.
                result = UNEXPECTED_RETURN;

                Type t = sysEx.GetType();

                int hResult = (int)
                    t.GetField("_HResult", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sysEx);

                // Only the disk-full code replaces the unexpected-error result.
                if (hResult == DISK_FULL_RETURN)
                {
                    result = DISK_FULL_RETURN;
                }

            }
            catch (Exception)
            {
                lock (this.resultLock)
                {
                    this.result = UNEXPECTED_RETURN;
                }
            }
            finally
            {
                // Runs after every catch, so a timeout flagged by the watch loop overrides any
                // code recorded above.
                if (this.IsTimeOut)
                {
                    this.result = TIMEOUT_RETURN;
                }

            }
        }
        /// <summary>
        /// キャンセル処理を行う
        /// </summary>
        private void CancelSoap()
        {
            var type = this.GetType();

            // PushFile is stopped through isStop, which TransferFile hands back during the
            // transfer; every other subtype asks the shared server to cancel the current request.
            if (type == typeof(DWDIWebAPIOperation_PushFile))
            {
                this.isStop = true;
                return;
            }

            // WebAPI向けキャンセル。
            DWDIWebAPIOperation.WebapiServer.SetWFUserCanceled();

        }
        /// <summary>
        /// 認証をした上で、IWorkingFolderRegisterを実行する。
        /// </summary>
        public static int StartOperationWithAuth(DWDIWebAPIOperation operation, IntPtr hwndOwner, bool notShowCancelForm = false)
        {
            int result;
            // Runs the operation while the user is trusted. A relogin request, or an untrusted
            // user, leads to authentication, and an authentication result of 0 loops back to run
            // again.
            do
            {

                if (DWDIWebAPIOperation.UserIsCredible)
                {
                    if (notShowCancelForm)
                    {
                        result = operation.RunWithoutCancelForm();
                    }
                    else
                    {
                        result = operation.Run();
                    }

                    // Any result other than a relogin request, errors included, is returned
                    // without authenticating again.
                    if (result != RELOGIN_REQUIRED_RETURN)
                    {
                        return result;
                    }
                }

                // A non-zero result is an authentication failure code and ends the loop. If
                // authentication returns 0 but no token exists yet, the loop authenticates again
                // without running the operation.
                result = RecordTrueAuthencation(hwndOwner);

            } while (result == 0);

            return result;
        }
        /// <summary>
        /// Logs in only when AuthManager has no token; then it runs GetUserInfo, shows any login
        /// error and returns its code. Otherwise it returns 0 after refreshing UserIsCredible.
        /// </summary>
        public static int RecordTrueAuthencation(IntPtr hwndOwner)
        {
            #region 認証
            UserIsCredible = !string.IsNullOrEmpty(AuthManager.GetToken(false));
            if (!UserIsCredible)
            {
                int userInfoResult = GetUserInfo(hwndOwner);

                // 成功ではない。
                if (userInfoResult != SUCCED_RETURN)
                {
                    ShowLoginError(userInfoResult);
                    return userInfoResult;
                }

            }
            // Read again after the login attempt, so UserIsCredible shows whether a token now
            // exists.
            UserIsCredible = !string.IsNullOrEmpty(AuthManager.GetToken(false));
            #endregion
            return 0;
        }
        /// <summary>
        /// ユーザ情報取得処理
        /// </summary>        
        private static int GetUserInfo(IntPtr hwndOwner)
        {
            try
            {
                // hwndDesk is written into the static options directly; the WebapiOptions getter
                // refreshes other fields but not this one, so the owner window reaches the login
                // call.
                webapiOptions.hwndDesk = hwndOwner;
                WebapiServer.LoginBySPFAuth(authInfo, WebapiOptions);
            }
            catch (COMException ex)
            {
                // A COM failure returns its HRESULT for ShowLoginError to map; any other exception
                // becomes UNEXPECTED_RETURN.
                return ex.ErrorCode;
            }
            catch (Exception)
            {
                return UNEXPECTED_RETURN;
            }

            return 0;
        }

        public void SetRegistryRoot(string strkey)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        #endregion

        #region フィールド
        /// <summary>
        /// Static lock shared by all instances; Run and RunWithoutCancelForm hold it for the full
        /// length of every operation that is not PushFile.
        /// </summary>
        private static object webapiLock = new object();
        #endregion
    }
}
