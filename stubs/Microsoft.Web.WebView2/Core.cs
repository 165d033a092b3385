// Stand-in for the WebView2 runtime (Microsoft.Web.WebView2.Core, Windows only): a plain browser
// core that loads pages over HTTP, follows redirects itself and raises the navigation events.
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        /// <summary>
        /// The version of the installed runtime: this stand-in's.
        /// </summary>
        public static string GetAvailableBrowserVersionString(string browserExecutableFolder = null)
        {
            return typeof(CoreWebView2Environment).Assembly.GetName().Version + " (stand-in)";
        }
    }

    public class WebView2RuntimeNotFoundException : Exception
    {
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        internal CoreWebView2NavigationStartingEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }

        /// <summary>
        /// Set by a handler to stop the navigation before the page is requested.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs(bool isSuccess, int httpStatusCode)
        {
            IsSuccess = isSuccess;
            HttpStatusCode = httpStatusCode;
        }

        public bool IsSuccess { get; private set; }

        public int HttpStatusCode { get; private set; }
    }

    public class CoreWebView2
    {
        private readonly ISynchronizeInvoke _owner;

        internal CoreWebView2(ISynchronizeInvoke owner)
        {
            _owner = owner;
        }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public string Source { get; private set; }

        /// <summary>
        /// Text of the page last loaded.
        /// </summary>
        internal string DocumentText { get; private set; }

        /// <summary>
        /// Loads the page in the background; each redirect is a new navigation that a
        /// NavigationStarting handler can cancel. The events are raised on the owner's thread.
        /// </summary>
        public void Navigate(string uri)
        {
            Task.Run(() => Load(uri));
        }

        private void Load(string uri)
        {
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                while (true)
                {
                    var starting = new CoreWebView2NavigationStartingEventArgs(uri);
                    Raise(() => NavigationStarting?.Invoke(this, starting));
                    if (starting.Cancel)
                    {
                        return;
                    }
                    Source = uri;
                    int status = 0;
                    try
                    {
                        using (HttpResponseMessage response = http.GetAsync(uri).Result)
                        {
                            status = (int)response.StatusCode;
                            if (status >= 300 && status < 400 && response.Headers.Location != null)
                            {
                                uri = new Uri(new Uri(uri), response.Headers.Location).AbsoluteUri;
                                continue;
                            }
                            DocumentText = response.Content.ReadAsStringAsync().Result;
                        }
                    }
                    catch (AggregateException ex)
                    {
                        DocumentText = ex.GetBaseException().Message;
                    }
                    var completed = new CoreWebView2NavigationCompletedEventArgs(status >= 200 && status < 300, status);
                    Raise(() => NavigationCompleted?.Invoke(this, completed));
                    return;
                }
            }
        }

        private void Raise(Action raise)
        {
            _owner.Invoke(raise, null);
        }
    }
}
