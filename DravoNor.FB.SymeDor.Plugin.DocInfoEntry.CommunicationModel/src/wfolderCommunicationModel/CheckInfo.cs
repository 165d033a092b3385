/*
 * COM-visible struct bundling a base URL, cabinet ID, user name, password and access token, all
 * marshalled as BSTRs; it only holds values and checks none of them.
 */
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    [ComVisible(true)]
    public struct CheckInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string baseUrl;
        [MarshalAs(UnmanagedType.BStr)]
        public string cabinetId;
        [MarshalAs(UnmanagedType.BStr)]
        public string userName;
        [MarshalAs(UnmanagedType.BStr)]
        public string password;
        [MarshalAs(UnmanagedType.BStr)]
        public string accessToken;
    }
}
