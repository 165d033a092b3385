namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書の自動Deskew補正属性値にタイプ文字列を割り当てる
    /// </summary>
    public class DeskewAttributeInfo
    {
        /// <summary>
        /// 自動Deskew補正を行わない
        /// </summary>
        public const int NOT_AUTODESKEW = 0;

        /// <summary>
        /// 自動Deskew補正を行う
        /// </summary>
        public const int DEFAULT_AUTODESKEW = 1;
    }
}
