/*
 * The form builds the document-information search screen and wires it to view models that all
 * share one `searchConfiguration` (the live conditions) and one `userConfiguration` (document
 * types and attribute definitions). The constructor reads both from disk, creates the view models,
 * adds the attribute condition rows and restores the saved conditions; saved attribute values are
 * restored only once the form is shown. Each condition row is one attribute-name combo box plus
 * four typed input controls, and all five lists are indexed by the same row number. Only the input
 * control that matches the selected attribute type is placed on the condition tab. Search and CSV
 * output run through `SearchViewModel`, whose events are marshalled back with `BeginInvoke`, while
 * `setRunning` locks input for the length of a run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 文書情報検索のメイン画面。各ビューモデルを作成し、画面のコントロールとつなぐ。
    /// </summary>
    public partial class DwdisMainForm : Form
    {
        #region Private Parameters
        private string sendLogPath;
        private bool isAutoMoveWindow;

        /// <summary>
        /// Holds the document types and attribute definitions; `AttributeTypes` is indexed by the
        /// selected position of an attribute-name combo box.
        /// </summary>
        private UserConfiguration userConfiguration;
        /// <summary>
        /// The live search conditions that every view model edits and that
        /// `buttonSaveCondition_Click` writes back to disk.
        /// </summary>
        private SearchConfiguration searchConfiguration;
        /// <summary>
        /// Built from the conditions read at start-up and kept in its own object, so that
        /// `reflectAttributeValues` can compare it with the live conditions after the rows have
        /// been rebuilt.
        /// </summary>
        private SearchConditions savedSearchConditions;

        /// <summary>
        /// 属性名コンボボックス（AttributeNameViewModel が作成する）
        /// </summary>
        public List<ComboBox> comboBoxAttribute = new List<ComboBox>();
        /// <summary>
        /// The four typed lists are filled by their view models; entry i in each list belongs to
        /// the same row as `comboBoxAttribute[i]`, and `rowControls` depends on that.
        /// </summary>
        private List<UserControlTextAttribute> userControlText = new List<UserControlTextAttribute>();
        private List<UserControlNumberAttribute> userControlNumber = new List<UserControlNumberAttribute>();
        private List<UserControlDateAttribute> userControlDate = new List<UserControlDateAttribute>();
        private List<UserControlBoolAttribute> userControlBool = new List<UserControlBoolAttribute>();

        private CommentViewModel commentViewModel;
        private ControlEnableViewModel controlEnableViewModel;
        private SearchFolderViewModel searchFolderViewModel;
        private DocumentTypeViewModel documentTypeViewModel;
        private AttributeNameViewModel attributeNameViewModel;
        private TextAttributeViewModel textAttributeViewModel;
        private NumberAttributeViewModel numberAttributeViewModel;
        private DateAttributeViewModel dateAttributeViewModel;
        private BoolAttributeViewModel boolAttributeViewModel;
        private DetailSettingViewModel detailSettingViewModel;
        private ResultViewModel resultViewModel;
        private SearchViewModel searchViewModel;
        #endregion Private Parameters

        /// <summary>
        /// メイン画面を作成する
        /// </summary>
        /// <param name="targetFolder">検索対象の格納フォルダ</param>
        /// <param name="sendLogPath">ログの送付先</param>
        /// <param name="isAutoMoveWindow">ウィンドウを自動で移動するか</param>
        public DwdisMainForm(string targetFolder, string sendLogPath, bool isAutoMoveWindow)
        {
            // Must run first, because the view models below are handed controls that it creates.
            InitializeComponent();
            this.sendLogPath = sendLogPath;
            this.isAutoMoveWindow = isAutoMoveWindow;

            // 検索条件（前回保存分）と文書情報入力の文書種類定義を読み込む
            this.searchConfiguration = new SearchConfiguration();
            // `Read` takes the field by reference, so it may replace the instance that was just
            // created.
            this.searchConfiguration.Read(ref this.searchConfiguration, ConstData.DwdisiniPath);
            this.savedSearchConditions = new SearchConditions(this.searchConfiguration.Conditions);
            // The field starts as null, so the check below also covers the case where `Read`
            // leaves it unset.
            new UserConfiguration().Read(ref this.userConfiguration, ConstData.DocInfoEntryUserConfigPath);
            // With no readable definitions, or with none that lists a document type, built-in
            // defaults from `GetInitValue` are used instead.
            if (this.userConfiguration == null || this.userConfiguration.DocumentType.Count == 0)
            {
                this.userConfiguration = new UserConfiguration();
                this.userConfiguration.GetInitValue(ref this.userConfiguration);
            }
            // Set after the fallback, so the folder passed in wins whether the configuration came
            // from the file or from the defaults.
            this.userConfiguration.StartUpFolder = targetFolder;

            // `resultViewModel` is created before `searchViewModel` because the search view model
            // is given it to fill the result grid.
            this.commentViewModel = new CommentViewModel(this);
            this.controlEnableViewModel = new ControlEnableViewModel(this, this.searchConfiguration);
            this.searchFolderViewModel = new SearchFolderViewModel(this.userConfiguration, this.searchConfiguration, this.comboBoxSearchFolder, this.checkBoxSearchSubFolder);
            this.documentTypeViewModel = new DocumentTypeViewModel(this.userConfiguration, this.searchConfiguration, this.savedSearchConditions, this.comboBoxDocumentType, this.checkBoxNotInclude);
            this.attributeNameViewModel = new AttributeNameViewModel(this.userConfiguration, this.searchConfiguration, this.savedSearchConditions, this.radioButtonAllMatch, this.radioButtonEitherMatch, this.comboBoxAttribute);
            this.textAttributeViewModel = new TextAttributeViewModel(this.searchConfiguration, this.userControlText);
            this.numberAttributeViewModel = new NumberAttributeViewModel(this.searchConfiguration, this.userControlNumber);
            this.dateAttributeViewModel = new DateAttributeViewModel(this.searchConfiguration, this.userControlDate);
            this.boolAttributeViewModel = new BoolAttributeViewModel(this.searchConfiguration, this.userControlBool);
            this.detailSettingViewModel = new DetailSettingViewModel(this.searchConfiguration, this.tabPageDetail);
            this.resultViewModel = new ResultViewModel(this.userConfiguration, this.searchConfiguration, this.dataGridViewResult);
            this.searchViewModel = new SearchViewModel(this.userConfiguration, this.searchConfiguration, this.resultViewModel);

            // Rows must exist before `reflectConditions` fills the attribute-name combo boxes
            // created here.
            this.addConditionControls();
            this.searchViewModel.Display += this.searchViewModel_Display;
            this.searchViewModel.Finish += this.searchViewModel_Finish;
            // Cancel shares the finish handler, so a cancelled run unlocks the form in the same
            // way as a completed one.
            this.searchViewModel.Cancel += this.searchViewModel_Finish;

            this.searchFolderViewModel.SetupSearchFolder();
            this.searchFolderViewModel.ReflectSearchSubFolder();
            this.reflectConditions();
            this.resultViewModel.UpdateDataGridViewResult(true);
            // Runs last so that the enabled state is computed from the folder and the conditions
            // that were just restored.
            this.controlEnableViewModel.EnableChange();
        }

        /// <summary>
        /// 属性条件の行（属性名コンボボックスと属性の種類ごとの入力欄）と詳細設定を画面に追加する
        /// </summary>
        private void addConditionControls()
        {
            // Each view model appends its controls to the shared list it was given in the
            // constructor; the loop below assumes every typed list has at least as many entries as
            // `comboBoxAttribute`.
            this.attributeNameViewModel.AddComboBox();
            this.textAttributeViewModel.AddUserControl();
            this.numberAttributeViewModel.AddUserControl();
            this.dateAttributeViewModel.AddUserControl();
            this.boolAttributeViewModel.AddUserControl();
            for (int i = 0; i < this.comboBoxAttribute.Count; i++)
            {
                // Rows are named by position, for example `AttributeComboBox0` for the first row.
                this.comboBoxAttribute[i].Name = "AttributeComboBox" + i.ToString();
                this.comboBoxAttribute[i].SelectedIndexChanged += this.comboBoxAttribute_SelectedIndexChanged;
                this.comboBoxAttribute[i].Enter += this.control_Enter;
                // Only the combo box is placed on the tab here; a row's input control is added
                // later by `comboBoxAttribute_SelectedIndexChanged` once an attribute is chosen.
                this.tabPageCondition.Controls.Add(this.comboBoxAttribute[i]);
                foreach (Control control in this.rowControls(i))
                {
                    // Focus on any of the row's inputs, even ones not currently on the tab,
                    // updates the comment area through `control_Enter`.
                    control.Enter += this.control_Enter;
                }
            }

            this.detailSettingViewModel.AddControl();
            // Comment-area changes raised by the detail settings are forwarded to
            // `commentViewModel`.
            this.detailSettingViewModel.OnCommentChange += this.commentViewModel.ChangeDetailSetting;
            foreach (CheckBox checkBox in new[] { this.detailSettingViewModel.CheckBoxSymeDor, this.detailSettingViewModel.CheckBoxPDF, this.detailSettingViewModel.CheckBoxOther })
            {
                // Changing which file types are searched can change what may be run, so the
                // enabled state is recomputed.
                checkBox.CheckedChanged += (sender, e) => this.controlEnableViewModel.EnableChange();
            }
        }

        /// <summary>
        /// 条件行の入力欄（属性の種類 AttributeInfos.TypeInt/TypeText/TypeDate/TypeBool の順）
        /// </summary>
        private Control[] rowControls(int rowIndex)
        {
            // The array position is used as the attribute type value in
            // `comboBoxAttribute_SelectedIndexChanged` (`controls[condition.Type]`), so this order
            // must match the numeric values of the type constants.
            return new Control[] { this.userControlNumber[rowIndex], this.userControlText[rowIndex], this.userControlDate[rowIndex], this.userControlBool[rowIndex] };
        }

        /// <summary>
        /// 検索条件を画面に反映する（保存された条件の復元）。属性の値は入力欄のロード後に復元する
        /// </summary>
        private void reflectConditions()
        {
            // Attribute names are set up after the document type, the same order used in
            // `comboBoxDocumentType_SelectedIndexChanged`, where the attribute list is rebuilt
            // from the chosen type.
            this.documentTypeViewModel.SetupDocumentType();
            this.documentTypeViewModel.ReflectNotIncludeDocumentType();
            this.attributeNameViewModel.SetupAttributeName();
            this.attributeNameViewModel.ReflectAllOrAny();
            this.detailSettingViewModel.ReflectSearchFileType();
            this.detailSettingViewModel.ReflectIgnoreCharType();
        }

        /// <summary>
        /// 保存された属性の値を入力欄に復元する（入力欄のロード時の初期値を上書きするため、表示後に行う）
        /// </summary>
        private void reflectAttributeValues()
        {
            // Stops at the shorter of the row count and the saved attribute count.
            for (int i = 0; i < this.comboBoxAttribute.Count && i < this.savedSearchConditions.SpecifyAttribute.Count; i++)
            {
                AttributeInfos saved = this.savedSearchConditions.SpecifyAttribute[i];
                // Skips rows that have no attribute selected (position 0) and rows whose live
                // attribute name no longer equals the saved one, so a value is never put into an
                // input meant for a different attribute.
                if (this.comboBoxAttribute[i].SelectedIndex <= 0 || saved.Name != this.searchConfiguration.Conditions.SpecifyAttribute[i].Name)
                {
                    continue;
                }

                // The live `Type` picks the control that is actually shown; `Value` goes to the
                // first field and `AdditionalValue` to the second, and a bool row uses `Value`
                // only.
                switch (this.searchConfiguration.Conditions.SpecifyAttribute[i].Type)
                {
                    case AttributeInfos.TypeText:
                        this.userControlText[i].SetValueToTextBox(saved.Value);
                        this.userControlText[i].SetValueToComboBox(saved.AdditionalValue);
                        break;
                    case AttributeInfos.TypeInt:
                        this.userControlNumber[i].SetValueToTextBoxFormer(saved.Value);
                        this.userControlNumber[i].SetValueToTextBoxLatter(saved.AdditionalValue);
                        break;
                    case AttributeInfos.TypeDate:
                        this.userControlDate[i].SetToDateTimePickerFormer(saved.Value);
                        this.userControlDate[i].SetToDateTimePickerLatter(saved.AdditionalValue);
                        break;
                    case AttributeInfos.TypeBool:
                        this.userControlBool[i].SetValueToRadioButton(saved.Value);
                        break;
                }
            }
        }

        #region 検索条件の入力
        private void comboBoxSearchFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen folder, then recomputes which actions are allowed.
            this.searchFolderViewModel.SetTargetSearchFolder();
            this.controlEnableViewModel.EnableChange();
        }

        private void buttonReference_Click(object sender, EventArgs e)
        {
            string referenceFolderPath = string.Empty;
            // The folder dialog opens at the current target folder, and nothing changes unless it
            // returns OK.
            if (FileDialog.OpenFolderBrowserDialog(this.searchConfiguration.Conditions.TargetFolder, ref referenceFolderPath) == DialogResult.OK)
            {
                this.searchFolderViewModel.ButtonReferenceClick(referenceFolderPath);
                this.controlEnableViewModel.EnableChange();
            }
        }

        private void checkBoxSearchSubFolder_CheckedChanged(object sender, EventArgs e)
        {
            this.searchFolderViewModel.SetSearchSubFolder();
        }

        private void comboBoxDocumentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.documentTypeViewModel.SetDocumentType();
            // Rebuilds every row's attribute-name list for the newly chosen document type.
            this.attributeNameViewModel.UpdateComboBoxAttribute();
            // 属性名の一覧を入れ替えた各行は未選択になる（一覧の消去では選択の変更が通知されないことがある）
            foreach (ComboBox comboBox in this.comboBoxAttribute)
            {
                this.comboBoxAttribute_SelectedIndexChanged(comboBox, EventArgs.Empty);
            }

            // Runs once after all rows are reset, not once per row.
            this.controlEnableViewModel.EnableChange();
        }

        private void checkBoxNotInclude_CheckedChanged(object sender, EventArgs e)
        {
            this.documentTypeViewModel.SetNotIncludeDocumentType();
        }

        private void radioButtonMatch_CheckedChanged(object sender, EventArgs e)
        {
            this.attributeNameViewModel.SetAllOrAny();
        }

        /// <summary>
        /// 属性名の選択：属性の種類に合った入力欄を表示して条件を初期化する
        /// </summary>
        private void comboBoxAttribute_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender must be one of `comboBoxAttribute`; that holds both for the wiring in
            // `addConditionControls` and for the direct calls from the document type handler.
            int rowIndex = this.comboBoxAttribute.IndexOf((ComboBox)sender);
            int selectedIndex = ((ComboBox)sender).SelectedIndex;
            // 入力欄は選択中の属性の種類の分だけ画面に置く（隠れた入力欄の入力確認が走らないように）
            Control[] controls = this.rowControls(rowIndex);
            // All four inputs are taken off the tab first, so at most one input per row is ever
            // placed there.
            foreach (Control control in controls)
            {
                this.tabPageCondition.Controls.Remove(control);
            }

            AttributeInfos condition = this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex];
            // The condition is cleared when position 0 (no attribute) is chosen, when the position
            // is beyond `AttributeTypes`, or when the type has no matching input; for example,
            // selecting position 0 empties `Name`, sets both values to a fresh object and shows no
            // input.
            if (selectedIndex <= 0 || selectedIndex >= this.userConfiguration.AttributeTypes.Count || this.userConfiguration.AttributeTypes[selectedIndex] >= controls.Length)
            {
                condition.Name = string.Empty;
                condition.Value = new object();
                condition.AdditionalValue = new object();
            }
            else
            {
                // The attribute name is recorded before the type, and both come from the same
                // selected position.
                this.attributeNameViewModel.SetAttributeName(rowIndex);
                condition.Type = this.userConfiguration.AttributeTypes[selectedIndex];
                switch (condition.Type)
                {
                    case AttributeInfos.TypeText:
                        // Text and number inputs are cleared before being initialized; date and
                        // bool inputs are only initialized.
                        this.userControlText[rowIndex].Clear();
                        this.userControlText[rowIndex].Initialize();
                        break;
                    case AttributeInfos.TypeInt:
                        this.userControlNumber[rowIndex].Clear();
                        this.userControlNumber[rowIndex].Initialize();
                        break;
                    case AttributeInfos.TypeDate:
                        this.userControlDate[rowIndex].Initialize();
                        break;
                    case AttributeInfos.TypeBool:
                        this.userControlBool[rowIndex].Initialize();
                        break;
                }

                // `Type` doubles as the index into `rowControls`, so in the listed order a
                // `TypeText` attribute shows `userControlText`.
                this.tabPageCondition.Controls.Add(controls[condition.Type]);
            }

            // Called on both branches, so clearing a row also updates which actions are allowed.
            this.controlEnableViewModel.EnableChange();
        }

        private void control_Enter(object sender, EventArgs e)
        {
            // Passes the focused control so that the comment area can show guidance for it.
            this.commentViewModel.ChangeMainForm(sender);
        }
        #endregion 検索条件の入力

        #region 検索・出力
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            this.startSearch(SearchViewModel.BottonPush.SearchBotton);
        }

        private void buttonOutput_Click(object sender, EventArgs e)
        {
            this.startSearch(SearchViewModel.BottonPush.OutputBotton);
        }

        /// <summary>
        /// 検索（結果を一覧に表示）または CSV 出力を開始する
        /// </summary>
        private void startSearch(SearchViewModel.BottonPush push)
        {
            // The mode is set before anything else so that the rest of the run knows whether to
            // fill the grid or write a file.
            this.searchViewModel.WhichBottonPush = push;
            // Column titles start empty on every run; for output they are rebuilt from
            // `OutputSetting`.
            this.userConfiguration.ColumnTitle = new List<string>();
            if (push == SearchViewModel.BottonPush.OutputBotton)
            {
                this.resultViewModel.UpdateColumnTitle(this.searchConfiguration.OutputSetting, false);
                // If the save dialog does not succeed, the method returns before the file list is
                // cleared and before the form is locked.
                if (this.searchViewModel.OpenSaveFileDialog() != SearchViewModel.ERROR_SUCCESS)
                {
                    return;
                }
            }
            else
            {
                this.resultViewModel.UpdateDataGridViewResult(false);
            }

            // 置換の対象は直前の検索・出力で処理したファイルだけにする
            this.searchViewModel.OuputSearchList.Clear();

            // The form is locked before the run starts, with status text that matches the mode.
            this.setRunning(true, push == SearchViewModel.BottonPush.SearchBotton ? ConstData.TextSearching : ConstData.TextOutputing);
            // If the run fails to start, the form is unlocked here with an empty status.
            if (this.searchViewModel.StartDocInfoOut() != SearchViewModel.ERROR_SUCCESS)
            {
                this.setRunning(false, string.Empty);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Asks the running search to stop; the Cancel event then unlocks the form through
            // `searchViewModel_Finish`.
            this.searchViewModel.CancelDocInfoOut();
        }

        /// <summary>
        /// 検索結果（1ページ分）を一覧に追加する。渡されたリストは呼出元で消されるため複写する。
        /// </summary>
        private void searchViewModel_Display(object sender, SearchViewModel.DisplayEventArgs e)
        {
            // The copy is taken on the raising thread before queuing, so the queued work touches
            // only these arrays and not the list that the caller later clears.
            string[][] rows = e.dataList.Select(row => row.ToArray()).ToArray();
            this.BeginInvoke(new Action(() =>
            {
                foreach (string[] row in rows)
                {
                    // Each string array is passed as the cell values of one new row.
                    this.dataGridViewResult.Rows.Add(row);
                }
            }));
        }

        private void searchViewModel_Finish(string message)
        {
            // Unlocks the form on the UI thread and shows the completion message as the status.
            this.BeginInvoke(new Action(() => this.setRunning(false, message)));
        }

        /// <summary>
        /// 検索・出力中は条件の入力と他の操作を止める
        /// </summary>
        private void setRunning(bool running, string status)
        {
            this.labelStatus.Text = status;
            foreach (Control control in new Control[] { this.comboBoxSearchFolder, this.buttonReference, this.checkBoxSearchSubFolder, this.comboBoxDocumentType, this.tabControlCondition, this.buttonClear, this.buttonSaveCondition, this.buttonOption, this.buttonSubstitution })
            {
                // Everything except Cancel, Search and Output is disabled while running and
                // enabled again afterwards.
                control.Enabled = !running;
            }

            this.buttonCancel.Enabled = running;
            this.buttonSearch.Enabled = !running;
            this.buttonOutput.Enabled = !running;
            if (!running)
            {
                // After a run, `EnableChange` recomputes the enabled state, because the loop above
                // turns on controls that may need to stay off under the current conditions.
                this.controlEnableViewModel.EnableChange();
            }
        }

        private void dataGridViewResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens the file behind the double-clicked result cell.
            this.resultViewModel.FileOpen(sender, e);
        }
        #endregion 検索・出力

        #region その他の操作
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // The second button (No) is the default, so pressing Enter does not clear the input.
            if (new MessageBoxUtility().Show(Resources.MessageConfirmInputClear, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // When the index actually changes, this goes through
            // `comboBoxDocumentType_SelectedIndexChanged`, which rebuilds and clears every
            // attribute row.
            this.comboBoxDocumentType.SelectedIndex = 0;
            this.checkBoxNotInclude.Checked = false;
            this.radioButtonAllMatch.Checked = true;
            this.detailSettingViewModel.RefreshSearchFileType();
            this.detailSettingViewModel.RefreshIgnoreCharType();
            this.commentViewModel.ChangeInitial();
        }

        /// <summary>
        /// 現在の検索条件とフォルダパスを保存する
        /// </summary>
        private void buttonSaveCondition_Click(object sender, EventArgs e)
        {
            // Also defaults to No; on Yes the live conditions are written to the same file that
            // was read at start-up.
            if (new MessageBoxUtility().Show(Resources.MessageConfirmSaveSearchConditions, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.searchConfiguration.Write(ConstData.DwdisiniPath);
            }
        }

        private void buttonOption_Click(object sender, EventArgs e)
        {
            // The option dialog edits the shared `searchConfiguration` through its own view model.
            using (OptionForm optionForm = new OptionForm(new OptionFormViewModel(this.searchConfiguration)))
            {
                // Tells the dialog whether results are currently shown.
                optionForm.IsResultDisplay = this.dataGridViewResult.Rows.Count > 0;
                optionForm.ShowDialog(this);
                if (!optionForm.UpdateDataGridView)
                {
                    // Nothing changes unless the dialog reports that the displayed columns
                    // changed.
                    return;
                }
            }

            // 検索結果の表示中は、変更した表示項目で同じ条件の検索をやり直す
            if (this.dataGridViewResult.Rows.Count > 0)
            {
                this.startSearch(SearchViewModel.BottonPush.SearchBotton);
            }
            else
            {
                // With no results to refresh, only the grid's columns are rebuilt.
                this.resultViewModel.UpdateDataGridViewResult(true);
            }
        }

        /// <summary>
        /// 検索結果のファイルの属性値を一括置換し、置換後に同じ条件で検索し直す
        /// </summary>
        private void buttonSubstitution_Click(object sender, EventArgs e)
        {
            // The substitution dialog receives the files handled by the last search or output,
            // because that list is cleared at the start of each run.
            using (SubstitutionForm substitutionForm = new SubstitutionForm(this.searchConfiguration, this.userConfiguration, this.searchViewModel.OuputSearchList))
            {
                substitutionForm.ShowDialog(this);
                if (substitutionForm.UpdateDataGridView)
                {
                    // After values are replaced, the search runs again so the grid shows the
                    // updated values.
                    this.startSearch(SearchViewModel.BottonPush.SearchBotton);
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DwdisMainForm_Load(object sender, EventArgs e)
        {
            // Shows the initial guidance text in the comment area.
            this.commentViewModel.ChangeInitial();
        }

        private void DwdisMainForm_Shown(object sender, EventArgs e)
        {
            // This relies on `reflectConditions` having already selected each row's attribute in
            // the constructor; otherwise every row is skipped.
            this.reflectAttributeValues();
        }

        /// <summary>
        /// 実行中の検索を止め、属性情報のキャッシュを保存する
        /// </summary>
        private void DwdisMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.searchViewModel.FinishSearchViewModel();
        }
        #endregion その他の操作
    }
}
