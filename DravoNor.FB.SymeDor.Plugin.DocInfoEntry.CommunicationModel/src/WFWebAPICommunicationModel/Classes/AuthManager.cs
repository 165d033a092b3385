/*
 * Runs an interactive sign-in through the shared AuthorizationManagerWrapper instance and offers
 * static helpers for the resulting token, auth type, user ID and saved credentials. The
 * constructor copies window, proxy and logging settings from CommunicationOptions and prepares the
 * log folder. Login checks connectivity and cookie availability, initializes the wrapper with a
 * log level, then runs LoginMethod on a separate STA thread and waits for it. LoginMethod leaves
 * its result in loginCode, which Login turns into a COMException or, on 0, success. The static
 * helpers call the wrapper directly and need no AuthManager instance.
 */
using System;
using System.Linq;
using System.Threading;
using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;
using System.IO;
using System.Runtime.InteropServices;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Properties;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel;
using System.Net;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes
{
    public class AuthManager
    {
        /// <summary>
        /// Window handle taken from options.hwndDesk and passed as the first argument to the
        /// wrapper's Login.
        /// </summary>
        private IntPtr parentLoginWnd_ = IntPtr.Zero;
        /// <summary>
        /// Written by LoginMethod on the login thread and read by Login after Join; 0 means success
        /// and -1 means LoginMethod caught an exception. Each LoginMethod run overwrites it, so a
        /// value from an earlier call is not reused.
        /// </summary>
        private int loginCode = 0;
        /// <summary>
        /// プロキシのURI
        /// </summary>
        private string proxyuri;
        /// <summary>
        /// プロキシのポート番号
        /// </summary>
        private int proxyport;
        /// <summary>
        /// プロキシの認証用アカウント
        /// </summary>
        private string proxyuser;
        /// <summary>
        /// プロキシの認証用パスワード
        /// </summary>
        private string proxtpassword;
        /// <summary>
        /// プロキシ使用有無
        /// </summary>
        private Boolean proxyuseflag;
        /// <summary>
        /// ログイン用タイムアウト
        /// </summary>
        private int loginTimeOut;
        /// <summary>
        /// 認証情報保存フラグ
        /// </summary>
        private bool keepLoginFlag = true;

        /// <summary>
        /// Login compares loginCode with each of these and rethrows it as a COMException with a
        /// matching message; every code except loginCancel keeps its own value as the HResult,
        /// while cancellation is rethrown under a different code.
        /// </summary>
        private const int loginCancel = unchecked((int)0x80150002);  //ログイン操作キャンセル
        private const int loginInvalidRequest = unchecked((int)0x80151001);   //WebAPIへのリクエストが不正
        private const int loginInvalidGrantExceptiont = unchecked((int)0x80151008);  //InvalidGrantException
        private const int loginUnauthorizedClientException = unchecked((int)0x80151009); //UnauthorizedClientException
        private const int loginAccessDeniedException = unchecked((int)0x80151010); //AccessDeniedException
        private const int loginNullReferenceException = unchecked((int)0x80151011); //NullReferenceException
        private const int loginObjectDisposedException = unchecked((int)0x80151012); //ObjectDisposedException
        private const int webView2RuntimeNotFoundException = unchecked((int)0x80151013); //WebView2RuntimeNotFoundException
        /// <summary>
        //ログ取得フラグ
        /// </summary>
        private bool logFlag;
        /// <summary>
        /// ログ取得時の出力先のパス
        /// </summary>
        private string logPath;
        /// <summary>
        /// Passed to Initialization: LOGLEVEL_NONE when logFlag is off, LOGLEVEL_ALL when it is on
        /// and IsDebugMode is true, LOGLEVEL_WARNING otherwise.
        /// </summary>
        private const int LOGLEVEL_ALL = 0;
        private const int LOGLEVEL_WARNING = 3;
        private const int LOGLEVEL_NONE = 6;

        /// <summary>
        /// SPFによるログインか
        /// </summary>
        public static bool useSPFAuth = true;

        #region プライベート動作定義
        /// <summary>
        /// Cached result of Utility.GetDebugModeFlag; -1 means it has not been read yet.
        /// </summary>
        int m_nDebugModeFlag = -1;
        #endregion プライベート動作定義

        /// <summary>
        /// Only copies settings; no network or wrapper call happens until Login, but CreateLogPath
        /// may already create the log folder here.
        /// </summary>
        public AuthManager(CommunicationOptions options)
        {
            parentLoginWnd_ = options.hwndDesk;
            proxyuri = options.Host;
            proxyport = options.Port;
            proxyuser = options.userName;
            proxtpassword = options.password;
            proxyuseflag = options.proxyUseFlag;
            loginTimeOut = options.loginTimeOut;
            keepLoginFlag = true;  //暫定仕様.ログイン時、認証キーを保存するように。
            logFlag = options.logFlag;
            logPath = CreateLogPath(options.logPath);
        }

        /// <summary>
        /// Takes the part before the first '|' as the folder, adds a trailing backslash if missing
        /// and creates the folder when it does not exist. For example "D:\Log|x" gives "D:\Log\",
        /// and a value without '|' is used whole. If creation throws, the empty string is returned
        /// and becomes logPath.
        /// </summary>
        private string CreateLogPath(string logPathEx)
        {
            string[] hoges = logPathEx.Split('|');
            string res = hoges[0];
            if (!res.EndsWith("\\"))
            {
                res += "\\";
            }

            if (!Directory.Exists(res))
            {
                try
                {
                    Directory.CreateDirectory(res);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            return res;
        }

        /// <summary>
        /// ログインを行う
        /// </summary>
        public void Login()
        {
            //ネットワーク接続可能か
            if (false == Utility.IsInternetAvailable())
            {
                // Both checks run before the wrapper is initialized or any thread started, so a
                // failure here means this call has not touched the wrapper.
                throw new COMException("netWorkAccessDenied", unchecked((int)0x80070041));
            }

            if (false == Utility.isCookieAvailableForIE(logPath))
            {
                throw new COMException("unavailableCookieForIE", unchecked((int)0x80070042));
            }

            //認証管理I/Fオブジェクトを作る
            var temp = AuthorizationManagerWrapper.Instance;
            //認証用ログサイズ
            if (this.logFlag)
            {
                if (IsDebugMode())
                {
                    AuthorizationManagerWrapper.Instance.Initialization(this.logPath, LOGLEVEL_ALL);
                }
                else
                {
                    AuthorizationManagerWrapper.Instance.Initialization(this.logPath, LOGLEVEL_WARNING);
                }
            }
            else
            {
                AuthorizationManagerWrapper.Instance.Initialization(this.logPath, LOGLEVEL_NONE);
            }

            //※※使用時、SymeDorのコントロールと同じスレッド上で動かす必要があります。
            //別の場所で実行すると、ダイアログ表示方法によってダイアログ上のコントロールが正常に動作しない可能性があります。
            //今回は同じスレッドで動かすのは諦めて新規スレッド上で動作させる。
            //LoginMethodに処理を書く
            System.Threading.Thread thread = new System.Threading.Thread(LoginMethod);
            // SetApartmentState has to be called before Start; .NET throws if the thread has
            // already started.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks the caller until LoginMethod returns, which makes Login synchronous and
            // ensures loginCode holds this run's result when read below.
            thread.Join();

            // Example: if LoginMethod caught an exception, loginCode is -1, which matches none of
            // the constants and ends in the loginFaield exception; any unlisted nonzero code from
            // the wrapper takes the same path.
            if (loginCode != 0)
            {
                if (loginCode == loginCancel)
                {
                    throw new COMException("loginCancel", unchecked((int)0x80120044));
                }
                else if (loginCode == loginInvalidRequest)
                {
                    throw new COMException("BadOAuth2RequestException", loginInvalidRequest);
                }
                else if (loginCode == loginInvalidGrantExceptiont)
                {
                    throw new COMException("InvalidGrantException", loginInvalidGrantExceptiont);
                }
                else if (loginCode == loginUnauthorizedClientException)
                {
                    throw new COMException("UnauthorizedClientException", loginUnauthorizedClientException);
                }
                else if (loginCode == loginAccessDeniedException)
                {
                    throw new COMException("AccessDeniedException", loginAccessDeniedException);
                }
                else if (loginCode == loginNullReferenceException)
                {
                    throw new COMException("NullReferenceException", loginNullReferenceException);
                }
                else if (loginCode == loginObjectDisposedException)
                {
                    throw new COMException("ObjectDisposedException", loginObjectDisposedException);
                }
                else if (loginCode == webView2RuntimeNotFoundException)
                {
                    throw new COMException("WebView2RuntimeNotFoundException", webView2RuntimeNotFoundException);
                }
                else
                {
                    throw new COMException("loginFaield", unchecked((int)0x80120042));
                }
            }
            else
            {
                // useSPFAuth is static, so this flag is shared by all AuthManager instances.
                useSPFAuth = true;
            }
        }

        /// <summary>
        /// ログインに使用したトークンを返す
        /// </summary>
        /// <returns></returns>
        /// <param name="updateAccessTokenWichCurrentRefreshToken">この引数がtrueの場合"有効期限切れのアクセストークンの代わりにリフレッシュトークンから一時的に使用できる新しいアクセストークンを生成"する</param>
        public static string GetToken(bool updateAccessTokenWichCurrentRefreshToken = false)
        {
            // Both an exception from the wrapper and a null or empty token give string.Empty, so
            // callers see failure and a missing token the same way; the flag is passed through
            // unchanged.
            try
            {
                string retStrAccessToken = AuthorizationManagerWrapper.Instance.GetAccessToken(updateAccessTokenWichCurrentRefreshToken);
                if (string.IsNullOrEmpty(retStrAccessToken))
                {
                    return string.Empty;
                }
                else
                {
                    //復号せずに返す.
                    return retStrAccessToken;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 認証種別取得
        /// </summary>
        /// <returns></returns>
        public static int GetAuthProvider()
        {
            // -1 is returned when GetAuthType throws; callers cannot tell that case from a wrapper
            // value of -1.
            int retAuthType = -1;

            try
            {
                //認証種別取得
                retAuthType = AuthorizationManagerWrapper.Instance.GetAuthType();

                return retAuthType;
            }
            catch (Exception)
            {
                return retAuthType;
            }
        }

        /// <summary>
        /// クレデンシャル情報の削除
        /// </summary>
        public static void ClearAuthorizationInfo()
        {
            // Logout runs before ClearAuthorizationInfo; neither call is guarded, so an exception
            // from either reaches the caller, and one from Logout skips the clearing.
            AuthorizationManagerWrapper.Instance.Logout();
            AuthorizationManagerWrapper.Instance.ClearAuthorizationInfo();
        }

        /// <summary>
        /// ユーザーIDの取得
        /// </summary>
        /// <returns></returns>
        public static string GetSPFUserID()
        {
            // Unlike GetToken and GetAuthProvider, there is no try/catch here, so an exception
            // from the wrapper reaches the caller.
            return AuthorizationManagerWrapper.Instance.GetSPFUserInfo().Id;
        }

        /// <summary>
        /// クレデンシャル情報の保存に成功しているか
        /// </summary>
        /// <returns></returns>
        public static bool IsAuthorizationInfoSaved()
        {
            return AuthorizationManagerWrapper.Instance.AuthorizationInfoSaved;
        }

        /// <summary>
        /// Runs on the STA thread started by Login; any exception is caught and stored as -1
        /// instead of leaving the thread.
        /// </summary>
        private void LoginMethod()
        {
            try
            {
                if (proxyuseflag)
                {
                    // The proxy uses the stored host and port; credentials are attached only when
                    // a user name is given, otherwise the proxy is used without credentials.
                    WebProxy newproxy = new WebProxy(proxyuri, proxyport);
                    //ユーザー名のみ設定している場合は、パスワードを設定しない
                    if (string.IsNullOrEmpty(proxyuser) == false)
                    {
                        newproxy.Credentials = new NetworkCredential(proxyuser, proxtpassword);
                    }

                    loginCode = AuthorizationManagerWrapper.Instance.Login(parentLoginWnd_, keepLoginFlag, newproxy);
                }
                else
                {
                    loginCode = AuthorizationManagerWrapper.Instance.Login(parentLoginWnd_, keepLoginFlag);
                }
            }
            catch (Exception)
            {
                loginCode = -1;
            }

        }

        /// <summary>
        /// Reads the flag from Utility once and caches it; only the value 1 counts as debug mode.
        /// Example: a cached 0 returns false with no further read, while a fetched -1 stays the
        /// sentinel, so the next call reads again.
        /// </summary>
        private bool IsDebugMode()
        {
            if ((-1).Equals(m_nDebugModeFlag))
            {
                m_nDebugModeFlag = Utility.GetDebugModeFlag();
            }

            if (1.Equals(m_nDebugModeFlag) == false)
            {
                return false;
            }

            return true;
        }
    }
}
