using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 処理結果コード定義
    /// </summary>
    public class CResultUC : CResultCommon
    {
        /// <summary>
        /// 詳細未定義
        /// </summary>
        public const byte DETAIL_NONE = 0;
        /// <summary>
        /// 内部不整合
        /// </summary>
        public const byte DETAIL_UNKNOWN = 1;
        /// <summary>
        /// 引数不正
        /// </summary>
        public const byte DETAIL_INVARG = 2;
        
        /// <summary>
        /// XML読込み失敗
        /// </summary>
        public const byte DETAIL_XML_READ = 16;
        /// <summary>
        /// XML書込み失敗
        /// </summary>
        public const byte DETAIL_XML_WRITE = 17;
        
        /// <summary>
        /// ファイル読込み失敗
        /// </summary>
        public const byte DETAIL_FILE_READ = 32;
        /// <summary>
        /// ファイル書込み失敗
        /// </summary>
        public const byte DETAIL_FILE_WRITE = 33;

        /// <summary>
        /// 戻り値の生成
        /// </summary>
        /// <param name = "argLevel">重要度<see cref="CResultCommon" /></param>
        /// <param name = "argErrType">エラー種別<see cref="CResultCommon" /></param>
        /// <param name = "argDetail">詳細分類コード</param>
        /// <param name = "argResult">付与情報（備考）</param>
        /// <returns>戻り値<see cref="CResultCommon" /></returns>
        public static ulong Create( byte argLevel, byte argErrType, byte argDetail, int argResult )
        {
            // モジュール区分：5
            return Create( argLevel, 5, argErrType, argDetail, argResult );
        }
        
        /// <summary>
        /// エラー情報取得
        /// </summary>
        /// <param name = "resultCode">戻り値<see cref="CResultCommon" /></param>
        /// <returns>エラーメッセージ</returns>
        public static string GetModuleMessage( ulong resultCode )
        {
            // Unknown detail codes, including DETAIL_NONE, give an empty string.
            string retun = string.Empty;

            byte bKindCode = GetDetailCode( resultCode );

            switch ( bKindCode )
            {
                // Read and write failures of XML and file share one message each; only the detail
                // byte is looked at.
                case DETAIL_UNKNOWN:
                case DETAIL_INVARG:
                    // 致命的なエラー
                    retun = Resources.UC_MSG_ERR_XML_CRITICAL;
                    break;
                case DETAIL_XML_READ:
                case DETAIL_FILE_READ:
                    // XMLファイルの読込に失敗しました。
                    retun = Properties.Resources.UC_MSG_ERR_XML_READ;
                    break;
                case DETAIL_XML_WRITE:
                case DETAIL_FILE_WRITE:
                    // XMLファイルの書込みに失敗しました。
                    retun = Properties.Resources.UC_MSG_ERR_XML_WRITE;
                    break;
                default:
                    break;
            }

            return retun;
        }
    }
}
