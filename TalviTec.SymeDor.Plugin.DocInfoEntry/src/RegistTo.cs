namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 登録先情報
    /// </summary>
    public enum RegistTo
    {
        /// <summary>
        /// 文書フォルダ
        /// </summary>
        FOLDER = 1,

        /// <summary>
        /// SymeDor Deskの受け箱
        /// </summary>
        TRAY = 2,

        /// <summary>
        /// 文書フォルダで作業中の文書
        /// </summary>
        WORKINGFOLDER = 3,
    }
}
