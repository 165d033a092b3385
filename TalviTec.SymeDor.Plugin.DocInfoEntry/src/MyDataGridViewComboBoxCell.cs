/*
 * A combo box grid cell that always draws as a drop-down combo box and, through EditType, makes
 * the grid edit it with MyDataGridViewComboBoxEditingControl instead of the standard editing
 * control.
 */
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    #region MyDataGridViewComboBoxCell
    /// <summary>
    /// DataGridViewにComboBoxが配置されたセルを実装
    /// </summary>
    public class MyDataGridViewComboBoxCell : DataGridViewComboBoxCell
    {
        public MyDataGridViewComboBoxCell()
            : base()
        {
            this.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
        }

        /// <summary>
        /// 独自の編集コントロールの型を返却する
        /// </summary>
        public override System.Type EditType
        {
            get
            {
                return typeof(MyDataGridViewComboBoxEditingControl);
            }
        }
    }
    #endregion
}
