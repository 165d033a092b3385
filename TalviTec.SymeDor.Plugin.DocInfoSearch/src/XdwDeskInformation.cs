/*
 * Asks XDW_GetInformation for the desk root and returns the empty starting value if the call
 * leaves rootPath unchanged.
 */
using DravoNor.FB.SymeDor.Toolkit;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// SymeDor Deskの情報
    /// </summary>
    static class XdwDeskInformation
    {
        /// <summary>
        /// デスクのルートフォルダを取得します。取得できない場合は空文字列です。
        /// </summary>
        public static string GetDeskRootPath()
        {
            string rootPath = string.Empty;
            Xdwapi.XDW_GetInformation(Xdwapi.XDW_GI_DWDESK_ROOT, ref rootPath);
            return rootPath;
        }
    }
}
