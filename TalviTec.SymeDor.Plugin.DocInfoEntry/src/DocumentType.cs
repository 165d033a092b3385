/*
 * Holds a document type's name, attributes, sorting rules and CSV output settings as lists and
 * plain properties, and converts to and from the fixed-slot DocType. Set copies a DocType in,
 * skipping unnamed attribute slots. Get builds a new DocType, writing attributes into the leading
 * slots and dropping any beyond its capacity. Rule objects convert themselves through their own
 * Set and Get, and the constructor's defaults hold only until Set overwrites every field.
 */
using System.Collections.Generic;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 属性テンプレートクラスより詳細なデータを
    /// 持つクラス
    /// </summary>
    public class DocumentType
    {
        /// <summary>
        /// 書類属性を保持するリスト
        /// </summary>
        public List<AttributeInformation> AttributeInfos { get; set; }

        /// <summary>
        /// 書類種名
        /// </summary>
        public string DocumentTypeName { get; set; }

        #region "振分けルール"

        /// <summary>
        /// フォルダ振分けルールを保持するクラス
        /// </summary>
        public FolderRule FolderRules { get; set; }

        /// <summary>
        /// ファイル名規則を保持するクラス
        /// </summary>
        public FileRule FileRules { get; set; }


        #endregion

        #region "CSV出力"

        /// <summary>
        /// CSVを出力するかどうか
        /// </summary>
        public bool CsvOutput { get; set; }

        /// <summary>
        /// CSV出力の日時書式
        /// </summary>
        public string CsvDateFormat { get; set; }

        /// <summary>
        /// UTC時刻使用の有無
        /// </summary>
        public bool UseUtcTime { get; set; }

        /// <summary>
        /// CSV出力の文字コード
        /// </summary>
        public string CsvEncoding { get; set; }

        /// <summary>
        /// CSVヘッダ行の有無
        /// </summary>
        public bool OutputCsvHeader { get; set; }
        #endregion

        /// <summary>
        /// 変数を初期化
        /// </summary>
        public DocumentType()
        {
            // 書類種名の初期化
            DocumentTypeName = string.Empty;

            // 書類属性を保持するリストの初期化
            AttributeInfos = new List<AttributeInformation>();

            #region "振分けルール"

            // フォルダ振分けルールの初期化
            FolderRules = new FolderRule();

            // ファイル名規則を保持するクラスの初期化
            FileRules = new FileRule();

            #endregion

            #region "CSV出力"

            // CSVを出力するかどうかの初期化
            CsvOutput = false;

            // CSV出力の日時書式の初期化
            CsvDateFormat = Resources.InitCsvDateFormat;

            // UTC時刻使用フラグの初期化
            UseUtcTime = false;

            // CSV出力文字コードの初期化
            CsvEncoding = Resources.ENCODING_UTF8;

            // CSVヘッダ行出力フラグの初期化
            OutputCsvHeader = true;

            #endregion
        }

        #region public メソッド

        /// <summary>
        /// 書類種情報の設定
        /// </summary>
        /// <param name="docType">書類種情報</param>
        public void Set( DocType docType )
        {
            // Set appends attributes and file rules to the existing lists without clearing them.
            // On a freshly constructed instance the lists end up holding just this DocType's
            // entries; a second call leaves the earlier entries in front.
            try
            {
                // 書類種名の設定
                DocumentTypeName = docType.StrDocTypeName;

                // 書類種が保持する書類属性を順に設定する
                // XDW_PROPERTY_INFO_NUMの要素数になるまで繰り返す
                for ( int i = 0; i < docType.ai.Length; i++ )
                {
                    // Empty slots are skipped and the rest close up: names A, empty, B become
                    // AttributeInfos A then B, and Get later writes them back to slots 0 and 1.
                    if ( string.IsNullOrEmpty( docType.ai[i].StrAttributeName ) == false )
                    {
                        AttributeInformation attributeInfo = new AttributeInformation();
                        attributeInfo.Set( docType.ai[i] );

                        // 順に書類属性を設定する
                        AttributeInfos.Add( attributeInfo );
                    }
                }

                #region "振分けルール"

                // The rule objects convert their own data; the FileRule conversion appends every
                // slot in dr, named or not.
                FolderRules.Set( docType.SortDlrRule );

                // ファイル名規則の設定
                FileRules.Set( docType.SortFileRule );
                
                #endregion

                #region "CSV出力"

                // CSVを出力するかどうかの設定
                CsvOutput = docType.BIsCsvOutput;

                // CSV出力の日時書式の設定
                CsvDateFormat = docType.StrDate;

                // UTC時刻使用フラグの設定
                UseUtcTime = docType.BIsUseUtcTime;

                // CSV出力の文字コードの設定
                CsvEncoding = docType.CsvEncoding;

                // CSVヘッダ行出力の有無の設定
                OutputCsvHeader = docType.OutputCsvHeader;

                #endregion
            }
            catch
            {
                // Rethrows unchanged, so any exception reaches the caller while the properties
                // already set stay as they are.
                throw;
            }
        }

        /// <summary>
        /// 書類種オブジェクトの書類種情報を取得する
        /// </summary>
        /// <returns>書類種オブジェクト(取得に失敗した場合、空の書類種オブジェクトを返す)</returns>
        public DocType Get()
        {
            // Starts from a new DocType; slots and fields not written below keep whatever its
            // constructor gives them.
            DocType docType = new DocType();

            try
            {
                // 書類種名を取得する
                docType.StrDocTypeName = this.DocumentTypeName;
                
                // 書類属性を取得する
                if ( this.AttributeInfos != null )
                {
                    // A null list leaves every attribute slot as constructed.
                    int num = this.AttributeInfos.Count;

                    // 属性数がXDW_PROPERTY_INFO_NUMを超える場合は、
                    // XDW_PROPERTY_INFO_NUMの要素数になるまで繰り返す
                    if ( num > docType.ai.Length )
                    {
                        // Capped at the slot count: with 25 attributes and 20 slots, only the
                        // first 20 are written and the rest are dropped without notice.
                        num = docType.ai.Length;
                    }

                    for ( int i = 0; i < num; i++ )
                    {
                        docType.ai[i] = AttributeInfos[i].Get();
                    }
                }

                #region "振分けルール"

                // フォルダ振分けルールを取得
                docType.SortDlrRule = FolderRules.Get();

                // ファイル名規則を取得
                docType.SortFileRule = FileRules.Get();
                
                #endregion

                #region "CSV出力"

                // CSVを出力するかどうかを取得
                docType.BIsCsvOutput = CsvOutput;

                // CSV出力の日時書式を取得
                docType.StrDate = CsvDateFormat;

                // UTC時刻使用フラグを取得
                docType.BIsUseUtcTime = UseUtcTime;

                // CSV出力の文字コートを取得
                docType.CsvEncoding = CsvEncoding;

                // CSVヘッダ行出力の有無を取得
                docType.OutputCsvHeader = OutputCsvHeader;

                #endregion
            }
            catch
            {
                // Rethrows as well, so the caller gets the exception rather than a DocType.
                throw;
            }

            return docType;
        }
        #endregion public メソッド
    }
}
