using System;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.User
{
    /// <summary>
    /// The signed-in user as the sign-in service's user info tells it.
    /// </summary>
    class SPFUserInfo
    {
        public string UserName { get; set; }

        public string FamilyName { get; set; }

        public string GivenName { get; set; }
    }
}
