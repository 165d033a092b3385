using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.User;
using DravoNor.FB.Spf.OAuth2;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Signs in to the sign-in service and keeps the tokens: in memory, and protected in the
    /// registry together with the logout flag, the auto-login setting and the auth type.
    /// </summary>
    class Authorization
    {
        private const string RegistryPath = @"SOFTWARE\DRAVONOR\SymeDor\AuthMgr";
        private const string LogoutFlagName = "LogoutFlag";
        private const string AutoLoginName = "AutoLogin";
        private const string AuthTypeName = "AuthType";

        /// <summary>
        /// Auth type recorded after a sign-in through the sign-in service.
        /// </summary>
        public const int AuthTypeSignInService = 1;

        private readonly OAuth2Client _client;
        private readonly string _userInfoUrl;
        private readonly TokenStore _tokenStore = new TokenStore(RegistryPath);
        private TokenHolder _tokens;
        private SPFUserInfo _userInfo;
        private string _logPath = string.Empty;
        private int _logThreshold = int.MaxValue;

        /// <summary>
        /// cryptedKey and seed would give a client secret; the program signs in as a public
        /// client and uses neither.
        /// </summary>
        public Authorization(string url, string id, string redirectUrl, string scope, string ssApiUrl, string cryptedKey, string seed)
        {
            _client = new OAuth2Client(url, id, redirectUrl, scope);
            _userInfoUrl = ssApiUrl.TrimEnd('/') + "/userinfo";
        }

        public IWebProxy Proxy { get; set; }

        public OAuth2Client getOAuth2Client()
        {
            return _client;
        }

        public TokenStore getTokenStore()
        {
            return _tokenStore;
        }

        /// <summary>
        /// Messages of this level or above go to AuthMgr.log in logPath (0 all, 3 warnings, 6 none),
        /// and the user's kept sign-in is loaded.
        /// </summary>
        public void Initialization(string logPath, int logThreshold)
        {
            _logPath = logPath ?? string.Empty;
            _logThreshold = logThreshold;
            UserConfigHandler.Instance.initialize();
        }

        public TokenHolder GetTokenAllInfo()
        {
            return _tokens;
        }

        /// <summary>
        /// The user's settings hold the same tokens.
        /// </summary>
        public void SetTokenInfo(TokenHolder tokens)
        {
            _tokens = tokens;
            UserConfigHandler.Instance.TokenInfo = tokens;
        }

        /// <summary>
        /// Trades the code the sign-in page redirected with for tokens; 0 or an AuthorizationError.
        /// </summary>
        public async Task<int> RequestTokenByAuthorizationCode(string code)
        {
            try
            {
                SetTokenInfo(await _client.RequestTokenByAuthorizationCodeAsync(code).ConfigureAwait(false));
                Log(0, "signed in");
                return 0;
            }
            catch (Exception ex)
            {
                return (int)ToError(ex);
            }
        }

        /// <summary>
        /// Gets new tokens with the refresh token into the tokens held; 0 or an AuthorizationError.
        /// </summary>
        public async Task<int> UpdateRefreshToken(string refreshToken)
        {
            try
            {
                TokenHolder tokens = await _client.RequestTokenByRefreshTokenAsync(refreshToken).ConfigureAwait(false);
                if (_tokens == null)
                {
                    SetTokenInfo(tokens);
                }
                else
                {
                    _tokens.AccessToken = tokens.AccessToken;
                    _tokens.RefreshToken = tokens.RefreshToken;
                }
                Log(0, "tokens refreshed");
                return 0;
            }
            catch (Exception ex)
            {
                return (int)ToError(ex);
            }
        }

        /// <summary>
        /// Asks the service who holds the access token; GetUserInfo then answers it.
        /// </summary>
        public AuthorizationError GetAuhorizedUserInfo()
        {
            try
            {
                Dictionary<string, object> info = _client.GetUserInfoAsync(_userInfoUrl, _tokens.AccessToken).GetAwaiter().GetResult();
                _userInfo = new SPFUserInfo
                {
                    UserName = info["user_name"] as string,
                    FamilyName = info["family_name"] as string,
                    GivenName = info["given_name"] as string,
                };
                return AuthorizationError.Success;
            }
            catch (Exception ex)
            {
                return ToError(ex);
            }
        }

        public SPFUserInfo GetUserInfo()
        {
            return _userInfo;
        }

        public string GetRefreshTokenFromRegistry(string name)
        {
            return _tokenStore.Load(name);
        }

        public bool SetEncryptedRefreshTokenToRegistry(string name)
        {
            return _tokenStore.Save(name, _tokens?.RefreshToken);
        }

        public bool SetEncryptedAccessTokenToRegistry(string name)
        {
            return _tokenStore.Save(name, _tokens?.AccessToken);
        }

        public void DeleteTokenStoredOnRegistry(string name)
        {
            _tokenStore.Delete(name);
        }

        public bool GetLogoutFlag()
        {
            return GetNumber(LogoutFlagName) == 1;
        }

        public void SetLogoutFlag(bool flag)
        {
            SetNumber(LogoutFlagName, flag ? 1 : 0);
        }

        /// <summary>
        /// 1 signs in silently with the stored refresh token; 0 (or none stored) does not.
        /// </summary>
        public int GetAutoLogin()
        {
            return GetNumber(AutoLoginName);
        }

        public void SetAutoLogin(int autoLogin)
        {
            SetNumber(AutoLoginName, autoLogin);
        }

        public void DeleteAutoLogin()
        {
            _tokenStore.Delete(AutoLoginName);
        }

        /// <summary>
        /// AuthTypeSignInService after a sign-in, 0 when none is recorded.
        /// </summary>
        public int GetAuthType()
        {
            return GetNumber(AuthTypeName);
        }

        public void SetAuthType(int authType)
        {
            SetNumber(AuthTypeName, authType);
        }

        public void DeleteAuthType()
        {
            _tokenStore.Delete(AuthTypeName);
        }

        private AuthorizationError ToError(Exception ex)
        {
            Log(3, ex.GetType().Name + ": " + ex.Message);
            switch (ex)
            {
                case BadOAuth2RequestException _:
                    return AuthorizationError.InvalidRequest;
                case InvalidGrantException _:
                    return AuthorizationError.InvalidGrant;
                case UnauthorizedClientException _:
                    return AuthorizationError.UnauthorizedClient;
                case AccessDeniedException _:
                    return AuthorizationError.AccessDenied;
                case NullReferenceException _:
                    return AuthorizationError.NullReference;
                case ObjectDisposedException _:
                    return AuthorizationError.ObjectDisposed;
                case WebView2RuntimeNotFoundException _:
                    return AuthorizationError.WebView2RuntimeNotFound;
                default:
                    return AuthorizationError.Unexpected;
            }
        }

        private void Log(int level, string message)
        {
            if (level < _logThreshold || _logPath.Length == 0)
            {
                return;
            }
            try
            {
                File.AppendAllText(Path.Combine(_logPath, "AuthMgr.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + message + Environment.NewLine);
            }
            catch (Exception)
            {
                // ログが書けなくても処理は続ける
            }
        }

        private int GetNumber(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                object value = key?.GetValue(name);
                return value is int ? (int)value : 0;
            }
        }

        private void SetNumber(string name, int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue(name, value, RegistryValueKind.DWord);
            }
        }
    }
}
