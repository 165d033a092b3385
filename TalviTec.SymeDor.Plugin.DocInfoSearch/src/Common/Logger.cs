/*
 * Writes two kinds of log records: daily CSV operation logs in a folder the caller chooses, and
 * per-module daily trace files in ConstData.TracePath. Each public entry point builds the file
 * name from the local date, creates the folder if needed, and passes a timestamp and a list of
 * fields to the TextWriter's WriteBuildData. Trace writes are serialized by the shared static
 * lock. Operation writes are not serialized by it. Each method returns 0 on success and catches
 * every exception, so callers get a nonzero code instead of a throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Common
{
    /// <summary>
    /// ロガークラス
    /// </summary>
    internal class Logger
    {
        /// <summary>操作ログのファイル名のフォーマット</summary>
        private const string OperationLogFileNameFormat = "Log_{0}.csv";

        /// <summary>操作ログの日時のフォーマット</summary>
        private const string OperationLogDateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";

        /// <summary>操作ログのファイル列定義</summary>
        private static readonly string[] OperationLogHeaders = new[] { "Time", "Operation" };

        /// <summary>トレースファイルのファイル名のフォーマット</summary>
        private const string TraceFileNameFormat = "{0}_{1}.log";

        /// <summary>トレースの日時のフォーマット</summary>
        private const string TraceDateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";

        /// <summary>
        /// Static, so it is shared by every call in the process. Only WriteTrace takes it, and only
        /// as a writer, so trace records are written one at a time.
        /// </summary>
        static ReaderWriterLock rwl = new ReaderWriterLock();

        /// <summary>トレースレベルの定義</summary>
        public enum TraceLevel
        {
            /// <summary>エラー</summary>
            ERROR,
            /// <summary>警告</summary>
            WARNING,
            /// <summary>情報</summary>
            INFO
        }

        /// <summary>
        /// 操作ログを出力する
        /// </summary>
        /// <param name="LogFolder">ログフォルダを指定します。</param>
        /// <param name="HeaderList">ログ出力対象Header情報を指定します。</param>
        /// <param name="DataList">ログ出力対象Data情報を指定します。</param>
        /// <returns></returns>
        public static uint Operation(string LogFolder, List<string> HeaderList, List<string> DataList)
        {
            // Passes the arguments through unchanged and returns 0 on success or the nonzero code
            // from WriteOperation's catch.
            return WriteOperation(LogFolder, HeaderList, DataList);
        }

        /// <summary>
        /// 操作ログを出力する
        /// </summary>
        /// <param name="LogFolder">ログフォルダを指定します。</param>
        /// <param name="LogMessage">ログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint Operation(string LogFolder, string LogMessage)
        {
            return WriteOperation(LogFolder, LogMessage);
        }

        /// <summary>
        /// 操作ログを出力する
        /// </summary>
        /// <param name="LogFolder">ログフォルダを指定します。</param>
        /// <param name="HeaderList">ログ出力対象Header情報を指定します。</param>
        /// <param name="DataList">ログ出力対象Data情報を指定します。</param>
        /// <returns></returns> 
        public static uint WriteOperation(string LogFolder, List<string> HeaderList, List<string> DataList)
        {
            // Read once so the file-name date and the row timestamp come from the same instant. A
            // call made at 23:59:59.999 lands in that day's file even if the write finishes after
            // midnight.
            var now = DateTime.Now;

            try
            {
                //ファイル名の作成
                var fileName = string.Format(OperationLogFileNameFormat, now.ToString("yyyyMMdd"));
                // A null LogFolder makes Path.Combine throw, and an empty one makes
                // CreateDirectory throw. Both fall to the catch and return an error code.
                var logPath = Path.Combine(LogFolder, fileName);

                // フォルダがない場合は作成する
                if (!Directory.Exists(LogFolder))
                {
                    Directory.CreateDirectory(LogFolder);
                }

                // Checked before the writer is opened so it reflects whether the file existed
                // before this call. The header row goes only into a file that was absent at this
                // point.
                var fileExists = File.Exists(logPath);

                // The operation log does not take rwl, so this class does not serialize two
                // threads writing the same day's CSV.
                using (var log = new TextWriter(logPath))
                {
                    // ファイルがなければヘッダー追加
                    if (!fileExists)
                    {
                        // ヘッダーを書き込み
                        log.WriteBuildData("DateTime", HeaderList, ",", true);
                    }

                    // 書き込み処理開始
                    log.WriteBuildData(now.ToString(OperationLogDateTimeFormat),
                                       DataList, ",", true);
                }

                // OK
                return 0;
            }
            catch
            {
                // Any exception from building the path, creating the folder or writing ends here.
                // The value from Marshal.GetLastWin32Error is ORed with 0x8000000, so the result
                // is never 0 and callers can tell it apart from success.
                return (uint)(Marshal.GetLastWin32Error() | unchecked((int)0x8000000));
            }
        }

        /// <summary>
        /// 操作ログを出力する
        /// </summary>
        /// <param name="LogFolder">ログフォルダを指定します。</param>
        /// <param name="LogMessage">ログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint WriteOperation(string LogFolder, string LogMessage)
        {
            var now = DateTime.Now;

            try
            {
                //ファイル名の作成
                var fileName = string.Format(OperationLogFileNameFormat, now.ToString("yyyyMMdd"));
                var logPath = Path.Combine(LogFolder, fileName);

                // フォルダがない場合は作成する
                if (!Directory.Exists(LogFolder))
                {
                    Directory.CreateDirectory(LogFolder);
                }

                var fileExists = File.Exists(logPath);

                using (var log = new TextWriter(logPath))
                {
                    // ファイルがなければヘッダー追加
                    if (!fileExists)
                    {
                        // ヘッダー用データ作成
                        List<string> headerList = new List<string>();
                        // The single-message overload always uses the header DateTime plus
                        // Operation, so a new file starts with that row before the first
                        // timestamped message.
                        headerList.Add("Operation"); //Operation

                        // ヘッダーを書き込み
                        log.WriteBuildData("DateTime", headerList.ToArray(), ",",
                                           true);
                    }

                    // 書き込みデータ作成
                    List<string> dataList = new List<string>();
                    dataList.Add(LogMessage);

                    // 書き込み処理開始
                    log.WriteBuildData(now.ToString(OperationLogDateTimeFormat),
                                       dataList.ToArray(), ",", true);
                }

                // OK
                return 0;
            }
            catch
            {
                return (uint)(Marshal.GetLastWin32Error() | unchecked((int)0x8000000));
            }
        }

        /// <summary>
        /// エラートレースを出力する
        /// </summary>
        /// <param name="ModuleName">トレースログのモジュール名を指定します。</param>
        /// <param name="TraceMessage">トレースログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint ErrTrace(string ModuleName, string TraceMessage)
        {
            return WriteTrace(ModuleName, TraceLevel.ERROR, TraceMessage);
        }

        /// <summary>
        /// 警告トレースを出力する
        /// </summary>
        /// <param name="ModuleName">トレースログのモジュール名を指定します。</param>
        /// <param name="TraceMessage">トレースログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint WarnTrace(string ModuleName, string TraceMessage)
        {
            return WriteTrace(ModuleName, TraceLevel.WARNING, TraceMessage);
        }

        /// <summary>
        /// 詳細トレースを出力する
        /// </summary>
        /// <param name="ModuleName">トレースログのモジュール名を指定します。</param>
        /// <param name="TraceMessage">トレースログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint InfoTrace(string ModuleName, string TraceMessage)
        {
            return WriteTrace(ModuleName, TraceLevel.INFO, TraceMessage);
        }

        /// <summary>
        /// トレースを出力する
        /// </summary>
        /// <param name="ModuleName">トレースログのモジュール名を指定します。</param>
        /// <param name="TraceLevel">トレースログレベルを指定します。</param>
        /// <param name="TraceMessage">トレースログ出力対象情報を指定します。</param>
        /// <returns></returns>
        public static uint WriteTrace(string ModuleName, TraceLevel TraceLevel, string TraceMessage)
        {
            var now = DateTime.Now;

            try
            {
                //ファイル名の作成
                var LogFolder = ConstData.TracePath;
                // Trace files are split by module and by local day. ModuleName Search gives
                // Search_ followed by the eight-digit date and .log.
                var fileName = string.Format(TraceFileNameFormat, ModuleName, now.ToString("yyyyMMdd"));
                var logPath = Path.Combine(LogFolder, fileName);

                // フォルダがない場合は作成する
                if (!Directory.Exists(LogFolder))
                {
                    Directory.CreateDirectory(LogFolder);
                }

                // Left-aligns the level name in seven characters so the columns line up. WARNING
                // fills all seven, ERROR gets two trailing spaces and INFO three.
                const string LOG_LEVEL_FORMAT = "{0, -7}";

                // Waits up to 3 * 1000 = 3000 ms for exclusive access. On timeout ReaderWriterLock
                // throws before the inner try is entered, so no release is attempted and the outer
                // catch returns an error code.
                rwl.AcquireWriterLock(3 * 1000);
                try
                {
                    using (var log = new TextWriter(logPath))
                    {
                        // 書き込みデータ作成
                        List<string> dataList = new List<string>();
                        dataList.Add(string.Format(LOG_LEVEL_FORMAT, TraceLevel.ToString()));
                        dataList.Add(TraceMessage);

                        // 書き込み処理開始
                        log.WriteBuildData(now.ToString(TraceDateTimeFormat),
                                            dataList.ToArray(), ", ", false);
                    }
                }
                finally
                {
                    // Released in finally so an exception while opening or writing the file still
                    // frees the lock for the next trace.
                    rwl.ReleaseWriterLock();
                }

                // OK
                return 0;
            }
            catch
            {
                // Same error encoding as the operation log: never 0, and no exception reaches the
                // caller.
                return (uint)(Marshal.GetLastWin32Error() | unchecked((int)0x8000000));
            }
        }
    }
}
