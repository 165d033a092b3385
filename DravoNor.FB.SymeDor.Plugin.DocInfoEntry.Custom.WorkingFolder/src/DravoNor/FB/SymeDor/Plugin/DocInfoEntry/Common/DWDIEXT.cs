/*
 * Holds registry key and value names for an extension module, plus plain structures whose
 * MarshalAs attributes control how file attributes, a creator name and proxy settings are
 * marshaled to unmanaged code. None of these types has methods, and field order defines each
 * structure's layout.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// レジストリの構造
    /// </summary>
    internal struct DWDIEXT_REGISTER
    {
        /// <summary>
        /// The escaped backslashes make this a nested subkey path under SOFTWARE, and whoever opens
        /// it chooses the hive.
        /// </summary>
        public const string DWDIEXT_MODULE_REGKEY = "SOFTWARE\\DRAVONOR\\SymeDor Document Information Entry\\ExtDWDI";
        public const string DWDIEXT_REGNAME_MODULENAME = "ModuleName";  // 実行モジュール名
        public const string DWDIEXT_REGNAME_VERSION = "Version";        // このレジストリキーのバージョン
        public const string DWDIEXT_REGNAME_DISABLE = "Disable";        // 使用フラグ
    }

    /// <summary>
    /// ファイルアクセス属性
    /// </summary>
    public struct DWDIEXT_FILEDATA
    {
        public uint sz;
        public uint attr;
        public FILETIME tmCreate;
        public FILETIME tmLastAccess;
        public FILETIME tmLastWrite;
        public uint szHigh;
        public uint szLow;
        /// <summary>
        /// BStr passes each string as a length-prefixed COM BSTR rather than an inline character
        /// buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string name;
        [MarshalAs(UnmanagedType.BStr)]
        public string addr;
        [MarshalAs(UnmanagedType.BStr)]
        public string id;
    }

    /// <summary>	
    /// ファイルアクセス属性追加情報
    /// </summary>	
    public struct DWDIEXT_FILEUSERINFO
    {
        public uint sz;
        [MarshalAs(UnmanagedType.BStr)]
        public string createUser;
    }

    public struct PROXYINFOMANAGER
    {
        public bool bflag;
        /// <summary>
        /// ByValTStr with SizeConst 260 embeds a fixed 260-character buffer inside the struct, and
        /// longer strings are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string strAddress;
        public int nPortNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string strUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string strPassword;
    }

}
