/*
 * Text cell that shows numbers with digit grouping but hands the editor the raw value, so the user
 * edits "1234567" rather than "1,234,567".
 */
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 数値編集を制御するDataGridTextBoxを表す
    /// </summary>
    internal class DataGridViewNumberBoxCell : DataGridViewTextBoxCell
    {
        public DataGridViewNumberBoxCell()
            : base()
        {
            // N0 shows the value with group separators and no decimal places, following the
            // current culture.
            this.Style.Format = "N0";
        }
        /// <summary>
        /// セル編集時に指定した書式の数値変換を無視するよう制御する
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl( int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle )
        {
            object val = initialFormattedValue;
            // 値が設定されていれば文字列変換を行う
            if ( this.Value != null && 
                this.Value != System.DBNull.Value )
            {
                // Null and DBNull values keep the formatted value the grid passed in.
                val = this.Value.ToString();
            }

            base.InitializeEditingControl( rowIndex, val, dataGridViewCellStyle );
        }
    }
}
