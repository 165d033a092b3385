// Stand-in for the WebView2 WinForms control (Microsoft.Web.WebView2.WinForms, Windows only): it
// hosts the stand-in core and shows the address and text of the page it loaded.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Completes at once, ignoring the environment; the real control starts the runtime
        /// asynchronously and can throw WebView2RuntimeNotFoundException.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
                CoreWebView2.NavigationStarting += (s, e) => NavigationStarting?.Invoke(this, e);
                CoreWebView2.NavigationCompleted += (s, e) =>
                {
                    Invalidate();
                    NavigationCompleted?.Invoke(this, e);
                };
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Setting the address navigates there; the core must be ready.
        /// </summary>
        public Uri Source
        {
            get { return CoreWebView2?.Source == null ? null : new Uri(CoreWebView2.Source); }
            // Fails here before the core exists; the real setter starts initialization itself.
            set { CoreWebView2.Navigate(value.AbsoluteUri); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (CoreWebView2 == null)
            {
                return;
            }
            string text = Regex.Replace(CoreWebView2.DocumentText ?? string.Empty, "<[^>]*>", " ");
            TextRenderer.DrawText(e.Graphics, CoreWebView2.Source + Environment.NewLine + Environment.NewLine + text,
                Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
