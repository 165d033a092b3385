/*
 * Replaces the value of one user-chosen custom attribute in every search-result file whose current
 * value matches a given "before" value, and writes a CSV log of the outcome. The form first fills
 * the attribute list, and SetSubstitutionProperty reads the before and after values from its
 * controls. MakeConfirmationMessage then filters outputSearchList into substitutionInfos, so it
 * must run before StartSubstitution. StartSubstitution starts a background task that calls
 * substitute for each entry: write the attribute into a temporary copy, place that copy beside the
 * original, verify it, delete the original and rename the copy to the original name. After the
 * task, the log is written, Finish is raised with the counts, the caller's search list is cleared
 * and the form is closed. The worker and the UI thread share the suspend flag under a lock, plus
 * the cancellation token and the counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using TalviTec.SymeDor.Plugin.DocInfoSearch.Common;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// One instance serves one form session: SubstitutionForm must be assigned before any method
    /// that touches the form is called, and the outputSearchList passed in is the caller's own list
    /// object.
    /// </summary>
    public class SubstitutionFormViewModel
    {
        /// <summary>
        /// 排他制御用オブジェクト
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// 一時停止状態
        /// </summary>
        private bool suspend;

        /// <summary>
        /// 一時停止状態か判定する
        /// </summary>
        public bool IsSuspend
        {
            get
            {
                // The suspend flag is written from the UI thread and polled in a loop on the
                // worker thread in substitute, so both reads and writes go through _lock.
                lock (this._lock)
                {
                    return this.suspend;
                }
            }
            // Only StartSubstitution, SuspendSubstitutionTask and ResumeSubstitutionTask change
            // the flag.
            private set
            {
                lock (this._lock)
                {
                    this.suspend = value;
                }
            }
        }

        #region 定義

        /// <summary>
        /// ユーザー設定
        /// </summary>
        private UserConfiguration userConfiguration;

        /// <summary>
        /// 置換フォーム
        /// </summary>
        public SubstitutionForm SubstitutionForm;

        /// <summary>
        /// CSV 出力処理
        /// </summary>
        private CSVProcess csvProcess;

        /// <summary>
        /// テキスト値チェック
        /// </summary>
        private CheckTextValue checkTextValue;

        /// <summary>
        /// 置換後の属性
        /// </summary>
        private CustomAttribute customAttribute;

        /// <summary>
        /// 文書操作
        /// </summary>
        private DocumentController documentController;

        /// <summary>
        /// 属性値比較
        /// </summary>
        private CompareAttributeValue compareAttributeValue;

        /// <summary>
        /// 置換対象ファイル情報リスト
        /// </summary>
        private List<SubstitutionInfo> substitutionInfos;

        /// <summary>
        /// 検索結果リスト
        /// </summary>
        private List<AllFileInfo> outputSearchList;

        /// <summary>
        /// 成功
        /// </summary>
        public const uint ERROR_SUCCESS = 0u;

        /// <summary>
        /// 不明なエラー
        /// </summary>
        public const uint ERROR_UNKNOWN = 1u;

        /// <summary>
        /// ファイルが存在しない
        /// </summary>
        private const uint ERROR_FILE_NOT_FOUND = 134217730u;

        /// <summary>
        /// 処理中断
        /// </summary>
        private const uint ERROR_REQUEST_ABORTED = 1235u;

        /// <summary>
        /// アクセス拒否
        /// </summary>
        private const uint ERROR_ACCESS_DENIED = 5u;

        /// <summary>
        /// 一時ファイル名の最大文字数
        /// </summary>
        private const int MAX_TEMP_FILE_LENGTH = 20;

        /// <summary>
        /// 置換タスク
        /// </summary>
        private Task substitutionTask;

        /// <summary>
        /// キャンセル通知
        /// </summary>
        private CancellationTokenSource cancelEvent;

        /// <summary>
        /// キャンセルトークン
        /// </summary>
        private CancellationToken cancelToken;

        /// <summary>
        /// CSV 区切り文字
        /// </summary>
        private const string CSV_SEPARATOR = ",";

        /// <summary>
        /// 変換完了件数（変換成功・失敗）
        /// </summary>
        private int successCount { get; set; }

        /// <summary>
        /// 変換完了件数（変換失敗）
        /// </summary>
        private int errorCount { get; set; }

        /// <summary>
        /// 変換件数
        /// </summary>
        private int processedCount { get; set; }
        /// <summary>
        /// 属性名前
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 属性数置換時属性インデックス番号
        /// </summary>
        public int AttributeIndex { get; set; }
        /// <summary>
        /// 属性数置換時属性タイプ
        /// </summary>
        public int AttributeType { get; set; }
        /// <summary>
        /// 属性値置換前存在する属性値
        /// </summary>
        public object BeforeAttributeValue { get; set; }
        /// <summary>
        /// 属性値交換後
        /// </summary>
        public object AfterAttributeValue { get; set; }
        /// <summary>
        /// 属性値置換前テキスト表示値
        /// </summary>
        public string BeforeAttributeText { get; set; }
        /// <summary>
        /// 属性値置換後テキスト表示値
        /// </summary>
        public string AfterAttributeText { get; set; }
        /// <summary>
        /// 置換完了(成功)
        /// </summary>
        private string success = TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.SUCCESS;
        /// <summary>
        /// 置換完了(失敗)
        /// </summary>
        private string error = TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.ERROR;
        /// <summary>
        /// 置換完了（ファイル存在しない）
        /// </summary>
        private string fileNotFound = TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.FILENOTFOUND;
        /// <summary>
        /// 文書属性置換ログファイル名 
        /// </summary>
        private string csvFileName = TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.CSVFILENAME;

        /// <summary>
        /// CSV 出力文字列リスト
        /// </summary>
        private List<string> csvList = new List<string>();

        #endregion

        #region *****初期化及び終了*****
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userConfiguration"></param>

        public SubstitutionFormViewModel(UserConfiguration userConfiguration, List<AllFileInfo> outputSearchList)
        {
            this.userConfiguration = userConfiguration;
            // List is a reference type, so this holds the caller's list itself; the clear at the
            // end of a run empties it for the caller too.
            this.outputSearchList = outputSearchList;
            this.documentController = new DocumentController();
            this.csvProcess = new CSVProcess();
            this.checkTextValue = new CheckTextValue();
            this.customAttribute = new CustomAttribute();
            this.compareAttributeValue = new CompareAttributeValue();
            // Starts empty; only extractionFile fills it.
            this.substitutionInfos = new List<SubstitutionInfo>();
            // getCopyFilePath builds paths under the temp folder and preparationCSV under the log
            // folder, so both folders are set up when the object is built.
            createFolder();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SubstitutionFormViewModel()
        {

        }

        /// <summary>
        /// フォルダを作成
        /// </summary>
        private void createFolder()
        {
            // Any exception is discarded, so construction never fails because of the folders.
            try
            {
                if (!System.IO.Directory.Exists(ConstData.SearchTempPath))
                {
                    System.IO.Directory.CreateDirectory(ConstData.SearchTempPath);
                }
                if (!System.IO.Directory.Exists(ConstData.SearchLogsPath))
                {
                    System.IO.Directory.CreateDirectory(ConstData.SearchLogsPath);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 一時ファイルを削除する
        /// </summary>
        private void clearTempFileAll()
        {
            try
            {
                if (System.IO.Directory.Exists(ConstData.SearchTempPath))
                {
                    // Removes every file matching *.* in the temp folder, including copies left by
                    // earlier runs; exceptions are discarded.
                    TalviTec.SymeDor.Plugin.DocInfoSearch.Common.FileCtrl.DeleteFile(Path.Combine(ConstData.SearchTempPath, @"*.*"));
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        /// <summary>
        /// update statusbar display
        /// </summary>
        public delegate void DelegateUpdateText();
        /// <summary>
        /// set successCount and errorCount to caller
        /// </summary>
        /// <param name="successCount"></param>
        /// <param name="errorCount"></param>
        public delegate void OnFinishEventHandler(int successCount, int errorCount);
        /// <summary>
        /// Processing complete event
        /// </summary>
        public event OnFinishEventHandler Finish;
        /// <summary>
        /// Process to notify processing completion to caller
        /// </summary>
        /// <param name="successCount"></param>
        /// <param name="errorCount"></param>
        protected virtual void OnFinish(int successCount, int errorCount)
        {
            // No handler may be attached; handlers run synchronously on the calling thread.
            if (this.Finish != null)
            {
                this.Finish(successCount, errorCount);
            }
        }
        /// <summary>
        /// 置換属性名を登録する。
        /// </summary>
        public void SetComboBoxAttributeName()
        {
            // The item order matters: SetSubstitutionProperty maps the selected name back through
            // IndexOf, and that index is then used in AttributeTypes.
            this.SubstitutionForm.comboBoxAttributeName.Items.AddRange(userConfiguration.AttributeNames.ToArray());
            this.SubstitutionForm.DisableAttributeControl();
            this.SubstitutionForm.ClearAttributeControl();
            this.SubstitutionForm.InitUserControl();
        }

        /// <summary>
        /// 選択した「属性名」の文字列欄が変更したとき
        /// </summary>
        public void ChangeComboBoxAttributeNameText()
        {
            this.SubstitutionForm.DisableAttributeControl();
            this.SubstitutionForm.ClearAttributeControl();
            // Runs after ClearAttributeControl, so the before and after values read here come from
            // the just-cleared controls.
            SetSubstitutionProperty();
            if (!string.IsNullOrEmpty(AttributeName))
            {
                // The type chosen in SetSubstitutionProperty decides which set of input controls
                // the form shows.
                this.SubstitutionForm.SwitchUserControl(AttributeType);
            }
            else
            {
                this.SubstitutionForm.InitUserControl();
            }

        }

        /// <summary>
        /// 選択した属性の置き換わるます。
        /// </summary>
        public void SetSubstitutionProperty()
        {
            AttributeName = this.SubstitutionForm.comboBoxAttributeName.SelectedItem.ToString();
            // AttributeNames and AttributeTypes are used as parallel lists. For example, with
            // names ["Owner", "Due"], selecting "Due" gives index 1, and the type is read from
            // AttributeTypes[1].
            AttributeIndex = userConfiguration.AttributeNames.IndexOf(AttributeName);
            AttributeType = userConfiguration.AttributeTypes[AttributeIndex];

            if (AttributeType == CustomAttribute.TYPE_INT)
            {
                int beforeValue, afterValue;
                // Both boxes must parse. If either fails, for example "12" and "abc", none of the
                // four properties change and they keep their previous values.
                if (Int32.TryParse(this.SubstitutionForm.textBoxBeforeSubstitution.Text, out beforeValue) &&
                    Int32.TryParse(this.SubstitutionForm.textBoxAfterSubstitution.Text, out afterValue))
                {
                    BeforeAttributeValue = beforeValue;
                    AfterAttributeValue = afterValue;
                    BeforeAttributeText = this.SubstitutionForm.textBoxBeforeSubstitution.Text;
                    AfterAttributeText = this.SubstitutionForm.textBoxAfterSubstitution.Text;
                }
            }
            else if (AttributeType == CustomAttribute.TYPE_DATE)
            {
                BeforeAttributeValue = this.SubstitutionForm.dateTimeBeforeSubstitution.Value;
                AfterAttributeValue = this.SubstitutionForm.dateTimeAfterSubstitution.Value;
                // ToLongDateString formats with the current culture, so the logged text follows
                // the user's locale.
                BeforeAttributeText = this.SubstitutionForm.dateTimeBeforeSubstitution.Value.ToLongDateString();
                AfterAttributeText = this.SubstitutionForm.dateTimeAfterSubstitution.Value.ToLongDateString();
            }
            else if (AttributeType == CustomAttribute.TYPE_BOOL)
            {
                // An unchecked True button is taken as False, and the logged text is the label of
                // the matching radio button.
                if (this.SubstitutionForm.radioButtonBeforeTrue.Checked)
                {
                    BeforeAttributeValue = true;
                    BeforeAttributeText = this.SubstitutionForm.radioButtonBeforeTrue.Text;
                }
                else
                {
                    BeforeAttributeValue = false;
                    BeforeAttributeText = this.SubstitutionForm.radioButtonBeforeFalse.Text;
                }

                if (this.SubstitutionForm.radioButtonAfterTrue.Checked)
                {
                    AfterAttributeValue = true;
                    AfterAttributeText = this.SubstitutionForm.radioButtonAfterTrue.Text;
                }
                else
                {
                    AfterAttributeValue = false;
                    AfterAttributeText = this.SubstitutionForm.radioButtonAfterFalse.Text;
                }
            }
            else
            {
                // Every type other than int, date and bool is handled as text, so the value and
                // the display text are the same string.
                BeforeAttributeValue = this.SubstitutionForm.textBoxBeforeSubstitution.Text;
                AfterAttributeValue = this.SubstitutionForm.textBoxAfterSubstitution.Text;
                BeforeAttributeText = this.SubstitutionForm.textBoxBeforeSubstitution.Text;
                AfterAttributeText = this.SubstitutionForm.textBoxAfterSubstitution.Text;
            }
        }

        /// <summary>
        /// 属性名テキスト値を変換来る
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool ChangeTextBoxText(string text)
        {
            if (AttributeType == CustomAttribute.TYPE_INT)
            {
                // Int attributes use numeric validation; every other type uses the text check.
                return checkTextValue.TextBoxNumberValueValidating(text);
            }
            else
            {
                return checkTextValue.CheckAttributeTextValue(text);
            }
        }

        /// <summary>
        /// 確認メッセージに必要な情報を取得
        /// </summary>
        /// <param name="searchOutputNum"></param>
        /// <param name="substitutionNum"></param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        public void MakeConfirmationMessage(ref int searchOutputNum, ref int substitutionNum, ref string before, ref string after)
        {
            searchOutputNum = outputSearchList.Count;
            // Also rebuilds substitutionInfos as a side effect. For example, with 10 search
            // results of which 3 match, the out values are 10 and 3.
            substitutionNum = extractionFile();
            before = BeforeAttributeText;
            after = AfterAttributeText;
        }

        /// <summary>
        ///  置換開始
        /// </summary>
        /// <param name="outputCharacterCode"></param>
        public void StartSubstitution(int outputCharacterCode)
        {
            this.SubstitutionForm.DisableAttributeControl();
            this.SubstitutionForm.ReplacingScreen(AttributeType);
            // customAttribute carries the after value that substitute writes into every copy.
            customAttribute.Name = AttributeName;
            customAttribute.Type = AttributeType;
            customAttribute.Value = AfterAttributeValue;

            // finishTask disposes and nulls the source at the end of a run, so each later run gets
            // a new, uncancelled source.
            if (cancelEvent == null)
            {
                cancelEvent = new CancellationTokenSource();
            }
            cancelToken = cancelEvent.Token;

            // Clears any pause left over from an earlier run so the first file is not held.
            this.IsSuspend = false;

            // The method is async void and returns at its first await, so StartSubstitution
            // returns while the worker is still running.
            executionSubstitutionTask(outputCharacterCode);
        }

        /// <summary>
        /// 置き換え処理を一時停止する。
        /// </summary>
        public void SuspendSubstitutionTask()
        {
            // The worker checks the flag only before it starts each file, so the file in progress
            // runs to completion first.
            this.IsSuspend = true;
        }

        /// <summary>
        /// 置き換え処理を再開する。
        /// </summary>
        public void ResumeSubstitutionTask()
        {
            this.IsSuspend = false;
        }
        /// <summary>
        /// 検索結果リストから置換対象ファイル情報を抽出
        /// </summary>
        /// <returns></returns>
        private int extractionFile()
        {
            // Clearing first keeps repeated confirmations from adding duplicate entries.
            substitutionInfos.Clear();
            foreach (var fileInfo in outputSearchList)
            {
                if (compareBeforeAttributeValue(fileInfo))
                {
                    SubstitutionInfo readySubstitute = new SubstitutionInfo();
                    readySubstitute.orgDocPath = fileInfo.FileAttribute.Path;
                    // The temp path is fixed here at confirmation time because it embeds
                    // DateTime.Now.
                    readySubstitute.copyFilePath = getCopyFilePath(fileInfo.FileAttribute.Path);
                    readySubstitute.fileName = Path.GetFileName(fileInfo.FileAttribute.Path);
                    // This value comes from the search data; on success substitute replaces it
                    // with the time read from the new file.
                    readySubstitute.lastWrite = fileInfo.FileAttribute.dtLastWrite.ToString();
                    substitutionInfos.Add(readySubstitute);
                }
            }

            return substitutionInfos.Count;
        }

        /// <summary>
        /// 検索参照データの中にリストより「属性名」、「属性値が変えたい属性値が」一致判定する。
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private bool compareBeforeAttributeValue(AllFileInfo fileInfo)
        {
            object targetValue = string.Empty;
            string attributeName = string.Empty;
            try
            {
                // Case-sensitive scan (ignoreCase is false); only the first attribute with the
                // selected name is used.
                foreach (var item in fileInfo.CustomAttribute)
                {
                    if (string.Compare(AttributeName, item.Name, false) == 0)
                    {
                        targetValue = item.Value;
                        attributeName = item.Name;
                        break;
                    }
                }

                // An empty name means no attribute matched, so the file is excluded.
                if (string.Compare(attributeName, string.Empty, false) == 0)
                    return false;

                return compareValue(targetValue);
            }
            catch (Exception)
            {
                // Any exception while reading the attributes excludes the file instead of stopping
                // the scan.
                return false;
            }
        }

        /// <summary>
        /// 比較属性値
        /// </summary>
        /// <param name="targetValue"></param>
        /// <returns></returns>
        private bool compareValue(object targetValue)
        {
            bool ret;

            try
            {
                if (AttributeType == CustomAttribute.TYPE_INT)
                {
                    ret = compareAttributeValue.Int32IsEquals(targetValue, this.BeforeAttributeValue);
                }
                else if (AttributeType == CustomAttribute.TYPE_DATE)
                {
                    ret = compareAttributeValue.DateEquals(targetValue, this.BeforeAttributeValue);
                }
                else if (AttributeType == CustomAttribute.TYPE_BOOL)
                {
                    // The bool check receives the after value as well as the before value, and the
                    // match is whatever BoolEqual returns.
                    ret = compareAttributeValue.BoolEqual(targetValue, this.BeforeAttributeValue, this.AfterAttributeValue);
                }
                else
                {
                    string result1, result2;
                    // CheckTextValue returns two strings through out parameters, which are then
                    // compared ordinally. A false return counts as no match.
                    if (compareAttributeValue.CheckTextValue(targetValue, this.BeforeAttributeValue, out result1, out result2))
                    {
                        ret = string.Equals(result1, result2);
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during comparison counts as no match.
                ret = false;
            }

            return ret;

        }

        /// <summary>
        /// 属性値交換タスクを実行します。
        /// </summary>
        private async void executionSubstitutionTask(int characterCode)
        {
            ulong resultValue = 0;
            // The counters are reset per run because the same instance may run again.
            successCount = 0;
            errorCount = 0;
            processedCount = 0;
            // The token is passed to Task.Run, so a cancel before the task starts skips the body
            // entirely, and the await below throws; that exception is caught.
            substitutionTask = Task.Run(() =>
            {
                resultValue = 0;
                resultValue = executionSubstitutions(substitutionInfos);
                return;
            }, cancelToken);

            try
            {
                // Exceptions from the task are discarded so the finally block always writes the
                // log and closes the form.
                await substitutionTask;
            }
            catch (Exception)
            {
            }
            finally
            {
                Encoding outputEncode;
                string outFilePath;

                // The log is written in finally, so it is produced after cancellation too, with
                // one line for each entry whose Result is not empty.
                preparationCSV(characterCode, out outputEncode, out outFilePath);
                // The header is written before any row, and it is the first write for the file
                // whose path was just built.
                csvProcess.writeOutputColumnTitle(outFilePath, outputEncode);

                foreach (SubstitutionInfo subsInfo in substitutionInfos)
                {
                    // Rows are buffered and flushed in chunks once the buffer passes flushMemSize.
                    outputCSV(subsInfo);
                }
                // Final flush of rows still in the buffer; the buffer is cleared only if the write
                // reports success.
                if(csvProcess.writeOutputData(csvProcess.outfileStream, csvProcess.output))
                {
                    csvProcess.output.Clear();
                    csvProcess.outputSize = 0;
                }

                // Disposes the token source and task and closes the log stream before Finish is
                // raised, so handlers see the counts and file in their final state.
                finishTask();
                // 呼出し元へ完了通知
                OnFinish(successCount, errorCount);

                // 置き換え対象の検索リストは不要だからクリアしておく
                outputSearchList.Clear();

                // 完了なのでフォームを閉じる
                this.SubstitutionForm.Close();
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        private void finishTask()
        {
            // Nulling lets StartSubstitution create a new source and makes a second call to
            // finishTask do nothing here.
            if (cancelEvent != null)
            {
                cancelEvent.Dispose();
                cancelEvent = null;
            }

            if (substitutionTask != null)
            {
                // The task has finished by the time finishTask runs after the await or after Wait,
                // so disposing it is allowed.
                substitutionTask.Dispose();
                substitutionTask = null;
            }

            // Releases the CSV log file handle.
            if (csvProcess.outfileStream != null)
            {
                csvProcess.outfileStream.Close();
                csvProcess.outfileStream.Dispose();
                csvProcess.outfileStream = null;
            }
        }

        /// <summary>
        /// CSV出力準備
        /// </summary>
        /// <param name="characterCode"></param>
        /// <param name="outputEncode"></param>
        /// <param name="outFilePath"></param>
        private void preparationCSV(int characterCode, out Encoding outputEncode, out string outFilePath)
        {

            /* CSVファイルの エンコーディング を選択 */
            if (characterCode == 0)
            {
                // A character code of 0 selects UTF-8; any other value selects Shift_JIS.
                outputEncode = System.Text.Encoding.UTF8;
            }
            else
            {
                outputEncode = System.Text.Encoding.GetEncoding("shift_jis");
            }
            /* CSVファイル名を日時ファイル名にする */
            DateTime dt = DateTime.Now;
            // csvFileName is used as a format string whose {0} receives a 16-digit stamp running
            // from the year to hundredths of a second.
            string outputFileName = string.Format(csvFileName, dt.ToString("yyyyMMddHHmmssff"));
            outFilePath = Path.Combine(ConstData.SearchLogsPath, outputFileName);
        }

        /// <summary>
        /// 置き換え中の進捗数をセット
        /// </summary>
        private void updateReplacementStatus()
        {
            // Called from the worker thread. BeginInvoke queues the label update on the UI thread
            // without blocking the worker.
            if (this.SubstitutionForm.InvokeRequired)
            {
                // The queued call reads processedCount when it runs on the UI thread, so the label
                // shows the count at that moment, which may be later than the count when it was
                // queued.
                this.SubstitutionForm.BeginInvoke(new DelegateUpdateText(updateReplacementStatus));
                return;
            }

            // 変換件数カウント後のテキスト表示
            this.SubstitutionForm.labelReplacementStatus.Text =
                string.Format(TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.MSGBOX_SUBSTITUTIONFORM_STATUS, processedCount, substitutionInfos.Count);
        }

        /// <summary>
        /// 置換処理実行
        /// </summary>
        /// <param name="substitutionInfos"></param>
        /// <returns></returns>
        private ulong executionSubstitutions(List<SubstitutionInfo> substitutionInfos)
        {
            try
            {
                foreach (var readyInfo in substitutionInfos)
                {
                    // Entries are processed strictly in list order; a failure in one entry is
                    // recorded in its Result and does not stop the loop.
                    substitute(readyInfo);
                }
            }
            catch (OperationCanceledException)
            {
                // Raised only by the token checks at the top of substitute, so a cancel leaves the
                // remaining entries unprocessed.
                return ERROR_REQUEST_ABORTED;
            }

            return ERROR_SUCCESS;
        }

        /// <summary>
        /// 置換処理
        /// </summary>
        /// <param name="info"></param>
        private void substitute(SubstitutionInfo info)
        {

            // The token checks sit outside the try block below, so a cancellation reaches
            // executionSubstitutions instead of being counted as a file error.
            cancelToken.ThrowIfCancellationRequested();
            // While paused, the loop polls every 500 ms and keeps checking the token, so
            // cancelling still works during a pause.
            while (IsSuspend)
            {
                cancelToken.ThrowIfCancellationRequested();
                Thread.Sleep(500);
            }

            // Both streams start as null so the finally block can close whichever ones were
            // opened.
            FileStream orgFileStream = null;
            FileStream beforeChangeFileStream = null;
            try
            {
                // 元文書設定
                if (this.documentController.SetOriginalDocument(info.orgDocPath, true) != ERROR_SUCCESS)
                {
                    // Every failed step throws a plain Exception, which the catch below turns into
                    // an error result and the error count.
                    throw new Exception();
                }

                // オリジナルファイルのアクセス権を読み込み・書き込みに変更
                if (this.changeFileAccessReadWrite(info.orgDocPath, ref orgFileStream) != ERROR_SUCCESS)
                {
                    // Opens the original for read/write with FileShare.Read and keeps it open
                    // until just before the delete, so no other process can write to it while the
                    // copy is changed.
                    throw new Exception();
                }

                // 作業用フォルダにオリジナルファイルをコピー
                ulong ret = ERROR_SUCCESS;
                // The last argument allows an existing file at the temp path to be overwritten.
                ret = Common.FileCtrl.CopyFile(info.orgDocPath, info.copyFilePath, true);
                if (ret != ERROR_SUCCESS)
                {
                    // This one status becomes FileNotFoundException so the log shows the
                    // file-not-found text instead of the generic error.
                    if (ret == ERROR_FILE_NOT_FOUND)
                        throw new FileNotFoundException();
                    throw new Exception();
                }

                // コピーファイルを設定
                int copyIndex = 0;
                // The same copyIndex must be passed to SetCopyDocument and SetPropertySets.
                if (this.documentController.SetCopyDocument(copyIndex, info.copyFilePath) != ERROR_SUCCESS)
                {
                    throw new Exception();
                }

                // 属性値交換を実行→属性値登録
                if (this.documentController.SetPropertySets(1, copyIndex, customAttribute) != ERROR_SUCCESS)
                {
                    // Writes customAttribute, which holds the after value, into the temp copy; the
                    // original is not touched.
                    throw new Exception();
                }

                // コピーファイルの情報取得
                FileAttribute afterChangedFileAttribute = new FileAttribute();
                // Reads the modified temp copy; its last-write time and size are the reference for
                // the check below.
                if (this.getStandardFileInfo(info.copyFilePath, afterChangedFileAttribute) != ERROR_SUCCESS)
                {
                    throw new Exception();
                }

                // オリジナルファイルを指定ファイルパスにコピー（ファイル名被りに対応できるように）
                string newOrgFilePath = this.copyOriginalFolder(info.orgDocPath, info.copyFilePath);
                // copyOriginalFolder returns an empty string when the copy fails.
                if (string.Compare(newOrgFilePath, string.Empty, false) == 0)
                {
                    throw new Exception();
                }

                // オリジナルファイルのアクセス権を読み込み・書き込みに変更
                if (this.changeFileAccessReadWrite(newOrgFilePath, ref beforeChangeFileStream) != ERROR_SUCCESS)
                {
                    // The modified copy now sits in the original folder; it is held open through
                    // the check and the delete of the original.
                    throw new Exception();
                }

                // コピーしたファイルの情報取得
                FileAttribute beforeFileAttribute = new FileAttribute();
                if (this.getStandardFileInfo(newOrgFilePath, beforeFileAttribute) != ERROR_SUCCESS)
                {
                    // 取得できなかった場合は存在しないので終了
                    beforeChangeFileStream.Close();
                    // On failure, the stream is closed and the copy removed before throwing, so no
                    // stray file stays beside the original.
                    beforeChangeFileStream = null;
                    // 存在しないけど念のため削除
                    Common.FileCtrl.DeleteFile(newOrgFilePath);
                    throw new Exception();
                }

                // 属性値交換前のファイルの更新日時とサイズを確かめる
                if (this.compareFileAttribute(afterChangedFileAttribute, beforeFileAttribute) != ERROR_SUCCESS)
                {
                    // Any difference in last-write time or size between the temp copy and the
                    // placed copy rejects the file; the placed copy is removed and the original
                    // stays.
                    beforeChangeFileStream.Close();
                    beforeChangeFileStream = null;
                    Common.FileCtrl.DeleteFile(newOrgFilePath);
                    throw new Exception();
                }

                // オリジナルファイルを閉じる。→通常のアクセス権（拒否権限なし）に戻る
                orgFileStream.Close();
                // Our own handle on the original must be released before DeleteFile, or the delete
                // would meet the open file.
                orgFileStream = null;

                // オリジナルファイルを削除
                if (Common.FileCtrl.DeleteFile(info.orgDocPath) != ERROR_SUCCESS)
                {
                    // If the delete fails, the placed copy is removed, so the original remains as
                    // it was.
                    beforeChangeFileStream.Close();
                    beforeChangeFileStream = null;
                    Common.FileCtrl.DeleteFile(newOrgFilePath);
                    throw new Exception();
                }

                // コピーしていたオリジナルファイルを閉じる
                beforeChangeFileStream.Close();
                // Closed before the rename so our own handle does not block it.
                beforeChangeFileStream = null;

                // 変更するコピーフジァイルを保存先のファイル名に変更
                ret = this.renameFile(info.orgDocPath, newOrgFilePath);
                if (ret != ERROR_SUCCESS)
                {
                    // At this point the original is already gone, so the log path is switched to
                    // where the modified file now sits under its new name.
                    info.orgDocPath = newOrgFilePath;
                    throw new Exception();
                }

                // The logged time is the one read from the placed copy, not the time from the
                // search results.
                info.lastWrite = beforeFileAttribute.dtLastWrite.ToString();
                info.Result = success;
                // A success raises both successCount and processedCount; countErrorFile raises
                // errorCount and processedCount.
                successCount++;
                processedCount++;
                // 進捗状況表示
                updateReplacementStatus();

            }
            catch (FileNotFoundException)
            {
                // Reached only through the copy status handled above.
                info.Result = fileNotFound;
                countErrorFile();
            }
            catch (Exception)
            {
                info.Result = error;
                countErrorFile();
            }

            finally
            {
                // closeFile skips nulls, so streams already closed and nulled on the success path
                // are not closed twice.
                closeFile(ref orgFileStream);
                closeFile(ref beforeChangeFileStream);
            }
        }

        /// <summary>
        /// filestream を 閉じる
        /// </summary>
        /// <param name="fileStream"></param>
        private static void closeFile(ref FileStream fileStream)
        {
            // The ref parameter lets closeFile null the caller's variable.
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream = null;
            }
        }

        /// <summary>
        /// 置き換え失敗カウント
        /// </summary>
        private void countErrorFile()
        {
            // エラーカウンタ
            errorCount++;

            // 処理件数カウンタ
            processedCount++;

            // 進捗状況表示
            updateReplacementStatus();
        }

        /// <summary>
        /// 属性値交換前のファイルの更新日時とサイズを確かめる
        /// </summary>
        /// <param name="beforeFileAttribute"></param>
        /// <param name="afterFileAttrbute"></param>
        /// <returns></returns>
        private ulong compareFileAttribute(FileAttribute beforeFileAttribute, FileAttribute afterFileAttrbute)
        {
            // 更新日時で一致
            if (DateTime.Compare(beforeFileAttribute.dtLastWrite, afterFileAttrbute.dtLastWrite) != 0)
            {
                // The check is symmetric, so argument order does not matter. For example, equal
                // times with sizes 2048 and 2048 give ERROR_SUCCESS, while any difference in
                // either gives ERROR_UNKNOWN.
                return ERROR_UNKNOWN;
            }
            // ファイルサイズで一致
            if (beforeFileAttribute.FileSize != afterFileAttrbute.FileSize)
            {
                return ERROR_UNKNOWN;
            }

            return ERROR_SUCCESS;
        }


        /// <summary>
        /// 標準ファイル情報取得
        /// </summary>
        /// <param name="targetFilePath">対象のファイルパス</param>
        /// <returns>文書ファイルの情報</returns>
        private ulong getStandardFileInfo(string targetFilePath,FileAttribute fileAttribute)
        {
            ulong result = ERROR_SUCCESS;

            try
            {
                result = documentController.GetStandardFileInfo(targetFilePath, ref fileAttribute);
            }
            catch (Exception)
            {
                // An exception from the controller becomes ERROR_ACCESS_DENIED, which every caller
                // treats as failure.
                result = ERROR_ACCESS_DENIED;
            }

            return result;
        }





        #region 終了処理
        /// <summary>
        /// タスク実行キャンセル
        /// </summary>
        public void CancelDocInfoOut()
        {
            try
            {
                // タスクキャンセル
                if (this.cancelEvent != null)
                {
                    // Cancel(true) throws on the first exception raised by a registered callback;
                    // that exception is swallowed below.
                    this.cancelEvent.Cancel(true);
                }
                // Wait blocks the caller until the worker reaches its next token check. The worker
                // updates the label with BeginInvoke rather than Invoke, so it does not wait on a
                // blocked UI thread. Wait on a cancelled task throws, which is swallowed.
                if (this.substitutionTask != null)
                {
                    // タスク終了
                    this.substitutionTask.Wait();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 属性値を置き換える前、属性値を置き換えるファイルのアクセス権を読み込み・書き込みに変更
        /// </summary>
        /// <param name="orgDocPath"></param>
        /// <returns></returns>
        private ulong changeFileAccessReadWrite(string orgDocPath, ref FileStream fileStream)
        {
            try
            {
                if (fileStream != null)
                {
                    // Closes any stream already held in the caller's variable before opening a new
                    // one into it.
                    fileStream.Close();
                }

                // オリジナルファイルを読み書きで開き、他からの書き込みを禁止する。
                fileStream = new FileStream(orgDocPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            }
            catch (Exception)
            {
                return ERROR_UNKNOWN;
            }

            return ERROR_SUCCESS;
        }

        /// <summary>
        /// copy用のファイル名を取得する。
        /// </summary>
        /// <param name="orgDocPath"></param>
        private string getCopyFilePath(string orgDocPath)
        {
            DateTime dt = DateTime.Now;

            // コピー用オリジナルファイル名の一時ファイル名を取得
            string fileName = null;
            string fileNameExt = null;

            fileName = Path.GetFileNameWithoutExtension(orgDocPath);
            fileNameExt = Path.GetExtension(orgDocPath);
            // 文字数が一定以上の場合文字数丸める
            if (fileName.Length > MAX_TEMP_FILE_LENGTH)
            {
                // For example, "VeryLongDocumentNameForTesting.docx" is cut to
                // "VeryLongDocumentName", and the result is "VeryLongDocumentName_" plus a
                // 16-digit stamp plus ".docx" in the temp folder.
                fileName = fileName.Substring(0, MAX_TEMP_FILE_LENGTH);
            }
            return Path.Combine(ConstData.SearchTempPath, fileName + dt.ToString("_yyyyMMddHHmmssff") + fileNameExt);
        }

        /// <summary>
        /// オリジナルファイルを指定ファイルパスにコピー
        /// </summary>
        /// <param name="orgDocPath"></param>
        /// <param name="copyFilePath"></param>
        /// <returns></returns>
        private string copyOriginalFolder(string orgDocPath, string copyFilePath)
        {
            string newOrgDocPath = null;
            string newFilePath = null;

            // 元文書路に同一ファイルあるかチェック
            newOrgDocPath = Path.Combine(Path.GetDirectoryName(orgDocPath), Path.GetFileName(copyFilePath));

            // 指定ファイルにコピー
            if (Common.FileCtrl.CopyFileByUniqFileName(copyFilePath, newOrgDocPath, out newFilePath) != ERROR_SUCCESS)
            {
                // An empty string is the failure signal that substitute checks for.
                newOrgDocPath = string.Empty;
                return newOrgDocPath;
            }

            if (!string.IsNullOrEmpty(newFilePath))
            {
                newOrgDocPath = newFilePath;
            }

            return newOrgDocPath;

        }

        /// <summary>
        /// コピーしたファイルを元のファイル名に変更
        /// </summary>
        private ulong renameFile(string orgDocPath, string dstPath)
        {
            // Renames the placed copy within its folder to the original's file name, which is free
            // because the original was deleted just before.
            if (Common.FileCtrl.RenameFile(dstPath, Path.GetFileName(orgDocPath)) != ERROR_SUCCESS)
            {
                return ERROR_UNKNOWN;
            }

            return ERROR_SUCCESS;
        }

        /// <summary>
        /// 出力用文字
        /// </summary>
        /// <param name="info"></param>
        private void outputCSV(SubstitutionInfo info)
        {
            List<string> outputList = new List<string>();
            string outputMessage = string.Empty;
            try
            {

                // Entries with an empty Result are skipped.
                if (info.Result != string.Empty)
                {
                    // 書き込み文字列作成
                    outputList.Add(csvProcess.makeEscapeData(info.Result));
                    outputList.Add(csvProcess.makeEscapeData(info.fileName));
                    // The attribute name is read from the combo box text when the row is written.
                    outputList.Add(csvProcess.makeEscapeData(this.SubstitutionForm.comboBoxAttributeName.Text));
                    outputList.Add(csvProcess.makeEscapeData(BeforeAttributeText));
                    outputList.Add(csvProcess.makeEscapeData(AfterAttributeText));
                    outputList.Add(csvProcess.makeEscapeData(info.orgDocPath));
                    outputList.Add(csvProcess.makeEscapeData(info.lastWrite));
                    // 出力用リストに書き込みデータを挿入
                    outputMessage = string.Join(CSV_SEPARATOR, outputList);
                    csvProcess.output.Add(outputMessage);
                    outputMessage.Insert(outputMessage.Length, CSV_SEPARATOR);
                    // The size counts characters, not encoded bytes.
                    csvProcess.outputSize += (ulong)outputMessage.Length;

                    // Mbytesに達した場合ファイルに保存する
                    if ((ulong)csvProcess.flushMemSize < csvProcess.outputSize)
                    {
                        // The buffer is cleared only after a successful write; otherwise it keeps
                        // growing and the write is tried again on the next row and at the final
                        // flush.
                        if (csvProcess.writeOutputData(csvProcess.outfileStream, csvProcess.output))
                        {
                            // 出力用のリストをクリア
                            csvProcess.output.Clear();
                            csvProcess.outputSize = 0;
                        }
                    }
                    // ファイルの文字列を初期化
                    outputMessage = string.Empty;
                    // Any exception drops this row silently and leaves the rows already in the
                    // buffer.
                    outputList.Clear();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// フォーム終了
        /// </summary>
        public ulong FinishSubstitutionFormViewModel()
        {
            ulong result = ERROR_SUCCESS;
            try
            {
                // タスクキャンセル
                if (this.cancelEvent != null)
                {
                    // Same cancel-and-wait sequence as CancelDocInfoOut, so the temp folder is
                    // cleared only after the worker has stopped using its copies.
                    this.cancelEvent.Cancel(true);
                }
                if (this.substitutionTask != null)
                {
                    // タスク終了
                    this.substitutionTask.Wait();
                }

                // Deletes every file in the temp folder, not only those from this run.
                clearTempFileAll();
            }
            catch (Exception)
            {
            }

            finally
            {
                // The finally block runs finishTask even if something above throws; the null
                // checks inside make a later call from executionSubstitutionTask harmless.
                finishTask();
            }

            // ERROR_SUCCESS is returned in every case, because failures above are swallowed.
            return result;
        }

        #endregion
    }
}
