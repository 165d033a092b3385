/*
 * COM-visible struct holding a cabinet's ID, name and URL, each marshalled as a BSTR.
 */
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    [ComVisible(true)]
    public struct CabinetItem
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string cabinetId;
        [MarshalAs(UnmanagedType.BStr)]
        public string cabinetName;
        [MarshalAs(UnmanagedType.BStr)]
        public string cabinetURL;

    }
}
