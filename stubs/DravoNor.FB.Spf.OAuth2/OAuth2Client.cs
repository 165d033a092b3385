// Stand-in for the sign-in SDK DravoNor.FB.Spf.OAuth2 (not available here): the members AuthMgr
// calls, as a plain OAuth2 public client over HTTP (authorization code, refresh token, user info).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace DravoNor.FB.Spf.OAuth2
{
    /// <summary>
    /// The tokens of one sign-in.
    /// </summary>
    public class TokenHolder
    {
        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// HTTP settings of the client; a null proxy means the process's default proxy.
    /// </summary>
    public class HttpSettings
    {
        public IWebProxy Proxy { get; set; }
    }

    /// <summary>
    /// An error the service answered; the subclasses stand for its OAuth2 error codes.
    /// </summary>
    public class OAuth2Exception : Exception
    {
        public OAuth2Exception(string error) : base(error) { }
    }

    public class BadOAuth2RequestException : OAuth2Exception
    {
        public BadOAuth2RequestException(string error) : base(error) { }
    }

    public class InvalidGrantException : OAuth2Exception
    {
        public InvalidGrantException(string error) : base(error) { }
    }

    public class UnauthorizedClientException : OAuth2Exception
    {
        public UnauthorizedClientException(string error) : base(error) { }
    }

    public class AccessDeniedException : OAuth2Exception
    {
        public AccessDeniedException(string error) : base(error) { }
    }

    /// <summary>
    /// OAuth2 client of the sign-in service at ServerUrl (its /authorize and /token endpoints).
    /// </summary>
    public class OAuth2Client
    {
        public OAuth2Client(string serverUrl, string clientId, string redirectUrl, string scope)
        {
            ServerUrl = serverUrl.TrimEnd('/');
            ClientId = clientId;
            RedirectUrl = redirectUrl;
            Scope = scope;
            HttpSettings = new HttpSettings();
        }

        public string ServerUrl { get; private set; }

        public string ClientId { get; private set; }

        public string RedirectUrl { get; private set; }

        public string Scope { get; private set; }

        public HttpSettings HttpSettings { get; private set; }

        /// <summary>
        /// The address the browser opens to sign in; the service redirects to RedirectUrl with a code.
        /// </summary>
        public string GetAuthorizationUrl()
        {
            return ServerUrl + "/authorize?response_type=code"
                + "&client_id=" + Uri.EscapeDataString(ClientId)
                + "&redirect_uri=" + Uri.EscapeDataString(RedirectUrl)
                + "&scope=" + Uri.EscapeDataString(Scope);
        }

        public Task<TokenHolder> RequestTokenByAuthorizationCodeAsync(string code)
        {
            return RequestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", RedirectUrl },
                { "client_id", ClientId },
            });
        }

        public Task<TokenHolder> RequestTokenByRefreshTokenAsync(string refreshToken)
        {
            return RequestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken },
                { "client_id", ClientId },
            });
        }

        /// <summary>
        /// The user info the API at userInfoUrl answers for the access token, as name/value pairs.
        /// </summary>
        public async Task<Dictionary<string, object>> GetUserInfoAsync(string userInfoUrl, string accessToken)
        {
            using (HttpClient http = CreateHttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, userInfoUrl))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                using (HttpResponseMessage response = await http.SendAsync(request).ConfigureAwait(false))
                {
                    return await ReadJsonAsync(response).ConfigureAwait(false);
                }
            }
        }

        private async Task<TokenHolder> RequestTokenAsync(Dictionary<string, string> form)
        {
            using (HttpClient http = CreateHttpClient())
            using (HttpResponseMessage response = await http.PostAsync(ServerUrl + "/token", new FormUrlEncodedContent(form)).ConfigureAwait(false))
            {
                Dictionary<string, object> json = await ReadJsonAsync(response).ConfigureAwait(false);
                return new TokenHolder
                {
                    AccessToken = json["access_token"] as string,
                    RefreshToken = json.ContainsKey("refresh_token") ? json["refresh_token"] as string : null,
                };
            }
        }

        private HttpClient CreateHttpClient()
        {
            var handler = new HttpClientHandler();
            if (HttpSettings.Proxy != null)
            {
                handler.Proxy = HttpSettings.Proxy;
            }
            return new HttpClient(handler);
        }

        private static async Task<Dictionary<string, object>> ReadJsonAsync(HttpResponseMessage response)
        {
            string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            Dictionary<string, object> json;
            try
            {
                json = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(body);
            }
            catch (ArgumentException)
            {
                json = null;
            }
            if (response.IsSuccessStatusCode && json != null)
            {
                return json;
            }

            object error = null;
            if (json == null || !json.TryGetValue("error", out error))
            {
                throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            }
            switch (error as string)
            {
                case "invalid_request":
                    throw new BadOAuth2RequestException((string)error);
                case "invalid_grant":
                    throw new InvalidGrantException((string)error);
                case "unauthorized_client":
                    throw new UnauthorizedClientException((string)error);
                case "access_denied":
                    throw new AccessDeniedException((string)error);
                default:
                    throw new OAuth2Exception(error as string);
            }
        }
    }
}
