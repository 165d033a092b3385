/*
 * Defines result codes and user messages for the file-manager module. The DETAIL_* and RESULT_*
 * byte sets reuse the same numeric values, so a byte's meaning depends on which part of the code
 * holds it. Create passes a caller-chosen notification level, the MSG_FM tag, a type, a detail and
 * a result to CResultCommon.Create. SetLevel rewrites only the top byte of an existing code, so a
 * level can be changed after creation without touching the rest. GetModuleMessage turns a code
 * back into a localized resource string by comparing its API-result part with the RESULT_* values.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// FileManager結果コード詳細コード説明用クラス
    /// <para>※コンストラクタへのアクセスレベルは「public」とし、</para>
    /// <para>　スルーモード内包モジュールからインスタンス生成可とする</para>
    /// </summary>
    public class CResultFM : CResultCommon
    {
        #region コード定義

        /// <summary> DETAIL_NONE </summary>
        public const byte DETAIL_NONE = 0x00;

        /// <summary> DETAIL_UNKNOWN </summary>
        public const byte DETAIL_UNKNOWN = 0x01;

        /// <summary> DETAIL_INIT </summary>
        public const byte DETAIL_INIT = 0x02;

        /// <summary> DETAIL_INIT_USERCONFIG </summary>
        public const byte DETAIL_INIT_USERCONFIG = 0x03;

        /// <summary> DETAIL_INIT_USERLOG </summary>
        public const byte DETAIL_INIT_USERLOG = 0x04;

        /// <summary> DETAIL_INIT_DOCCONT </summary>
        public const byte DETAIL_INIT_DOCCONT = 0x05;

        /// <summary> DETAIL_CHANGE_DOC </summary>
        public const byte DETAIL_CHANGE_DOC = 0x06;

        /// <summary> DETAIL_GET_DOCTYPE </summary>
        public const byte DETAIL_GET_DOCTYPE = 0x07;

        /// <summary> DETAIL_GET_DOCPROP </summary>
        public const byte DETAIL_GET_DOCPROP = 0x08;

        /// <summary> DETAIL_GET_DOCINFO </summary>
        public const byte DETAIL_GET_DOCINFO = 0x09;

        /// <summary> DETAIL_GET_USERNAME </summary>
        public const byte DETAIL_GET_USERNAME = 0x0A;

        /// <summary> DETAIL_GET_OUTPUT_DIRNAME </summary>
        public const byte DETAIL_GET_OUTPUT_DIRNAME = 0x0B;

        /// <summary> DETAIL_GET_OUTPUT_FILENAME </summary>
        public const byte DETAIL_GET_OUTPUT_FILENAME = 0x0C;

        /// <summary> DETAIL_GET_CSV_FILENAME </summary>
        public const byte DETAIL_GET_CSV_FILENAME = 0x0D;

        /// <summary> DETAIL_REGIST_PROP </summary>
        public const byte DETAIL_REGIST_PROP = 0x0E;

        /// <summary> DETAIL_SKIP_PROP </summary>
        public const byte DETAIL_SKIP_PROP = 0x0F;

        /// <summary> DETAIL_UPDATE_PROP </summary>
        public const byte DETAIL_UPDATE_PROP = 0x10;

        /// <summary> DETAIL_EXIT_PROP </summary>
        public const byte DETAIL_EXIT_PROP = 0x11;

        /// <summary> DETAIL_ENTRY_OCR </summary>
        public const byte DETAIL_ENTRY_OCR = 0x12;

        /// <summary> DETAIL_FINALIZE </summary>
        public const byte DETAIL_FINALIZE = 0x13;

        /// <summary> DETAIL_INIT_TRAY </summary>
        public const byte DETAIL_INIT_TRAY = 0x14;

        /// <summary> DETAIL_IMPORT </summary>
        public const byte DETAIL_IMPORT = 0x15;

        /// <summary> DETAIL_OTHER </summary>
        public const byte DETAIL_OTHER = 0xFF;

        #region リザルトコード詳細区分



        /// <summary> RESULT_SELECT_FILE_NOT_EXIST_WARN </summary>
        public const byte RESULT_SELECT_FILE_NOT_EXIST = 0x01;



        /// <summary> RESULT_NOSUPPORT_FILE_WARN </summary>
        public const byte RESULT_NOSUPPORT_FILE = 0x02;



        /// <summary> RESULT_SUPPORT_FILE_NOT_EXIST </summary>
        public const byte RESULT_SUPPORT_FILE_NOT_EXIST = 0x03;



        /// <summary> RESULT_SELECT_DIR_NOT_EXIST_WARN </summary>
        public const byte RESULT_SELECT_DIR_NOT_EXIST = 0x04;



        /// <summary> RESULT_EXCEPTION_INIT_CONF </summary>
        public const byte RESULT_EXCEPTION_INIT_CONF = 0x05;

        /// <summary> RESULT_READ_DOCPROP_ERROR </summary>
        public const byte RESULT_READ_DOCPROP_ERROR = 0x06;

        /// <summary> RESULT_NOINPUT_PROP_WARN </summary>
        public const byte RESULT_NOINPUT_PROP_WARN = 0x07;

        /// <summary> RESULT_GET_FILENAME_ERROR </summary>
        public const byte RESULT_GET_FILENAME_ERROR = 0x08;

        /// <summary> RESULT_WRITE_CSV_ERROR </summary>
        public const byte RESULT_WRITE_CSV_ERROR = 0x09;

        /// <summary> RESULT_DELETE_FILE_ERROR_WARN </summary>
        public const byte RESULT_DELETE_FILE_ERROR = 0x0A;

        /// <summary> RESULT_WRITE_USERLOG_ERROR_WARN </summary>
        public const byte RESULT_WRITE_USERLOG_ERROR = 0x0B;

        /// <summary> RESULT_RENAME_FILE_ERROR_WARN </summary>
        public const byte RESULT_RENAME_FILE_ERROR = 0x0C;

        /// <summary> RESULT_COPY_COPYFILE_ERROR </summary>
        public const byte RESULT_COPY_COPYFILE_ERROR = 0x0D;

        /// <summary> RESULT_COPY_ORIGINALFILE_ERROR </summary>
        public const byte RESULT_COPY_ORIGINALFILE_ERROR = 0x0E;

        /// <summary> RESULT_REGIST_FOLDPATH_ERROR </summary>
        public const byte RESULT_REGIST_FOLDPATH_ERROR = 0x0F;

        /// <summary> RESULT_USERLOG_PATH_WARN </summary>
        public const byte RESULT_USERLOG_PATH_WARN = 0x10;

        /// <summary> RESULT_COPY_COPYFILE_UPDATE_ERROR </summary>
        public const byte RESULT_COPY_COPYFILE_UPDATE_ERROR = 0x11;

        /// <summary> RESULT_ATTRIBUTE_ILLEGAL_PARAM_WARN </summary>
        public const byte RESULT_ATTRIBUTE_ILLEGAL_PARAM_WARN = 0x12;

        /// <summary> RESULT_DELETE_FILE_UPDATE_ERROR </summary>
        public const byte RESULT_DELETE_FILE_UPDATE_ERROR = 0x13;

        /// <summary> RESULT_FILEOPEN_ERROR </summary>
        public const byte RESULT_FILEOPEN_ERROR = 0x14;

        /// <summary> RESULT_SETPROP_ERROR </summary>
        public const byte RESULT_SETPROP_ERROR = 0x15;

        /// <summary> RESULT_SETPROP_ERROR_UPDATE </summary>
        public const byte RESULT_SETPROP_ERROR_UPDATE = 0x16;

        /// <summary> RESULT_CREATE_CSV_ERROR </summary>
        public const byte RESULT_CREATE_CSV_ERROR = 0x17;

        /// <summary> RESULT_DIFFARENT_DOCTYPE </summary>
        public const byte RESULT_DIFFARENT_DOCTYPE = 0x18;

        /// <summary> RESULT_DIFFARENT_PROPTYPE </summary>
        public const byte RESULT_DIFFARENT_PROPTYPE = 0x19;

        /// <summary> RESULT_REGIST_FILENAME_ERROR </summary>
        public const byte RESULT_REGIST_FILENAME_ERROR = 0x1A;

        /// <summary> RESULT_FILENAME_MAXPATH </summary>
        public const byte RESULT_FILENAME_MAXPATH = 0x1B;

        /// <summary> RESULT_FILE_NOT_FOUND </summary>
        public const byte RESULT_FILE_NOT_FOUND = 0x1C;

        /// <summary> RESULT_SETMODDATE_ERROR </summary>
        public const byte RESULT_SETMODDATE_ERROR = 0x1D;

        /// <summary> RESULT_SETXMPPROP_ERROR </summary>
        public const byte RESULT_SETXMPPROP_ERROR = 0x1E;

        /// <summary> RESULT_SAVEDOCUMENT_ERROR </summary>
        public const byte RESULT_SAVEDOCUMENT_ERROR = 0x1F;

        /// <summary> RESULT_SETTRAILERID_ERROR </summary>
        public const byte RESULT_SETTRAILERID_ERROR = 0x20;
        
        /// <summary> RESULT_TRAY_OPTION_NO_AVALIABLE </summary>
        public const byte RESULT_TRAY_OPTION_NO_AVALIABLE = 0x21;
        
        /// <summary> RESULT_TRAY_NOT_FOUND </summary>
        public const byte RESULT_TRAY_NOT_FOUND = 0x22;
        
        /// <summary> RESULT_TRAY_CHANGE_NAME </summary>
        public const byte RESULT_TRAY_CHANGE_NAME = 0x23;

        /// <summary> RESULT_TRAY_PUSH_FILE_FAILED </summary>
        public const byte RESULT_TRAY_PUSH_FILE_FAILED = 0x24;
        
        /// <summary> RESULT_WF_PUSH_FILE_FAILED </summary>
        public const byte RESULT_WF_PUSH_FILE_FAILED = 0x25;

        /// <summary> RESULT_FOLDERPATH_TOO_LONG </summary>
        public const byte RESULT_FOLDERPATH_TOO_LONG = 0x26;

        /// <summary> RESULT_FILENAME_TOO_LONG </summary>
        public const byte RESULT_FILENAME_TOO_LONG = 0x27;

        /// <summary> RESULT_WF_PUSH_FILE_INNER_FAILED </summary>
        public const byte RESULT_WF_PUSH_FILE_INNER_FAILED = 0x29;

        /// <summary> RESULT_NO_FILES_IN_THE_FOLDER </summary>
        public const byte RESULT_NO_FILES_IN_THE_FOLDER = 0x2A;

        /// <summary> RESULT_EXCEPTION_IMPORT </summary>
        public const byte RESULT_EXCEPTION_IMPORT = 0x2B;

        /// <summary> RESULT_IMPORT_FILE_NOT_EXIST </summary>
        public const byte RESULT_IMPORT_FILE_NOT_EXIST = 0x2C;

        /// <summary> RESULT_IMPORT_NAME_NOT_MATCH </summary>
        public const byte RESULT_IMPORT_NAME_NOT_MATCH = 0x2D;

        #endregion リザルトコード詳細区分

        #endregion リザルト定義

        #region メソッド

        /// <summary>
        /// 結果コードを生成する。
        /// </summary>
        /// <param name="argLevel">システム通知レベル</param>
        /// <param name="argErrType">エラータイプ</param>
        /// <param name="argDetail">詳細区分</param>
        /// <param name="argResult">戻り値結果</param>
        /// <returns>作成された拡張戻り値</returns>
        public static ulong Create(byte argLevel, byte argErrType, byte argDetail, int argResult)
        {
            // This is a thin wrapper; unlike CResultDC.Create it neither tests for success nor
            // logs. RESULT_* values must be passed as argResult for GetModuleMessage to recognize
            // them, because that method reads GetApiCode and ignores the detail.
            return CResultCommon.Create(
                argLevel,               // システム通知
                CResultCommon.MSG_FM,   // モジュールコード
                argErrType,             // エラータイプ
                argDetail,              // 詳細コード
                argResult);             // 取得結果
        }

        /// <summary>
        /// 結果コードのシステム通知レベルを変更する。
        /// </summary>
        /// <param name="argLevel">システム通知レベル</param>
        /// <param name="resultCode">結果コード</param>
        /// <returns>変更された拡張戻り値</returns>
        public static ulong SetLevel(byte argLevel, ulong resultCode)
        {
            // argLevel is cast to ulong before the shift; in C# an int shifted by 56 moves only 24
            // places. The mask keeps bits 56 to 63. Example: argLevel 0x02 gives
            // 0x0200000000000000.
            ulong level = ((ulong)argLevel << 56) & 0xFF00000000000000UL;
            // This clears the old top byte and keeps the other 56 bits. Example: resultCode
            // 0x0100000000001234 becomes 0x0000000000001234.
            ulong rslt = resultCode & 0x00FFFFFFFFFFFFFFUL;
            // The two parts share no bits, so the sum equals a bitwise OR and cannot carry. The
            // example gives 0x0200000000001234: the level is replaced and everything else is
            // unchanged.
            ulong result = level + rslt;
            return result;
        }

        /// <summary>
        /// FileManager エラーメッセージを取得する
        /// </summary>
        /// <param name="resultCode">結果コード</param>
        /// <returns>エラーメッセージ</returns>
        public static string GetModuleMessage(ulong resultCode)
        {
            // Every case below assigns message, including the one that sets it to string.Empty on
            // purpose.
            string message = string.Empty;

            // This keys on the API-result part of the code and compares it with RESULT_* bytes.
            // The detail, type and level play no part, so a DETAIL_* value passed as argResult
            // would be read as the RESULT_* with the same number.
            switch (GetApiCode(resultCode))
            {
                // RESULT_SELECT_FILE_NOT_EXIST and RESULT_SELECT_DIR_NOT_EXIST share
                // FM_MSG_ERR_SELECT_FILEACCESS, so the text alone cannot tell a missing file from
                // a missing output folder.
                case RESULT_SELECT_FILE_NOT_EXIST:                  // 選択ファイル無しエラー
                    message = Properties.Resources.FM_MSG_ERR_SELECT_FILEACCESS;
                    break;

                // This outcome maps to an INFO resource, not an ERR one, though it shares the
                // numbering of the error codes.
                case RESULT_NOSUPPORT_FILE:                         // 非対応ファイル存在エラー
                    message = Properties.Resources.FM_MSG_INFO_INCLUDE_NOSUPPORT;
                    break;

                case RESULT_SUPPORT_FILE_NOT_EXIST:                 // 対応ファイル無しエラー
                    message = Properties.Resources.FM_MSG_ERR_NO_SUPPORTFILE;
                    break;

                case RESULT_SELECT_DIR_NOT_EXIST:                   // 出力先フォルダ未存在エラー
                    message = Properties.Resources.FM_MSG_ERR_SELECT_FILEACCESS;
                    break;

                // Three different failures fold into the one critical message here.
                case RESULT_EXCEPTION_INIT_CONF:                    // 初期処理時Config例外発生エラー
                case RESULT_READ_DOCPROP_ERROR:                     // 入力属性チェック取得エラー
                case RESULT_GET_FILENAME_ERROR:                     // ファイル名取得エラー
                    message = Properties.Resources.FM_MSG_ERR_CRITICAL;
                    break;

                case RESULT_NOINPUT_PROP_WARN:                      // 入力属性なし警告
                    message = Properties.Resources.FM_MSG_WARN_PROPPARAM;
                    break;

                case RESULT_WRITE_CSV_ERROR:                        // CSV出力エラー
                    message = Properties.Resources.FM_MSG_ERR_WRITE_CSV;
                    break;

                // The two delete failures get separate strings: the non-update message for 0x0A,
                // the _UPDATE message for 0x13.
                case RESULT_DELETE_FILE_ERROR:                      // 元ファイル削除エラー(バックアップ有り、上書きモード)
                    message = Properties.Resources.FM_MSG_ERR_ORIGINALFILE;
                    break;

                case RESULT_DELETE_FILE_UPDATE_ERROR:               // 元ファイル削除エラー（バックアップ無し、上書きモード）
                    message = Properties.Resources.FM_MSG_ERR_ORIGINALFILE_UPDATE;
                    break;

                // RESULT_COPY_COPYFILE_ERROR and RESULT_REGIST_FOLDPATH_ERROR share
                // FM_MSG_ERR_FILEACCESS. The update-mode copy failure,
                // RESULT_COPY_COPYFILE_UPDATE_ERROR, has its own _UPDATE string.
                case RESULT_COPY_COPYFILE_ERROR:                    // コピーファイル作成エラー(バックアップ有り、上書き無し)
                    message = Properties.Resources.FM_MSG_ERR_FILEACCESS;
                    break;

                case RESULT_COPY_ORIGINALFILE_ERROR:                // 元ファイルバックアップフォルダ作成失敗(バックアップ有り、上書き無し)
                    message = Properties.Resources.FM_MSG_ERR_LOCALCOPY;
                    break;

                case RESULT_REGIST_FOLDPATH_ERROR:                  // アウトフォルダパス設定エラー(バックアップ有り、上書き無し)
                    message = Properties.Resources.FM_MSG_ERR_FILEACCESS;
                    break;

                // Over-long folder paths and file names each have their own string, distinct from
                // RESULT_FILENAME_MAXPATH further down.
                case RESULT_FOLDERPATH_TOO_LONG:                    // 出力先フォルダパス長さエラー
                    message = Properties.Resources.FM_MSG_ERR_FOLDERPATH_TOO_LONG;
                    break;

                case RESULT_RENAME_FILE_ERROR:                      // ファイル名変更エラー(バックアップ有り、上書き無し)
                    message = Properties.Resources.FM_MSG_ERR_RENAMEFILE;
                    break;

                case RESULT_FILENAME_TOO_LONG:                      // ファイル名変更エラー(ファイル八長さ)
                    message = Properties.Resources.FM_MSG_ERR_FILENAME_TOO_LONG;
                    break;

                case RESULT_COPY_COPYFILE_UPDATE_ERROR:             // 本文書移動エラー（改変後文書バックアップあり上書きモードのみ）
                    message = Properties.Resources.FM_MSG_ERR_FILEACCESS_UPDATE;
                    break;

                case RESULT_WRITE_USERLOG_ERROR:                    // 処理ログファイル出力エラー
                    message = Properties.Resources.FM_MSG_ERR_WRITELOG;
                    break;

                // The missing user-log path is reported with an INFO resource, while
                // RESULT_WRITE_USERLOG_ERROR above uses an error string.
                case RESULT_USERLOG_PATH_WARN:                      // ローカル出力先なし警告
                    message = Properties.Resources.FM_MSG_INFO_DEFLOG;
                    break;

                case RESULT_ATTRIBUTE_ILLEGAL_PARAM_WARN:           // 抽出属性設定値不正エラー
                    message = Properties.Resources.FM_MSG_WARN_ATTRIBUTE_PARAM;
                    break;

                // A failure to open a document file maps to a WARN resource, not an ERR one.
                case RESULT_FILEOPEN_ERROR:                         // 文書ファイルファイルオープンエラー
                    message = Properties.Resources.FM_MSG_WARN_FILEOPEN_ERR;
                    break;

                // RESULT_SETPROP_ERROR and RESULT_SETPROP_ERROR_UPDATE differ only in which
                // resource string they select.
                case RESULT_SETPROP_ERROR:                          // 属性設定エラー
                    message = Properties.Resources.FM_MSG_ERR_TEMPACCESS;
                    break;

                case RESULT_SETPROP_ERROR_UPDATE:                   // 属性設定エラー（上書きモード）
                    message = Properties.Resources.FM_MSG_ERR_TEMPACCESS_UPDATE;
                    break;

                case RESULT_CREATE_CSV_ERROR:                       // CSVファイル作成エラー
                    message = Properties.Resources.FM_MSG_ERR_CREATE_CSV;
                    break;

                // Mixed document types get an INFO message. RESULT_DIFFARENT_PROPTYPE has no case
                // of its own and falls to the default text.
                case RESULT_DIFFARENT_DOCTYPE:                      // 異種混合エラー（ドキュメント種別）
                    message = Properties.Resources.FM_MSG_INFO_DIFFDOCTYPE;
                    break;

                case RESULT_REGIST_FILENAME_ERROR:                  // ファイル名指定パターンに含まれない属性名を指定したエラー
                    message = Properties.Resources.FM_MSG_WARN_FILENAME_ERR;
                    break;

                case RESULT_FILENAME_MAXPATH:                       // ファイル名指定エラー
                    message = Properties.Resources.FM_MSG_ERR_FILENAME_MAXPATH;
                    break;

                case RESULT_FILE_NOT_FOUND:                         // ファイルが存在しなかっ
                    message = Properties.Resources.FM_MSG_ERR_FILE_NOT_FOUND;
                    break;

                // The four XDW API failures, 0x1D through 0x20, each map to one dedicated string.
                case RESULT_SETMODDATE_ERROR:                       // XDWAPI_SetModificationDate 関数失敗
                    message = Properties.Resources.FM_MSG_ERR_SETMODDATE;
                    break;

                case RESULT_SETXMPPROP_ERROR:                       // XDWAPI_SetXmpPropertyRelatesToDocument 関数失敗
                    message = Properties.Resources.FM_MSG_ERR_SETXMPPROP;
                    break;

                case RESULT_SAVEDOCUMENT_ERROR:                     // XDWAPI_SaveDocument 関数失敗
                    message = Properties.Resources.FM_MSG_ERR_SAVEDOCUMENT;
                    break;

                case RESULT_SETTRAILERID_ERROR:                     // XDWAPI_SetXdwTrailerID 関数失敗
                    message = Properties.Resources.FM_MSG_ERR_SETTRAILERID;
                    break;

                // In the tray group, 0x21 to 0x23 select WARN resources and 0x24 selects an ERR
                // resource.
                case RESULT_TRAY_OPTION_NO_AVALIABLE:               // トレイ利用不可
                    message = Properties.Resources.FM_MSG_WARN_TRAY_OPTION_NO_AVALIABLE;
                    break;

                case RESULT_TRAY_NOT_FOUND:                         // 登録パスが見つかっ
                    message = Properties.Resources.FM_MSG_WARN_TRAY_NOT_FOUND;
                    break;

                case RESULT_TRAY_CHANGE_NAME:                       // ファイル名を変更する
                    message = Properties.Resources.FM_MSG_WARN_TRAY_CHANGED_NAME;
                    break;

                case RESULT_TRAY_PUSH_FILE_FAILED:                  // トレイ作成失敗
                    message = Properties.Resources.FM_MSG_ERR_PUSH_TRAY_FILE_FAILED;
                    break;

                case RESULT_WF_PUSH_FILE_FAILED:                    // WorkFlow登録失敗
                    message = Properties.Resources.FM_MSG_ERR_PUSH_WF_FILE_FAILED;
                    break;

                // This is the only case that returns an empty message, so a caller gets no text
                // for this outcome even though the code is nonzero.
                case RESULT_WF_PUSH_FILE_INNER_FAILED:              // Workflow登録連携失敗(Innerの場合)
                    message = string.Empty;
                    break;

                case RESULT_NO_FILES_IN_THE_FOLDER:                 // フォルダ内にPFが存在しない警告
                    message = Properties.Resources.FM_MSG_ERR_NO_FILES_IN_THE_FOLDER;
                    break;

                // This case is reached by any value without a case above. That includes 0, 0x28
                // (which no constant here defines), RESULT_DIFFARENT_PROPTYPE,
                // RESULT_EXCEPTION_IMPORT, RESULT_IMPORT_FILE_NOT_EXIST and
                // RESULT_IMPORT_NAME_NOT_MATCH.
                default:
                    message = Properties.Resources.GETMODULEMESSAGEDEFAULT;
                    break;
            }

            return message;
        }

        #endregion メソッド
    }
}
