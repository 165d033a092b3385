/*
 * Defines three lowercase string values that separate a normal save from the error and
 * version-upgrade cases.
 */
using System;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Common;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    internal struct SaveActionType
    {
        public const string Save = "save";        // 通常起動
        public const string Error = "error";        // エラー
        public const string Version = "version";    // バージョンアップ
    }
}
