/*
 * Range checks that decide whether a text or date value falls outside the limits held in
 * DataLimitValue, with one method per data type. Every check returns true when the value is out of
 * range or cannot be converted, and false otherwise. A null or empty string, or a null date,
 * therefore counts as within range. Both overloads of IsLimitXdwapiDateTime apply the same MinDate
 * and MaxDate bounds.
 */
using System;
using System.Globalization;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// DWDIのデータ制限値決め打ちクラス
    /// </summary>
    public static class CCommonLimits
    {
        /// <summary>
        /// XDW_DATA_TYPE_INT32の範囲を確認する
        /// </summary>
        /// <param name="target">確認対象</param>
        /// <returns>範囲内：false</returns>
        public static bool IsLimitInt32( string target )
        {
            // Stays false for null or empty input, which is treated as in range.
            bool bl = false;

            if ( !string.IsNullOrEmpty( target ) )
            {
                int i = 0;

                // 変換できなければ
                // XDW_DATA_TYPE_INT32型ではないと判断する
                if ( !int.TryParse( target, NumberStyles.Currency, CultureInfo.CurrentCulture, out i ) )
                {
                    // Parsing uses the Currency style and the current culture, so in a culture
                    // with comma grouping "1,234" is accepted. "2147483648" overflows Int32 and
                    // "abc" does not parse, and both land here.
                    bl = true;
                }
            }

            return bl;
        }

        /// <summary>
        /// XDW_DATA_TYPE_STRING_TEXTの範囲を確認する
        /// </summary>
        /// <param name="target">確認対象</param>
        /// <returns>範囲内：false</returns>
        public static bool IsLimitStringText( string target )
        {
            bool bl = false;

            if ( !string.IsNullOrEmpty( target ) )
            {
                // With MaxLengthText at 255, a 255-character string passes and 256 fails; Length
                // counts UTF-16 code units, not displayed characters.
                if ( target.Length > CCommonLimits.DataLimitValue.MaxLengthText )
                {
                    bl = true;
                }
            }

            return bl;
        }

        /// <summary>
        /// XDW_DATA_TYPE_STRING_LISTの範囲を確認する
        /// </summary>
        /// <param name="target">確認対象</param>
        /// <returns>範囲内：false</returns>
        public static bool IsLimitStringList( string target )
        {
            bool bl = false;

            if ( !string.IsNullOrEmpty( target ) )
            {
                // With MaxLengthList at 20, a 20-character entry passes and 21 fails.
                if ( target.Length > CCommonLimits.DataLimitValue.MaxLengthList )
                {
                    bl = true;
                }
            }

            return bl;
        }

        /// <summary>
        /// XDW_DATA_TYPE_DATE_TIMEの範囲を確認する
        /// </summary>
        /// <param name="target">確認対象</param>
        /// <returns>範囲内：false</returns>
        public static bool IsLimitXdwapiDateTime( string target )
        {
            bool bl = false;

            if ( !string.IsNullOrEmpty( target ) )
            {
                DateTime dt = DateTime.Now;

                // 変換できなければ
                // XDW_DATA_TYPE_DATE_TIME型ではないと判断する
                if ( DateTime.TryParse( target, out dt ) )
                {
                    // Both bounds are inclusive, so a value equal to MinDate or MaxDate passes.
                    // DateTime comparison uses ticks only, so the Kind of the parsed value does
                    // not matter.
                    if ( dt < CCommonLimits.DataLimitValue.MinDate || dt > CCommonLimits.DataLimitValue.MaxDate )
                    {
                        bl = true;
                    }
                }
                else
                {
                    // Text that DateTime.TryParse cannot read under the current culture counts as
                    // out of range, unlike the empty string.
                    bl = true;
                }
            }

            return bl;
        }

        /// <summary>
        /// XDW_DATA_TYPE_DATE_TIMEの範囲を確認する
        /// </summary>
        /// <param name="target">確認対象</param>
        /// <returns>範囲内：false</returns>
        public static bool IsLimitXdwapiDateTime( DateTime? target )
        {
            bool bl = false;

            // A null date is treated as in range, matching the empty-string case of the string
            // overload.
            if ( target.HasValue )
            {
                DateTime dt = target.Value;
                if ( dt < CCommonLimits.DataLimitValue.MinDate || dt > CCommonLimits.DataLimitValue.MaxDate )
                {
                    bl = true;
                }
            }

            return bl;
        }

        /// <summary>
        /// XDW_DATA_TYPE データ制限値クラス
        /// </summary>
        public static class DataLimitValue
        {
            /// <summary>XDW_DATA_TYPE_DATE_TIME最小値</summary>
            public static DateTime MinDate = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Local );
            /// <summary>XDW_DATA_TYPE_DATE_TIME最大値</summary>
            public static DateTime MaxDate = new DateTime( 2036, 2, 6, 0, 0, 0, DateTimeKind.Local );
            /// <summary>XDW_DATA_TYPE_STRING_TEXT制限文字数</summary>
            public static int MaxLengthText = 255;
            /// <summary>XDW_DATA_TYPE_STRING_LIST制限文字数</summary>
            public static int MaxLengthList = 20;
        }
    }
}
