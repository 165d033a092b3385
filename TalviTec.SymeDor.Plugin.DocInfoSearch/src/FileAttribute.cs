namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;

    /// <summary>
    /// ファイルの標準情報（検索キャッシュに XML で保存する）
    /// </summary>
    public class FileAttribute
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// ファイルサイズ（バイト）
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// ファイル種類
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// 作成日時
        /// </summary>
        public DateTime dtCreation { get; set; }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        public DateTime dtLastWrite { get; set; }

        /// <summary>
        /// 最終アクセス日時
        /// </summary>
        public DateTime dtLastAccess { get; set; }
    }
}
