using System;
using System.IO;
using System.Xml.Linq;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration
{
    /// <summary>
    /// The sign-in settings, read from AuthMgrSettings.xml beside the program. An entry that is
    /// missing reads as an empty string.
    /// </summary>
    class AppConfigHandler
    {
        private const string FileName = "AuthMgrSettings.xml";

        static readonly AppConfigHandler _handler = new AppConfigHandler();
        public static AppConfigHandler Instance
        {
            get
            {
                return _handler;
            }
        }

        private readonly XElement _settings;

        private AppConfigHandler()
        {
            string folder = Path.GetDirectoryName(typeof(AppConfigHandler).Assembly.Location);
            _settings = XElement.Load(Path.Combine(folder, FileName));
        }

        /// <summary>Address of the sign-in service (its authorize and token endpoints).</summary>
        public string ServerUrl { get { return Get("ServerUrl"); } }

        public string ClientId { get { return Get("ClientId"); } }

        /// <summary>Address the service redirects to with the code; the login window stops there.</summary>
        public string RedirectUrl { get { return Get("RedirectUrl"); } }

        public string Scope { get { return Get("Scope"); } }

        /// <summary>Address of the service's API (user info).</summary>
        public string SSApiUrl { get { return Get("SSApiUrl"); } }

        public string CryptedKey { get { return Get("CryptedKey"); } }

        public string Seed { get { return Get("Seed"); } }

        private string Get(string name)
        {
            return (string)_settings.Element(name) ?? string.Empty;
        }
    }
}
