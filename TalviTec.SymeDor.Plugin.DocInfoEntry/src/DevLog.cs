/*
 * Formats log lines and passes them to Logger under the ENTRY_FORM name, at error, warning or
 * information level, plus one pass-through for registration results. The Raw methods prefix only
 * the module name. WriteErr, WriteWarn and WriteInfo also record where they were called from,
 * through caller-info parameters that the compiler fills in. The public Mod fields supply
 * ready-made module-name strings.
 */
using System.IO;
using System.Runtime.CompilerServices;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 開発用ログクラス
    /// </summary>
    internal class DevLog
    {
        #region public定数
        /// <summary>ログファイル名</summary>
        private static string ENTRY_FORM = "DocInfoEntry";

        /// <summary>モジュール名_MainForm</summary>
        public static string ModMainForm = "MainForm";
        /// <summary>モジュール名_FuncMgr</summary>
        public static string ModFuncMgr = "CFuncMgr";
        /// <summary>モジュール名_DocCont</summary>
        public static string ModDocCont = "CDocCont";
        /// <summary>モジュール名_Setting</summary>
        public static string ModSetting = "CSetting";
        /// <summary>モジュール名_SetInfo</summary>
        public static string ModSetInfo = "CSetInfo";
        /// <summary>モジュール名_FileCtrl</summary>
        public static string ModFileCtrl = "CFileCtrl";
        /// <summary>モジュール名_文書種定義部</summary>
        public static string ModCSV = "CCsv";
        /// <summary>モジュール名_Logger</summary>
        public static string ModLogger = "CLogger";
        #endregion

        #region public メソッド
        /// <summary>
        /// 受付したエラーレベルのログ出力司令塔
        /// </summary>
        /// <param name="moduleName">処理モジュール名</param>
        /// <param name="str">ログ出力内容</param>
        public static void WriteErrRaw( string moduleName, string str )
        {
            // The module name is left-aligned in at least 10 characters, so "CSetting" gains two
            // trailing spaces; longer names are not cut.
            string buff = string.Format( "{0,-10}, {1}", moduleName, str );
            Logger.ErrTrace( ENTRY_FORM, buff );
        }

        /// <summary>
        /// 受付した処理結果レベルのログ出力司令塔
        /// </summary>
        /// <param name="info">処理結果内容</param>
        public static void WriteRegistrationResultRaw( RegistrationInfo info )
        {
            // The info object is handed on unformatted, with null as the second argument.
            Logger.RegistrationTrace( ENTRY_FORM, null, info );
        }

        /// <summary>
        /// 受付した警告レベルのログ出力司令塔
        /// </summary>
        /// <param name="moduleName">処理モジュール名</param>
        /// <param name="str">ログ出力内容</param>
        public static void WriteWarnRaw( string moduleName, string str )
        {
            // Same layout as WriteErrRaw; only the Logger level differs.
            string buff = string.Format( "{0,-10}, {1}", moduleName, str );
            Logger.WarnTrace( ENTRY_FORM, buff );
        }

        /// <summary>
        /// 受付した情報レベルのログ出力司令塔
        /// </summary>
        /// <param name="moduleName">処理モジュール名</param>
        /// <param name="str">ログ出力内容</param>
        public static void WriteInfoRaw( string moduleName, string str )
        {
            string buff = string.Format( "{0,-10}, {1}", moduleName, str );
            Logger.InfoTrace( ENTRY_FORM, buff );
        }

        /// <summary>
        /// エラーレベルのログ出力メソッド
        /// </summary>
        /// <param name="moduleName">処理クラス名</param>
        /// <param name="str">ログ出力内容</param>
        /// <param name="file">呼び出し元 C#実ファイル名</param>
        /// <param name="member">呼び出し元 処理モジュール名</param>
        /// <param name="line">呼び出し元 C#コード行数</param>
        public static void WriteErr( string moduleName, string str, [CallerFilePath] string file = "",
            [CallerMemberName] string member = "", [CallerLineNumber] int line = 0 )
        {
            string buff = string.Format( "{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}",
                moduleName, Path.GetFileName( file ), member, line, str );
            // Errors go to ErrTrace; WriteWarn and WriteInfo differ only in the Logger method they
            // call.
            Logger.ErrTrace( ENTRY_FORM, buff );
        }

        /// <summary>
        /// 警告レベルのログ出力メソッド
        /// </summary>
        /// <param name="moduleName">処理クラス名</param>
        /// <param name="str">ログ出力内容</param>
        /// <param name="file">呼び出し元 C#実ファイル名</param>
        /// <param name="member">呼び出し元 処理モジュール名</param>
        /// <param name="line">呼び出し元 C#コード行数</param>
        public static void WriteWarn( string moduleName, string str, [CallerFilePath] string file = "",
            [CallerMemberName] string member = "", [CallerLineNumber] int line = 0 )
        {
            // An explicit file argument overrides the caller path, and an empty one gives an empty
            // file column.
            string buff = string.Format( "{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}",
                moduleName, Path.GetFileName( file ), member, line, str );
            Logger.WarnTrace( ENTRY_FORM, buff );
        }

        /// <summary>
        /// 情報レベルのログ出力メソッド
        /// </summary>
        /// <param name="moduleName">処理クラス名</param>
        /// <param name="str">ログ出力内容</param>
        /// <param name="file">呼び出し元 C#実ファイル名</param>
        /// <param name="member">呼び出し元 処理モジュール名</param>
        /// <param name="line">呼び出し元 C#コード行数</param>
        public static void WriteInfo( string moduleName, string str, [CallerFilePath] string file = "",
            [CallerMemberName] string member = "", [CallerLineNumber] int line = 0 )
        {
            // Same five-column layout as WriteErr.
            string buff = string.Format( "{0,-10}, {1,-22}, {2,-20}, {3,4}, {4}",
                moduleName, Path.GetFileName( file ), member, line, str );
            Logger.InfoTrace( ENTRY_FORM, buff );
        }
        #endregion public メソッド
    }
}
