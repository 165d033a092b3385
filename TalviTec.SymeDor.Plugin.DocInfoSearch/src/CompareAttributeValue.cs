/*
 * Decides whether one document attribute value satisfies a search condition, choosing the
 * comparison by the attribute's value type. CompareMain reads the type code and extra value from
 * AttributeInfos and passes the raw target and condition objects to one private helper. The
 * helpers cover exact or partial text matching driven by the SearchConditions flags, an inclusive
 * integer range, an inclusive day range, and a boolean match. The text helpers first pass both
 * objects through CheckTextValue, which admits only strings. Most helpers report null, mistyped or
 * unparsable input as false, so non-matching and bad input look the same to callers, and the class
 * keeps no fields, so calls share no state.
 */
using System;
using System.Globalization;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 属性値を比較するクラス
    /// </summary>
    public class CompareAttributeValue
    {
        /// <summary>
        /// 属性値を比較処理を行う
        /// </summary>
        /// <param name="targetValue">比較対象となるドキュメント</param>
        /// <param name="attributeInfos">比較内容</param>
        /// <param name="searchConditions">検索条件</param>
        /// <returns>比較結果(true:ドキュメントが検索条件にマッチ、false:ドキュメントが検索条件にマッチしない</returns>
        public bool CompareMain(object targetValue, AttributeInfos attributeInfos, SearchConditions searchConditions)
        {
            //判定用変数
            bool result = false;

            // 属性情報[テキスト]の場合
            if (attributeInfos.Type == (int)DOCUMENT_ATTRIBUTE_VALUE_TYPE.DOCUMENT_ATTRIBUTE_VALUE_TYPE_STRING)
            {
                //テキスト完全一致
                if ((int)attributeInfos.AdditionalValue == 0)
                {
                    // AdditionalValue selects the text mode: 0 for exact and 1 for partial. The
                    // (int) cast unboxes it, so it must hold a boxed int or the cast throws, and
                    // CompareMain catches nothing.
                    result = this.textIsEqual(targetValue, attributeInfos.Value, searchConditions);
                }
                //テキスト部分一致
                else if ((int)attributeInfos.AdditionalValue == 1)
                {
                    // Any other AdditionalValue for a text attribute leaves result false, so the
                    // document does not match.
                    result = this.textIsContain(targetValue, attributeInfos.Value, searchConditions);
                }
            }
            // 属性情報[数値]の場合
            if (attributeInfos.Type == (int)DOCUMENT_ATTRIBUTE_VALUE_TYPE.DOCUMENT_ATTRIBUTE_VALUE_TYPE_INTEGER)
            {
                // For integers, Value is the lower bound and AdditionalValue the upper bound, both
                // inclusive; int32IsBetween turns an empty-string bound into an open end.
                result = this.int32IsBetween(targetValue, attributeInfos.Value, attributeInfos.AdditionalValue);
            }

            // 属性情報[日付]の場合
            if (attributeInfos.Type == (int)DOCUMENT_ATTRIBUTE_VALUE_TYPE.DOCUMENT_ATTRIBUTE_VALUE_TYPE_DATE)
            {
                // Dates use the same pair: Value is the first day and AdditionalValue the last day
                // of the range.
                result = this.dateBetween2Date(targetValue, attributeInfos.Value, attributeInfos.AdditionalValue);
            }

            // 属性情報[ブール値]の場合
            if (attributeInfos.Type == (int)DOCUMENT_ATTRIBUTE_VALUE_TYPE.DOCUMENT_ATTRIBUTE_VALUE_TYPE_BOOL)
            {
                // AdditionalValue is passed here, but BoolEqual only requires it to be non-null.
                result = this.BoolEqual(targetValue, attributeInfos.Value, attributeInfos.AdditionalValue);
            }

            // A type code matching none of the four branches returns false.
            return result;
        }

        /// <summary>
        /// テキストの完全一致比較を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="searchConditions">検索条件オブジェクト</param>
        /// <returns>判定結果(true:完全一致、false:完全一致しない)</returns>
        private bool textIsEqual(object targetValue, object value, SearchConditions searchConditions)
        {
            // boolResult accumulates: each enabled comparison below can only set it to true, so a
            // match under any one option is enough.
            bool compareResult = false;
            bool boolResult = false;
            string targetText = string.Empty;
            string compareText = string.Empty;
            try
            {
                //対象を文字列に変換できるかチェック
                compareResult = this.CheckTextValue(targetValue, value, out targetText, out compareText);
                // A null or non-string operand stops here with false, before any culture
                // comparison runs.
                if (!compareResult)
                {
                    return compareResult;
                }

                //大文字と小文字を区別しない
                if (searchConditions.IgnoreUpperLower)
                {
                    // string.Compare with ignoreCase true uses the current culture, so "Report"
                    // equals "REPORT" even when no other option is set.
                    if (string.Compare(targetText, compareText, true) == 0)
                    {
                        boolResult = true;
                    }
                }

                // One CompareInfo from the current culture serves every width- and
                // kana-insensitive comparison below, so results depend on the thread's culture.
                CompareInfo ci = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
                //半角と全角を区別しない
                if (searchConditions.IgnoreHalfDouble)
                {
                    // IgnoreWidth treats full-width and half-width forms as equal, so full-width
                    // "ＡＢＣ" matches "ABC"; case still counts in this test.
                    if (ci.Compare(targetText, compareText, CompareOptions.IgnoreWidth) == 0)
                    {
                        boolResult = true;
                    }

                    //大文字と小文字を区別しないにチェックされている
                    if (searchConditions.IgnoreUpperLower)
                    {
                        // ToLower also follows the current culture. Lowering both sides lets "ＡＢＣ"
                        // match "abc" when width and case are both ignored, which neither earlier
                        // single-option test accepts.
                        string up_compareText = compareText.ToLower();
                        string up_targetText = targetText.ToLower();

                        //より厳格性を上げるために、大文字と小文字を区別しない比較も行う
                        if (ci.Compare(up_targetText, up_compareText, CompareOptions.IgnoreWidth) == 0)
                        {
                            boolResult = true;
                        }
                    }
                    //ひらがなとカタカナを区別しない
                    if (searchConditions.IgnoreHiraganaKatakana)
                    {
                        //ひらがなは全てカタカナに変換する
                        string hitCompareText = Microsoft.VisualBasic.Strings.StrConv(compareText, Microsoft.VisualBasic.VbStrConv.Katakana, 0x411);
                        // Both sides become katakana before the width-insensitive compare, so
                        // hiragana in one value and half-width katakana in the other can still
                        // match.
                        string hitTargetText = Microsoft.VisualBasic.Strings.StrConv(targetText, Microsoft.VisualBasic.VbStrConv.Katakana, 0x411);

                        //より厳格性を上げるために、ひらがなとカタカナを区別しない比較も行う
                        if (ci.Compare(hitTargetText, hitCompareText, CompareOptions.IgnoreWidth) == 0)
                        {
                            boolResult = true;
                        }
                    }
                }

                //ひらがなとカタカナを区別しない
                if (searchConditions.IgnoreHiraganaKatakana)
                {
                    // IgnoreKanaType alone equates hiragana and katakana of the same sound on the
                    // unconverted texts; width and case still count here, and this runs whether or
                    // not width is ignored.
                    if (ci.Compare(targetText, compareText, CompareOptions.IgnoreKanaType) == 0)
                    {
                        boolResult = true;
                    }
                }

                //大文字と小文字を区別できるをチェックする
                if (!(searchConditions.IgnoreUpperLower) && !(searchConditions.IgnoreHalfDouble) && !(searchConditions.IgnoreHiraganaKatakana))
                {
                    // Only when all three options are off does ordinal, case-sensitive equality
                    // decide. It overwrites boolResult, which is still false here because every
                    // earlier test was skipped.
                    boolResult = string.Equals(targetText, compareText);
                }
            }
            catch
            {
                // An exception thrown part way returns whatever boolResult held when it occurred.
                return boolResult;
            }
            return boolResult;
        }

        /// <summary>
        /// テキストの部分一致比較を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="searchConditions">検索条件オブジェクト</param>
        /// <returns>判定結果(true:部分一致、false:部分一致しない)</returns>
        private bool textIsContain(object targetValue, object value, SearchConditions searchConditions)
        {
            // Mirrors textIsEqual with each equality test swapped for a substring search: a match
            // under any enabled option sets boolResult, and nothing later resets it.
            bool compareResult = false;
            bool boolResult = false;
            string targetText = string.Empty;
            string compareText = string.Empty;
            try
            {
                //対象を文字列に変換できるかチェック
                compareResult = this.CheckTextValue(targetValue, value, out targetText, out compareText);
                // Null or non-string operands give false here.
                if (!compareResult)
                {
                    return compareResult;
                }

                //大文字と小文字を区別しない
                if (searchConditions.IgnoreUpperLower)
                {
                    // OrdinalIgnoreCase folds case without culture-specific rules, unlike the
                    // culture-based case check in textIsEqual; "port" is found inside "REPORT".
                    if (targetText.IndexOf(compareText, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        boolResult = true;
                    }
                }

                CompareInfo ci = System.Globalization.CultureInfo.CurrentCulture.CompareInfo;
                //半角と全角を区別しない
                if (searchConditions.IgnoreHalfDouble)
                {
                    // CompareInfo.IndexOf returns -1 when nothing is found, so >= 0 means the
                    // condition occurs somewhere in the target; with IgnoreWidth, half-width "ABC"
                    // is found in full-width "ＸＡＢＣ".
                    if (ci.IndexOf(targetText, compareText, CompareOptions.IgnoreWidth) >= 0)
                    {
                        boolResult = true;
                    }

                    //大文字と小文字を区別しないにチェックされている
                    if (searchConditions.IgnoreUpperLower)
                    {
                        // Lowering both sides lets one search cross width and case differences
                        // together, so "abc" is found in "ＸＡＢＣ".
                        string up_compareText = compareText.ToLower();
                        string up_targetText = targetText.ToLower();

                        //より厳格性を上げるために、大文字と小文字を区別しない比較も行う
                        if (ci.IndexOf(up_targetText, up_compareText, CompareOptions.IgnoreWidth) >= 0)
                        {
                            boolResult = true;
                        }
                    }
                    //ひらがなとカタカナを区別しない
                    if (searchConditions.IgnoreHiraganaKatakana)
                    {
                        //ひらがなは全てカタカナに変換する
                        string hitCompareText = Microsoft.VisualBasic.Strings.StrConv(compareText, Microsoft.VisualBasic.VbStrConv.Katakana, 0x411);
                        // Converting both sides to katakana before the width-insensitive search
                        // lets a hiragana condition be found in katakana text of either width.
                        string hitTargetText = Microsoft.VisualBasic.Strings.StrConv(targetText, Microsoft.VisualBasic.VbStrConv.Katakana, 0x411);

                        //より厳格性を上げるために、ひらがなとカタカナを区別しない比較も行う
                        if (ci.IndexOf(hitTargetText, hitCompareText, CompareOptions.IgnoreWidth) >= 0)
                        {
                            boolResult = true;
                        }
                    }
                }

                //ひらがなとカタカナを区別しない
                if (searchConditions.IgnoreHiraganaKatakana)
                {
                    // Kana-insensitive search on the unconverted texts, still sensitive to width
                    // and case.
                    if (ci.IndexOf(targetText, compareText, CompareOptions.IgnoreKanaType) >= 0)
                    {
                        boolResult = true;
                    }
                }

                //大文字と小文字を区別できるをチェックする
                if (!(searchConditions.IgnoreUpperLower) && !(searchConditions.IgnoreHalfDouble) && !(searchConditions.IgnoreHiraganaKatakana))
                {
                    // string.Contains is ordinal and case-sensitive; as in textIsEqual, it decides
                    // alone only when every option is off.
                    boolResult = targetText.Contains(compareText);
                }
            }
            catch
            {
                return boolResult;
            }
            return boolResult;
        }

        /// <summary>
        /// オブジェクトの値をstring型に変換し、比較できるかどうかをチェックする
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="targetText">比較対象値(string型に変換済み)</param>
        /// <param name="compareText">検索条件(string型に変換済み)</param>
        /// <returns>判定結果(true:変換成功、false:変換失敗)</returns>
        public bool CheckTextValue(object targetValue, object value, out string targetText, out string compareText)
        {
            // Both outputs are reset first, so they are empty rather than null whenever false is
            // returned.
            targetText = string.Empty;
            compareText = string.Empty;
            try
            {
                if (targetValue == null || value == null)
                {
                    return false;
                }

                // Only actual string instances pass. A boxed number or date is rejected rather
                // than turned into text with ToString, so text matching applies only to text
                // values.
                if (targetValue is string)
                {
                    targetText = (string)targetValue;
                }
                else
                {
                    return false;
                }

                // The condition value is checked the same way; true needs both to be strings.
                if (value is string)
                {
                    compareText = (string)value;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // ステータスを設定
            return true;
        }

        /// <summary>
        /// 数値の範囲判定を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="additionalValue">範囲検索の上限値</param>
        /// <returns>判定結果(true:期間内の数値、false:期間内ではない数値)</returns>
        private bool int32IsBetween(object targetValue, object value, object additionalValue)
        {
            int targetInt = 0;
            int valueInt = 0;
            int additioanlValueInt = 0;

            try
            {
                // All three values are required. A null bound is rejected, even though an
                // empty-string bound is accepted below.
                if (targetValue == null || value == null || additionalValue == null)
                {
                    return false;
                }

                // 対象が整数でない場合、数値に変換ができないとエラー
                if (targetValue is int)
                {
                    targetInt = (int)targetValue;
                }
                else if (targetValue is string)
                {
                    // A string target is parsed with Int32.TryParse under the current culture, so
                    // " 42 " parses, but "4.2" or a number beyond the int range returns false.
                    if (!Int32.TryParse(targetValue as string, out targetInt))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                // 検索条件の方が整数でない場合、数値に変換ができない場合はどんな値でもOK
                if (value is string && String.Compare((string)value, String.Empty) == 0)
                {
                    // An empty-string lower bound becomes Int32.MinValue and so excludes nothing.
                    // A non-empty string such as "5" is not parsed and fails the int check below.
                    value = (int)Int32.MinValue;
                }
                if (additionalValue is string && String.Compare((string)additionalValue, String.Empty) == 0)
                {
                    // An empty upper bound likewise becomes Int32.MaxValue. With Value "" and
                    // AdditionalValue 10, a target of "7" matches and "12" does not.
                    additionalValue = (int)Int32.MaxValue;
                }

                if (value is int)
                {
                    valueInt = (int)value;
                }
                else
                {
                    return false;
                }

                if (additionalValue is int)
                {
                    additioanlValueInt = (int)additionalValue;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // 範囲を判定して結果を返す
            if (targetInt >= valueInt && targetInt <= additioanlValueInt)
            {
                // Both ends are inclusive, so bounds 3 and 3 match only 3, and a lower bound above
                // the upper bound matches nothing.
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 数値の完全一致判定を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <returns>判定結果(true:完全一致、false:完全一致ではない)</returns>
        public bool Int32IsEquals(object targetValue, object value)
        {
            // Converts the target as int32IsBetween does, but the condition must already be a
            // boxed int and has no empty-string wildcard; a target of "42" equals a condition of
            // 42.
            int targetInt = 0;
            int valueInt = 0;

            try
            {
                if (targetValue == null || value == null)
                {
                    return false;
                }

                // 対象が整数でない場合、数値に変換ができないとエラー
                if (targetValue is int)
                {
                    targetInt = (int)targetValue;
                }
                else if (targetValue is string)
                {
                    if (!Int32.TryParse(targetValue as string, out targetInt))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                if (value is int)
                {
                    valueInt = (int)value;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // 整数値の一致を判定して結果を返す
            if (targetInt == valueInt)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 日付の範囲判定を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="additionalValue">範囲検索の上限値</param>
        /// <returns>判定結果(true:期間内の日付、false:期間内ではない日付)</returns>
        private bool dateBetween2Date(object targetValue, object value, object additionalValue)
        {
            // Follows the range rules of int32IsBetween without the empty-string wildcard: both
            // bounds must be boxed DateTime values.
            DateTime targetDate;
            DateTime valueDate;
            DateTime additionalValueDate;

            try
            {
                if (targetValue == null || value == null || additionalValue == null)
                {
                    return false;
                }

                // 対象が日付でない場合、日付に変換ができないとエラー
                targetDate = DateTime.Today;
                if (targetValue is DateTime)
                {
                    targetDate = (DateTime)targetValue;
                }
                else if (targetValue is string)
                {
                    // A string target is parsed with DateTime.TryParse under the current culture,
                    // so the accepted formats and the day-month order depend on that culture.
                    if (!DateTime.TryParse(targetValue as string, out targetDate))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                if (value is DateTime)
                {
                    valueDate = (DateTime)value;
                }
                else
                {
                    return false;
                }

                if (additionalValue is DateTime)
                {
                    additionalValueDate = (DateTime)additionalValue;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // 時刻を抜いた形で、範囲を判定して結果を返す
            if (targetDate.Date >= valueDate.Date && targetDate.Date <= additionalValueDate.Date)
            {
                // Only the day parts are compared, so the time of day never matters: a target at
                // 23:59 on the last day of the range still matches, as does one at 00:00 on the
                // first day.
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 日付の完全一致判定を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <returns>判定結果(true:完全一致、false:完全一致ではない)</returns>
        public bool DateEquals(object targetValue, object value)
        {
            // Converts the values as dateBetween2Date does, then matches when target and condition
            // fall on the same calendar day, whatever their times.
            DateTime targetDate;
            DateTime valueDate;

            try
            {
                if (targetValue == null || value == null)
                {
                    return false;
                }

                // 対象が日付でない場合、日付に変換ができないとエラー
                targetDate = DateTime.Today;
                if (targetValue is DateTime)
                {
                    targetDate = (DateTime)targetValue;
                }
                else if (targetValue is string)
                {
                    if (!DateTime.TryParse(targetValue as string, out targetDate))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                if (value is DateTime)
                {
                    valueDate = (DateTime)value;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }

            //時刻を抜いた形で、比較判定を行う
            if (targetDate.Date == valueDate.Date)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// ブーリアンの比較判定を行う
        /// </summary>
        /// <param name="targetValue">比較対象値</param>
        /// <param name="value">検索条件</param>
        /// <param name="additionalValue">検索条件</param>
        /// <returns>判定結果(true:=、false:!=)</returns>
        public bool BoolEqual(object targetValue, object value, object additionalValue)
        {
            // Accepts a bool target, or a string equal to "true" or "false".
            bool targetBool = false;
            bool valueBool = false;

            try
            {
                // additionalValue takes part only in this null check.
                if (targetValue == null || value == null || additionalValue == null)
                {
                    return false;
                }

                // 対象がブーリアンでない場合、ブーリアンに変換ができないとエラー
                if (targetValue is bool)
                {
                    targetBool = (bool)targetValue;
                }
                else if (targetValue is string)
                {
                    // The comparison ignores case, so "TRUE" and "False" are accepted; anything
                    // else, such as "1" or "yes", returns false.
                    if (String.Compare(targetValue as string, "true", true) == 0)
                    {
                        targetBool = true;
                    }
                    else if (String.Compare(targetValue as string, "false", true) == 0)
                    {
                        targetBool = false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                // 値がブーリアンなら値を設定
                if (value is bool)
                {
                    valueBool = (bool)value;
                }
            }
            catch
            {
                return false;
            }

            // 一致を判定して結果を返す
            if (targetBool == valueBool)
            {
                // Returns true when the target and the condition hold the same bool, so a false
                // condition matches false targets.
                return true;
            }
            else
            {
                return false;
            }

        }

    }
}
