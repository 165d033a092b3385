/*
 * Runs the options dialog that picks which result columns are displayed and which are output, plus
 * the output character code, using OptionFormViewModel to load and compare settings. Load gives
 * the view model a back reference to the form, forces the file name and file path items to
 * Indeterminate, then has the view model reflect the stored settings onto the controls. The
 * isFormLoad flag stays false until that is done, so the ItemCheck handlers let those initial
 * states through and pin the two items afterwards. On closing, a fresh SearchConfiguration is
 * filled from the form and compared with the current settings; OK applies it and sets
 * UpdateDataGridView, while any other close asks before discarding changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    public partial class OptionForm : Form
    {
        private OptionFormViewModel optionFormVM = null;
        /// <summary>
        /// True from the end of Load until FormClosed; while false, the ItemCheck handlers do not
        /// block changes to the file name and file path items.
        /// </summary>
        private bool isFormLoad = false;                // オプションフォームが表示されているか

        public bool IsResultDisplay = false;            // 検索結果が表示されているか
        public bool UpdateDataGridView = false;         // グリッドビューの更新を行うかどうか

        /// <summary>
        /// Set by the OK and Cancel handlers just before Close, because Close raises FormClosing,
        /// which reads this flag to pick the apply path or the discard path.
        /// </summary>
        private bool isPushedOkButton = false;         // OK ボタンが押下されたか

        public OptionForm(OptionFormViewModel optionFormVM)
        {
            InitializeComponent();
            this.optionFormVM = optionFormVM;
        }

        /// <summary>
        /// オプションフォームロード
        ///   - チェックボックスのチェック状態を反映する
        /// </summary>
        private void OptionForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.optionFormVM.OptionForm = this;

                // ファイル名は「パスを除く」か「パスを含む」かの不定状態で登録
                checkedListBoxDisplay.SetItemCheckState(ConstData.ColumnFileName.Index, CheckState.Indeterminate);
                checkedListBoxOutput.SetItemCheckState(ConstData.ColumnFileName.Index, CheckState.Indeterminate);
                checkedListBoxDisplay.SetItemCheckState(ConstData.ColumnFilePath.Index, CheckState.Indeterminate);
                checkedListBoxOutput.SetItemCheckState(ConstData.ColumnFilePath.Index, CheckState.Indeterminate);

                this.optionFormVM.ReflectSettingToOputionForm();

                // キャンセルボタンにフォーカスが当たらないようにする
                this.ActiveControl = this.buttonOK;

                // Set last, so the Indeterminate states and the reflected settings above are
                // applied before the ItemCheck handlers start pinning the file name and file path
                // items.
                this.isFormLoad = true;
            }
            catch
            {
            }
        }


        private void OptionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 画面表示中の文書情報検索設定を取得
            SearchConfiguration configuration = new SearchConfiguration();
            this.optionFormVM.SetOptionSetting(configuration);

            // OKボタン押下時
            if (this.isPushedOkButton)
            {
                // 設定内容に変更がない場合
                if (this.optionFormVM.IsSameOptionSetting(configuration))
                {
                    // Nothing changed, so the flag reports that no grid refresh is needed even
                    // though OK was pressed.
                    this.UpdateDataGridView = false;
                }
                else
                {
                    // 検索結果が表示されている場合
                    if (this.IsResultDisplay)
                    {
                        // Changing settings while results are shown needs confirmation;
                        // MessageBoxDefaultButton.Button2 makes No the default answer.
                        if (new MessageBoxUtility().Show(Properties.Resources.MessageConfirmResultClear, Properties.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            // Cleared so that a later close by the title bar button or Cancel is
                            // handled as a non-OK close rather than reusing this OK.
                            this.isPushedOkButton = false;
                            e.Cancel = true;
                            return;
                        }
                    }

                    // Configuration(文書情報検索設定)の設定値を設定
                    this.optionFormVM.ApplyOptionSetting(configuration);

                    this.UpdateDataGridView = true;
                }
            }
            // その他のボタン押下時(×ボタン含む)
            else
            {
                // オプション設定に変更があるか調べる
                if (!this.optionFormVM.IsSameOptionSetting(configuration))
                {
                    // A non-OK close with unsaved changes asks first; answering No keeps the
                    // dialog open and the edits intact.
                    if (new MessageBoxUtility().Show(Properties.Resources.MessageConfirmNotSave, Properties.Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// オプションフォームクローズ
        /// </summary>
        private void OptionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.isFormLoad = false;
        }


        /// <summary>
        /// Checks display items from ColumnDocumentType.Index up to, but not including,
        /// ColumnCreationDate.Index and unchecks the rest to the end of the list; each
        /// SetItemChecked raises ItemCheck, so the file name and file path items keep their current
        /// state.
        /// </summary>
        private void buttonDisplayDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // デフォルトチェック
                for (int i = ConstData.ColumnDocumentType.Index; i < ConstData.ColumnCreationDate.Index; i++)
                {
                    this.checkedListBoxDisplay.SetItemChecked(i, true);
                }

                // デフォルト非チェック
                for (int i = ConstData.ColumnCreationDate.Index; i < checkedListBoxDisplay.Items.Count; i++)
                {
                    this.checkedListBoxDisplay.SetItemChecked(i, false);
                }
            }
            catch
            {
            }
        }

        private void checkedListBoxDisplay_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // ファイル名
                if (e.Index == ConstData.ColumnFileName.Index && this.isFormLoad)
                {
                    // Replacing NewValue with the current state cancels the change, so with
                    // CheckOnClick a click on an Indeterminate file name item leaves it
                    // Indeterminate.
                    e.NewValue = this.checkedListBoxDisplay.GetItemCheckState(e.Index);
                }

                // ファイルパス
                if (e.Index == ConstData.ColumnFilePath.Index && this.isFormLoad)
                {
                    e.NewValue = this.checkedListBoxDisplay.GetItemCheckState(e.Index);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks every output item from ColumnDocumentType.Index to the end; the file name and
        /// file path items are still held at their current state by checkedListBoxOutput_ItemCheck.
        /// </summary>
        private void buttonOutputDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // デフォルト 全てチェック
                for (int i = ConstData.ColumnDocumentType.Index; i < this.checkedListBoxOutput.Items.Count; i++)
                {
                    this.checkedListBoxOutput.SetItemChecked(i, true);
                }
            }
            catch
            {
            }
        }

        private void checkedListBoxOutput_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // ファイル名
                if (e.Index == ConstData.ColumnFileName.Index && this.isFormLoad)
                {
                    // Same pinning as in the display list: the item keeps whatever state it had
                    // once the load finished.
                    e.NewValue = this.checkedListBoxOutput.GetItemCheckState(e.Index);
                }

                // ファイルパス
                if (e.Index == ConstData.ColumnFilePath.Index && this.isFormLoad)
                {
                    e.NewValue = this.checkedListBoxOutput.GetItemCheckState(e.Index);
                }
            }
            catch
            {
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Must be set before Close, since FormClosing runs during Close and decides the apply
            // path from this flag.
            this.isPushedOkButton = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.isPushedOkButton = false;
            this.Close();
        }
    }
}
