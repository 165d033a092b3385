/*
 * Runs a Windows Forms dialog that replaces one document attribute value with another across a
 * list of search results. A view model handles the attribute list, the validation, the match
 * counting and the substitution run itself. The constructor builds that view model from the user
 * configuration and the result list. Load then hands the form to it, fills the attribute combo box
 * and subscribes SubstitutionFinish to its Finish event. The user enters a before and after value
 * in text boxes, date pickers or True/False radio groups, chosen by the view model's
 * AttributeType, and every change re-checks whether Next may be pressed; Next confirms counts and
 * starts the run, which Stop can suspend, cancel or resume.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 文書属性置換画面のクラス
    /// </summary>
    public class SubstitutionForm : System.Windows.Forms.Form
    {
        // 検索設定（プロパティ）
        private SearchConfiguration searchConfig { get; set; }

        // 文書属性置換画面のViewModelクラス
        private SubstitutionFormViewModel substitutionFormVM;

        // 完了画面のクラス
        private OutputSubstitutionForm outputSubstitutionForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="searchConfig"></param>
        /// <param name="userConfiguration"></param>
        /// <param name="outputSearchList"></param>
        public SubstitutionForm(SearchConfiguration searchConfig, UserConfiguration userConfiguration, List<AllFileInfo> outputSearchList)
        {
            InitializeComponent();
            // The view model owns the user configuration and the search result list; the form
            // keeps searchConfig only to pass its OutputCharacterCode when the run starts.
            this.substitutionFormVM = new SubstitutionFormViewModel(userConfiguration, outputSearchList);
            this.searchConfig = searchConfig;
            return;
        }

        /// <summary>
        /// Loadイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubstitutionForm_Load(object sender, EventArgs e)
        {
            // ViewModelにリストを保持
            this.substitutionFormVM.SubstitutionForm = this;
            // The form is assigned to the view model before SetComboBoxAttributeName runs, so the
            // view model already holds this form when it fills the attribute list.
            this.substitutionFormVM.SetComboBoxAttributeName();

            if (this.substitutionFormVM != null)
            {
                // SubstitutionFinish runs whenever the view model raises Finish, passing the
                // success and error counts on to the completion dialog.
                this.substitutionFormVM.Finish += new SubstitutionFormViewModel.OnFinishEventHandler(this.SubstitutionFinish);
            }
            return;
        }
        
        /// <summary>
        /// コンボボックスが変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxAttributeName_TextChanged(object sender, EventArgs e)
        {
            // Wired to both TextChanged and SelectedIndexChanged of the drop-down list, so one
            // selection can run this twice; the view model is told first, so the Next check below
            // reads AttributeType after the view model has handled the new selection.
            this.substitutionFormVM.ChangeComboBoxAttributeNameText();
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// テキストボックスが変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxBeforeSubstitution_Validating(object sender, CancelEventArgs e)
        {
            // true marks the before box, so setTextBoxValue knows which box to empty if the value
            // is rejected.
            bool flag = true;
            this.setTextBoxValue(textBoxBeforeSubstitution.Text, flag);
            return;
        }

        /// <summary>
        /// テキストボックスが変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAfterSubstitution_Validating(object sender, CancelEventArgs e)
        {
            // false marks the after box, so a rejected value empties only
            // textBoxAfterSubstitution.
            bool flag = false;
            this.setTextBoxValue(textBoxAfterSubstitution.Text, flag);
            return;
        }

        /// <summary>
        /// 変更前テキストボックスの文字列が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxBeforeSubstitution_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke and only re-checks Next; the value itself is checked in
            // Validating, which fires when focus leaves the box.
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// 変更後テキストボックスの文字列が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAfterSubstitution_TextChanged(object sender, EventArgs e)
        {
            // Same check as the before box; the after value is validated separately when focus
            // leaves.
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// テキストボックスの値を設定する
        /// </summary>
        /// <param name="text"></param>
        /// <param name="flag"></param>
        private void setTextBoxValue(string text, bool flag)
        {
            // ChangeTextBoxText decides whether the text is acceptable; on false an error is shown
            // and only the box named by flag is emptied, on true the view model stores the
            // substitution values through SetSubstitutionProperty.
            if (!this.substitutionFormVM.ChangeTextBoxText(text))
            {
                MessageBoxUtility messageBox = new MessageBoxUtility();
                messageBox.Show(Resources.InvalidSubstitutionValueError, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                if (flag)
                {
                    // Emptying the box also raises its TextChanged, and an empty box keeps Next
                    // disabled for text and integer attributes.
                    textBoxBeforeSubstitution.Text = string.Empty;
                }
                else
                {
                    textBoxAfterSubstitution.Text = string.Empty;
                }
            }
            else
            {
                this.substitutionFormVM.SetSubstitutionProperty();
            }
            // Re-checked after either branch so Next reflects a box that was just emptied.
            this.judgeEnableNextButton();

            return;
        }

        /// <summary>
        /// 変更前日付コントロールが変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimeBeforeSubstitution_ValueChanged(object sender, EventArgs e)
        {
            // Dates need no validation step, so a new picker value only re-checks Next.
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// 変更後日付コントロールが変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimeAfterSubstitution_ValueChanged(object sender, EventArgs e)
        {
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// 変更前ラジオボタン（True）が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonBeforeTrue_CheckedChanged(object sender, EventArgs e)
        {
            // Only the True buttons carry CheckedChanged handlers; checking False in the same
            // group unchecks True, so this still runs on every toggle.
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// 変更後ラジオボタン（True）が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonAfterTrue_CheckedChanged(object sender, EventArgs e)
        {
            // Same as the before group: toggling either after button passes through here.
            this.judgeEnableNextButton();
            return;
        }

        /// <summary>
        /// 次の画面に遷移するボタンを押下可能かどうか判定するメソッド
        /// </summary>
        private void judgeEnableNextButton()
        {
            // テキストボックスの場合とその他
            // 1:文字列型,0:ファイル名(ここはありえないけど)
            if (this.substitutionFormVM.AttributeType == CustomAttribute.TYPE_TEXT || this.substitutionFormVM.AttributeType == CustomAttribute.TYPE_INT)
            {
                // Text and integer attributes enable Next only when both boxes are non-empty and
                // differ. The comparison is ordinal and case-sensitive, so "abc" and "ABC" enables
                // Next while "abc" and "abc" disables it.
                buttonNext.Enabled = true;
                // 変換前テキストボックスが空文字の場合
                if (textBoxBeforeSubstitution.Text == string.Empty)
                {
                    buttonNext.Enabled = false;
                }

                // 変換後テキストボックスが空文字の場合
                if (textBoxAfterSubstitution.Text == string.Empty)
                {
                    buttonNext.Enabled = false;
                }

                if (textBoxBeforeSubstitution.Text == textBoxAfterSubstitution.Text)
                {
                    buttonNext.Enabled = false;
                }
            }

            // 日付型の場合
            if (this.substitutionFormVM.AttributeType == CustomAttribute.TYPE_DATE)
            {
                buttonNext.Enabled = true;
                // Compares the full DateTime values, time of day included; the reset methods set
                // both pickers to today's date at midnight, so right after a reset the values are
                // equal and Next is disabled.
                if (dateTimeBeforeSubstitution.Value == dateTimeAfterSubstitution.Value)
                {
                    buttonNext.Enabled = false;
                }
            }

            // ラジオボタンの場合
            if (this.substitutionFormVM.AttributeType == CustomAttribute.TYPE_BOOL)
            {
                // Enabled only when the two groups differ: True/False or False/True enables Next,
                // while True/True or False/False disables it.
                buttonNext.Enabled = true;

                if (radioButtonBeforeTrue.Checked && radioButtonAfterTrue.Checked)
                {
                    buttonNext.Enabled = false;
                }

                if (radioButtonBeforeFalse.Checked && radioButtonAfterFalse.Checked)
                {
                    buttonNext.Enabled = false;
                }
            }
            // When AttributeType matches none of the four types, no block runs and Next keeps
            // whatever state it had.
            return;
        }

        /// <summary>
        /// 「次へ」ボタン押下時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // These four are filled by MakeConfirmationMessage through ref parameters, then used
            // for the zero-file check and the confirmation text.
            int totalReplacementCount = 0;
            int replacementFileCount = 0;
            string attributename = string.Empty;
            string attributevalue = string.Empty;

            // Applied for every attribute type; a 256-character value in either box stops here
            // with the message formatted with 255, and nothing is sent to the view model.
            if (this.textBoxBeforeSubstitution.Text.Length > 255 || this.textBoxAfterSubstitution.Text.Length > 255)
            {
                string msg = string.Format(Resources.InvalidSubstitutionLengthError, 255);
                MessageBoxUtility messageBox = new MessageBoxUtility();
                messageBox.Show(msg, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // Runs before MakeConfirmationMessage, which then reports the replacement count, file
            // count, attribute name and value used in the confirmation.
            this.substitutionFormVM.SetSubstitutionProperty();
            this.substitutionFormVM.MakeConfirmationMessage(ref totalReplacementCount, ref replacementFileCount, ref attributename, ref attributevalue);
            // Zero matched files ends here with a notice; no confirmation is asked and nothing
            // starts.
            if (replacementFileCount == 0)
            {
                MessageBoxUtility messageBox = new MessageBoxUtility();
                messageBox.Show(Resources.MSGBOX_SUBSTITUTIONFORM_NOFILE, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // Placeholders receive, in order, the total replacement count, the file count, the
            // attribute name and the attribute value.
            string msgConfirmation = string.Format(Resources.MSGBOX_SUBSTITUTIONFORM_CONFIRMATION, totalReplacementCount.ToString(), replacementFileCount.ToString(), attributename, attributevalue);
            MessageBoxUtility messageBox2 = new MessageBoxUtility();
            // OKCancel dialog; only OK goes on, Cancel leaves the form on the input screen
            // unchanged.
            DialogResult dialogReturn = messageBox2.Show(msgConfirmation, Resources.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (dialogReturn == System.Windows.Forms.DialogResult.OK)
            {
                // Set only after the user confirms, and before the run starts; on Cancel the flag
                // is left untouched.
                this.UpdateDataGridView = true;
                // The search configuration's output character code is handed to the run.
                this.substitutionFormVM.StartSubstitution(this.searchConfig.OutputCharacterCode);
            }
            return;
        }

        /// <summary>
        /// 「キャンセル」ボタン押下時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel is also the form's CancelButton with DialogResult Cancel, so Esc
            // reaches this handler too; with ControlBox off there is no title-bar close button.
            Close();
            return;
        }

        /// <summary>
        /// 一時停止ボタンの挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStopSubstitution_Click(object sender, EventArgs e)
        {
            // The run is suspended before the dialog appears, and the answer decides what follows:
            // Yes cancels it through CancelDocInfoOut, No resumes it with ResumeSubstitutionTask.
            this.substitutionFormVM.SuspendSubstitutionTask();

            // 文書属性置換の一時停止確認ダイアログを表示
            MessageBoxUtility messageBox = new MessageBoxUtility();
            DialogResult result = messageBox.Show(Resources.MSGBOX_SUBSTITUTIONFORM_CANCEL, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                // 中止の場合の処理
                this.substitutionFormVM.CancelDocInfoOut();
            }
            else if (result == DialogResult.No)
            {
                // 再開の場合の処理
                this.substitutionFormVM.ResumeSubstitutionTask();
            }
            return;
        }
        
        /// <summary>
        /// 文書属性置換完了画面を表示する
        /// </summary>
        /// <param name="SuccessCount">成功件数</param>
        /// <param name="ErrorCount">失敗件数</param>
        public void SubstitutionFinish(int SuccessCount, int ErrorCount)
        {
            // Counts arrive as integers and are passed as strings; ShowDialog with this form as
            // owner blocks until the completion dialog closes and, with CenterParent, centres it
            // over this form.
            this.outputSubstitutionForm = new OutputSubstitutionForm(SuccessCount.ToString(), ErrorCount.ToString());
            this.outputSubstitutionForm.StartPosition = FormStartPosition.CenterParent;
            this.outputSubstitutionForm.ShowDialog(this);
        }

        /// <summary>
        /// 属性検討部分のコントロールを非表示にするメソッド
        /// </summary>
        public void DisableAttributeControl()
        {
            try
            {
                // Hides only the form's direct children; controls inside the group boxes disappear
                // with their group box. An exception ends the loop and is swallowed, so later
                // controls can stay visible.
                foreach (System.Windows.Forms.Control item in this.Controls)
                {
                    item.Visible = false;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// フォームが閉じられた時に実行されるメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubstitutionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing by any route, the Cancel button, Esc or Close, ends with this call to the
            // view model.
            this.substitutionFormVM.FinishSubstitutionFormViewModel();
        }

        #region ユーザーコントロールに対する処理と置換処理

        /// <summary>
        /// コントロールを初期化する
        /// </summary>
        public void ClearAttributeControl()
        {
            try
            {
                // Each reset can raise the controls' change events and so re-run the Next check.
                // Afterwards both sides hold the same value for every type (empty text, today's
                // date, True/True), which leads that check to disable Next; exceptions are
                // swallowed.
                textBoxBeforeSubstitution.Clear();
                textBoxAfterSubstitution.Clear();
                dateTimeBeforeSubstitution.Value = DateTime.Now.Date;
                dateTimeAfterSubstitution.Value = DateTime.Now.Date;

                radioButtonBeforeTrue.Checked = true;
                radioButtonBeforeFalse.Checked = false;
                radioButtonAfterTrue.Checked = true;
                radioButtonAfterFalse.Checked = false;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// ユーザーコントロールの初期化メソッド
        /// </summary>
        public void InitUserControl()
        {
            try
            {
                // Shows the input layout with both text boxes and Next disabled; date pickers and
                // radio groups are not touched, and SwitchUserControl is the method here that
                // enables the value controls again.
                labelComment.Visible = true;

                labelAttributeName.Visible = true;
                labelBeforeSubstitution.Visible = true;
                labelAfterSubstitution.Visible = true;

                comboBoxAttributeName.Visible = true;
                textBoxBeforeSubstitution.Visible = true;
                textBoxBeforeSubstitution.Enabled = false;
                textBoxAfterSubstitution.Visible = true;
                textBoxAfterSubstitution.Enabled = false;

                buttonNext.Visible = true;
                buttonNext.Enabled = false;
                buttonCancel.Visible = true;
                buttonCancel.Enabled = true;

                // Refresh repaints at once so the new layout is visible even if the UI thread
                // stays busy afterwards.
                this.Refresh();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 置換中の画面表示
        /// </summary>
        public void ReplacingScreen(int attributeType)
        {
            try
            {
                // Hides the whole input layout but only the value controls for attributeType, then
                // shows the cleared status label, the marquee progress bar (animated, no
                // percentage) and the Stop button; an unmatched type leaves every value control as
                // it was.
                labelComment.Visible = false;

                labelAttributeName.Visible = false;
                labelBeforeSubstitution.Visible = false;
                labelAfterSubstitution.Visible = false;

                buttonNext.Visible = false;
                buttonCancel.Visible = false;

                comboBoxAttributeName.Visible = false;
                if (attributeType == CustomAttribute.TYPE_TEXT || attributeType == CustomAttribute.TYPE_INT)
                {
                    textBoxBeforeSubstitution.Visible = false;
                    textBoxAfterSubstitution.Visible = false;
                }
                else if (attributeType == CustomAttribute.TYPE_DATE)
                {
                    dateTimeBeforeSubstitution.Visible = false;
                    dateTimeAfterSubstitution.Visible = false;
                }
                else if (attributeType == CustomAttribute.TYPE_BOOL)
                {
                    groupBoxBefore.Visible = false;
                    groupBoxAfter.Visible = false;

                    radioButtonBeforeTrue.Visible = false;
                    radioButtonBeforeFalse.Visible = false;
                    radioButtonAfterTrue.Visible = false;
                    radioButtonAfterFalse.Visible = false;
                }

                labelReplacementStatus.Visible = true;
                labelReplacementStatus.Text = string.Empty;

                progressBarReplacementStatus.Visible = true;
                buttonStopSubstitution.Visible = true;

                this.Refresh();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 置換処理前後でAttributeTypeが変更された時の処理
        /// </summary>
        /// <param name="attributeType"></param>
        public void SwitchUserControl(int attributeType)
        {
            try
            {
                // Restores the input layout and shows, enables and resets only the value controls
                // for attributeType, so both sides start equal; controls of the other types are
                // not hidden here.
                labelComment.Visible = true;

                labelAttributeName.Visible = true;
                labelBeforeSubstitution.Visible = true;
                labelAfterSubstitution.Visible = true;

                comboBoxAttributeName.Visible = true;

                buttonNext.Visible = true;
                // Next is enabled outright here, unlike InitUserControl, before the value resets
                // below.
                buttonNext.Enabled = true;
                buttonCancel.Visible = true;
                buttonCancel.Enabled = true;

                if (attributeType == CustomAttribute.TYPE_TEXT || attributeType == CustomAttribute.TYPE_INT)
                {
                    textBoxBeforeSubstitution.Enabled = true;
                    textBoxBeforeSubstitution.Visible = true;
                    textBoxBeforeSubstitution.Clear();
                    textBoxAfterSubstitution.Enabled = true;
                    textBoxAfterSubstitution.Visible = true;
                    textBoxAfterSubstitution.Clear();
                }
                else if (attributeType == CustomAttribute.TYPE_DATE)
                {
                    dateTimeBeforeSubstitution.Enabled = true;
                    dateTimeBeforeSubstitution.Visible = true;
                    dateTimeBeforeSubstitution.Value = DateTime.Now.Date;
                    dateTimeAfterSubstitution.Enabled = true;
                    dateTimeAfterSubstitution.Visible = true;
                    dateTimeAfterSubstitution.Value = DateTime.Now.Date;
                }
                else if (attributeType == CustomAttribute.TYPE_BOOL)
                {
                    groupBoxBefore.Visible = true;
                    groupBoxAfter.Visible = true;

                    radioButtonBeforeTrue.Enabled = true;
                    radioButtonBeforeTrue.Visible = true;
                    radioButtonBeforeTrue.Checked = true;
                    radioButtonBeforeFalse.Enabled = true;
                    radioButtonBeforeFalse.Visible = true;
                    radioButtonBeforeFalse.Checked = false;
                    radioButtonAfterTrue.Enabled = true;
                    radioButtonAfterTrue.Visible = true;
                    radioButtonAfterTrue.Checked = true;
                    radioButtonAfterFalse.Enabled = true;
                    radioButtonAfterFalse.Visible = true;
                    radioButtonAfterFalse.Checked = false;
                }
                this.Refresh();
            }
            catch
            {
                return;
            }
        }

        #endregion

        #region 破棄処理
        /// <summary>
        /// コントロールを破棄します
        /// </summary>
        /// <param name="disposing">マネージドリソースを破棄する場合は true、破棄しない場合は false</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called with disposing true and when it is non-null;
            // base.Dispose then handles the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region コンポーネントの初期化
        /// <summary>
        /// コンポーネントの初期化を実装します
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubstitutionForm));
            labelAttributeName = new System.Windows.Forms.Label();
            labelBeforeSubstitution = new System.Windows.Forms.Label();
            labelAfterSubstitution = new System.Windows.Forms.Label();
            comboBoxAttributeName = new System.Windows.Forms.ComboBox();
            textBoxBeforeSubstitution = new System.Windows.Forms.TextBox();
            textBoxAfterSubstitution = new System.Windows.Forms.TextBox();
            buttonNext = new System.Windows.Forms.Button();
            dateTimeBeforeSubstitution = new System.Windows.Forms.DateTimePicker();
            dateTimeAfterSubstitution = new System.Windows.Forms.DateTimePicker();
            radioButtonBeforeTrue = new System.Windows.Forms.RadioButton();
            radioButtonBeforeFalse = new System.Windows.Forms.RadioButton();
            radioButtonAfterTrue = new System.Windows.Forms.RadioButton();
            radioButtonAfterFalse = new System.Windows.Forms.RadioButton();
            groupBoxBefore = new System.Windows.Forms.GroupBox();
            buttonStopSubstitution = new System.Windows.Forms.Button();
            labelReplacementStatus = new System.Windows.Forms.Label();
            progressBarReplacementStatus = new System.Windows.Forms.ProgressBar();
            groupBoxAfter = new System.Windows.Forms.GroupBox();
            labelComment = new System.Windows.Forms.Label();
            buttonCancel = new System.Windows.Forms.Button();
            groupBoxBefore.SuspendLayout();
            groupBoxAfter.SuspendLayout();
            SuspendLayout();
            // 
            // labelAttributeName
            // 
            resources.ApplyResources(labelAttributeName, "labelAttributeName");
            labelAttributeName.Name = "labelAttributeName";
            // 
            // labelBeforeSubstitution
            // 
            resources.ApplyResources(labelBeforeSubstitution, "labelBeforeSubstitution");
            labelBeforeSubstitution.Name = "labelBeforeSubstitution";
            // 
            // labelAfterSubstitution
            // 
            resources.ApplyResources(labelAfterSubstitution, "labelAfterSubstitution");
            labelAfterSubstitution.Name = "labelAfterSubstitution";
            // 
            // comboBoxAttributeName
            // 
            resources.ApplyResources(comboBoxAttributeName, "comboBoxAttributeName");
            comboBoxAttributeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxAttributeName.FormattingEnabled = true;
            comboBoxAttributeName.Name = "comboBoxAttributeName";
            comboBoxAttributeName.TextChanged += new System.EventHandler(comboBoxAttributeName_TextChanged);
            comboBoxAttributeName.SelectedIndexChanged += new System.EventHandler(comboBoxAttributeName_TextChanged);
            // 
            // textBoxBeforeSubstitution
            // 
            resources.ApplyResources(textBoxBeforeSubstitution, "textBoxBeforeSubstitution");
            textBoxBeforeSubstitution.Name = "textBoxBeforeSubstitution";
            textBoxBeforeSubstitution.TextChanged += new System.EventHandler(textBoxBeforeSubstitution_TextChanged);
            textBoxBeforeSubstitution.Validating += new System.ComponentModel.CancelEventHandler(textBoxBeforeSubstitution_Validating);
            // 
            // textBoxAfterSubstitution
            // 
            resources.ApplyResources(textBoxAfterSubstitution, "textBoxAfterSubstitution");
            textBoxAfterSubstitution.Name = "textBoxAfterSubstitution";
            textBoxAfterSubstitution.TextChanged += new System.EventHandler(textBoxAfterSubstitution_TextChanged);
            textBoxAfterSubstitution.Validating += new System.ComponentModel.CancelEventHandler(textBoxAfterSubstitution_Validating);
            // 
            // buttonNext
            // 
            resources.ApplyResources(buttonNext, "buttonNext");
            buttonNext.Name = "buttonNext";
            buttonNext.UseVisualStyleBackColor = true;
            buttonNext.Click += new System.EventHandler(buttonNext_Click);
            // 
            // dateTimeBeforeSubstitution
            // 
            resources.ApplyResources(dateTimeBeforeSubstitution, "dateTimeBeforeSubstitution");
            dateTimeBeforeSubstitution.MaxDate = new System.DateTime(2036, 2, 6, 0, 0, 0, 0);
            dateTimeBeforeSubstitution.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            dateTimeBeforeSubstitution.Name = "dateTimeBeforeSubstitution";
            dateTimeBeforeSubstitution.ValueChanged += new System.EventHandler(dateTimeBeforeSubstitution_ValueChanged);
            // 
            // dateTimeAfterSubstitution
            // 
            resources.ApplyResources(dateTimeAfterSubstitution, "dateTimeAfterSubstitution");
            dateTimeAfterSubstitution.MaxDate = new System.DateTime(2036, 2, 6, 0, 0, 0, 0);
            dateTimeAfterSubstitution.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            dateTimeAfterSubstitution.Name = "dateTimeAfterSubstitution";
            dateTimeAfterSubstitution.ValueChanged += new System.EventHandler(dateTimeAfterSubstitution_ValueChanged);
            // 
            // radioButtonBeforeTrue
            // 
            resources.ApplyResources(radioButtonBeforeTrue, "radioButtonBeforeTrue");
            radioButtonBeforeTrue.Name = "radioButtonBeforeTrue";
            radioButtonBeforeTrue.TabStop = true;
            radioButtonBeforeTrue.UseVisualStyleBackColor = true;
            radioButtonBeforeTrue.CheckedChanged += new System.EventHandler(radioButtonBeforeTrue_CheckedChanged);
            // 
            // radioButtonBeforeFalse
            // 
            resources.ApplyResources(radioButtonBeforeFalse, "radioButtonBeforeFalse");
            radioButtonBeforeFalse.Name = "radioButtonBeforeFalse";
            radioButtonBeforeFalse.TabStop = true;
            radioButtonBeforeFalse.UseVisualStyleBackColor = true;
            // 
            // radioButtonAfterTrue
            // 
            resources.ApplyResources(radioButtonAfterTrue, "radioButtonAfterTrue");
            radioButtonAfterTrue.Name = "radioButtonAfterTrue";
            radioButtonAfterTrue.TabStop = true;
            radioButtonAfterTrue.UseVisualStyleBackColor = true;
            radioButtonAfterTrue.CheckedChanged += new System.EventHandler(radioButtonAfterTrue_CheckedChanged);
            // 
            // radioButtonAfterFalse
            // 
            resources.ApplyResources(radioButtonAfterFalse, "radioButtonAfterFalse");
            radioButtonAfterFalse.Name = "radioButtonAfterFalse";
            radioButtonAfterFalse.TabStop = true;
            radioButtonAfterFalse.UseVisualStyleBackColor = true;
            // 
            // groupBoxBefore
            // 
            resources.ApplyResources(groupBoxBefore, "groupBoxBefore");
            groupBoxBefore.Controls.Add(radioButtonBeforeFalse);
            groupBoxBefore.Controls.Add(radioButtonBeforeTrue);
            groupBoxBefore.Name = "groupBoxBefore";
            groupBoxBefore.TabStop = false;
            // 
            // buttonStopSubstitution
            // 
            resources.ApplyResources(buttonStopSubstitution, "buttonStopSubstitution");
            buttonStopSubstitution.Name = "buttonStopSubstitution";
            buttonStopSubstitution.UseVisualStyleBackColor = true;
            buttonStopSubstitution.Click += new System.EventHandler(buttonStopSubstitution_Click);
            // 
            // labelReplacementStatus
            // 
            resources.ApplyResources(labelReplacementStatus, "labelReplacementStatus");
            labelReplacementStatus.Name = "labelReplacementStatus";
            // 
            // progressBarReplacementStatus
            // 
            resources.ApplyResources(progressBarReplacementStatus, "progressBarReplacementStatus");
            progressBarReplacementStatus.Name = "progressBarReplacementStatus";
            progressBarReplacementStatus.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // groupBoxAfter
            // 
            resources.ApplyResources(groupBoxAfter, "groupBoxAfter");
            groupBoxAfter.Controls.Add(radioButtonAfterFalse);
            groupBoxAfter.Controls.Add(radioButtonAfterTrue);
            groupBoxAfter.Name = "groupBoxAfter";
            groupBoxAfter.TabStop = false;
            // 
            // labelComment
            // 
            resources.ApplyResources(labelComment, "labelComment");
            labelComment.Name = "labelComment";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // SubstitutionForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ControlBox = false;
            Controls.Add(buttonCancel);
            Controls.Add(progressBarReplacementStatus);
            Controls.Add(labelComment);
            Controls.Add(buttonStopSubstitution);
            Controls.Add(groupBoxBefore);
            Controls.Add(groupBoxAfter);
            Controls.Add(labelReplacementStatus);
            Controls.Add(dateTimeAfterSubstitution);
            Controls.Add(dateTimeBeforeSubstitution);
            Controls.Add(buttonNext);
            Controls.Add(textBoxAfterSubstitution);
            Controls.Add(textBoxBeforeSubstitution);
            Controls.Add(comboBoxAttributeName);
            Controls.Add(labelAfterSubstitution);
            Controls.Add(labelBeforeSubstitution);
            Controls.Add(labelAttributeName);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SubstitutionForm";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(SubstitutionForm_FormClosed);
            Load += new System.EventHandler(SubstitutionForm_Load);
            groupBoxBefore.ResumeLayout(false);
            groupBoxBefore.PerformLayout();
            groupBoxAfter.ResumeLayout(false);
            groupBoxAfter.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        /// <summary>
        /// 文書属性置換をする際に、DataGridViewを更新する場合はtrue、
        /// 更新しない場合はfalseとなるフラグ。
        /// </summary>
        public bool UpdateDataGridView;

        #region プロパティ
        /// <summary>
        /// Container released by Dispose when it is non-null.
        /// </summary>
        private IContainer components;
        #region 属性名コンボボックス
        /// <summary>
        /// 属性名
        /// </summary>
        public ComboBox comboBoxAttributeName;
        #endregion
        #region 置換前（テキストボックス）
        /// <summary>
        /// 置換前
        /// </summary>
        public TextBox textBoxBeforeSubstitution;
        #endregion
        #region 置換後（テキストボックス）
        /// <summary>
        /// 置換後
        /// </summary>
        public TextBox textBoxAfterSubstitution;
        #endregion
        #region 置換前（日付選択）
        /// <summary>
        /// 日付選択
        /// </summary>
        public DateTimePicker dateTimeBeforeSubstitution;
        #endregion
        #region 置換後（日付選択）
        /// <summary>
        /// 日付選択
        /// </summary>
        public DateTimePicker dateTimeAfterSubstitution;
        #endregion
        #region Trueラジオボタン
        /// <summary>
        /// Trueラジオボタン
        /// </summary>
        public RadioButton radioButtonBeforeTrue;
        #endregion
        #region Falseラジオボタン
        /// <summary>
        /// Falseラジオボタン
        /// </summary>
        public RadioButton radioButtonBeforeFalse;
        #endregion
        #region Trueラジオボタン
        /// <summary>
        /// Trueラジオボタン
        /// </summary>
        public RadioButton radioButtonAfterTrue;
        #endregion
        #region falseラジオボタン
        /// <summary>
        /// Falseラジオボタン
        /// </summary>
        public RadioButton radioButtonAfterFalse;
        #endregion
        #region GroupBox（置換前）
        /// <summary>
        /// GroupBox（置換前）
        /// </summary>
        public GroupBox groupBoxBefore;
        #endregion
        #region GroupBox（置換後）
        /// <summary>
        /// GroupBox（置換後）
        /// </summary>
        public GroupBox groupBoxAfter;
        #endregion
        #region プログレスバー
        /// <summary>
        /// プログレスバー
        /// </summary>
        public ProgressBar progressBarReplacementStatus;
        #endregion
        #region 置換処理中 文字列を表示するラベル
        /// <summary>
        /// 置換処理中 文字列を表示するラベル
        /// </summary>
        public Label labelReplacementStatus;
        #endregion
        #region 一時停止ボタン
        /// <summary>
        /// 一時停止ボタン
        /// </summary>
        public Button buttonStopSubstitution;
        #endregion
        #region 「属性名」の文字列を表示するラベル
        /// <summary>
        /// 「属性名」の文字列を表示するラベル
        /// </summary>
        public Label labelAttributeName;
        #endregion
        #region 「置換前」の文字列を表示するラベル
        /// <summary>
        /// 「置換前」の文字列を表示するラベル
        /// </summary>
        public Label labelBeforeSubstitution;
        #endregion
        #region 「置換後」の文字列を表示するラベル
        /// <summary>
        /// 「置換後」の文字列を表示するラベル
        /// </summary>
        public Label labelAfterSubstitution;
        #endregion
        #region 次へボタン
        /// <summary>
        /// 次へボタン
        /// </summary>
        public Button buttonNext;
        #endregion
        #region 注釈を表示するラベル
        /// <summary>
        /// 注釈を表示するラベル
        /// </summary>
        public Label labelComment;
        #endregion
        #region キャンセルボタン
        /// <summary>
        /// キャンセルボタン
        /// </summary>
        public Button buttonCancel;
        #endregion
        #endregion
    }
}
