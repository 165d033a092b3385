/*
 * Keeps the lower and upper bounds of numeric attribute conditions in
 * searchConfiguration.Conditions.SpecifyAttribute[rowIndex], with the lower bound in Value and the
 * upper bound in AdditionalValue. AddUserControl creates one UserControlNumberAttribute per
 * condition row and gives each one this view model and its row index. The two Validating methods
 * parse a text box and compare it with the other bound of the same row. They then store an int, or
 * an empty string for no limit. Every method swallows exceptions, so a bad row index leaves the
 * configuration unchanged without any message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 数値属性の条件入力（範囲の下限・上限）のビューモデル
    /// </summary>
    public class NumberAttributeViewModel
    {
        #region Private Parameters
        private SearchConfiguration searchConfiguration;
        private List<UserControlNumberAttribute> userControlNumber;
        private CheckTextValue checkTextValue = new CheckTextValue();
        #endregion Private Parameters

        #region Constructor
        public NumberAttributeViewModel(SearchConfiguration searchConfiguration, List<UserControlNumberAttribute> userControlNumber)
        {
            this.searchConfiguration = searchConfiguration;
            this.userControlNumber = userControlNumber;
        }
        #endregion Constructor

        /// <summary>
        /// 条件行ごとのユーザコントロールを作成する
        /// </summary>
        internal void AddUserControl()
        {
            try
            {
                // Rows stack down by ConstData.widthY and TabIndex steps by 2, so row 3 sits at
                // locationY + 3 * widthY with TabIndex userControlTabIndex + 6.
                for (int i = 0; i < ConstData.MaxConditionsNum; i++)
                {
                    this.userControlNumber.Add(new UserControlNumberAttribute(this)
                    {
                        Location = new Point(ConstData.userControlLocationX, ConstData.locationY + ConstData.widthY * i),
                        TabIndex = ConstData.userControlTabIndex + 2 * i,
                        IndexNum = i
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 条件値を初期化する（空は範囲の制限なし）
        /// </summary>
        internal void Initialize(int rowIndex)
        {
            try
            {
                // An empty string means no limit: validate compares bounds only when both are
                // ints, so after this any valid number is accepted in this row.
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = string.Empty;
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = string.Empty;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 条件値をクリアする
        /// </summary>
        internal void Clear(int rowIndex)
        {
            try
            {
                // A plain object is neither an int nor a string, so validate also skips the bound
                // comparison against it.
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = new object();
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = new object();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 数値に変換できるか確認する（空は制限なしとして可）
        /// </summary>
        public bool CheckAttributeNumberValueFormer(string text, ref int number, int rowIndex)
        {
            // The parsed value is written into number by CheckTextValue.CheckAttributeNumberValue.
            return this.checkTextValue.CheckAttributeNumberValue(text, ref number);
        }

        public void SetAttributeValue(object value, int rowIndex)
        {
            try
            {
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = value;
            }
            catch
            {
            }
        }

        public void SetAttributeAdditionalValue(object value, int rowIndex)
        {
            try
            {
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 下限値の入力確認。数値でないか上限値より大きい場合はメッセージを出し、前の値に戻す。
        /// </summary>
        public void TextBoxNumberValueFormerValidating(object sender, int rowIndex)
        {
            this.validate(sender as TextBox, rowIndex, true);
        }

        /// <summary>
        /// 上限値の入力確認。数値でないか下限値より小さい場合はメッセージを出し、前の値に戻す。
        /// </summary>
        public void TextBoxNumberValueLatterValidating(object sender, int rowIndex)
        {
            this.validate(sender as TextBox, rowIndex, false);
        }

        private void validate(TextBox textBox, int rowIndex, bool former)
        {
            // Any exception, such as a bad row index or a sender that is not a TextBox, is
            // swallowed and nothing is stored.
            try
            {
                AttributeInfos condition = this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex];
                // The bound to compare with: the upper bound when the lower one is being edited,
                // and the lower bound otherwise.
                object other = former ? condition.AdditionalValue : condition.Value;
                int number = 0;
                bool valid = this.CheckAttributeNumberValueFormer(textBox.Text, ref number, rowIndex);
                object value = string.IsNullOrEmpty(textBox.Text) ? (object)string.Empty : number;
                // Bounds are compared only when both are ints. For example, an upper bound of 10
                // and a lower input of 12 gives 12 <= 10, which is false, so the input is
                // rejected. Equal bounds pass.
                if (valid && value is int && other is int)
                {
                    valid = former ? number <= (int)other : (int)other <= number;
                }

                if (!valid)
                {
                    new MessageBoxUtility().Show(Resources.InvalidValueError, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    // The text box is reset to the stored value of the bound being edited, so the
                    // configuration keeps its previous value.
                    textBox.Text = Convert.ToString(former ? condition.Value : condition.AdditionalValue);
                }
                else if (former)
                {
                    this.SetAttributeValue(value, rowIndex);
                }
                else
                {
                    this.SetAttributeAdditionalValue(value, rowIndex);
                }
            }
            catch
            {
            }
        }
    }
}
