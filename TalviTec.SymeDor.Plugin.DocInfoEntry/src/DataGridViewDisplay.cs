/*
 * Tracks the two heading rows of a grid, one above the attached properties and one above the
 * editable area, and builds their cells. Each heading has a displayed flag and a stored row index.
 * The Is-Add checks decide whether a heading is due and fill in a fresh row, and the flag is
 * raised only when the caller passes the chosen index to the matching Change-On method. The second
 * heading depends on the first being flagged. The Is-Remove checks hand back the stored index so
 * the row can be taken out before the flag is turned off.
 */
using System.Drawing;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 「入力フォームの表示イメージ設定」クラス
    /// ユーザー定義ファイルの設定を行うクラス。
    /// </summary>
    internal class DataGridViewDisplay
    {
        #region "変数定義"
        /// <summary>
        /// ヘッダー部の行数（定数）
        /// </summary>
        private const int dataGridViewRowNum = 5;

        /// <summary>
        /// ヘッダー部の各見出し位置（定数）
        /// </summary>
        private const int titleCellIndex = 1;

        /// <summary>
        /// UC定義済みXMLから取得出来る属性の最小数（定数）
        /// </summary>
        private const int minPropNum = 0;

        /// <summary>
        /// UC定義済みXMLから取得出来る属性の最大数（定数）
        /// </summary>
        private const int maxPropNum = 20;
        #endregion "変数定義"

        #region "プロパティ定義"
        /// <summary>
        /// 読取りフォームに紐付いているイメージプロパティ数プロパティ
        /// </summary>
        /// <value>
        /// 読取りフォームに紐付いているイメージプロパティ数の値
        /// </value>
        public int AttachedPropNum { get; set; }

        /// <summary>
        /// 書類に登録されている書類種および属性の合計数プロパティ
        /// </summary>
        /// <value>
        /// 書類に登録されている書類種および属性の合計数の値
        /// </value>
        public int TotalPropNum { get; set; }

        /// <summary>
        /// 読取りフォームに設定中の書類種のインデックスプロパティ
        /// </summary>
        /// <value>
        /// 読取りフォームに設定中の書類種のインデックスの値
        /// </value>
        public int AttachedDocTypeIndex { get; set; }

        /// <summary>
        /// 書類画像ファイルの選択に伴い、Xdwapiで
        /// 書類種の判別を考慮するかを示すフラグ
        /// </summary>
        public bool IsAdaptedDocType { get; set; }

        /// <summary>
        /// 提示中の属性情報の見出しを常に上部へ
        /// 表示していることを示すフラグプロパティ
        /// </summary>
        /// <value>
        /// 提示中の属性情報の見出しを常に上部へ表示していることを示すフラグの値
        /// </value>
        private bool isDocTitleDisplayed { get; set; }
        /// <summary>
        /// 「見出しの行の位置」格納用変数
        /// </summary>
        private int docTitleIndex { get; set; }

        /// <summary>
        /// タグ属性編集領域の見出しが提示されていることを
        /// 示すフラグプロパティ
        /// </summary>
        /// <value>
        /// タグ属性編集領域の見出しが提示されていることを
        /// 示すフラグの値
        /// </value>
        private bool isConfigTitleDisplayed { get; set; }
        /// <summary>
        /// タグ属性編集領域の見出しの行の位置格納変数
        /// </summary>
        private int configTitleIndex { get; set; }

        /// <summary>
        /// ダブルクリック(または再選択の場合の)行インデックス
        /// プロパティ
        /// </summary>
        /// <value>
        /// ダブルクリック(または再選択の場合の)行インデックスの値
        /// </value>
        public int PreSelectedRow { get; set; }

        /// <summary>
        /// 書類画像を確認画面を表示するボタンの設置行
        /// </summary>
        public int ViewButtonRowIndex = 4;
        #endregion "プロパティ定義"

        #region "public メソッド"
        /// <summary>
        /// 読取りフォームの表示内容に関して初期化
        /// </summary>        
        public DataGridViewDisplay()
        {
            AttachedPropNum      =  minPropNum;
            TotalPropNum         =  minPropNum;
            // AttachedDocTypeIndex starts at -2 and PreSelectedRow at -1; this class sets both but
            // never reads them.
            AttachedDocTypeIndex =  -2;
            IsAdaptedDocType     = false;
            isDocTitleDisplayed  = false;
            docTitleIndex        =  0;
            isConfigTitleDisplayed = false;
            configTitleIndex       = 0;
            PreSelectedRow = -1;
        }

        /// <summary>
        /// 見出し行を追加してよいかの判定
        /// （ただし、見出しを追加する場合には、
        /// AddRowSettingも呼ばれる）
        /// </summary>
        public bool IsAddDocTitleRow( ref DataGridViewRow row, ref int index )
        {
            // 見出しの行を追加済みの場合
            if ( isDocTitleDisplayed )
            {
                // Already flagged, so a second top heading is never built.
                return false;
            }

            // 書類種判別対象でないファイルを読込んでいる場合
            if ( IsAdaptedDocType )
            {
                // While IsAdaptedDocType is true no top heading is built, whatever the property
                // count.
                return false;
            }

            // 表示するプロパティがあり、最初の見出しとすべきである場合
            if ( AttachedPropNum > minPropNum )
            {
                // Cells must be added before the title is written, because SetDocTitleText sets
                // cell 1, which does not exist on an empty row.
                AddRowSetting( ref row );
                SetDocTitleText( ref row );
                             
                // 一番上に表示すらなければいけないため、
                // DataGridView表示の一番上の位置を返す。
                index = 0;
                // Index 0 puts the heading above every attached property row. Nothing is flagged
                // yet, so until ChangeDocTitleFlagOn runs a later call would return true again.
                return true;
            }

            // With no attached properties there is nothing to head, so no row is built.
            return false;
        }
        /// <summary>
        /// 見出し行追加フラグをON
        /// </summary>
        /// <param name="index">
        /// 情報ヘッダー部の上側に配置した見出しの行番号
        /// </param>
        public void ChangeDocTitleFlagOn( int index )
        {
            isDocTitleDisplayed = true;
            // The saved index is what IsRemoveDocTitleRow returns, and the raised flag lets
            // IsAddConfigTitleRow build the second heading.
            docTitleIndex = index;
        }
        /// <summary>
        /// 情報ヘッダー部の見出し行に、見出しの値を設定する
        /// </summary>
        public void SetDocTitleText( ref DataGridViewRow row)
        {
            row.Cells[titleCellIndex].Value = Resources.AttachedAttributesTitle;
        }

        /// <summary>
        /// 属性編集用見出し行を追加してよいかの判定
        /// （ただし、見出しを追加する場合には、
        /// AddRowSettingも呼ばれる）
        /// </summary>
        /// <param name="row">追加される編集見出し行のDataGridViewレコード</param>
        /// <param name="index">見出しを追加した場所</param>
        public bool IsAddConfigTitleRow( ref DataGridViewRow row, ref int index )
        {
            // 入力フォーム見出し行を表示さしている場合
            if ( isConfigTitleDisplayed )
            {
                return false;
            }

            // 情報ヘッダー部の見出し行を非表示の場合
            if ( !isDocTitleDisplayed )
            {
                // The editing heading is placed relative to the top heading, so it is refused
                // while that heading is not flagged.
                return false;
            }

            // 属性情報が20件未満、かつ「表示している属性情報数」
            // と「追加できる属性情報数」が一致していない場合
            if ( ( AttachedPropNum < maxPropNum ) && ( TotalPropNum != AttachedPropNum ) )
            {
                // Built only when fewer than 20 properties are attached and some are still left to
                // add. With 3 attached of 7 in total it is built; with 7 of 7, or with 20
                // attached, it is not.
                AddRowSetting( ref row );
                SetConfigTitleText( ref row );

                // 情報ヘッダー部の見出し行表示分、+1
                index = AttachedPropNum + 1;
                // The top heading takes row 0 and the attached properties take rows 1 to
                // AttachedPropNum, so with 3 attached this heading goes at row 4.
                return true;
            }

            return false;
        }
        /// <summary>
        /// 属性編集用見出し行追加フラグをON
        /// </summary>
        public void ChangeConfigTitleFlagOn( int index )
        {
            isConfigTitleDisplayed = true;
            // The stored index is what IsRemoveConfigTitleRow returns later.
            configTitleIndex = index;
        }
        /// <summary>
        /// 属性編集領域見出し行に、見出しの値を設定する
        /// </summary>
        public void SetConfigTitleText( ref DataGridViewRow row )
        {
            row.Cells[titleCellIndex].Value = Resources.UserConfigTitle;
        }

        /// <summary>
        /// 見出し用行のオブジェクトを組立てや表示色等の設定を行う処理
        /// </summary>
        public void AddRowSetting( ref DataGridViewRow row )
        {
            // Appends five silver text cells to whatever the row already holds, then marks the
            // whole row read-only so the heading cannot be edited.
            for ( int i = 0; i < dataGridViewRowNum; i++ )
            {
                // 見出し行全体を灰色で囲う
                DataGridViewCell viewCell = new DataGridViewTextBoxCell();
                viewCell.Style.BackColor = Color.Silver;
                row.Cells.Add( viewCell );
            }

            // ユーザが情報ヘッダー部の見出し行を編集できないよう
            // 読み取り専用の設定を行う
            row.ReadOnly = true;
        }

        /// <summary>
        /// 情報ヘッダー部の見出し行表示用フラグの判定
        /// </summary>
        /// <returns>
        /// true：インデックス取得成功
        /// false：インデックス取得失敗
        /// </returns>
        public bool IsRemoveDocTitleRow( ref int index )
        {
            if ( isDocTitleDisplayed )
            {
                // Returns the index saved by ChangeDocTitleFlagOn; the flag stays on until
                // ChangeDocTitleFlagOff runs.
                index = docTitleIndex;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 情報ヘッダー部の見出し行表示用フラグをOFF
        /// </summary>
        public void ChangeDocTitleFlagOff()
        {
            // Only this flag is cleared: docTitleIndex keeps its old value and the editing
            // heading's flag is left as it is.
            isDocTitleDisplayed = false;
        }

        /// <summary>
        /// 属性編集用見出し行の存在を判定し、その行の位置を取得する
        /// </summary>
        public bool IsRemoveConfigTitleRow( ref int index )
        {
            if ( isConfigTitleDisplayed )
            {
                // Same pattern as the top heading: the saved index is returned and the flag stays
                // on.
                index = configTitleIndex;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 属性編集用見出し行追加フラグをOFF
        /// </summary>
        public void ChangeConfigTitleFlagOff()
        {
            // configTitleIndex is kept; the next ChangeConfigTitleFlagOn overwrites it.
            isConfigTitleDisplayed = false;
        }
        #endregion "public メソッド"
    }
}
