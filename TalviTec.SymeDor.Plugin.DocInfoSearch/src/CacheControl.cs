/*
 * Keeps a list of per-file records in memory, loaded from and saved to an XML file at
 * ConstData.CachePath, and decides whether a file's record is still current. SearchFileInfo
 * matches on path, last write time and size; when the path matches but the time or size does not,
 * it drops that record so the caller can build a new one and pass it to AddInfo. AddInfo appends,
 * then trims the oldest entry once the count passes MaxCache. Without a prior ReadXML, lookups
 * start from an empty cache, and changes persist only through WriteXML.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;

    /// <summary>
    /// Cache Information Control
    /// </summary>
    public class CacheControl
    {
        /// <summary>
        /// Gets or sets キャッシュ情報構造体
        /// </summary>
        /// -----------------------------------------------------------------------------
        public CacheInfo cacheInfo { get; set; }

        /// <summary>
        /// maximum number of cache
        /// </summary>
        private const int MaxCache = 10000;

        /// <summary>
        /// 「CacheControl」クラスのコンストラクタです。
        /// </summary>
        /// -----------------------------------------------------------------------------
        public CacheControl()
        {
            // An empty cache lets lookups and AddInfo work before any ReadXML.
            this.cacheInfo = new CacheInfo();
        }

        /// <summary>
        /// Function name：キャッシュ情報読み込み処理
        /// Overview      ：Xmlファイルのキャッシュ情報を読み込む
        /// </summary>
        /// <returns>bool型：処理が成功すればTrue、失敗すればFalse</returns>
        public bool ReadXML()
        {
            try
            {
                CacheInfo buff = new CacheInfo();
                // A null result keeps the current cache and still returns true; any exception
                // returns false and leaves the cache unchanged.
                buff = new CustomXmlSerializer().Read<CacheInfo>(ConstData.CachePath);

                if (buff != null)
                {
                    this.cacheInfo = buff;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function name：キャッシュ情報書き込み処理
        /// Overview      ：Xmlファイルにキャッシュ情報を書き込む
        /// </summary>
        /// <returns>bool型：処理が成功すればTrue、失敗すればFalse</returns>
        public bool WriteXML()
        {
            try
            {
                CustomXmlSerializer serializerXML = new CustomXmlSerializer();
                // The whole cache is written in one call, and any failure is reported only as
                // false.
                serializerXML.Write(ConstData.CachePath, this.cacheInfo);
            }
            catch 
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function name：キャッシュファイルのサーチ処理
        /// Overview      ：キャッシュファイルをサーチする
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <returns>処理が成功すればAllFileInfo、失敗すればNull</returns>
        public AllFileInfo SearchFileInfo(string path, FileAttribute fileInfo)
        {
            bool existPath = false;
            bool existDatetime = false;
            bool existFileSize = false;
            try
            {
                // Linear scan in list order; the first entry with an equal path decides the
                // outcome.
                for (int i = 0; i <this.cacheInfo.FileInfos.Count; i++)
                {
                    existPath = this.compareFilePath(path, this.cacheInfo.FileInfos[i].getPath());
                    // fileInfo is dereferenced here whenever the cache is non-empty, so a null
                    // argument throws and the catch returns null.
                    existDatetime = this.compareDatetime(fileInfo.dtLastWrite, this.cacheInfo.FileInfos[i].getLastWriteTime());
                    existFileSize = this.compareFileSize(fileInfo.FileSize, this.cacheInfo.FileInfos[i].getFileSize());
                    // Example: same path and size but a newer write time means the entry is stale,
                    // so it is removed and null is returned, and the caller must add a fresh
                    // record.
                    if (existPath && existDatetime && existFileSize)
                    {
                        return this.cacheInfo.FileInfos[i];
                    }
                    else if (existPath)
                    {
                        // Breaking right after RemoveAt avoids going on with shifted indexes;
                        // entries further on with the same path are not checked.
                        this.cacheInfo.FileInfos.RemoveAt(i);
                        break;
                    }
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Function name：キャッシュファイルのパス比較処理
        /// Overview      ：キャッシュファイルのパス比較処理を行う
        /// </summary>
        /// <param name="tagetPath">サーチ対象ファイルパス</param>
        /// <param name="cachePath">キャッシュファイルパス</param>
        /// <returns>bool型：正常にパス一致していればTrue、失敗ならFalse</returns>
        private bool compareFilePath(string tagetPath, string cachePath)
        {
            // string.Compare here is case-sensitive and culture-aware, so paths that differ only
            // in letter case do not match.
            if (string.Compare(tagetPath, cachePath) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function name：キャッシュファイルの更新日時比較処理
        /// Overview      ：キャッシュファイルの更新日時比較処理を行う
        /// </summary>
        /// <param name="targetDatetime">サーチ対象ファイル更新日時</param>
        /// <param name="cacheDatetime">キャッシュファイル更新日時</param>
        /// <returns>bool型：正常に更新日時一致していればTrue、失敗ならFalse</returns>
        private bool compareDatetime(DateTime targetDatetime, DateTime cacheDatetime)
        {
            // DateTime.Compare compares ticks only, so the values must be exactly equal and their
            // Kind is ignored.
            if (DateTime.Compare(targetDatetime, cacheDatetime) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function name        ：キャッシュファイルのファイルサイズ比較処理
        /// Overview             ：キャッシュファイルのファイルサイズ比較処理を行う
        /// </summary>
        /// <param name="targetFileSize">The file size.</param>
        /// <param name="cacheFileSize">The cache file size.</param>
        /// <returns>bool型：正常にファイルサイズ一致していればTrue、失敗ならFalse</returns>
        private bool compareFileSize(long targetFileSize, long cacheFileSize)
        {
            if (targetFileSize == cacheFileSize)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function name：AllFileInfo格納処理
        /// Overview      ：AllFileInfo格納処理を行う
        /// </summary>
        /// <param name="allFileInfo">AllFileInfo構造体</param>
        public void AddInfo(AllFileInfo allFileInfo)
        {
            // No duplicate check is done, so the same path can be stored twice; new entries go at
            // the end, making index 0 the oldest added.
            this.cacheInfo.FileInfos.Add(allFileInfo);
            if (this.isMaxCacheFiles())
            {
                this.deleteInfo();
            }
        }

        /// <summary>
        /// Function name：キャッシュファイル数の確認処理
        /// Overview      ：キャッシュファイル数の設定値越えを確認する
        /// </summary>
        /// <returns>設定値を越えていればTrue、越えていなければFalse</returns>
        private bool isMaxCacheFiles()
        {
            // Strictly greater, so the trim starts at 10,001 entries and brings the list back to
            // 10,000.
            if (this.cacheInfo.FileInfos.Count > MaxCache)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function name：キャッシュ削除処理
        /// Overview      ：キャッシュを削除する
        /// </summary>
        private void deleteInfo()
        {
            // One removal is enough because AddInfo adds one entry at a time before checking.
            this.cacheInfo.FileInfos.RemoveAt(0);
        }
    }
}
