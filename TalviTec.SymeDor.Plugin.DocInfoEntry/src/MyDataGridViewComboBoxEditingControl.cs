/*
 * Turns the text typed into a grid combo box cell into the cell's value whenever the grid asks for
 * the formatted value. Empty text becomes an empty-string item. Text of up to 20 characters is
 * passed through Utility's control character removal, put at the top of both the cell's and this
 * control's item lists, and selected, with a message when anything was removed. Longer text is
 * returned unchanged without touching either list.
 */
using System;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    #region MyDataGridViewComboBoxEditingControl
    /// <summary>
    /// 機種依存文字「①②＋」がキーインされた場合、置換する機能を実装
    /// </summary>
    public class MyDataGridViewComboBoxEditingControl : DataGridViewComboBoxEditingControl
    {
        /// <summary>
        /// Used as a single value, never as combined bits: set to STATE_EXIST_CONTROL_CHAR when
        /// characters were removed and to STATE_SHOW_MESSAGE once the message is shown, so a later
        /// call shows the message only if it removes characters again.
        /// </summary>
        private int state = 0;
        private const int STATE_EXIST_CONTROL_CHAR = 0x1;
        private const int STATE_SHOW_MESSAGE = 0x2;

        public MyDataGridViewComboBoxEditingControl() : base() 
        { 
        }

        public override object EditingControlFormattedValue { get; set; }

        public override object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            string comboText = (string)base.GetEditingControlFormattedValue(context);

            if (string.IsNullOrEmpty(comboText))
            {
                //空白を入力の場合
                EditingControlDataGridView.CurrentCell.Value = string.Empty;

                DataGridViewComboBoxCell cell = ((DataGridViewComboBoxCell)this.EditingControlDataGridView.CurrentCell);

                // The empty string is added as the first item only when missing, since a combo box
                // cell's value has to be one of its items.
                if (!cell.Items.Contains(string.Empty))
                {
                    cell.Items.Insert(0, string.Empty);
                    cell.Value = string.Empty;
                }
                cell.Value = string.Empty;

                if (!this.Items.Contains(string.Empty))
                {
                    this.Items.Insert(0, string.Empty);
                    this.SelectedItem = string.Empty;
                }
                this.SelectedItem = string.Empty;
            }
            else if (comboText.Length <= 20)
            {
                //20文字MAX入力の場合
                DataGridViewComboBoxCell cell = ((DataGridViewComboBoxCell)this.EditingControlDataGridView.CurrentCell);

                // 機種依存文字を含むかチェックして結果のフラグ持つ
                if (Utility.IsControlCharInString(comboText))
                {
                    // 機種依存文字を置換
                    comboText = Utility.DeleteControlCharInString(comboText);

                    state = STATE_EXIST_CONTROL_CHAR;
                }

                if (!cell.Items.Contains(comboText))
                {
                    // リストへ入力内容をセット
                    cell.Items.Insert(0, comboText);
                    cell.Value = comboText;

                    // Inserting at index 0 and then removing index 1 drops whatever was first
                    // before, so the entered text replaces the previous front entry; e.g. items
                    // [A, B] with text C become [C, B].
                    if (cell.Items.Count > 1)
                    {
                        cell.Items.RemoveAt(1);
                    }
                }
                cell.Value = comboText;

                if (!this.Items.Contains(comboText))
                {
                    this.Items.Insert(0, comboText);
                    this.SelectedItem = comboText;

                    if (this.Items.Count > 1)
                    {
                        this.Items.RemoveAt(1);
                    }
                }
                this.SelectedItem = comboText;

                if (state == STATE_EXIST_CONTROL_CHAR)
                {
                    state = STATE_SHOW_MESSAGE;

                    MessageBox.Show(TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.MES_CONTROL_CHAR_DEL, TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            return comboText;

        }
    }
    #endregion
}
