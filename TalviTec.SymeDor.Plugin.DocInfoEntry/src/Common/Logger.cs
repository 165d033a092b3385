/*
 * Writes two kinds of text logs: daily operation logs as CSV files in a folder the caller chooses,
 * and daily per-module trace logs in a fixed Trace folder. Each write creates its folder if needed
 * and opens the day's file through the shared TextWriter. Operation logs add a header row only
 * when the day's file is new. The first trace of a day for a module first deletes that module's
 * trace files that are seven or more days old. Trace writes are serialized by one static writer
 * lock and operation writes are not. The methods catch their own exceptions and return 0 on
 * success or a nonzero code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using TextWriter = TalviTec.SymeDor.Plugin.DocInfoSearch.Common.TextWriter;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Common
{
    /// <summary>
    /// ファイル出力
    /// </summary>
    internal class Logger
    {
        #region ●メンバー変数

        // 操作ログ ヘッダー定義
        private static readonly string[] OperationLogHeaders = {
            "Time",
            "Operation"
        };

        // 操作ログ・トレースログ 出力フォーマット
        private const string OperationLogFileNameFormat = "Log_{0}.csv";
        /// <summary>
        /// The timestamp format contains no comma, so the timestamp stays a single CSV field.
        /// </summary>
        private const string OperationLogDateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// The module name and an eight-digit year-month-day stamp are joined, so each module gets
        /// one trace file per day.
        /// </summary>
        private const string TraceFileNameFormat = "{0}_{1}.log";
        private const string TraceDateTimeFormat = "yyyy/MM/dd HH:mm:ss.fff";

        /// <summary>
        /// One lock for the whole process, so only one thread at a time writes a trace entry; only
        /// the writer side is ever taken.
        /// </summary>
        static ReaderWriterLock rwl = new ReaderWriterLock();
        #endregion

        #region ●プロパティ

        /// <summary>
        /// ログパス（get）
        /// </summary>
        public static string TraceLogPath { get; } =
            System.IO.Path.Combine(Utility.GetCurAppdataFolderPath(ConstData.PRODUCT_NAME), "Trace");

        #endregion

        #region ●メソッド

        /// <summary>
        /// トレースログ出力レベル
        /// </summary>
        public enum TraceLevel
        {
            /// <summary>
            /// エラー
            /// </summary>
            ERROR = 0,

            /// <summary>
            /// 警告
            /// </summary>
            WARNING = 1,

            /// <summary>
            /// 情報
            /// </summary>
            INFO = 2
        };

        /// <summary>
        /// 操作ログに出力する
        /// </summary>
        /// <param name="LogFolder">出力ログフォルダ絶対パス</param>
        /// <param name="HeaderList">ヘッダーリスト</param>
        /// <param name="DataList">データリスト</param>
        /// <returns>エラーコード</returns>
        public static uint Operation(String LogFolder, List<String> HeaderList, List<String> DataList)
        {
            // Delegates unchanged; HeaderList is used only when the day's file is created.
            return Logger.WriteOperation(LogFolder, HeaderList, DataList);
        }

        public static uint Operation(String LogFolder, String LogMessage)
        {
            // The single-message form writes the timestamp and the message under a fixed Operation
            // header.
            return Logger.WriteOperation(LogFolder, LogMessage);
        }

        /// <summary>
        /// 操作ログを設定に従って出力する
        /// </summary>
        /// <param name="LogFolder">出力ログフォルダ絶対パス</param>
        /// <param name="HeaderList">ヘッダーリスト</param>
        /// <param name="DataList">データリスト</param>
        /// <returns>成功時：0、失敗時：エラーコード</returns>
        public static uint WriteOperation(String LogFolder, List<String> HeaderList, List<String> DataList)
        {
            // The time is read once so the file's day stamp and the row's timestamp come from the
            // same instant, even around midnight.
            DateTime Now = DateTime.Now;

            try
            {
                // 出力ファイルパス作成
                String LogFileName = String.Format(OperationLogFileNameFormat, Now.ToString("yyyyMMdd"));
                // The file sits directly in the caller's folder, named Log_ plus the day stamp
                // plus .csv, so each day starts a new file.
                String LogFilePath = System.IO.Path.Combine(LogFolder, LogFileName);

                // 指定したパスにフォルダーがなければ
                if (!System.IO.Directory.Exists(LogFolder))
                {
                    // 出力ログフォルダを作成する
                    System.IO.Directory.CreateDirectory(LogFolder);
                }

                // ファイルが存在しているかチェック
                Boolean Flg = System.IO.File.Exists(LogFilePath);

                // Existence was checked before the writer is constructed, so the header decision
                // reflects the file as it was before this call.
                using (TextWriter TxtWriter = new TextWriter(LogFilePath))
                {
                    // ファイルが存在しなければ、ヘッダ部分を書き込む
                    if (!Flg)
                    {
                        // The header row starts with DateTime to head the timestamp column,
                        // followed by the caller's headers.
                        TxtWriter.WriteBuildData(
                            "DateTime",
                            HeaderList,
                            ",",
                            true);
                    }

                    // Each row puts the timestamp first under the DateTime column, then the data
                    // values in list order.
                    TxtWriter.WriteBuildData(
                        Now.ToString(OperationLogDateTimeFormat),
                        DataList,
                        ",",
                        true);
                }
                return 0;
            }
            catch
            {
                // Any exception becomes the thread's last recorded Win32 error with bit 0x08000000
                // set, so the result is never 0; for example, last error 5 gives 0x08000005.
                return ((uint)Marshal.GetLastWin32Error() | 0x08000000);
            }
        }

        /// <summary>
        /// 操作ログを設定に従って出力する
        /// </summary>
        /// <param name="LogFolder">出力ログフォルダ絶対パス</param>
        /// <param name="LogMessage">出力ログ</param>
        /// <returns>成功時：0、失敗時：エラーコード</returns>
        public static uint WriteOperation(String LogFolder, String LogMessage)
        {
            // Same flow as the list overload, with the header fixed to Operation and one data
            // value.
            DateTime Now = DateTime.Now;

            try
            {
                // 出力ファイルパス作成
                String LogFileName = String.Format(Logger.OperationLogFileNameFormat, Now.ToString("yyyyMMdd"));
                String LogFilePath = Path.Combine(LogFolder, LogFileName);

                // 指定したパスにフォルダーがなければ
                if (!Directory.Exists(LogFolder))
                {
                    // 出力ログフォルダを作成する
                    Directory.CreateDirectory(LogFolder);
                }

                // ファイルが存在しているかチェック
                Boolean Flg = File.Exists(LogFilePath);

                using (TextWriter TxtWriter = new TextWriter(LogFilePath))
                {
                    // ファイルが存在しなければ、ヘッダ部分を書き込む
                    if (!Flg)
                    {
                        TxtWriter.WriteBuildData(
                            "DateTime",
                            new string[] { "Operation" },
                            ",",
                            true);
                    }

                    TxtWriter.WriteBuildData(
                        Now.ToString(Logger.OperationLogDateTimeFormat),
                        new string[] {
                            LogMessage},
                        ",",
                        true);
                }
                return 0;
            }
            catch
            {
                // Same error code scheme as the list overload.
                return ((uint)Marshal.GetLastWin32Error() | 0x08000000);
            }
        }

        /// <summary>
        /// エラートレースを出力する
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="TraceMessage">トレースメッセージ</param>
        /// <returns>エラーコード</returns>
        public static UInt32 ErrTrace(String ModuleName, String TraceMessage)
        {
            // The error, warning and info helpers differ only in the level passed to WriteTrace.
            return Logger.WriteTrace(ModuleName, TraceLevel.ERROR, TraceMessage);
        }

        /// <summary>
        /// ワーニングトレースを出力する
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="TraceMessage">トレースメッセージ</param>
        /// <returns>エラーコード</returns>
        public static UInt32 WarnTrace(String ModuleName, String TraceMessage)
        {
            return Logger.WriteTrace(ModuleName, TraceLevel.WARNING, TraceMessage);
        }

        /// <summary>
        /// インフォトレースを出力する
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="TraceMessage">トレースメッセージ</param>
        /// <returns>エラーコード</returns>
        public static UInt32 InfoTrace(String ModuleName, String TraceMessage)
        {
            return Logger.WriteTrace(ModuleName, TraceLevel.INFO, TraceMessage);
        }
        /// <summary>
        /// 登録結果トレースを出力する
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="TraceMessage">トレースメッセージ</param>
        /// <param name="info">登録情報</param>
        /// <returns>エラーコード</returns>
        public static UInt32 RegistrationTrace(String ModuleName,String TraceMessage, RegistrationInfo info)
        {
            // ERROR is passed as the level, but because info is given, WriteTrace writes only the
            // registration fields, so neither level nor timestamp appears in that line.
            return Logger.WriteTrace(ModuleName, TraceLevel.ERROR, TraceMessage, info);
        }

        /// <summary>
        /// トレースログを設定したファイルに出力する
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="TraceLevel">トレースレベル</param>
        /// <param name="TraceMessage">トレースメッセージ</param>
        /// <returns>成功時：0、失敗時：エラーコード</returns>
        public static UInt32 WriteTrace(String ModuleName,
                                        TraceLevel TraceLevel, String TraceMessage, RegistrationInfo info = null)
        {
            // Read once so the day in the file name and the entry's timestamp agree.
            DateTime Now = DateTime.Now;

            try
            {
                // 出力ファイルパス作成
                String LogFolder = Logger.TraceLogPath;
                String LogFileName = String.Format(Logger.TraceFileNameFormat, ModuleName, Now.ToString("yyyyMMdd"));
                // A missing file means this is the module's first trace of the day; that is when
                // the purge runs, before and outside the lock.
                String LogFilePath = Path.Combine(LogFolder, LogFileName);

                // 指定したパスにフォルダーがなければ
                if (!Directory.Exists(LogFolder))
                {
                    // 出力ログフォルダを作成する
                    Directory.CreateDirectory(LogFolder);
                }

                // 前日ログの場合は保存期限を確認し古いログなら削除
                if (!File.Exists(LogFilePath))
                {
                    // 以前のトレースを削除
                    Logger.DelTrace(ModuleName, 7);
                }
                // Left-aligned to seven characters, the length of WARNING, so messages line up:
                // INFO gets three trailing spaces and ERROR gets two.
                string format = "{0, -7}";  //表示文字数を固定
                // Waits up to 3000 ms. On timeout, AcquireWriterLock throws ApplicationException,
                // and the outer catch handles it. It sits outside the inner try, so
                // ReleaseWriterLock runs only when the lock was actually taken.
                rwl.AcquireWriterLock(3000);
                try
                {
                    // The writer is opened and disposed while the lock is held, so the file is
                    // closed before another thread writes.
                    using (TextWriter TxtWriter = new TextWriter(LogFilePath))
                    {
                        // Plain traces write the timestamp, the padded level and the message,
                        // separated by a comma and a space.
                        if (info == null)
                        {
                            TxtWriter.WriteBuildData(
                                Now.ToString(Logger.TraceDateTimeFormat),
                                new string[] {
                                    string.Format(format,TraceLevel.ToString()),
                                    TraceMessage},
                                ", ",
                                false);
                        }
                        else
                        {
                            // The leading value is null instead of a timestamp, and the fields
                            // follow in this order: result, file name, error type, error message
                            // and output folder.
                            TxtWriter.WriteBuildData(
                               null,
                               new string[] {
                                    info.Result,
                                    info.fileName,
                                    info.errorType,
                                    info.errorMsg,
                                    info.OutputFolderPath},
                               ", ",
                               false);
                        }
                    }
                }
                finally
                {
                    // Released in finally so a failed write does not leave the lock held for later
                    // traces.
                    rwl.ReleaseWriterLock();
                }

                return 0;
            }
            catch
            {
                // Any failure, including a lock timeout, shows a modal warning box from resource
                // strings before the code is returned, so the calling thread waits for the user.
                MessageBox.Show(Properties.Resources.CFUNCTIONMANAGER_OTHER_173,
                                Properties.Resources.PRODUCT_NAME,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);

                return ((uint)Marshal.GetLastWin32Error() | 0x08000000);
            }
        }

        /// <summary>
        /// 指定したモジュールのトレースログ削除
        /// </summary>
        /// <param name="ModuleName">モジュール名</param>
        /// <param name="Days">日数</param>
        /// <returns>成功時：0、失敗時：エラーコード</returns>
        public static UInt32 DelTrace(String ModuleName, Int32 Days)
        {
            // An error while listing the folder ends the method with the coded error, while
            // failures deleting single files are collected.
            try
            {
                DateTime Now = System.DateTime.Now;
                DateTime CreateTime;

                // Truncated to midnight so ages count whole calendar days.
                Now = Now.Date;

                String LogFolder = Logger.TraceLogPath;
                // The pattern matches every .log file whose name starts with the module name,
                // including other modules whose names begin with the same text.
                String LogFile = ModuleName + "*.log";

                UInt32 Rtn = 0;
                UInt32 anyRtn = 0;

                foreach (string file in Directory.GetFiles(LogFolder, LogFile))
                {
                    string strPath = Path.Combine(LogFolder, file);

                    // 保存期限を確認し古いログなら削除
                    CreateTime = File.GetCreationTime(file);
                    // Creation time is truncated too. With Days 7, a file created on day D is
                    // deleted from D+7 on and kept on D+6, whatever the hour.
                    CreateTime = CreateTime.Date;

                    // ファイルの作成時間＋日数がトレース削除日数を超えたら削除する
                    if (CreateTime.AddDays(Days) <= Now)
                    {
                        // A nonzero code from FileCtrl.DeleteFile marks a failed deletion; the
                        // loop goes on with the remaining files.
                        anyRtn = FileCtrl.DeleteFile(file);

                        // 削除できないファイルがあっても処理は続行し、最初のエラーコードを返す
                        if ((anyRtn != 0) && (Rtn == 0))
                        {
                            // Only the first failure is kept; later failures do not overwrite it.
                            Rtn = anyRtn;
                        }
                    }
                }

                // Returns 0 when nothing matched, nothing was old enough, or every deletion
                // succeeded.
                return Rtn;
            }
            catch
            {
                // Same error code scheme as the other writers.
                return ((uint)Marshal.GetLastWin32Error() | 0x08000000);
            }
        }
        #endregion
    }
}
