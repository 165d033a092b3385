/*
 * These xUnit tests drive sign-in through the AuthorizationManagerWrapper singleton against a
 * local sign-in service. The collection fixture starts that service on a free loopback port and
 * rewrites the service URL in the wrapper's settings file, restoring the file when the collection
 * ends. Each test constructor resets the singleton to signed-out with nothing stored and hooks a
 * counter to LoginWindowShowing, so windowsShown counts the windows of that test alone. Tests
 * check the tokens AuthMgr persists in the current user's registry, decrypted as the client does,
 * and revoke tokens at the service to imitate a sign-out elsewhere or an expiry.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using DravoNor.FB.SymeDor.ExtendedFolder.WorkingFolder;
    using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.Classes;
    using Microsoft.Win32;
    using SignInService;
    using Xunit;

    /// <summary>
    /// Tests that reach AuthMgr through AuthorizationManagerWrapper share one server object per
    /// process, so they share this collection and its sign-in service.
    /// </summary>
    [CollectionDefinition("SignIn")]
    public class SignInCollection : ICollectionFixture<SignInStandIn>
    {
    }

    /// <summary>
    /// The sign-in stand-in on a free port, with AuthMgr's settings file pointing at it while it runs.
    /// </summary>
    public sealed class SignInStandIn : IDisposable
    {
        private readonly string settingsPath;
        private readonly string settings;

        public SignInStandIn()
        {
            // Binding to port 0 lets the system pick a free loopback port. The listener is stopped
            // again so that SignInServer can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The user id and the two name parts given here are what
            // UserInfoIsRetriedOnceWithARenewedAccessToken expects back, the name joined by one
            // space.
            Service = new SignInServer(port, "user01", "Yamada", "Taro");
            Service.Start();

            // The settings file is found next to the wrapper's assembly. Its original text is kept
            // so that Dispose can write it back unchanged.
            settingsPath = Path.Combine(Path.GetDirectoryName(typeof(AuthorizationManagerWrapper).Assembly.Location), "AuthMgrSettings.xml");
            settings = File.ReadAllText(settingsPath);
            File.WriteAllText(settingsPath, Regex.Replace(settings, @"http://127\.0\.0\.1:\d+/", Service.Url));
        }

        public SignInServer Service { get; private set; }

        /// <summary>
        /// Revokes a token at the service, as a sign-out elsewhere or an expiry would.
        /// </summary>
        public void Revoke(string token)
        {
            using (var http = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "token", token } });
                // The call blocks on the result, and a refusal by the service throws here. A
                // failed revoke therefore fails the test at once, not later at the assertion that
                // relies on it.
                http.PostAsync(Service.Url + "revoke", form).Result.EnsureSuccessStatusCode();
            }
        }

        public void Dispose()
        {
            // The service is stopped before the settings are restored, so nothing can reach it
            // through the rewritten file once the collection ends.
            Service.Stop();
            File.WriteAllText(settingsPath, settings);
        }
    }

    /// <summary>
    /// Sign-in jobs of AuthMgr, reached through the wrapper as the Working Folder plug-in reaches it.
    /// </summary>
    [Collection("SignIn")]
    public class AuthMgrTests : IDisposable
    {
        private readonly SignInStandIn signIn;
        /// <summary>
        /// Instance is one object for the whole process, which is why every test constructor resets
        /// it rather than making a new one.
        /// </summary>
        private readonly AuthorizationManagerWrapper wrapper = AuthorizationManagerWrapper.Instance;
        private int windowsShown;

        public AuthMgrTests(SignInStandIn signIn)
        {
            this.signIn = signIn;
            wrapper.Initialization(Path.GetTempPath(), 6);
            // Logging out and then clearing the stored information makes each test start with no
            // session and no stored tokens. The first Login of a test must then show the window.
            wrapper.Logout();
            wrapper.ClearAuthorizationInfo();
            // xUnit makes a new instance per test, so each subscribes its own counter. Dispose
            // removes it, or the singleton would keep counting into the handlers of finished
            // tests.
            wrapper.LoginWindowShowing += CountWindow;
        }

        public void Dispose()
        {
            wrapper.LoginWindowShowing -= CountWindow;
        }

        private void CountWindow(object sender, LoginWindowShowingEventArgs e)
        {
            windowsShown++;
        }

        /// <summary>
        /// A stored token, read as the Working Folder client's CryptoToken reads it.
        /// </summary>
        private static string StoredToken(string name)
        {
            // The key is missing until AuthMgr has stored something, so key is null and the token
            // is reported as null.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\DRAVONOR\SymeDor\AuthMgr"))
            {
                string value = key?.GetValue(name) as string;
                // A missing or non-string value gives null without decrypting. Tests assert this
                // null after a sign-out or a clear.
                return value == null ? null : CryptoToken.DecryptToken(value);
            }
        }

        private void SignInThroughWindow()
        {
            // Login returns 0 on success. Exactly one window means this must be the first sign-in
            // of the test.
            Assert.Equal(0, wrapper.Login(IntPtr.Zero, true));
            Assert.Equal(1, windowsShown);
        }

        [Fact]
        public void SignInThroughTheLoginWindowKeepsTheSignIn()
        {
            int closed = 0;
            EventHandler<LoginWindowClosedEventArgs> onClosed = (s, e) => closed++;
            wrapper.LoginWindowClosed += onClosed;
            SignInThroughWindow();
            wrapper.LoginWindowClosed -= onClosed;

            Assert.Equal(1, closed);
            Assert.True(wrapper.AuthorizationInfoSaved);
            Assert.Equal(1, wrapper.GetAuthType());
            // The token held in memory must equal the one stored, proving keep-login persisted it.
            Assert.Equal(wrapper.GetAccessToken(), StoredToken("at"));
            Assert.False(string.IsNullOrEmpty(StoredToken("rt")));
        }

        /// <summary>
        /// Without keep-login the sign-in holds for this session only: the next Login shows the window.
        /// </summary>
        [Fact]
        public void SignInWithoutKeepLoginIsNotKept()
        {
            Assert.Equal(0, wrapper.Login(IntPtr.Zero, false));
            Assert.False(wrapper.AuthorizationInfoSaved);
            Assert.False(string.IsNullOrEmpty(wrapper.GetAccessToken()));

            // The second Login again shows the window, so the count reaches 2.
            Assert.Equal(0, wrapper.Login(IntPtr.Zero, false));
            Assert.Equal(2, windowsShown);
        }

        [Fact]
        public void SecondLoginSignsInSilentlyWithTheStoredRefreshToken()
        {
            SignInThroughWindow();
            string first = wrapper.GetAccessToken();

            // The count stays at 1 because the stored refresh token signed in without a window,
            // yet the access token is new and stored too.
            Assert.Equal(0, wrapper.Login(IntPtr.Zero, true));
            Assert.Equal(1, windowsShown);
            Assert.NotEqual(first, wrapper.GetAccessToken());
            Assert.Equal(wrapper.GetAccessToken(), StoredToken("at"));
        }

        [Fact]
        public void RevokedRefreshTokenLeadsToTheLoginWindowAgain()
        {
            SignInThroughWindow();
            string refreshToken = StoredToken("rt");
            signIn.Revoke(refreshToken);

            // With the refresh token revoked, Login falls back to the window: two windows in all,
            // and a fresh refresh token replaces the revoked one.
            Assert.Equal(0, wrapper.Login(IntPtr.Zero, true));
            Assert.Equal(2, windowsShown);
            Assert.NotEqual(refreshToken, StoredToken("rt"));
        }

        [Fact]
        public void AccessTokenIsRenewedOnlyWhenAsked()
        {
            SignInThroughWindow();
            string first = wrapper.GetAccessToken();
            // Passing false, like passing nothing, returns the held token. Only true asks the
            // service for a new one, which is then held and stored.
            Assert.Equal(first, wrapper.GetAccessToken(false));

            string renewed = wrapper.GetAccessToken(true);
            Assert.False(string.IsNullOrEmpty(renewed));
            Assert.NotEqual(first, renewed);
            Assert.Equal(renewed, wrapper.GetAccessToken());
            Assert.Equal(renewed, StoredToken("at"));
        }

        /// <summary>
        /// A refresh the service refuses signs out and clears the stored sign-in.
        /// </summary>
        [Fact]
        public void RefusedRefreshClearsTheStoredSignIn()
        {
            SignInThroughWindow();
            signIn.Revoke(StoredToken("rt"));

            // A refused renewal gives an empty string, not null, and leaves no saved sign-in, no
            // refresh token and auth type 0.
            Assert.Equal(string.Empty, wrapper.GetAccessToken(true));
            Assert.False(wrapper.AuthorizationInfoSaved);
            Assert.Null(StoredToken("rt"));
            Assert.Equal(0, wrapper.GetAuthType());
        }

        [Fact]
        public void UserInfoIsRetriedOnceWithARenewedAccessToken()
        {
            SignInThroughWindow();
            Assert.Equal("user01", wrapper.GetSPFUserInfo().Id);
            string first = wrapper.GetAccessToken();
            // Revoking the current access token makes the next user-info call fail once. The
            // wrapper must renew the token and retry, as the changed token afterwards shows.
            signIn.Revoke(first);

            SPFUserInfo info = wrapper.GetSPFUserInfo();
            Assert.Equal("user01", info.Id);
            Assert.Equal("Yamada Taro", info.Name);
            Assert.NotEqual(first, wrapper.GetAccessToken());
        }

        [Fact]
        public void SignOutMakesTheNextLoginShowTheWindow()
        {
            SignInThroughWindow();
            // Logout alone already marks the sign-in as not saved.
            wrapper.Logout();
            Assert.False(wrapper.AuthorizationInfoSaved);

            Assert.Equal(0, wrapper.Login(IntPtr.Zero, true));
            Assert.Equal(2, windowsShown);
        }

        [Fact]
        public void ClearAuthorizationInfoRemovesTheStoredSignIn()
        {
            SignInThroughWindow();
            wrapper.Logout();
            // Clearing after logout removes both registry values, "rt" and "at", and resets the
            // auth type to 0.
            wrapper.ClearAuthorizationInfo();

            Assert.Null(StoredToken("rt"));
            Assert.Null(StoredToken("at"));
            Assert.Equal(0, wrapper.GetAuthType());
            Assert.False(wrapper.AuthorizationInfoSaved);
        }
    }
}
