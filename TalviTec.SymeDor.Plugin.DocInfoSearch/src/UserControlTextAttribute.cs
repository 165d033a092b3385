/*
 * Presents one text search condition as a text box plus a drop-down list of match conditions, and
 * forwards each edit to a TextAttributeViewModel entry chosen by ControlIndex. Load fills the list
 * from ConstData.TextMatchConditions and selects the first entry. Changing the selection stores
 * AnyMatch or AllMatch as the additional value. SetValueToTextBox and SetValueToComboBox push
 * outside values into both the controls and the view model. Every view model call passes
 * ControlIndex, so it must be assigned before they run, and each of these methods swallows any
 * exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>書誌情報のTEXT型に特有のユーザコントロール。</summary>
    public class UserControlTextAttribute : UserControl
    {
        /// <summary>本コントロールが利用する書誌情報ビューモデル。</summary>
        private TextAttributeViewModel textAttributeViewModel;

        /// <summary>本コントロールのユーザコントロール内インデックス。</summary>
        public int ControlIndex
        {
            get;
            set;
        }
        /// <summary>Initializes a new instance of the <see cref="UserControlTextAttribute"/> class.</summary>
        /// <param name="textAttributeViewModel">本コントロールが利用する書誌情報ビューモデル。</param>
        public UserControlTextAttribute(TextAttributeViewModel textAttributeViewModel)
        {
            this.textAttributeViewModel = textAttributeViewModel;

            InitializeComponent();
        }
        /// <summary>テキスト型書誌情報コントロールのロード完了イベント。</summary>
        /// <param name="sender">本コントロールロードしたオブジェクト。</param>
        /// <param name="e">イベントが渡すデータを含んだイベント引数。</param>
        private void UserControlTextAttribute_Load(object sender, EventArgs e)
        {
            // パネルに大きさにあわせて調整する
            Anchor = ((AnchorStyles.Top
                        | AnchorStyles.Left
                        | AnchorStyles.Right));

            // コンボボックス項目を追加
            try
            {
                // Items are added in list order, so a combo position equals the item's place in
                // TextMatchConditions.
                foreach (ConstData.TextMatch item in ConstData.TextMatchConditions)
                {
                    comboBoxTextValue.Items.Add(item.Text);
                }

                // Moving from no selection to 0 raises SelectedIndexChanged, which stores
                // AllMatch. If the list is empty, this throws and the catch leaves nothing
                // selected.
                comboBoxTextValue.SelectedIndex = 0;
            }
            catch { }
        }
        /// <summary>テキスト型書誌情報コントロールの書誌情報を初期化する。</summary>
        internal void Initialize()
        {
            try
            {
                this.textAttributeViewModel.Initialize(ControlIndex);
            }
            catch { }
        }
        /// <summary>テキスト型書誌情報コントロールをクリアする。</summary>
        internal void Clear()
        {
            try
            {
                textBoxTextValue.Clear();
                // If the selection was not 0, this raises SelectedIndexChanged and stores AllMatch
                // before the view model's own Clear runs on the next line.
                comboBoxTextValue.SelectedIndex = 0;

                this.textAttributeViewModel.Clear(ControlIndex);
            }
            catch { }
        }
        /// <summary>表示値に対するエラーチェックの処理。</summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベントが渡すデータを含んだイベント引数。</param>
        private void textBoxTextValue_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The text box itself is passed as sender. e.Cancel is never set, so validation
                // never keeps focus in the box.
                this.textAttributeViewModel.TextBoxTextValueValidating(sender, ControlIndex);
            }
            catch { }
        }
        /// <summary>テキスト型書誌情報コントロールのコンボボックスの値変更完了イベント</summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベントが渡すデータを含んだイベント引数。</param>
        private void comboBoxTextValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only position 1 maps to AnyMatch; position 0 and any other position map to
                // AllMatch.
                if (comboBoxTextValue.SelectedIndex == 1)
                {
                    this.textAttributeViewModel.SetAttributeAdditionalValue(ConstData.AnyMatch.Index, ControlIndex);
                }
                else
                {
                    this.textAttributeViewModel.SetAttributeAdditionalValue(ConstData.AllMatch.Index, ControlIndex);
                }
            }
            catch { }
        }
        /// <summary>引数で渡された値をテキストボックスに表示し、ビューモデルに値をセットする。</summary>
        /// <param name="value">表示する値。</param>
        public void SetValueToTextBox(object value)
        {
            try
            {
                // A null value converts to an empty string, and that string is what gets checked.
                if (this.textAttributeViewModel.CheckAttributeTextValue(Convert.ToString(value)))
                {
                    textBoxTextValue.Text = Convert.ToString(value);
                    // The original object is stored, not its string form.
                    this.textAttributeViewModel.SetAttributeValue(value, ControlIndex);
                }
                else
                {
                    // When the check fails, the text box keeps its previous text while the view
                    // model receives an empty string.
                    this.textAttributeViewModel.SetAttributeValue(string.Empty, ControlIndex);
                }
            }
            catch { }
        }
        /// <summary>引数で渡された値をコンボボックスに表示し、ビューモデルに値をセットする。</summary>
        /// <param name="value">表示する値。</param>
        public void SetValueToComboBox(object value)
        {
            try
            {
                foreach (ConstData.TextMatch item in ConstData.TextMatchConditions)
                {
                    // A value that cannot convert to Int32 throws here and is swallowed, leaving
                    // both the combo and the view model unchanged.
                    if (Convert.ToInt32(value) == item.Index)
                    {
                        // item.Index is used as a combo position, which holds only while each
                        // Index equals its place in the list. If the position changes, the handler
                        // first stores AnyMatch or AllMatch, and the next line then overwrites it
                        // with item.Index. For example, value 1 selects position 1, the handler
                        // stores AnyMatch.Index, and then 1 is stored.
                        comboBoxTextValue.SelectedIndex = item.Index;
                        this.textAttributeViewModel.SetAttributeAdditionalValue(item.Index, ControlIndex);
                        // Stops at the first match; if no item matches, nothing is changed.
                        return;
                    }
                }
            }
            catch { }
        }
        #region InitializeComponent
        /// <summary>デザイナ用のコンポーネントコンテナ。</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>テキスト値入力用のテキストボックス。</summary>
        private System.Windows.Forms.TextBox textBoxTextValue;
        /// <summary>一致条件選択用のコンボボックス。</summary>
        private System.Windows.Forms.ComboBox comboBoxTextValue;

        /// <summary>Releases the unmanaged resources used by the <see cref="System.Windows.Forms.UserControl" /> and optionally releases the managed resources.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base class release runs last, after the container's components have been
            // disposed.
            base.Dispose(disposing);
        }
        /// <summary>テキスト型書誌情報コントロールを初期化する。</summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTextAttribute));
            this.textBoxTextValue = new System.Windows.Forms.TextBox();
            this.comboBoxTextValue = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBoxTextValue
            // 
            resources.ApplyResources(this.textBoxTextValue, "textBoxTextValue");
            this.textBoxTextValue.Name = "textBoxTextValue";
            this.textBoxTextValue.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxTextValue_Validating);
            // 
            // comboBoxTextValue
            // 
            resources.ApplyResources(this.comboBoxTextValue, "comboBoxTextValue");
            this.comboBoxTextValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextValue.FormattingEnabled = true;
            this.comboBoxTextValue.Name = "comboBoxTextValue";
            this.comboBoxTextValue.SelectedIndexChanged += new System.EventHandler(this.comboBoxTextValue_SelectedIndexChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxTextValue);
            this.Controls.Add(this.textBoxTextValue);
            this.Name = "UserControlTextAttribute";
            this.Load += new System.EventHandler(this.UserControlTextAttribute_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
