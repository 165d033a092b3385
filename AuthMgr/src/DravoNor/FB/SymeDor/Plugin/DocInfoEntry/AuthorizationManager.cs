/*
 * Exposes OAuth2 sign-in to COM clients by wrapping one Authorization that the constructor builds
 * from application configuration and shares with the user configuration handler. Login first tries
 * silent renewal with the refresh token stored in the registry, and falls back to a modal login
 * form. The form runs on its own STA thread, with inputs and result passed through static fields,
 * and a static lock keeps two dialogs from opening at once. After each successful renewal the
 * encrypted tokens are written back to the registry.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security.Principal;
using Microsoft.Web.WebView2.Core;

using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Common;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.View;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize;
using DravoNor.FB.Spf.OAuth2;
using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;
using WindowHandleWrapper = DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.NativeWindow;


namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IAuthorizationManagerEvents))]
	[Guid(AuthorizationManager.ClassId)]
    [ComVisible(true)]
	public class AuthorizationManager : ReferenceCountedObject, IAuthorizationManager
	{
		#region ComInterfaces

		[ComVisible(false)]
		public delegate void LoginWindowShowingEventHandler();
		[ComVisible(false)]
		public delegate void LoginWindowClosedEventHandler();

		internal const string InterfaceId = "EB5378F9-9D93-45A1-A9A7-B577CB6809C9";
		internal const string ClassId = "3256D168-1A51-4665-B786-B63F85953EAA";
		internal const string EventsId = "DBA71992-A14E-405E-B7D7-B676A064660E";

		#endregion ComInterfaces

		/// <summary>
		/// Run by the registration tool; an error message is written to the console and the
		/// exception rethrown so registration fails.
		/// </summary>
		[ComRegisterFunction]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void Register(Type t)
		{
			try
			{
				COMHelper.RegasmRegisterLocalServer(t);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				throw ex;
			}
		}

		[ComUnregisterFunction]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void Unregister(Type t)
		{
			try
			{
				COMHelper.RegasmUnregisterLocalServer(t);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				throw ex;
			}
		}

		////////////////////////////////////////////////////////////////////////////
		// constructor

		public AuthorizationManager()
			: base()
		{
			var url = AppConfigHandler.Instance.ServerUrl;
			var id = AppConfigHandler.Instance.ClientId;
			var redirectUrl = AppConfigHandler.Instance.RedirectUrl;
			var scope = AppConfigHandler.Instance.Scope;
			var ssApiUrl = AppConfigHandler.Instance.SSApiUrl;
			var cryptedKey = AppConfigHandler.Instance.CryptedKey;
			var seed = AppConfigHandler.Instance.Seed;
			this._authorization = new Authorization(url, id, redirectUrl, scope, ssApiUrl, cryptedKey, seed);
			// Both handlers now hold the same Authorization instance, so token state set through
			// either one is seen by the other.
			UserConfigHandler.Instance._authorization = this._authorization;
		}

		private Authorization _authorization { get; set; }

		private static object _lock = new object();
		public event LoginWindowShowingEventHandler LoginWindowShowing;
		public event LoginWindowClosedEventHandler LoginWindowClosed;

		private bool bLogOutflag = false;

		/// <summary>
		/// True only when keep-login is on and an in-memory refresh token exists; AutoLogin below
		/// drops the keep-login check.
		/// </summary>
		public bool AuthorizationInfoSaved
		{
			get
			{
				bool bFlag = false;
				UserConfigHandler cnf = UserConfigHandler.Instance;
				if (cnf.KeepLogin == true)
				{
					if (!(string.IsNullOrEmpty(cnf.TokenInfo?.RefreshToken)))
					{
						bFlag = true;
					}
				}

				return bFlag;
			}
		}

		public bool AutoLogin
		{
			get
			{
				bool bFlag = false;
				if (!(string.IsNullOrEmpty(UserConfigHandler.Instance.TokenInfo?.RefreshToken)))
				{
					bFlag = true;
				}

				return bFlag;
			}
		}

		// ロガー設定
		public void Initialization(string logPath, int logThreshold)
		{
			_authorization.Initialization(logPath, logThreshold);
		}

		// SPF認証
		public int Login(int hwnd, bool keepLoginFlag)
		{
			return Login(hwnd, keepLoginFlag, null);
		}

		/// <summary>
		/// Returns an AuthorizationError cast to int, or a fixed negative code when the WebView2
		/// runtime is absent; the public overload passes a null proxy.
		/// </summary>
		private int Login(int hwnd, bool keepLoginFlag, IWebProxy proxy)
		{
			AuthorizationError retAuthorizeError = AuthorizationError.Success;

            bool bRegistryOk = false;

            // WebView2未導入の場合のエラー
            if (!IsInstallWebview2())
            {
                return -2147176427;
            }

            // プロキシ情報の設定
            _authorization.Proxy = proxy;
			// Also copied into the OAuth2 client's HTTP settings, so a null proxy clears any proxy
			// set there by an earlier call.
			_authorization.getOAuth2Client().HttpSettings.Proxy = _authorization.Proxy;

            bLogOutflag = _authorization.GetLogoutFlag();
            string refresh_token = _authorization.GetRefreshTokenFromRegistry("rt");
            // 一時ログアウトフラグが立っていない、且つ、refresh tokenが存在していれば
            // 自動ログイン
            int nAuthtype = _authorization.GetAutoLogin();
			// Silent login needs all three conditions: a stored refresh token, no logout flag, and
			// an auto-login setting of 1. For example, after Logout the flag is set, so the dialog
			// opens even if a token is still stored.
			if ( (refresh_token != null) && (!bLogOutflag) && (nAuthtype == 1))
			{
				// A nonzero renewal result falls back to the dialog; on success retAuthorizeError
				// stays Success.
				if (_authorization.UpdateRefreshToken(refresh_token).GetAwaiter().GetResult() != 0)
				{
					// エラー
					retAuthorizeError = showLoginDialog(new IntPtr(hwnd), keepLoginFlag);
				}
				else
				{
					// 正常にログインできたら、暗号化した情報をレジストリに保存しておく
					bool bRet = this._authorization.SetEncryptedRefreshTokenToRegistry("rt");
					bRegistryOk = this._authorization.SetEncryptedAccessTokenToRegistry("at");
				}
			}
			else
			{
				// 自動ログインできなかったので、ここでログインダイアログで認証する
				retAuthorizeError = showLoginDialog(new IntPtr(hwnd), keepLoginFlag);
			}

            return (int)retAuthorizeError;
        }

        // WebView2が導入されているかのチェック
        private bool IsInstallWebview2()
        {
            // Both an exception and an empty version string count as the runtime not being
            // installed.
            string strData = "";
            try
            {
                strData = Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString();
            }
            catch (Exception)
            {

            }
            if (strData == "" || strData == null)
            {
                return false;
            }
            return true;
        }

		// SPF認証削除
		public void Logout()
		{
			// Clearing the in-memory tokens and setting the logout flag makes the next Login skip
			// silent renewal.
			this._authorization.SetTokenInfo(null);
			this._authorization.SetLogoutFlag(true);
			UserConfigHandler.Instance.KeepLogin = false;
		}

		// アクセストークン取得
		public string GetAccessToken(bool updateAccessTokenWichCurrentRefreshToken = false)
		{
			string retToken = string.Empty;

			// With nothing in memory, both tokens are loaded from the registry and the access
			// token is returned with no renewal, even when renewal was requested.
			TokenHolder tokenHolder = _authorization.GetTokenAllInfo();
			if (tokenHolder == null)
			{
				tokenHolder = new TokenHolder();
				tokenHolder.AccessToken = _authorization.GetRefreshTokenFromRegistry("at");
				tokenHolder.RefreshToken = _authorization.GetRefreshTokenFromRegistry("rt");
				this._authorization.SetTokenInfo(tokenHolder);
				retToken = tokenHolder.AccessToken;
			}
			else if (tokenHolder != null)
			{
				// Renewal happens only when it is requested and a refresh token exists; if it
				// fails, the user is logged out, the registry entries are wiped and an empty
				// string is returned.
				if (!string.IsNullOrEmpty(tokenHolder.RefreshToken) & updateAccessTokenWichCurrentRefreshToken)
				{
					if (_authorization.Proxy != null)
					{
						_authorization.getOAuth2Client().HttpSettings.Proxy = _authorization.Proxy;
					}
					if (_authorization.UpdateRefreshToken(tokenHolder.RefreshToken).GetAwaiter().GetResult() != 0)
					{
						this.Logout();
						this.ClearAuthorizationInfo();
						return string.Empty;
					}
					else
					{
						// ログイン成功したので正常に認証しているとみなして保存しておく
						this._authorization.SetEncryptedRefreshTokenToRegistry("rt");
						this._authorization.SetEncryptedAccessTokenToRegistry("at");
					}
				}
				// Without a refresh token there is no session, so an empty string is returned even
				// if an access token is held.
				if (string.IsNullOrEmpty(tokenHolder.RefreshToken))
				{
					return string.Empty;
				}
				retToken = tokenHolder.AccessToken;
			}
			else
			{
				retToken = string.Empty;
			}
			return retToken;
		}

		// 認証情報クリア
		public void ClearAuthorizationInfo()
		{
			// レジストリから情報削除
			this._authorization.DeleteTokenStoredOnRegistry("rt");
			this._authorization.DeleteTokenStoredOnRegistry("at");
			// レジストリから認証方式削除
			this._authorization.DeleteAuthType();
			// レジストリから自動ログイン設定削除
			this._authorization.DeleteAutoLogin();
		}

		public int GetSPFUserInfo(out string id, out string name)
		{
			id = string.Empty;
			name = string.Empty;

			AuthorizationError ret = _authorization.GetAuhorizedUserInfo();
			// An invalid grant gets one retry after a forced refresh; if the refresh returns an
			// empty string, the original error is returned.
			if (ret == AuthorizationError.InvalidGrant)
			{ // invalid_grantなら、レジストリに保存していたrefresh_token
				// からアクセストークンをリフレッシュして取得しなおす
				string accessToken = this.GetAccessToken(true);
				if (!string.IsNullOrEmpty(accessToken))
				{
					ret = _authorization.GetAuhorizedUserInfo();
				}
			}
			if (ret != AuthorizationError.Success)
			{
				return (int)ret;
			}

			User.SPFUserInfo userInfo = _authorization.GetUserInfo();
			if (userInfo != null)
			{
				id   = userInfo.UserName;
				// Family name, a space, then given name; an empty given name leaves a trailing
				// space.
				name = string.Format("{0} {1}", userInfo.FamilyName, userInfo.GivenName);
			}

			return 0;
		}

		public int GetAuthType()
		{
			return _authorization.GetAuthType();
		}

		private AuthorizationError showLoginDialog(IntPtr hwnd, bool keepLoginFlag)
		{
			// Stays Unexpected if starting or joining the dialog thread throws.
			AuthorizationError result = AuthorizationError.Unexpected;

			// ダイアログの二重起動を防ぐ
			if (!Monitor.TryEnter(_lock, 1000))
			{
				// If the lock stays held for a second by a dialog already open, this call returns
				// LoginProcessing rather than opening a second one.
				return AuthorizationError.LoginProcessing;
			}

			// 親画面エラー抑止の為の処理
			// return 0 以外は評価させないように呼出し側を変更
			if (LoginWindowShowing != null)
			{
				LoginWindowShowing();
			}

			try
			{
				_hwnd = hwnd;
                _result = AuthorizationError.Success;
                _authorize = _authorization;
                _keepLoginFlag = keepLoginFlag;

                // Windows Forms needs an STA thread, and Join blocks this call until the form
                // closes.
                Thread thread = new Thread(showLoginDialogThread);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();

                result = _result;

				return result;
			}
			catch
			{
				return result;
			}
			finally
			{
				// Raised in finally, so it pairs with LoginWindowShowing even when the dialog
				// thread fails; the lock is released last.
				if (LoginWindowClosed != null)
				{
					LoginWindowClosed();
				}
				Monitor.Exit(_lock);
			}
		}
		/// <summary>
		/// These are static because the thread entry method takes no arguments; holding _lock keeps
		/// concurrent logins from overwriting them.
		/// </summary>
		private static IntPtr _hwnd;
		private static AuthorizationError _result;
        private static Authorization _authorize;
        private static bool _keepLoginFlag;

        private static void showLoginDialogThread()
        {
            AppLanguageHandler.SetLocale(AppLanguageHandler.Instance.Language);

			LoginForm loginForm = new LoginForm(_authorize, _keepLoginFlag);

			// With a parent handle, the form is centred over that window and kept off the taskbar;
			// a zero handle gives a standalone form centred on the screen.
			if (_hwnd != System.IntPtr.Zero)
			{
				loginForm.StartPosition = FormStartPosition.CenterParent;
				loginForm.ShowInTaskbar = false;
                WindowHandleWrapper orgWindow = new WindowHandleWrapper(_hwnd);
                loginForm.ShowDialog(orgWindow);
			}
			else
			{
				loginForm.StartPosition = FormStartPosition.CenterScreen;
				loginForm.ShowInTaskbar = true;
				loginForm.ShowDialog();
			}

            // showLoginDialog reads this after Join returns.
            _result = loginForm.Result;
        }
    }
}
