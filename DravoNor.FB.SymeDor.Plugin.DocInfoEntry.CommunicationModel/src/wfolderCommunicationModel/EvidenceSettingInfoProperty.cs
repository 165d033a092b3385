/*
 * COM-visible struct with an id, two display names, displayNameJa and displayNameEn, and a type,
 * all marshalled as BSTRs.
 */
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    [ComVisible(true)]
    public struct EvidenceSettingInfoProperty
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string id;
        [MarshalAs(UnmanagedType.BStr)]
        public string displayNameJa;
        [MarshalAs(UnmanagedType.BStr)]
        public string displayNameEn;
        [MarshalAs(UnmanagedType.BStr)]
        public string type;
    }
}
