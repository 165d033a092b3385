using System;
using System.Globalization;
using System.Threading;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration
{
    /// <summary>
    /// The display language of the program: the UI culture it was started with.
    /// </summary>
    class AppLanguageHandler
    {
        static readonly AppLanguageHandler _handler = new AppLanguageHandler();
        public static AppLanguageHandler Instance
        {
            get
            {
                return _handler;
            }
        }

        private AppLanguageHandler()
        {
            Language = CultureInfo.CurrentUICulture.Name;
        }

        public string Language { get; private set; }

        /// <summary>
        /// Sets the calling thread's culture and UI culture to the language.
        /// </summary>
        public static void SetLocale(string language)
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(language);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
