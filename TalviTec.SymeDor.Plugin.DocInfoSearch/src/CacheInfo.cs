/*
 * Root object for the cache XML file: the list of per-file records that CacheControl reads,
 * searches, appends to and trims.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.Collections.Generic;

    /// <summary>
    /// キャッシュ情報構造体
    /// </summary>
    public class CacheInfo
    {
        /// <summary>
        /// 「CacheInfo」クラスのコンストラクタです。
        /// </summary>
        /// -----------------------------------------------------------------------------
        public CacheInfo()
        {
            // Starts with an empty list so records can be added at once.
            this.FileInfos = new List<AllFileInfo>();
        }

        /// <summary>
        /// Gets or sets AllFileInfo構造体リスト
        /// </summary>
        /// -----------------------------------------------------------------------------
        public List<AllFileInfo> FileInfos { get; set; }
    }
}
