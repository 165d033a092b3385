using System;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Configuration
{
    /// <summary>
    /// The user's sign-in settings as UserConfigHandler writes them.
    /// </summary>
    public class UserConfig
    {
        public string RefreshToken { get; set; }

        /// <summary>1 keeps the sign-in, 0 does not.</summary>
        public int KeepLogin { get; set; }
    }
}
