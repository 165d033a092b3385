/*
 * Connects five text-attribute rows on the search screen to one set of search conditions.
 * AddUserControl creates the rows and passes this view model to each one.
 * TextBoxTextValueValidating checks typed text with CheckAttributeTextValue, then either stores it
 * in SpecifyAttribute[rowIndex].Value or shows an error and restores the stored value into the
 * box. Clear and Initialize reset both values of a row in different ways. Every method writes into
 * the objects given to the constructor and swallows any exception, so a failure leaves earlier
 * writes in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// テキスト属性画面用のViewModelクラス
    /// </summary>
    public class TextAttributeViewModel
    {
        /// <summary>
        /// Upper bound on input length in chars: a 255-char text passes, a 256-char text fails.
        /// </summary>
        const int maxTextLength = 255;

        /// <summary>
        /// 検索条件情報
        /// </summary>
        private SearchConfiguration searchConfiguration;

        /// <summary>
        /// テキスト属性画面ユーザーコントロール用のリスト
        /// </summary>
        private List<UserControlTextAttribute> userControlText;

        /// <summary>
        /// TextAttributeViewModelクラスのコンストラクタ
        /// </summary>
        /// <param name="searchConfiguration">検索条件情報</param>
        /// <param name="userControlText">テキスト属性画面ユーザーコントロール用のリストオブジェクト</param>
        public TextAttributeViewModel(SearchConfiguration searchConfiguration, List<UserControlTextAttribute> userControlText)
        {
            // Both references are kept as given, so rows added and values set here show up in the
            // caller's own objects.
            this.searchConfiguration = searchConfiguration;
            this.userControlText = userControlText;
        }

        /// <summary>
        /// ユーザーコントロールをユーザーコントロール用のリストに追加
        /// </summary>
        public void AddUserControl()
        {
            try
            {
                // Builds five rows with indexes 0 to 4. For example, i=2 gives TabIndex 13 and
                // Location (173, 114), so rows sit 26 pixels apart and tab order steps by 2.
                for (var i = 0; i < 5; i++)
                {
                    this.userControlText.Add(new UserControlTextAttribute(this){
                        TabIndex = 9 + 2 * i,
                        Location = new Point(173, 62 + 26 * i),
                        ControlIndex = i
                        }
                    );
                }
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// コントロールの表示値をクリアする
        /// </summary>
        /// <param name="indexNum">削除対象の条件指定番号</param>
        internal void Clear(int indexNum)
        {
            try
            {
                // Clear stores new plain objects rather than empty values. An out-of-range
                // indexNum throws here, so nothing is changed.
                searchConfiguration.Conditions.SpecifyAttribute[indexNum].Value = new Object();
                searchConfiguration.Conditions.SpecifyAttribute[indexNum].AdditionalValue = new Object();
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// コントロールの表示値を初期化する
        /// </summary>
        /// <param name="indexNum">削除対象の条件指定番号</param>
        internal void Initialize(int indexNum)
        {
            try
            {
                searchConfiguration.Conditions.SpecifyAttribute[indexNum].Value = string.Empty;
                // Unlike Clear, this sets an empty string and the ConstData.AllMatch.Index value.
                searchConfiguration.Conditions.SpecifyAttribute[indexNum].AdditionalValue = ConstData.AllMatch.Index;
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// 検索テキスト入力時のイベントハンドラ
        /// </summary>
        /// <param name="sender">テキストボックスのオブジェクト</param>
        /// <param name="rowIndex">検索行</param>
        public void TextBoxTextValueValidating(object sender, int rowIndex)
        {
            try
            {
                // A sender that is not a TextBox fails the cast and is ignored by the catch, so
                // nothing is stored or shown.
                var status = this.CheckAttributeTextValue(((TextBox)sender).Text);
                if (status)
                {
                    this.SetAttributeValue(((TextBox)sender).Text, rowIndex);
                }
                else
                {
                   // After the message, the box reverts to the last stored Value, so rejected text
                   // never reaches the conditions. Convert.ToString turns a null Value into an
                   // empty string.
                   new MessageBoxUtility().Show(Resources.InvalidValueError, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                   ((TextBox)sender).Text = Convert.ToString(this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value);
                }
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// 検索行に対応した検索情報の属性値をセット
        /// </summary>
        /// <param name="value">セット値</param>
        /// <param name="index">セット先検索行インデックス</param>
        public void SetAttributeValue(Object value, int index)
        {
            try
            {
                searchConfiguration.Conditions.SpecifyAttribute[index].Value = value;
            }
            catch
            {
                // 何もしない
            }
        }

        /// <summary>
        /// テキスト入力値のチェック
        /// </summary>
        /// <param name="text">入力値</param>
        /// <returns>問題がなければTrue、問題があればFalse</returns>
        public bool CheckAttributeTextValue(string text)
        {
            try
            {
                // A null text throws on Length and the catch returns false, so null is rejected
                // like over-long text.
                if (text.Length > maxTextLength)
                {
                     //文字数超過
                     return false;
                }

                //入力された文字列を1文字ずつ調べる
                foreach (char c in text)
                {
                    //制御文字の時はアラートを出す
                    if (char.IsControl(c))
                    {
                        // One control character, such as a tab or newline, rejects the whole text.
                        // An empty string passes both checks and returns true.
                        return false;
                    }
                }
            }
            catch
            {
                // 例外発生時はFalseを返す
                return false;
            }

            // 正常終了時はTrue、問題があればFalseを返す
            return true;
        }

        /// <summary>
        /// 検索行に対応した検索情報の追加属性値をセット
        /// </summary>
        /// <param name="value">セット値</param>
        /// <param name="index">セット先検索行インデックス</param>
        public void SetAttributeAdditionalValue(Object value, int index)
        {
            try
            {
                // Counterpart of SetAttributeValue for the second value of a row, the one
                // Initialize sets to ConstData.AllMatch.Index.
                searchConfiguration.Conditions.SpecifyAttribute[index].AdditionalValue = value;
            }
            catch
            {
                // 何もしない
            }
        }
    }
}
