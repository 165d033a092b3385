/*
 * Holds one file's record for the cache: a list of custom attributes plus a file attribute record
 * and a document attribute record. The three getters read path, last write time and size from the
 * file attribute record, and each falls back to a default when that record is null, so
 * CacheControl can compare entries without null checks.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 全てのファイルの全インフォメーション情報
    /// </summary>
    public class AllFileInfo
    {

        /// <summary>
        /// 歸カスタム属性情報
        /// </summary>
        /// -----------------------------------------------------------------------------
        public List<CustomAttribute> CustomAttribute { get; set; }

        /// <summary>
        /// 歸ファイル属性情報
        /// </summary>
        /// -----------------------------------------------------------------------------
        public FileAttribute FileAttribute { get; set; }

        /// <summary>
        /// 歸ドキュメント属性情報
        /// </summary>
        /// -----------------------------------------------------------------------------
        public DocumentAttribute DocumentAttribute { get; set; }

        /// <summary>
        /// 「AllFileInfo」クラスのコンストラクタです。
        /// </summary>
        /// -----------------------------------------------------------------------------
        public AllFileInfo()
        {
            // The list starts empty so AddItemToAttribute can append at once; the public setter
            // can still replace it, including with null.
            this.CustomAttribute = new List<CustomAttribute>();
        }

      
        /// <summary>
        /// Function name：追加属性情報追加処理
        /// Overview      ：追加属性情報追加処理を行う。
        /// </summary>
        /// <param name="array">渡される追加属性情報リスト</param>
        public void AddItemToAttribute(CustomAttribute[] array)
        {
            // Items are appended in array order after any existing ones and duplicates are kept; a
            // null array makes AddRange throw.
            this.CustomAttribute.AddRange(array);
        }

        /// <summary>
        /// Function name：ファイルのパス取得処理
        /// Overview      ：ファイルのパスを取得する。
        /// </summary>
        /// <returns>string型：ファイルのパス</returns>
        public string getPath()
        {
            // An empty string is what callers get when FileAttribute is null.
            string returnValue = string.Empty;

            if (this.FileAttribute != null)
            {
                returnValue = this.FileAttribute.Path;
            }

            return returnValue;
        }

        /// <summary>
        /// Function name：ファイルの更新日時取得処理
        /// Overview      ：ファイルの更新日時を取得する。
        /// </summary>
        /// <returns>dateTime型：ファイルの更新日時</returns>
        public DateTime getLastWriteTime()
        {
            // The fallback is the current time, so two calls on an entry without FileAttribute can
            // return different values.
            DateTime returnValue = DateTime.Now;

            if (this.FileAttribute != null)
            {
                returnValue = this.FileAttribute.dtLastWrite;
            }

            return returnValue;
        }

        /// <summary>
        /// Function name        ：ファイルサイズ取得処理
        /// Overview             ：ファイルサイズを取得する。
        /// </summary>
        public long getFileSize()
        {
            // Zero is returned when FileAttribute is null, so such an entry matches an empty file
            // on size.
            long returnValue = 0;

            if (this.FileAttribute != null)
            {
                returnValue = this.FileAttribute.FileSize;
            }

            return returnValue;
        }
    }
}
