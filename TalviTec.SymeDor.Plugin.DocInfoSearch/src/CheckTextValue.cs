namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// check text value
    /// </summary>
    internal class CheckTextValue
    {
        /// <summary>
        /// max text length
        /// </summary>
        public const int maxTextLength = 255;

        /// <summary>
        /// Initializes CheckTextValue
        /// </summary>
        public CheckTextValue()
        {
        }

        /// <summary>
        /// Function name：テキスト属性値チェック
        /// Overview      ：テキスト属性値に制御文字が入っているかどうか
        /// </summary>
        /// <param name="text">
        /// 検査対象の文字列
        /// </param>
        /// <returns>
        /// 制御文字がなければtrue
        /// </returns>
        public bool CheckAttributeTextValue(string text)
        {
            // A null text throws on Length and lands in the catch, so null is reported as invalid.
            try
            {
                string str = text;

                for (int i = 0; i < str.Length; i++)
                {
                    // Any control character, including tab, CR and LF, rejects the whole value.
                    if (char.IsControl(str[i]) == true)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Function name：TextBoxNumberValue_Validating
        /// Overview      ：Preconversion
        /// </summary>
        /// <param name="text">string</param>
        ///
        /// <returns>bool</returns>
        public bool TextBoxNumberValueValidating(string text)
        {
            try
            {
                // An empty number field is accepted, meaning the condition is left unset rather
                // than an error.
                if (string.IsNullOrEmpty(text))
                {
                    return true;
                }

                int tempInt = 0;
                
                // The parsed value is discarded; only whether the text fits in an int matters
                // here, so "2147483648" or "1.5" is rejected.
                if (this.CheckAttributeNumberValue(text, ref tempInt))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Function name：Attribute number check
        /// Overview      ：Whether the value of the attribute number is correct
        /// </summary>
        /// <param name="formerText">Attribute number before conversion</param>
        /// <param name="convertedValue">Attribute number after conversion</param>
        ///
        /// <returns>valid：correct; invalid：incorrect</returns>
        public bool CheckAttributeNumberValue(string formerText, ref int convertedValue)
        {
            try
            {
                // Empty input counts as valid and leaves convertedValue unchanged, so callers
                // cannot tell empty from a parsed value by the result alone.
                if (string.IsNullOrEmpty(formerText))
                {
                    return true;
                }

                // TryParse uses the current culture, and on failure sets convertedValue to 0
                // before false is returned.
                if (int.TryParse(formerText, out convertedValue))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }
    }
}
