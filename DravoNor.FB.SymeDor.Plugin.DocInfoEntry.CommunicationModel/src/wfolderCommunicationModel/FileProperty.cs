/*
 * COM-visible struct describing one file: location and name, creator and modifier, drawer, type,
 * size, page and paper data, access flags, web URL, lock holder, security info and a set of
 * evidence fields. String fields are marshalled as BSTRs, and dates and even the transaction
 * amount are carried as text, so nothing here parses them.
 */
using System;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    [ComVisible(true)]
    public struct FileProperty
    {
        /// <summary>
        /// Fields are laid out in declaration order, the default for a C# struct, so reordering or
        /// inserting fields changes the layout COM callers see.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string uri;
        [MarshalAs(UnmanagedType.BStr)]
        public string name;
        [MarshalAs(UnmanagedType.BStr)]
        public string creator;
        [MarshalAs(UnmanagedType.BStr)]
        public string creatorID;
        [MarshalAs(UnmanagedType.BStr)]
        public string createTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string modifiedUser;
        [MarshalAs(UnmanagedType.BStr)]
        public string modifiedUserID;
        [MarshalAs(UnmanagedType.BStr)]
        public string modifiedDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string drawerID;
        [MarshalAs(UnmanagedType.BStr)]
        public string drawerName;
        [MarshalAs(UnmanagedType.BStr)]
        public string fileType;
        [MarshalAs(UnmanagedType.BStr)]
        public string saveBehavior;
        /// <summary>
        /// As a uint this holds at most 4,294,967,295, so a larger file size cannot be stored here.
        /// </summary>
        public uint fileSize;
        public Boolean readable;
        public Boolean writable;
        public int pageCount;
        public int paperHeight;
        public int paperWidth;
        [MarshalAs(UnmanagedType.BStr)]
        public string webURL;
        public Boolean shareableAuthority;
        [MarshalAs(UnmanagedType.BStr)]
        public string lockedByName;
        [MarshalAs(UnmanagedType.BStr)]
        public string lockedById;

        /// <summary>
        /// 機密情報が無い場合はNULL
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string irmInfo;

        //証憑パラメーター
        [MarshalAs(UnmanagedType.BStr)]
        public string transactionAmount;
        [MarshalAs(UnmanagedType.BStr)]
        public string transactionDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string customer;
        [MarshalAs(UnmanagedType.BStr)]
        public string ledgerNumber;
        [MarshalAs(UnmanagedType.BStr)]
        public string ledgerType;

        [MarshalAs(UnmanagedType.BStr)]
        public string ledgerRemarks;
    }
}
