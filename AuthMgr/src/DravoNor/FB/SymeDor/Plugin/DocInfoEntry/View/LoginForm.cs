/*
 * Shows the sign-in service's authorization page in a WebView2 control and watches each navigation
 * for the redirect address. On reaching it, the handler trades the returned code for tokens,
 * records the sign-in state on success and closes; Result stays Cancel if the window is closed
 * before any redirect.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Authorize;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.View
{
    /// <summary>
    /// Login window: shows the sign-in service's page and, at its redirect to the redirect
    /// address, trades the code for tokens and closes. Closing it before that cancels.
    /// </summary>
    class LoginForm : Form
    {
        private readonly Authorization _authorization;
        private readonly bool _keepLogin;
        private readonly WebView2 _webView = new WebView2();

        public LoginForm(Authorization authorization, bool keepLogin)
        {
            _authorization = authorization;
            _keepLogin = keepLogin;
            Result = AuthorizationError.Cancel;

            Text = "ログイン";
            ClientSize = new Size(480, 560);
            MinimizeBox = false;
            MaximizeBox = false;
            _webView.Dock = DockStyle.Fill;
            _webView.NavigationStarting += webView_NavigationStarting;
            Controls.Add(_webView);
        }

        public AuthorizationError Result { get; private set; }

        /// <summary>
        /// The WebView2 core must finish initializing before Source is set, so the page address is
        /// assigned only after the await completes.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await _webView.EnsureCoreWebView2Async();
            _webView.Source = new Uri(_authorization.getOAuth2Client().GetAuthorizationUrl());
        }

        private void webView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // The prefix match ignores case, so the redirect address with any query string counts;
            // every other navigation proceeds untouched.
            if (!e.Uri.StartsWith(_authorization.getOAuth2Client().RedirectUrl, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // Cancelling stops the browser from loading the redirect address itself; the code is
            // read from the URI instead.
            e.Cancel = true;

            NameValueCollection query = HttpUtility.ParseQueryString(new Uri(e.Uri).Query);
            // A missing or empty code means access denied, and no token request is made.
            if (string.IsNullOrEmpty(query["code"]))
            {
                Result = AuthorizationError.AccessDenied;
            }
            else
            {
                // Blocks until the token request finishes, then casts its result to
                // AuthorizationError.
                Result = (AuthorizationError)_authorization.RequestTokenByAuthorizationCode(query["code"]).GetAwaiter().GetResult();
            }
            if (Result == AuthorizationError.Success)
            {
                // 自動ログインは認証情報を保存するときだけ
                _authorization.SetLogoutFlag(false);
                _authorization.SetAuthType(Authorization.AuthTypeSignInService);
                _authorization.SetAutoLogin(_keepLogin ? 1 : 0);
                UserConfigHandler.Instance.KeepLogin = _keepLogin;
                // Token information is saved whatever keepLogin is; only the encrypted access
                // token below depends on it.
                UserConfigHandler.Instance.SaveRegistry(_authorization.GetTokenAllInfo());
                if (_keepLogin)
                {
                    _authorization.SetEncryptedAccessTokenToRegistry("at");
                }
            }
            Close();
        }
    }
}
