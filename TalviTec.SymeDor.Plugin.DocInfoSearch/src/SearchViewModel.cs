/*
 * Scans a target folder, and its subfolders if enabled, on a background task and builds one
 * quoted, comma-joined row for each matching file. The rows go either to Display subscribers in
 * pages of ten or to a CSV file chosen through a save dialog. In output mode, OpenSaveFileDialog
 * sets the path first. StartDocInfoOut then validates, writes the header (which opens the writer)
 * and starts executeDocInfoOut, which runs searchFile, flushes what is left, disposes the writer
 * and raises Finish. For each file, getOutputData reads standard info, gets properties through
 * getInformation from the cache or DocumentController, and lets buildOutFileData apply the
 * document-type and attribute filters and lay out the columns. The worker and the caller share the
 * row buffers, the writer, the cancellation source and outputStatus; CancelDocInfoOut and
 * FinishSearchViewModel cancel and wait on the worker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Search ViewModel class
    /// </summary>
    public class SearchViewModel
    {
        /// <summary>
        /// Link 「file:///」
        /// </summary>
        private const string LINK_FILEPATH = "file:///";
        /// <summary>
        /// Joins the fields of every row and of the header. searchFile also appends it once to a
        /// finished row, so the splitting regex can treat every field as ending in a comma.
        /// </summary>
        private const string CSV_SEPARATOR = ",";
        /// <summary>
        /// The extension constants are compared with the lowered result of Path.GetExtension, so
        /// they include the leading dot. The three SymeDor extensions share one branch in both
        /// searchFile and getOutputData, and PDF has its own.
        /// </summary>
        private const string FILEFORMAT_XDW = ".xdw";
        private const string FILEFORMAT_XBD = ".xbd";
        private const string FILEFORMAT_XCT = ".xct";
        private const string FILEFORMAT_PDF = ".pdf";

        /// <summary>
        /// Each row that passes the filters in buildOutFileData adds an entry here holding its
        /// file, custom and document attributes.
        /// </summary>
        public List<AllFileInfo> OuputSearchList { get; set; }

        #region 情報をキャッシュするメンバ
        /// <summary>
        /// Loaded from XML in the constructor and consulted and extended for each file by
        /// getInformation. It is written back only by FinishSearchViewModel.
        /// </summary>
        public CacheControl CacheControl { get; set; }
        private string userLogPath = string.Empty;
        #endregion 情報をキャッシュするメンバ
        #region メンバ変数
        /// <summary>
        /// Supplies the target folder, the file-type, document-type and attribute filters, and the
        /// DisplaySetting and OutputSetting column flags.
        /// </summary>
        public SearchConfiguration SearchConfig { get; set; }
        /// <summary>
        /// Supplies the attribute names that become attribute columns, and the header titles for
        /// the CSV file.
        /// </summary>
        public UserConfiguration UserConfig { get; set; }
        public ResultViewModel ResultVM { get; set; }
        /// <summary>
        /// Created once by InitSearchViewModel and reused for every file. getOutputData calls it
        /// without a null check, so InitSearchViewModel has to run first; the constructor does
        /// this.
        /// </summary>
        private DocumentController docCtrl = null;
        /// <summary>
        /// Holds parsed rows, one string list per row, waiting for a Display event. The same list
        /// instance is handed to handlers and is cleared as soon as they return, so a handler has
        /// to copy the rows it keeps.
        /// </summary>
        private List<List<string>> outBufferSuccessList = new List<List<string>>();
        /// <summary>
        /// Holds the joined CSV lines waiting to be written in output mode. Lines are collected in
        /// display mode too, and there they are cleared together with the parsed list.
        /// </summary>
        private List<string> outBufferSuccessOutput = new List<string>();

        /// <summary>
        /// Running sum of the string lengths in outBufferSuccessOutput. It counts characters, not
        /// encoded bytes, and is compared with flushMemSize to decide when to write.
        /// </summary>
        private ulong outBufferSuccessSize = 0;
        /// <summary>
        /// Path of the file whose row was built most recently; it is passed along with each Display
        /// page.
        /// </summary>
        private string fileOpenFilePath = "";
        public enum BottonPush
        {
            SearchBotton,
            OutputBotton,
        }
        /// <summary>
        /// SearchBotton selects the Display path and DisplaySetting columns, and OutputBotton
        /// selects the CSV file and OutputSetting columns. Set it before StartDocInfoOut and keep
        /// it unchanged until the run ends, because the finishing code reads it again.
        /// </summary>
        public BottonPush WhichBottonPush;
        /// <summary>
        /// Opened by writeOutputColumnTitle and written by the worker. It is disposed and nulled at
        /// the end of the run in executeDocInfoOut, or in FinishSearchViewModel.
        /// </summary>
        private StreamWriter outfileStream = null;
        /// <summary>
        /// The Task.Run worker, kept so CancelDocInfoOut and FinishSearchViewModel can wait on it.
        /// It is disposed and nulled when the run finishes.
        /// </summary>
        private Task docInfoOutTask = null;
        /// <summary>
        /// Created by StartDocInfoOut when absent, then disposed and nulled at the end of every
        /// run, so each run gets a fresh source.
        /// </summary>
        private CancellationTokenSource cancelEvent = null;
        /// <summary>
        /// searchFile reads this field once per file, and the same token is given to Task.Run.
        /// </summary>
        private CancellationToken cancelToken;
        /// <summary>
        /// Holds the running flag, cancelRequest and successCount. InitStatus resets it at both the
        /// start and the end of a run.
        /// </summary>
        private OutputStatus outputStatus;
        // グローバルメモリ空き容量取得用構造体
        public struct MemoryStatusEx
        {
            /// <summary>
            /// The field order and widths follow the Win32 MEMORYSTATUSEX layout: two 32-bit
            /// fields, then seven 64-bit fields, 64 bytes in all. dwLength has to be set to that
            /// size before the call.
            /// </summary>
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }
        // グローバルメモリ空き容量取得関数(WinAPI)
        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx")]
        private static extern void GlobalMemoryStatusEx(ref MemoryStatusEx lpbuffer);
        #endregion メンバ変数

        #region ConstData

        /// <summary>
        /// 正常終了を表します。
        /// </summary>
        public const uint ERROR_SUCCESS = 0x0;
        /// <summary>
        /// These constants take the values of the Win32 system error codes of the same names. The
        /// methods return them as ulong statuses in which 0 means success.
        /// </summary>
        private const uint ERROR_WRITE_FAULT = 29;
        private const uint ERROR_INVALID_PARAMETER = 87;
        private const uint ERROR_FILE_NOT_FOUND = 2;
        private const uint ERROR_PATH_NOT_FOUND = 3;
        private const uint ERROR_INVALID_DATA = 13;
        private const uint ERROR_BUFFER_OVERFLOW = 111;
        private const uint ERROR_WRITE_PROTECT = 19;
        private const uint ERROR_ACCESS_DENIED = 5;
        private const uint ERROR_REQUEST_ABORTED = 1235;
        /// <summary>
        /// Returned by OpenSaveFileDialog when the dialog gave back no path.
        /// </summary>
        private const uint ERROR_CSV_CANCEL = 0x80000000;
        /// <summary>
        /// 104857600 is 100 × 1024 × 1024; it is the upper bound applied to flushMemSize.
        /// </summary>
        private const uint MAX_FLUSHMEMSIZE = 104857600; // 100MB
        /// <summary>
        /// Share of installed physical memory, in percent, that may be held as unwritten CSV text
        /// before the cap applies.
        /// </summary>
        private const uint AVAIL_FLUSHMEM_PERCENT = 5; // 5%
        /// <summary>
        /// Guards only the suspend flag, through IsSuspend.
        /// </summary>
        private Object _lock = new Object();
        /// <summary>
        /// InitSearchViewModel replaces this starting value. In output mode, buffered lines are
        /// written once their total length goes over it.
        /// </summary>
        private ulong flushMemSize = 104857600;   // 100MB
        private bool suspend = false;
        #endregion ConstData

        // データグリッドビュー表示用出力件数
        uint outputUnitDataGridView = 10;
        //CSVファイル出力先パス
        private string outFilePath = string.Empty;
        #region 初期化
        /// <summary>
        /// Creates the cache, the document controller and the memory threshold before the
        /// configuration objects are stored. It then loads the cache from XML so earlier file reads
        /// can be reused.
        /// </summary>
        public SearchViewModel(UserConfiguration userConfiguration,
                      SearchConfiguration searchConfiguration,
                      ResultViewModel resultViewModel)
        {
            // 情報キャッシュコントロール初期化
            CacheControl = new CacheControl();
            OuputSearchList = new List<AllFileInfo>();

            // InitSearchViewModel does not read SearchConfig or UserConfig, so it can run before
            // they are assigned.
            InitSearchViewModel();
            SearchConfig = searchConfiguration;
            UserConfig = userConfiguration;
            ResultVM = resultViewModel;

            // キャッシュ情報をXMLファイルから読み込む
            CacheControl.ReadXML();
        }
        /// <summary>
        /// Closes the CSV writer only if a run left it open; normal runs have already nulled it in
        /// executeDocInfoOut or FinishSearchViewModel.
        /// </summary>
        ~SearchViewModel()
        {

            if (outfileStream != null)
            {
                outfileStream.Close();
            }
        }

        /// <summary>
        /// getTotalMemorySizeEx:搭載物理メモリ容量を取得する
        /// </summary>
        /// <returns>搭載物理メモリ容量</returns>
        private static ulong getTotalMemorySizeEx()
        {
            MemoryStatusEx memoryStatus = new MemoryStatusEx();
            // GlobalMemoryStatusEx requires the caller to fill in dwLength, so it is set to the
            // marshalled struct size before the call.
            memoryStatus.dwLength = (uint)Marshal.SizeOf(typeof(MemoryStatusEx));
            GlobalMemoryStatusEx(ref memoryStatus);
            // Installed physical memory in bytes.
            return memoryStatus.ullTotalPhys;
        }

        /// <summary>
        /// InitSearchViewModel:初期化
        /// </summary>
        public void InitSearchViewModel()
        {

            // The null check means repeated calls reset the status and the threshold while keeping
            // the same controller.
            if (docCtrl == null)
            {
                docCtrl = new DocumentController();
            }

            // 状態管理ラッパー初期化
            outputStatus = new OutputStatus();

            // ユーザ別のログ出力先をここで保持するように
            userLogPath = ConstData.LogPath;

            // If the API call throws, for example because the import cannot be loaded,
            // totalMemSize stays 0. flushMemSize then becomes 0, and each buffered line is written
            // as soon as it is added.
            UInt64 totalMemSize = 0;
            // 搭載物理メモリ容量を取得
            try
            {
                totalMemSize = getTotalMemorySizeEx();
            }
            catch (Exception)
            {
                // 何もしない
            }
            // この物理メモリの数パーセントを出力前バックアップ参照で利用可能とする
            flushMemSize = totalMemSize * AVAIL_FLUSHMEM_PERCENT / 100;

            // Worked numbers: 8 GiB installed (8589934592 bytes) gives 429496729, which is capped
            // to 104857600; 1 GiB gives 53687091, which stays. Multiplying before dividing keeps
            // small memory sizes from rounding to zero.
            if (flushMemSize > MAX_FLUSHMEMSIZE)
            {
                flushMemSize = MAX_FLUSHMEMSIZE;
            }
        }
        #endregion 初期化
        #region 出力ファイル情報のオブジェクト変換

        /// <summary>
        /// convertObjectValueToString : object型を文字列に変換する。文字列そうでない時にToStringしどめ変換を行う。
        /// </summary>
        /// <param name="objectType">object型の値種類</param>
        /// <param name="objectValue">object型の値</param>
        /// <returns>変換出来たら文字列を返す。出来なかったとき空文字列を返す</returns>
        private string convertObjectValueToString(int objectType, object objectValue)
        {
            // Turns a CustomAttribute value into text according to its type code. A null value or
            // an unknown code gives an empty string. So does a boxed value that does not match the
            // cast, such as a long under TYPE_INT, because the cast exception is caught.
            string convStr = string.Empty;
            try
            {
                if (objectValue != null)
                {
                    switch (objectType)
                    {
                        case CustomAttribute.TYPE_DATE: // 日付
                            // In a custom format, '/' is replaced by the current culture's date
                            // separator, so the output is not fixed to slashes.
                            convStr = ((DateTime)objectValue).ToString("yyyy/MM/dd");
                            break;
                        case CustomAttribute.TYPE_INT: // 整数
                            convStr = ((Int32)objectValue).ToString();
                            break;
                        case CustomAttribute.TYPE_TEXT: // 文字列
                        case CustomAttribute.TYPE_PDFTEXT: // PDFのテキスト
                            convStr = (string)objectValue;
                            break;
                        case CustomAttribute.TYPE_BOOL: // 真偽値
                            // Booleans come out in lowercase, unlike bool.ToString, which gives
                            // "True" and "False".
                            if ((bool)objectValue == true)
                            {
                                convStr = "true";
                            }
                            else
                            {
                                convStr = "false";
                            }
                            break;
                        case CustomAttribute.TYPE_OTHER: // 型なし
                            // An untyped value uses its own ToString.
                            convStr = objectValue.ToString();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
                return convStr;
            }
            return convStr;
        }

        /// <summary>
        /// convertFileSizeBtoKB:ファイルサイズを文字列に変換する。
        /// </summary>
        /// <param name="size">ファイルサイズ</param>
        /// <returns></returns>
        private string convertFileSizeBtoKB(long size)
        {
            // Rounds up to whole kilobytes by adding 1023 before the integer division: 0 gives
            // "0", 1 gives "1", 1024 gives "1", 1025 gives "2" and 1500000 gives "1,465". The
            // "#,0" format inserts the current culture's group separator.
            return ((size + 1023) / 1024).ToString("#,0");
        }
        #endregion 出力ファイル情報のオブジェクト変換
        #region オープンファイルダイアログ

        /// <summary>
        /// OpenSaveFileDialog:保存ファイルを開くダイアログ
        /// </summary>
        /// <returns>成功:0 失敗:それ以外</returns>
        public ulong OpenSaveFileDialog()
        {
            outFilePath = string.Empty;

            //既定のファイル選択ダイアログ
            outFilePath = saveFileDialogOutput();
            // A null or empty path means the dialog was cancelled or failed. outFilePath then
            // stays empty, and a later StartDocInfoOut in output mode fails checkFileAccess with
            // ERROR_INVALID_PARAMETER.
            if (String.IsNullOrEmpty(outFilePath))
            {
                return ERROR_CSV_CANCEL;
            }

            return ERROR_SUCCESS;
        }
        #endregion オープンファイルダイアログ
        #region 抽出の開始
        /// <summary>
        /// StartDocInfoOut:抽出の開始
        /// </summary>
        /// <returns>成功:0 失敗:それ以外</returns>
        public ulong StartDocInfoOut()
        {

            // The return value reports only validation and header-writing failures. Once the
            // worker is started, the method returns ERROR_SUCCESS without waiting, and the outcome
            // arrives through Display, Finish or Cancel.
            UInt64 returnValue = ERROR_SUCCESS;

            // ラッパー初期化
            outputStatus.InitStatus();

            //使用するフォルダのフルパスを取得
            string targetFolder = SearchConfig.Conditions.TargetFolder;
            // OutputCharacterCode 0 selects UTF-8 and any other value selects Shift_JIS.
            // Encoding.UTF8 carries a byte-order mark, which StreamWriter writes at the start of
            // the new file.
            System.Text.Encoding outFileEncoding;
            // 出力文字コードの取得
            if (SearchConfig.OutputCharacterCode == 0)
            {
                //出力文字コードはUTF-8
                outFileEncoding = System.Text.Encoding.UTF8;
            }
            else
            {
                //出力文字コードはシフトJIS
                outFileEncoding = System.Text.Encoding.GetEncoding("shift_jis");
            }

            //抽出フォルダのチェック
            returnValue = checkFolderAccess(targetFolder, false);
            // Every folder failure shows the same message box, whichever check failed, and then
            // returns that check's code (87, 3, 13 or 111).
            if (returnValue != ERROR_SUCCESS)
            {
                MessageBoxUtility msgBoxUtil = new MessageBoxUtility();
                msgBoxUtil.Show(TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.InvalidFolderPathError,
                                TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.MessageBoxTitle,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk,
                                 MessageBoxDefaultButton.Button1);
                return returnValue;
            }

            try
            {
                targetFolder = System.IO.Path.GetFullPath(targetFolder);
            }
            catch
            {
                //ERROR_INVALID_PARAMETER
                returnValue = ERROR_INVALID_PARAMETER;
                return returnValue;
            }
            //ファイルパスチェック
            if (WhichBottonPush == BottonPush.OutputBotton)
            {
                // checkExist is false here, so only emptiness, the characters of the file name and
                // the path length are checked. The file may or may not exist, because the header
                // step creates or truncates it.
                returnValue = checkFileAccess(outFilePath, true, false);
                if (returnValue != ERROR_SUCCESS)
                {
                    return returnValue;
                }
            }
            //カラムタイトル出力
            if (WhichBottonPush == BottonPush.OutputBotton)
            {
                // The header is written before the worker starts, and this step also opens
                // outfileStream, which the worker writes to in output mode.
                returnValue = writeOutputColumnTitle(outFilePath, outFileEncoding);
                if (returnValue != ERROR_SUCCESS)
                {
                    return returnValue;
                }
            }
            // キャンセルトークン取得
            if (cancelEvent == null)
            {
                // An existing source is reused only if an earlier run did not dispose it;
                // executeDocInfoOut disposes and nulls it at the end of each run.
                cancelEvent = new CancellationTokenSource();
            }
            // Stored in the field because searchFile reads cancelToken directly instead of taking
            // it as a parameter.
            cancelToken = cancelEvent.Token;
            // 中断フラグをオフ
            IsSuspend = false;

            // executeDocInfoOut is async void and returns here at its first await, so exceptions
            // raised later inside it never reach this catch.
            try
            {
                // 文章抽出処理のスレッドを走らせる
                executeDocInfoOut(targetFolder, outFilePath);
            }
            catch (Exception)
            {
                // 通常ないはず！
            }
            return returnValue;
        }
        /// <summary>
        /// SaveFileDialogOutput:CSVデータファイル保存ダイアログを表示する
        /// </summary>
        /// <returns>選択されたCSVファイルのパス</returns>
        private string saveFileDialogOutput()
        {
            // CSVを格納するフォルダは、対象フォルダ
            string initialDirectory = SearchConfig.Conditions.TargetFolder;

            // CSVファイル名はデフォルト：文書種類 + 日時 + 拡張子
            string conditionDocType = string.Empty;
            // Example default name: document type "Invoice" gives "Invoice", then the current time
            // in ConstData.FileNameDateFormat, then ConstData.CsvExtension. With no document type,
            // the NotSpecified resource text is used instead.
            if (SearchConfig.Conditions.SpecifyDocumentType == string.Empty)
            {
                conditionDocType = TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.NotSpecified;
            }
            else
            {
                conditionDocType = SearchConfig.Conditions.SpecifyDocumentType;
            }

            string fileName = conditionDocType + DateTime.Now.ToString(ConstData.FileNameDateFormat) + ConstData.CsvExtension;

            // 保存ファイルダイアログで選択されたパス
            string commonPath = null;

            // commonPath starts as null and is filled by the helper through ref. For any result
            // other than OK, the method returns whatever the helper left in it.
            try
            {
                // 保存ファイルダイアログからCSVを格納するパスを取得
                if (FileDialog.OpenSaveFileDialog(initialDirectory, fileName, ref commonPath) != DialogResult.OK)
                {
                    return commonPath;
                }
            }
            catch (PathTooLongException)
            {
                // ファイル名が長すぎる場合
                MessageBoxUtility msgBoxUility = new MessageBoxUtility();
                // A too-long name gets its own warning and any other exception gets a general one.
                // Both return commonPath, which OpenSaveFileDialog treats as a cancel when it is
                // null or empty.
                msgBoxUility.Show(Resources.MSGBOX_FILENAME_TOOLONG_TEXT,
                                  Resources.MessageBoxTitle,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Warning,
                                  MessageBoxDefaultButton.Button1);
                return commonPath;
            }
            catch (Exception)
            {
                // 上記以外の例外
                MessageBoxUtility msgBoxUility = new MessageBoxUtility();
                msgBoxUility.Show(Resources.MSGBOX_FILENAME_EXCEPTION_TEXT,
                                  Resources.MessageBoxTitle,
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Warning,
                                  MessageBoxDefaultButton.Button1);
                return commonPath;
            }

            return commonPath;
        }

        /// <summary>
        /// executeDocInfoOut:文章抽出処理のスレッドを走らせる
        /// </summary>
        /// <param name="targetFolder">取得する対象となるフォルダ名（絶対パス）</param>
        /// <param name="outFilePath">CSVファイルの出力パス</param>
        private async void executeDocInfoOut(string targetFolder, string outFilePath)
        {
            UInt64 returnValue = ERROR_SUCCESS;
            // Task.Run receives cancelToken. If cancellation is requested before the task starts,
            // the delegate never runs and the await below throws, and the catch absorbs it.
            // Cancellation during the scan is caught inside searchFile instead, so the task then
            // completes normally.
            docInfoOutTask = Task.Run(() =>
            {
                returnValue = ERROR_SUCCESS;
                // 抽出処理実行
                returnValue = searchFile(targetFolder, outFilePath);
            }, cancelToken);

            // The code after the await resumes on the caller's synchronization context when there
            // is one. On a WinForms UI thread, the finally block and Finish therefore run on that
            // thread, while the Display events raised inside searchFile run on the worker thread.
            try
            {
                // 非同期処理の終了を待つ
                await docInfoOutTask;
            }
            catch (Exception)
            {
                // 通常ないはず！
            }
            finally
            {
                // 出力リストの残りを反映
                if (WhichBottonPush == BottonPush.SearchBotton)
                {
                    // searchFile has usually flushed already. This step sends rows that are still
                    // buffered, for instance when IsSuspend made searchFile skip its final flush,
                    // and it can raise Display with an empty list.
                    if (sendListData(fileOpenFilePath, outBufferSuccessList) == true)
                    {
                        outBufferSuccessList.Clear();
                        outBufferSuccessOutput.Clear();
                        outBufferSuccessSize = 0;
                    }
                }
                else
                {
                    // writeOutputData returns false when outfileStream is null, and the buffers
                    // are then left as they are.
                    if (writeOutputData(outfileStream, outBufferSuccessOutput) == true)
                    {
                        outBufferSuccessOutput.Clear();
                        outBufferSuccessSize = 0;
                    }
                }

                // CancelTokenDispose
                if (cancelEvent != null)
                {
                    // The token source and the task are released here, so the next StartDocInfoOut
                    // creates a new source and CancelDocInfoOut finds no task to wait on.
                    cancelEvent.Dispose();
                    cancelEvent = null;
                }

                // Task Dispose
                if (docInfoOutTask != null)
                {
                    docInfoOutTask.Dispose();
                    docInfoOutTask = null;
                }

                // ファイルの場合書き込みを終了する。
                if (WhichBottonPush == BottonPush.OutputBotton)
                {
                    if (outfileStream != null)
                    {
                        // Disposing the StreamWriter flushes its buffer and closes the FileStream
                        // under it, so this is where the last written rows reach the disk.
                        outfileStream.Dispose();
                        outfileStream = null;
                    }
                }

                // キャンセルがリクエストされていない場合はOK(件数)イベント発火
                if (outputStatus.cancelRequest == false)
                {
                    // Finish is raised only when cancelRequest is unset; after CancelDocInfoOut,
                    // that method raises Cancel itself.
                    outputStatus.statusRunning = false;

                    // The message is the resource format filled with successCount, which counts
                    // the rows of this run that passed the filters.
                    if (WhichBottonPush == BottonPush.OutputBotton)
                    {
                        //OnFinishイベントを送信
                        OnFinish(String.Format(Resources.CommentProcessingStateResultCsv, outputStatus.successCount));
                    }
                    else
                    {
                        //OnFinishイベントを送信
                        OnFinish(String.Format(Resources.CommentProcessingStateResult, outputStatus.successCount));
                    }
                }
                // wrapperClear
                outputStatus.InitStatus();
            }
        }

        /// <summary>
        /// SuspendDocInfoOut:命令で中断
        /// </summary>
        public void SuspendDocInfoOut()
        {
            // Only sets the flag. searchFile keeps scanning, still sending full pages and
            // threshold writes, and only skips its end-of-folder flush, so leftover rows wait for
            // the flush at the end of executeDocInfoOut.
            IsSuspend = true;
        }

        /// <summary>
        /// Read and written under _lock because a caller thread sets it while the worker reads it.
        /// StartDocInfoOut clears it for each run.
        /// </summary>
        public bool IsSuspend
        {
            private set
            {
                lock (_lock)
                {
                    suspend = value;
                }
            }
            get
            {
                lock (_lock)
                {
                    return suspend;
                }
            }
        }

        #endregion 抽出の開始
        #region 表示リストの画面反映

        /// <summary>
        /// DisplayEventArgs:showResultに本クラスオブジェクトを引き渡す
        /// </summary>
        public class DisplayEventArgs : EventArgs
        {
            /// <summary>
            /// 最後に開いたファイルのパス
            /// </summary>
            public string filePath;

            /// <summary>
            /// 1ページ分のファイル情報リスト
            /// </summary>
            public List<List<string>> dataList;
            /// <summary>
            /// Holds references, not copies: dataList is the view model's own buffer and is cleared
            /// once the handlers return.
            /// </summary>
            public DisplayEventArgs(string fileOpenFilePath, List<List<string>> dataList)
            {
                filePath = fileOpenFilePath;
                this.dataList = dataList;
            }
        }

        /// <summary>
        /// Event定義より前に記述するdelegate
        /// </summary>
        /// <param name="retOk"></param>

        public delegate void OnFinishEventHandler(string retOk);

        /// <summary>         
        /// Finish:抽出完了イベント
        /// </summary>
        public event OnFinishEventHandler Finish;

        /// <summary>
        /// OnFinish:正常に抽出が完了した事を送信する
        /// </summary>
        /// <param name="retOk">ok時の文字列</param>
        protected virtual void OnFinish(string retOk)
        {
            // Handlers run synchronously on the calling thread; with no subscriber the
            // notification is dropped.
            if (Finish != null)
            {
                Finish(retOk);
            }
        }

        /// <summary>
        /// Event定義より前に記述するdelegate
        /// </summary>
        /// <param name="retOk"></param>
        public delegate void OnCancelEventHandler(string retOk);

        /// <summary>
        /// Cancel:抽出キャンセルイベント
        /// </summary>
        public event OnCancelEventHandler Cancel;

        /// <summary>
        /// OnCancel:抽出がキャンセルされた事を送信する
        /// </summary>
        /// <param name="retOk">キャンセル時の文字列</param>
        protected virtual void OnCancel(string retOk)
        {
            // Called from CancelDocInfoOut after it has waited on the worker task.
            if (Cancel != null)
            {
                Cancel(retOk);
            }
        }

        /// <summary>
        /// Event定義より前に記述するdelegate
        /// delegate名は引き渡す側と合わせる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void OnDisplayEventHandler(object sender, DisplayEventArgs e);

        /// <summary>
        /// ShowResult:結果表示に送る
        /// </summary>
        public event OnDisplayEventHandler Display;

        /// <summary>
        /// OnDisplay:1ページ分のファイル情報リストを反映する
        /// 呼出元をコールバックする
        /// </summary>
        protected virtual void OnDisplay(string fileOpenFilePath, List<List<string>> dataList)
        {
            // Called from searchFile on the worker thread and from executeDocInfoOut's final step,
            // so a handler that touches controls has to marshal to the UI thread.
            if (Display != null)
            {
                Display(this, new DisplayEventArgs(fileOpenFilePath, dataList));
            }
        }
        #endregion 表示リストの画面反映

        #region 主処理
        /// <summary>
        /// searchFile:指定フォルダ内のファイルを検索し、条件・格納情報にのっとった情報を取得する。
        /// </summary>
        /// <param name="targetFolder">取得する対象となるフォルダ名</param>
        /// <param name="outFilePath">csvファイル出力パス</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong searchFile(string targetFolder, string outFilePath)
        {
            // Returns ERROR_SUCCESS, or ERROR_REQUEST_ABORTED when cancellation was seen at any
            // depth. Per-file failures never reach the result.
            ulong returnValue = ERROR_SUCCESS;
            // 画面表示用(10件単位)
            outBufferSuccessList.Clear();
            // Every call, including each recursive call for a subfolder, starts by clearing the
            // display rows and the size counter. The parent's flush in its finally, done when
            // IsSuspend is false, runs before it recurses.
            outBufferSuccessSize = 0;

            // Directory.GetFiles lists only this folder. Subfolders are scanned afterwards,
            // depth-first, so all rows from one folder come before the rows from its subfolders.
            try
            {
                //抽出対象フォルダ内の「ファイル」を一つずつチェックし、条件にあった場合だけ抽出する。
                string[] files = Directory.GetFiles(targetFolder);
                foreach (string file in files)
                {
                    // cancelチェック
                    if (cancelToken.IsCancellationRequested)
                    {
                        // Cancellation is checked once per file, before any work on it. The throw
                        // lands in the OperationCanceledException handler below, which returns
                        // ERROR_REQUEST_ABORTED; the finally still runs on the way out.
                        cancelToken.ThrowIfCancellationRequested();
                    }

                    // Any exception while handling one file is absorbed by the inner catch, so
                    // that file is skipped and the loop goes on. Only file names are compared,
                    // without regard to case, so every searched file with the same name as the
                    // output CSV is left out, in whichever folder it is. With an empty outFilePath
                    // in display mode, nothing matches.
                    try
                    {
                        //出力ファイルが存在する場合
                        if (string.Compare(Path.GetFileName(outFilePath), Path.GetFileName(file), true) == 0)
                        {
                            //CSVファイルの場合、出力対象としない
                            continue;
                        }

                        //Hidden ファイルはスキップ
                        try
                        {
                            // Directory entries and hidden files are skipped. If GetAttributes
                            // fails with anything other than FileNotFoundException, the file is
                            // processed anyway.
                            System.IO.FileAttributes attr = System.IO.File.GetAttributes(file);

                            //ディレクトリの可能性はスキップ
                            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                            {
                                continue;
                            }
                            //Hiddenスキップ
                            if ((attr & FileAttributes.Hidden) == FileAttributes.Hidden)
                            {
                                continue;
                            }
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            //スキップ
                            continue;
                        }
                        catch (Exception)
                        {
                            //何もしない。※詳細不明
                        }


                        //対象ファイル判定
                        bool containsSameTypes = false;
                        // The extension decides which condition flag admits the file: .xdw, .xbd
                        // and .xct use SearchSymeDorFile, .pdf uses SearchPdfFile, and everything
                        // else, including no extension, uses SearchOtherFile. ToLower lets ".PDF"
                        // match too.
                        switch (Path.GetExtension(file).ToLower())
                        {
                            //対象ファイルがxdw
                            case FILEFORMAT_XDW:
                            case FILEFORMAT_XBD:
                            case FILEFORMAT_XCT:
                                containsSameTypes = SearchConfig.Conditions.SearchSymeDorFile;
                                break;
                            //対象ファイルがpdf
                            case FILEFORMAT_PDF:
                                containsSameTypes = SearchConfig.Conditions.SearchPdfFile;
                                break;
                            default:
                                containsSameTypes = SearchConfig.Conditions.SearchOtherFile;
                                break;
                        }
                        //１．対象ファイルであるか
                        if (containsSameTypes == true)
                        {
                            // getOutputData leaves resultData empty when the filters reject the
                            // file, so only non-empty rows are buffered.
                            string resultData = string.Empty;

                            // ファイルパスに対する2種のinfo取得 & CSV1行のマージ
                            returnValue = getOutputData(file, out resultData);

                            // スキップ対応
                            if (returnValue != ERROR_SUCCESS)
                            {
                                // Resetting the status means an unreadable file is simply skipped
                                // and does not become this folder's result.
                                returnValue = ERROR_SUCCESS;
                            }
                            // 抽出条件を満たさなかった場合はCSVに出力しない
                            else if (resultData != string.Empty)
                            {
                                // 領域に累積
                                outBufferSuccessOutput.Add(resultData);
                                // 累積数を更新
                                outBufferSuccessSize = outBufferSuccessSize + (ulong)(resultData.Length);

                                // 正規表現;カンマ・ダブルクォートで行データ分割しList化
                                MatchCollection m = Regex.Matches(resultData.Insert(resultData.Length, CSV_SEPARATOR), "(\".*?\"),|([^,]*?),");
                                List<string> tmpOutData = new List<string>();

                                foreach (var item in m)
                                {
                                    // Removes the trailing comma and then the surrounding quotes
                                    // from each match.
                                    tmpOutData.Add(item.ToString().TrimEnd(CSV_SEPARATOR.ToCharArray()).Trim('\"'));
                                }
                                outBufferSuccessList.Add(tmpOutData);
                            }

                            // 画面用
                            if (WhichBottonPush == BottonPush.SearchBotton)
                            {
                                // Display mode sends rows in pages of outputUnitDataGridView (10).
                                // At most one row is added per file, so a page goes out when the
                                // tenth row arrives, and the folder's finally sends whatever is
                                // left.
                                if (outBufferSuccessList.Count >= outputUnitDataGridView)
                                {
                                    if (sendListData(fileOpenFilePath, outBufferSuccessList) == true)
                                    {
                                        outBufferSuccessList.Clear();
                                        outBufferSuccessOutput.Clear();
                                        outBufferSuccessSize = 0;
                                    }
                                }
                            }
                            // ファイル出力用：出力ファイルへの書込みを見越して累積を繰り延べ
                            // 累計数がバックアップ参照可能なメモリサイズを超えたら出力
                            else
                            {
                                // Output mode writes once the buffered character count goes over
                                // flushMemSize, which at the cap means more than 104857600
                                // characters held in memory. With flushMemSize at 0, each row is
                                // written as soon as it is buffered.
                                if (flushMemSize < outBufferSuccessSize)
                                {
                                    if (writeOutputData(outfileStream, outBufferSuccessOutput) == true)
                                    {
                                        outBufferSuccessOutput.Clear();
                                        outBufferSuccessSize = 0;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //スキップ対応
                    }
                }
            }
            // アクセス権なしフォルダ対応
            catch (UnauthorizedAccessException)
            {
                // サブフォルダの処理へ
            }
            // アボート時の処理
            catch (OperationCanceledException)
            {
                // 画面にはそのまま表示
                return ERROR_REQUEST_ABORTED;
            }
            catch (Exception)
            {
                // サブフォルダの処理へ
            }
            finally
            {
                // Flushes what is left from this folder unless IsSuspend is set. The finally also
                // runs when the cancel handler returns, so rows buffered before a cancel are still
                // sent or written.
                if (IsSuspend == false)
                {
                    // 出力リストの残りを反映
                    if (WhichBottonPush == BottonPush.SearchBotton)
                    {
                        if (sendListData(fileOpenFilePath, outBufferSuccessList) == true)
                        {
                            outBufferSuccessList.Clear();
                            outBufferSuccessOutput.Clear();
                            outBufferSuccessSize = 0;
                        }
                    }
                    else
                    {
                        if (writeOutputData(outfileStream, outBufferSuccessOutput) == true)
                        {
                            outBufferSuccessOutput.Clear();
                            outBufferSuccessSize = 0;
                        }
                    }
                }
            }
            // サブフォルダへの移動
            if (SearchConfig.Conditions.SearchSubFolder)
            {
                // Subfolders are scanned even when listing this folder's files failed, because
                // those catches fall through to this point.
                try
                {
                    // 子フォルダに対して再起処理で検索
                    string[] subDirs = System.IO.Directory.GetDirectories(targetFolder);
                    foreach (string subDir in subDirs)
                    {
                        // 子フォルダに対し、再起処理で検索する。
                        returnValue = searchFile(subDir, outFilePath);
                        // An abort at any depth is passed straight up, so the remaining sibling
                        // folders are not scanned.
                        if (returnValue == ERROR_REQUEST_ABORTED)
                        {
                            return returnValue;
                        }
                    }
                }
                // アクセス権なしフォルダ対応
                catch (UnauthorizedAccessException)
                {
                    // 何もしない
                }
                catch (Exception)
                {
                    // 何もしない
                }
            }
            // After the file loop the status is always ERROR_SUCCESS, so only a subfolder's abort
            // changes what is returned.
            return returnValue;
        }
        #endregion 主処理
        #region getOutputData
        /// <summary>
        /// getOutputData : 出力リストの各フィールドをセットする
        /// </summary>
        /// <param name="targetFilePath">対象となるパス</param>
        /// <param name="resultData">対象となったパスに関する情報</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong getOutputData(string targetFilePath, out string resultData)
        {
            // Builds one row for one file, or an empty string when the filters reject it. A
            // non-success status tells searchFile to skip the file.
            AllFileInfo allFileInfo = new AllFileInfo();
            FileAttribute standardInfo = new FileAttribute();
            List<CustomAttribute> propertyInfo = null;
            DocumentAttribute specialInfo = null;
            ulong returnValue = ERROR_SUCCESS;
            resultData = string.Empty;

            // 入力ファイル情報取得
            try
            {
                // Standard file info is read first, and any exception from it counts as
                // ERROR_ACCESS_DENIED. A failure returns before properties are read, so searchFile
                // skips the file.
                returnValue = docCtrl.GetStandardFileInfo(targetFilePath, ref standardInfo);
            }
            catch (Exception)
            {
                returnValue = ERROR_ACCESS_DENIED;
            }

            if (returnValue != ERROR_SUCCESS)
            {
                //ファイル情報取得失敗
                return returnValue;
            }

            // On a cache miss, getInformation stores this object in the cache, so it has to hold
            // the standard info by then.
            allFileInfo.FileAttribute = standardInfo;

            //プロパティ情報初期化
            propertyInfo = new List<CustomAttribute>();
            //DocInfoデータ初期化
            specialInfo = new DocumentAttribute();

            //プロパティ情報の取得
            switch (Path.GetExtension(targetFilePath).ToLower())
            {
                //文書ファイル情報取得経路
                case FILEFORMAT_XDW:
                case FILEFORMAT_XBD:
                case FILEFORMAT_XCT:
                    // Properties are read only for types whose condition flag is on. Other files
                    // keep the empty list and the fresh DocumentAttribute, so getDocType finds no
                    // type for them.
                    if (SearchConfig.Conditions.SearchSymeDorFile == true)
                    {
                        returnValue = getInformation(targetFilePath, ref propertyInfo, ref specialInfo, standardInfo, allFileInfo, true);
                    }
                    break;
                //PDFファイル情報取得経路
                case FILEFORMAT_PDF:
                    if (SearchConfig.Conditions.SearchPdfFile == true)
                    {
                        returnValue = getInformation(targetFilePath, ref propertyInfo, ref specialInfo, standardInfo, allFileInfo, false);
                    }
                    break;
                default:
                    break;
            }

            if (returnValue != ERROR_SUCCESS)
            {
                return returnValue;
            }

            // 中間データCSV1行分追加
            returnValue = buildOutFileData(targetFilePath, standardInfo, propertyInfo, specialInfo, out resultData);

            if (returnValue != ERROR_SUCCESS)
            {
                return returnValue;
            }

            if (resultData != String.Empty)
            {
                // successCount counts only accepted rows; an empty resultData here means
                // buildOutFileData rejected the file.
                outputStatus.successCount++;
            }
            return returnValue;
        }

        /// <summary>
        /// getInformation:CacheControllerクラスのSearchFileInfoメソッドを使用して、キャッシュ情報を取得する
        /// </summary>
        /// <param name="targetFilePath">ファイルパス</param>
        /// <param name="propertyInfo">ドキュワークスのドキュメントがもつステータス情報</param>
        /// <param name="specialInfo">ドキュワークスのドキュメントがもつ属性情報</param>
        /// <param name="standardInfo">Fileがもつ情報</param>
        /// <param name="allFileInfo">ファイルパスに対しFileがもつ情報、ドキュワークスのドキュメントがもつステータス・属性情報を１つにまとめた情報</param>
        /// <param name="isSymeDor">true:ドキュワークスドキュメント false:PDFドキュメント</param>
        /// <returns></returns>
        private ulong getInformation(string targetFilePath, ref List<CustomAttribute> propertyInfo, ref DocumentAttribute specialInfo, FileAttribute standardInfo, AllFileInfo allFileInfo, Boolean isSymeDor)
        {
            ulong returnValue = ERROR_SUCCESS;
            try
            {
                // FilePathがキャッシュ情報に存在するか確認する
                AllFileInfo csvInfo = CacheControl.SearchFileInfo(targetFilePath, standardInfo);
                // キャッシュ情報に存在する場合
                if (csvInfo != null)
                {
                    // propertyInfo
                    propertyInfo = csvInfo.CustomAttribute;

                    // specialInfo
                    specialInfo = csvInfo.DocumentAttribute;
                }
                // キャッシュ情報に存在しない場合
                else
                {
                    // On a miss, the document is read through the SymeDor or PDF route chosen by
                    // isSymeDor, and the ref parameters receive what the controller fills in.
                    if (isSymeDor == true)
                    {
                        // プロパティ情報取得
                        returnValue = docCtrl.GetPropertySymeDor(targetFilePath, ref propertyInfo, ref specialInfo);
                    }
                    else
                    {
                        // プロパティ情報取得
                        returnValue = docCtrl.GetPropertyPDF(targetFilePath, ref propertyInfo, ref specialInfo);
                    }

                    // ドキュメントの情報取得に成功した場合
                    if (returnValue == ERROR_SUCCESS)
                    {
                        // Only successful reads are cached. A failed read returns its status and
                        // searchFile skips the file, so the file is read again on the next run.
                        allFileInfo.CustomAttribute.AddRange(propertyInfo);
                        allFileInfo.DocumentAttribute = specialInfo;
                        CacheControl.AddInfo(allFileInfo);
                    }
                }
                return returnValue;
            }
            catch
            {
                // An exception returns the status held at that point, which is ERROR_SUCCESS
                // unless a read had already failed. getOutputData then builds the row from
                // whatever propertyInfo and specialInfo hold.
                return returnValue;
            }
        }

        /// <summary>
        /// buildOutFileData:出力対象のパスおよび情報をインプットとして、出力リストの各フィールドをセットする
        /// </summary>
        /// <param name="targetFilePath">対象となるパス</param>
        /// <param name="standardInfo">入力対象となるパスに関する情報</param>
        /// <param name="propertyInfo">import情報</param>
        /// <param name="specialInfo">DocInfo付箋データ</param>
        /// <param name="resultData">対象となったパスに関する情報</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong buildOutFileData(string targetFilePath, FileAttribute standardInfo, List<CustomAttribute> propertyInfo, DocumentAttribute specialInfo, out string resultData)
        {
            ulong returnValue = ERROR_SUCCESS;
            // The column order is fixed: file name, then the document type and attribute values
            // when they are enabled, then the setFileInfo columns. makeEscapeData quotes every
            // field.
            List<string> tempList = new List<string>();

            resultData = string.Empty;

            AllFileInfo outputSearch = new AllFileInfo();

            // Set when the file's document type satisfies the type condition; the attribute
            // conditions in judgeDocumentType decide after that.
            bool jumpToSetAttri = false;
            //入力「ファイル」に対する設定
            //ファイル名（＋拡張子）
            tempList.Add(makeEscapeData(Path.GetFileName(targetFilePath)));
            // 文書種類取得
            string sourceDocType = getDocType(propertyInfo);
            //検索種類の指定があった場合に判定開始
            if (!String.IsNullOrEmpty(SearchConfig.Conditions.SpecifyDocumentType))
            {
                // If anything in this block throws, the catch lets the row be built with whatever
                // columns were added so far.
                try
                {
                    //指定の文書種類を含む場合
                    if (SearchConfig.Conditions.NotIncludeDocumentType == false)
                    {
                        // Document-type rule, case-sensitive. With NotIncludeDocumentType false,
                        // the file's type must equal SpecifyDocumentType; with true, it must
                        // differ. Example: with "Invoice" specified, a file with no type attribute
                        // (type "") is rejected in the first case and passes in the second.
                        if (String.Compare(SearchConfig.Conditions.SpecifyDocumentType, sourceDocType, false) == 0)
                        {
                            jumpToSetAttri = true;
                        }
                    }
                    //指定の文書種類を含まない場合
                    else
                    {
                        if (String.Compare(SearchConfig.Conditions.SpecifyDocumentType, sourceDocType, false) != 0)
                        {
                            jumpToSetAttri = true;
                        }
                    }

                    // Rejection at either stage returns with resultData still empty, which is how
                    // getOutputData and searchFile know the file did not match.
                    if (jumpToSetAttri)
                    {
                        //条件を満たさない場合、アウトプットリストに値を入れずにreturn
                        if (judgeDocumentType(propertyInfo) == false)
                        {
                            return returnValue;
                        }

                        // Display mode takes its columns from DisplaySetting and output mode from
                        // OutputSetting, so the two modes can produce rows of different shape.
                        if (WhichBottonPush == BottonPush.SearchBotton)
                        {
                            setAttributeToList(SearchConfig.DisplaySetting, sourceDocType, propertyInfo, ref tempList);
                        }
                        else
                        {
                            setAttributeToList(SearchConfig.OutputSetting, sourceDocType, propertyInfo, ref tempList);
                        }
                    }
                    else
                    {
                        return returnValue;
                    }
                }
                catch
                {
                    //何もしない
                }
            }
            else
            {
                //文書種類取得処理
                if (SearchConfig.OutputSetting.DocumentType == true)
                {
                    // Without a document-type filter, no attribute conditions are checked and no
                    // attribute columns are added. Only this placeholder type column can appear,
                    // governed by OutputSetting.DocumentType in both modes.
                    tempList.Add(makeEscapeData(TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.OUTFILE_KEY_NOTSPECIFIED));
                }
            }

            // 属性情報以外の書き出し
            resultData = setResultDataOther(targetFilePath, standardInfo, specialInfo, tempList);

            // ドキュメント情報もってくる
            outputSearch.FileAttribute = standardInfo;
            outputSearch.CustomAttribute = propertyInfo;
            outputSearch.DocumentAttribute = specialInfo;
            // Only accepted rows reach this point, so OuputSearchList gains one entry per row
            // produced.
            OuputSearchList.Add(outputSearch);
            return returnValue;
        }

        /// <summary>
        /// setAttributeToList：属性情報の書き出し
        /// </summary>
        /// <param name="columnSetting">書き出し対象となるカラム設定リスト</param>
        /// <param name="sourceDocType">文書種別</param>
        /// <param name="propertyInfo">プロパティ情報</param>
        /// <param name="tempList">書き出し対象</param>
        private void setAttributeToList(ColumnSetting columnSetting, string sourceDocType, List<CustomAttribute> propertyInfo, ref List<string> tempList)
        {
            //文書種類を取得する設定であれば
            if (columnSetting.DocumentType == true)
            {
                // The type column comes right after the file name.
                tempList.Add(makeEscapeData(sourceDocType));
            }
            //属性情報を取得する設定であれば
            if (columnSetting.AttributeInfo == true)
            {
                // Adds one column per configured attribute name, after the type column.
                setResultDataAttribute(propertyInfo, tempList);
            }
        }

        /// <summary>
        ///属性情報のデータ取得
        /// </summary>
        /// <param name="propertyInfo">プロパティ情報</param>
        /// <param name="tempList">書き出し対象</param>
        private void setResultDataAttribute(List<CustomAttribute> propertyInfo, List<string> tempList)
        {
            // Produces one quoted value for each non-empty name in UserConfig.AttributeNames, in
            // that order; empty names add no column. The first property whose name matches
            // exactly, with case, supplies the value. A missing attribute leaves valueType 0 and a
            // null value, which become an empty field. An exception stops the loop, leaving only
            // the columns added so far.
            try
            {
                //ユーザ設定の属性情報をのぞくFor文
                foreach (var setAttributeName in UserConfig.AttributeNames)
                {
                    //属性情報がセットされているか判定
                    int valueType = 0;
                    object ob = null;

                    if (!String.IsNullOrEmpty(setAttributeName))
                    {
                        foreach (var custAtri in propertyInfo)
                        {
                            if (string.Compare(setAttributeName, custAtri.Name) == 0)
                            {
                                // 属性値取得
                                valueType = custAtri.Type;
                                ob = custAtri.Value;
                                break;
                            }
                        }

                        // 属性値取得済み && valueTypeで文字列へ変換
                        var outInfo = convertObjectValueToString(valueType, ob);

                        // 未取得の場合、空白を格納
                        // outInfoは未取得の場合、空文字。
                        tempList.Add(makeEscapeData(outInfo));
                    }
                }
            }
            // 何もしない
            catch { }
        }

        /// <summary>
        /// モードに応じて出力項目のメンバ変数または引数をリストに入れる
        /// </summary>
        /// <param name="targetFilePath">対象となるパス</param>
        /// <param name="standardInfo">入力対象となるパスに関する情報</param>
        /// <param name="specialInfo">文書情報</param>
        /// <param name="tempList">書き出し対象</param>
        private string setResultDataOther(string targetFilePath, FileAttribute standardInfo, DocumentAttribute specialInfo, List<string> tempList)
        {
            // 最後に開いたファイル設定
            fileOpenFilePath = targetFilePath;

            // 画面表示用
            if (WhichBottonPush == BottonPush.SearchBotton)
            {
                // fileOpenFilePath was just set to this file, so Display reports the path of the
                // latest built row. The column set then follows the button mode, as in
                // buildOutFileData.
                setFileInfo(SearchConfig.DisplaySetting, targetFilePath, standardInfo, specialInfo, ref tempList);
            }
            // 出力ファイル用
            else
            {
                setFileInfo(SearchConfig.OutputSetting, targetFilePath, standardInfo, specialInfo, ref tempList);
            }

            // Every field is already quoted, so commas inside values stay within their field when
            // the row is read back as CSV.
            var resultData = string.Empty;
            // リスト文字列連結
            resultData = string.Join(CSV_SEPARATOR, tempList);
            return resultData;
        }

        /// <summary>
        /// 設定した出力データをリストにセットする
        /// </summary>
        /// <param name="columnSetting">カラム設定クラス</param>
        /// <param name="targetFilePath">対象となるパス</param>
        /// <param name="standardInfo">入力対象となるパスに関する情報</param>
        /// <param name="specialInfo">文書情報</param>
        /// <param name="tempList">データを書き出すリスト</param>
        private void setFileInfo(ColumnSetting columnSetting, string targetFilePath, FileAttribute standardInfo,
            DocumentAttribute specialInfo, ref List<string> tempList)
        {
            // ここで変換できないものはない(String化できないものはない)
            if (columnSetting.FileSize == true)
            {
                // Uses the rounded-up kilobyte text, so a 1-byte file shows 1.
                tempList.Add(makeEscapeData(convertFileSizeBtoKB(standardInfo.FileSize)));
            }
            if (columnSetting.FileType == true)
            {
                tempList.Add(makeEscapeData(standardInfo.FileType.ToString()));
            }
            if (columnSetting.LastUpdateDate == true)
            {
                // The three dates use DateTime.ToString, which gives the current culture's general
                // date and time format.
                tempList.Add(makeEscapeData(standardInfo.dtLastWrite.ToString()));
            }
            if (columnSetting.CreationDate == true)
            {
                tempList.Add(makeEscapeData(standardInfo.dtCreation.ToString()));
            }
            if (columnSetting.LastAccessDate == true)
            {
                tempList.Add(makeEscapeData(standardInfo.dtLastAccess.ToString()));
            }
            if (columnSetting.Pages == true)
            {
                // pages and the text fields come from specialInfo, and makeEscapeData turns null
                // text into an empty quoted field.
                tempList.Add(makeEscapeData(specialInfo.pages.ToString()));
            }
            if (columnSetting.Title == true)
            {
                tempList.Add(makeEscapeData(specialInfo.title));
            }
            if (columnSetting.Subtitle == true)
            {
                // The Subtitle flag controls the subject field.
                tempList.Add(makeEscapeData(specialInfo.subject));
            }
            if (columnSetting.Author == true)
            {
                tempList.Add(makeEscapeData(specialInfo.author));
            }
            if (columnSetting.Keyword == true)
            {
                tempList.Add(makeEscapeData(specialInfo.keyword));
            }
            if (columnSetting.Comment == true)
            {
                tempList.Add(makeEscapeData(specialInfo.comment));
            }
            if (columnSetting.FilePath == true)
            {
                tempList.Add(makeEscapeData(LINK_FILEPATH + targetFilePath));
            }
            if (columnSetting.FolderPath == true)
            {
                tempList.Add(makeEscapeData(LINK_FILEPATH + Path.GetDirectoryName(targetFilePath)));
            }
        }

        /// <summary>
        /// getDocType:プロパティ情報から文書種類を取得
        /// </summary>
        /// <returns>文書種類（文字列）</returns>
        private string getDocType(List<CustomAttribute> propList)
        {
            // The type is the value of the first property whose name equals the
            // OUTFILE_HEADER_DOCUMENTTYPE resource, case-sensitive. A non-string value, no such
            // property, or a null list (through the catch) all give an empty string.
            string docType = string.Empty;
            try
            {
                foreach (CustomAttribute custAtri in propList)
                {
                    // 文書種類確定
                    if (String.Compare(TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.OUTFILE_HEADER_DOCUMENTTYPE, custAtri.Name, false) == 0)
                    {
                        if (custAtri.Value is string)
                        {
                            docType = custAtri.Value.ToString();
                        }
                        break;
                    }
                }
            }
            catch
            {
                return docType;
            }
            return docType;
        }

        /// <summary>
        /// judgeDocumentType:指定ファイルが条件付きで指定した文書種類か判定
        /// </summary>
        /// <returns>true その他</returns>
        private bool judgeDocumentType(List<CustomAttribute> propertyInfo)
        {

            // Combines every SpecifyAttribute entry that has a non-empty Name. AllOrAny 0 means
            // AND: each true result is OR-ed in, and the first false ends with false. Any other
            // value means OR: the first true ends with true. Example in AND mode with A true and B
            // false: returnValue is true after A, then B sets it false and breaks. In OR mode with
            // A false and B true: false after A, true at B. With no named entries the result is
            // true, so every file passes.
            Boolean returnValue = false;
            //固定される抽出条件を満たすかどうか
            bool returnJudge = false;
            bool setEnpty = true;

            foreach (AttributeInfos searchOP in SearchConfig.Conditions.SpecifyAttribute)
            {
                if (string.Compare(string.Empty, searchOP.Name) != 0)
                {
                    setEnpty = false;
                    try
                    {
                        //文書情報を条件で加工して戻す
                        returnJudge = judgeSearchOption(searchOP, propertyInfo);
                    }
                    catch
                    {
                        return returnValue;
                    }

                    if (SearchConfig.Conditions.AllOrAny == 0)//AND検索
                    {
                        if (returnJudge == false)
                        {
                            returnValue = false;
                            break;
                        }
                    }
                    else if (returnJudge == true)
                    {
                        returnValue = true;
                        break;
                    }
                    returnValue |= returnJudge;

                }

            }
            if (setEnpty == true)
            {
                return true;
            }

            return returnValue;
        }

        /// <summary>
        /// judgeSearchOption:条件で加工してbool型で戻す。
        /// </summary>
        /// <param name="ai">検索条件の値</param>
        /// <param name="propList">チェック対象</param>
        /// <returns>true:条件に合致 false:違反</returns>
        private Boolean judgeSearchOption(AttributeInfos ai, List<CustomAttribute> propList)
        {
            // The first property whose name equals ai.Name exactly supplies the value, and no such
            // property means no match. The comparison itself is done by
            // CompareAttributeValue.CompareMain with the value, the condition and the whole
            // Conditions object; an exception there also counts as no match.
            bool returnBool = false;
            object docType = string.Empty;
            string setName = string.Empty;
            try
            {
                string searchAttributeName = ai.Name;
                foreach (CustomAttribute custAtributes in propList)
                {
                    if (string.Compare(searchAttributeName, custAtributes.Name) == 0)
                    {
                        docType = custAtributes.Value;
                        setName = custAtributes.Name;
                        break;
                    }

                }
                //属性が見つからない場合はここで終了
                if (String.Compare(setName, string.Empty) == 0)
                {
                    return returnBool;
                }
            }
            catch
            {
                return returnBool;
            }
            try
            {
                //属性値の比較
                CompareAttributeValue cav = new CompareAttributeValue();
                returnBool = cav.CompareMain(docType, ai, SearchConfig.Conditions);
            }
            catch
            {
                return returnBool;
            }
            return returnBool;
        }
        #endregion getOutputData
        #region 抽出中断時の処理

        /// <summary>
        /// CancelDocInfoOut:抽出した状態で処理を終了
        /// </summary>
        public void CancelDocInfoOut()
        {
            // Cancels the token and sets cancelRequest so the run's final step skips Finish, then
            // blocks until the worker task returns. The worker checks the token only between
            // files, so a long read of one file delays the return. The catch absorbs an exception
            // from a registered callback, which Cancel(true) throws at once, and the exception
            // Wait throws for a task cancelled before it started. Cancel is raised afterwards even
            // when no run was active, using the current successCount.
            try
            {
                if (cancelEvent != null)
                {
                    // キャンセルトークン発行
                    cancelEvent.Cancel(true);

                    // ポストキャンセル処理中へ
                    outputStatus.cancelRequest = true;
                }

                // 抽出処理完了待ち合わせ(処理が完了までの時間がかかる場合ここで処理が止まる場合がある)
                if (docInfoOutTask != null)
                {
                    // Waits on the Task.Run task, not on the async continuation, so it does not
                    // need the UI thread to be free; the continuation's cleanup runs later.
                    docInfoOutTask.Wait();
                }

            }
            catch (Exception)
            {
                //何もしない
            }

            // キャンセルイベント発火
            if (WhichBottonPush == BottonPush.OutputBotton)
            {
                //OnCancelイベントを送信
                OnCancel(String.Format(Resources.CommentProcessingStateResultCsv, outputStatus.successCount));
            }
            else
            {
                //OnCancelイベントを送信
                OnCancel(String.Format(Resources.CommentProcessingStateResult, outputStatus.successCount));
            }
        }
        #endregion 抽出中断時の処理
        #region 抽出処理修了処理
        /// <summary>
        /// FinishSearchViewModel:抽出処理修了処理
        /// </summary>
        /// <returns>成功:0 失敗:それ以外</returns>
        public ulong FinishSearchViewModel()
        {
            // Shutdown path: stops any run and waits for it, releases the token source, the task
            // and the writer, then saves the cache to XML. It returns ERROR_SUCCESS in every case,
            // and an exception from WriteXML is not caught here.
            ulong returnValue = ERROR_SUCCESS;

            try
            {
                if (cancelEvent != null)
                {
                    cancelEvent.Cancel(true);
                }

                if (docInfoOutTask != null)
                {
                    docInfoOutTask.Wait();
                }
            }
            catch (Exception)
            {
                //何もしない
            }
            finally
            {
                // CancelTokenDispose
                if (cancelEvent != null)
                {
                    cancelEvent.Dispose();
                    cancelEvent = null;
                }

                // Task Dispose
                if (docInfoOutTask != null)
                {
                    docInfoOutTask.Dispose();
                    docInfoOutTask = null;
                }

                if (WhichBottonPush == BottonPush.OutputBotton)
                {
                    // 出力Stream閉じ
                    if (outfileStream != null)
                    {
                        outfileStream.Close();
                        outfileStream.Dispose();
                        outfileStream = null;
                    }
                }

            }
            //キャッシュ情報をXMLファイルに書き込み
            CacheControl.WriteXML();

            return returnValue;
        }
        #endregion 抽出処理修了処理
        #region 共通メソッド
        /// <summary>
        ///　checkFolderAccess：アクセスチェック
        /// フォルダパスの空チェック
        /// フォルダの存在チェック
        /// 不正文字・パス長チェック
        /// </summary>
        /// <param name="folderPath">チェック対象ののフォルダパス</param>
        /// <param name="writeAccess">書き込み権限まで確認するか</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong checkFolderAccess(string folderPath, Boolean writeAccess)
        {
            // Checks run in order and the first failure wins: empty gives 87, missing folder gives
            // 3, an invalid path character gives 13, and a path that is too long gives 111.
            // Directory.Exists returns false for many malformed paths, so those come back as 3.
            ulong returnValue = ERROR_SUCCESS;

            if (String.IsNullOrEmpty(folderPath))
            {
                returnValue = ERROR_INVALID_PARAMETER;
                return returnValue;
            }

            // フォルダの存在チェック
            if (!Directory.Exists(folderPath))
            {
                returnValue = ERROR_PATH_NOT_FOUND;
                return returnValue;
            }

            // フォルダ名として不正な文字列チェック
            char[] invalidChars = Path.GetInvalidPathChars();
            if (folderPath.IndexOfAny(invalidChars) > 0)
            {
                returnValue = ERROR_INVALID_DATA;
                return returnValue;
            }

            // パス長チェック
            try
            {
                Path.GetFullPath(folderPath);
            }
            catch (PathTooLongException)
            {
                //ERROR_BUFFER_OVERFLOW
                returnValue = ERROR_BUFFER_OVERFLOW;
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        ///　checkFileAccess
        /// ファイルパスの空チェック
        /// ファイルの存在チェック
        /// 不正文字・パス長チェック
        /// ファイル属性チェック
        /// </summary>
        /// <param name="filePath">チェック対象ののファイルパス</param>
        /// <param name="writeAccess">書き込み権限まで確認するか</param>
        /// <param name="checkExist">存在チェックを行うか</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong checkFileAccess(string filePath, Boolean writeAccess, Boolean checkExist)
        {
            // Checks run in order, as for folders: empty gives 87, a missing file gives 2 when
            // checkExist is set, an invalid character in the file-name part gives 13, and a path
            // that is too long gives 111.
            ulong returnValue = ERROR_SUCCESS;

            if (String.IsNullOrEmpty(filePath))
            {
                //ERROR_INVALID_PARAMETER
                returnValue = ERROR_INVALID_PARAMETER;
                return returnValue;
            }

            if ((checkExist == true) && (!File.Exists(filePath)))
            {
                //ERROR_FILE_NOT_FOUND
                returnValue = ERROR_FILE_NOT_FOUND;
                return returnValue;
            }

            char[] invalidChars = Path.GetInvalidFileNameChars();
            if (Path.GetFileName(filePath).IndexOfAny(invalidChars) > 0)
            {
                //ERROR_INVALID_DATA
                returnValue = ERROR_INVALID_DATA;
                return returnValue;
            }

            try
            {
                Path.GetFullPath(filePath);
            }
            catch (PathTooLongException)
            {
                //ERROR_BUFFER_OVERFLOW
                returnValue = ERROR_BUFFER_OVERFLOW;
                return returnValue;
            }

            if (checkExist == true)
            {
                // The attribute checks run only with checkExist, because GetAttributes needs an
                // existing file. Hidden or system files give 5, and read-only files give 19 when
                // writeAccess is set.
                System.IO.FileAttributes attr = System.IO.File.GetAttributes(filePath);
                //隠しファイルは拒否
                if ((attr & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    returnValue = ERROR_ACCESS_DENIED;
                    return returnValue;
                }
                //システムファイルは拒否
                if ((attr & FileAttributes.System) == FileAttributes.System)
                {
                    returnValue = ERROR_ACCESS_DENIED;
                    return returnValue;
                }
                //書き込みチェックフラグをTrueにした場合
                //読み取り専用ファイル場合は次へ処理を続けず抜け
                if (writeAccess)
                {
                    if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        returnValue = ERROR_WRITE_PROTECT;
                        return returnValue;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        ///　makeEscapeData：Excel等開いたときに「数式のみが掛かれて」エラーとなる禁止文字（「&lt」等）はエスケープを掛ける。
        ///　具体的には対象を’”’で囲う。
        ///　ダブルクォーテーションが混在する場合は’”’で囲み、ダブルクォーテーションをもう一つ挿入。
        ///　※Excelの自動処理による数式判定回避
        /// </summary>
        /// <param name="inputString">エスケープ対象の文字列</param>
        /// <returns>エスケープ済み文字列</returns>
        private string makeEscapeData(string inputString)
        {
            // Wraps every value in double quotes and doubles any quotes inside it: ab"c becomes
            // "ab""c" and null becomes "". This quoting keeps commas inside values intact both for
            // the splitting regex in searchFile and for CSV readers.
            try
            {
                if (string.IsNullOrEmpty(inputString))
                {
                    inputString = string.Empty;
                }
                //エスケープ済みの文字列を戻り値とする
                return string.Format("\"{0}\"", inputString.Replace("\"", "\"\""));
            }
            catch
            {
                return inputString;
            }
        }

        /// <summary>
        ///　removeDobleQuote：前後の”を取り除く
        /// </summary>
        /// <param name="inputString">対象の文字列</param>
        /// <returns>前後の”を取り除いた文字列</returns>

        private string removeDobleQuote(string inputString)
        {
            // 2文字未満ならそのまま返す。
            if (inputString.Length >= 2)
            {
                // Drops one character from each end without checking that they are quotes: a
                // quoted ab gives ab, and xy gives an empty string. Input shorter than two
                // characters is returned unchanged.
                try
                {
                    if (string.IsNullOrEmpty(inputString))
                    {
                        inputString = string.Empty;
                    }
                    return inputString.Remove(inputString.Length - 1, 1).Remove(0, 1);
                }
                catch
                {
                    // 何もしない。
                }
            }
            return inputString;
        }

        /// <summary>
        ///　writeOutputData:「1件」データをファイルストリームの出力バッファに書き込む。
        /// </summary>
        /// <param name="data">"で囲まれたデータ列</param>
        private Boolean writeOutputData(System.IO.StreamWriter stream, string data)
        {
            // 出力ストリームが利用不能ならば何もしない
            if (stream == null) return false;

            // Writes one line ending in the writer's newline. Empty data is skipped but still
            // reports success.
            if (!String.IsNullOrEmpty(data))
            {
                stream.WriteLine(data);
            }
            return true;
        }

        /// <summary>
        ///　writeOutputData:「複数件」データをファイルストリームの出力バッファに書き込む。
        /// </summary>
        /// <param name="datas">"で囲まれたデータ列</param>
        private Boolean writeOutputData(System.IO.StreamWriter stream, List<string> datas)
        {
            // 出力ストリームが利用不能ならば何もしない
            if (stream == null) return false;

            // Returns true whenever the stream exists, so callers clear their buffer afterwards.
            // An exception from a write reaches the caller.
            foreach (string data in datas)
            {
                writeOutputData(stream, data);
            }
            return true;
        }

        /// <summary>
        ///　sendListData:10件分の表示用出力項目リストを表示に送る
        /// </summary>
        /// <param name="dataList">表示用に格納された1ページ分のリスト</param>
        private Boolean sendListData(string fileOpenFilePath, List<List<string>> dataList)
        {
            // Raises Display synchronously and always reports success, so callers clear the list
            // as soon as the handlers return.
            OnDisplay(fileOpenFilePath, dataList);
            return true;
        }

        /// <summary>
        /// writeOutputColumnTitle:出力ファイルのカラムタイトルを決められた初期設定でOutputする。
        /// </summary>
        /// <param name="outFilePath">csvファイル出力パス</param>
        /// <param name="outFileEncoding">出力用文字コード</param>
        /// <returns>成功:0 失敗:それ以外</returns>
        private ulong writeOutputColumnTitle(string outFilePath, Encoding outFileEncoding)
        {
            ulong returnValue = ERROR_SUCCESS;
            // FileMode.Create creates the file or truncates an existing one, and FileShare.Read
            // lets others read it while the run holds it open. The StreamWriter owns the
            // FileStream and stays open in outfileStream for the worker.
            try
            {
                //出力項目リストの作成
                var outputVariable = new List<string>();
                // The header fields are quoted like data fields and taken from
                // UserConfig.ColumnTitle as they are; the column flags are not read here.
                for (int columnTitle = 0; columnTitle < UserConfig.ColumnTitle.Count; columnTitle++)
                {
                    outputVariable.Add(makeEscapeData(UserConfig.ColumnTitle[columnTitle]));
                }

                //書き込み準備
                //「出力ファイル」をオープンしストリームを獲得
                FileStream fs = new FileStream(outFilePath, FileMode.Create, FileAccess.ReadWrite, System.IO.FileShare.Read);

                //指定文字コードで「出力ファイル ストリーム」を開く。
                outfileStream = new StreamWriter(fs, outFileEncoding);

                // List<string> をカンマで繋げて1行の文字列を生成し書き込む
                writeOutputData(outfileStream, string.Join(CSV_SEPARATOR, outputVariable));

                return returnValue;
            }
            catch (IOException)
            {
                //ファイルアクセス例外
                returnValue = ERROR_WRITE_FAULT;
                // PathTooLongException and DirectoryNotFoundException derive from IOException, so
                // they also give ERROR_WRITE_FAULT. Exception types outside these two catches
                // reach StartDocInfoOut.
                return returnValue;
            }
            catch (UnauthorizedAccessException)
            {
                //アクセス権限例外
                returnValue = ERROR_ACCESS_DENIED;
                return returnValue;
            }
        }
        #endregion 共通メソッド
    }
}
