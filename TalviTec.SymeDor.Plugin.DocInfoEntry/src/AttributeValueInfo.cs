/*
 * Integer codes for attribute types and for the ways a bool attribute can be set, plus label
 * arrays loaded from resources for drop-down lists. A type code is used as an index into
 * strAttributeType, so the order of the constants and the order of the array entries must stay the
 * same. Every label is read from Resources when the class is first used, except the first entry of
 * strBoolEnableEntry, which is written in the code.
 */
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    // 集計属性情報ＥＸ
    public class AttributeValueInfo
    {
        // 属性タイプ(int 型は定義が変更されているので注意が必要です)
        public const int ATTRIBUTE_TEXT = 0;            // テキスト型
        /// <summary>
        /// Each type code is also the index of its label in strAttributeType; for example, the
        /// label for ATTRIBUTE_DATE (2) is strAttributeType[2].
        /// </summary>
        public const int ATTRIBUTE_INT = 1;             // 整数型
        public const int ATTRIBUTE_DATE = 2;            // 日付型
        public const int ATTRIBUTE_LIST_TEXT = 3;       // リスト型(テキスト入力)
        public const int ATTRIBUTE_LIST_FIX = 4;        // リスト型(固定)
        public const int ATTRIBUTE_BOOL = 5;            // ブール型
        /// <summary>
        /// Equals the number of type codes (0 to 5) and the length of strAttributeType, so adding a
        /// type means adding a constant, adding an array entry and raising this count together.
        /// </summary>
        public const int N_ATTRIBUTE_SIZE = 6;         // 属性の数

        // ブール型の設定タイプ
        public const int ATTRIBUTE_BOOL_NULL = 0;       // 未入力可能
        public const int ATTRIBUTE_BOOL_ENABLE = 1;     // 未入力不可とする
        public const int ATTRIBUTE_BOOL_DISABLE = 2;    // 未入力可能

        // プルダウンメニューに表示する項目を定義
        public static string[] strAttributeType = new string[]
        {
            Resources.STRATTRIBUTETYPE_1, // テキスト型
            Resources.STRATTRIBUTETYPE_2, // 整数型
            Resources.STRATTRIBUTETYPE_3, // 日付型
            Resources.STRATTRIBUTETYPE_4, // リスト型(テキスト入力)
            Resources.STRATTRIBUTETYPE_5, // リスト型(固定)
            Resources.STRATTRIBUTETYPE_6  // ブール型
        };

        // はい／いいえ
        public static string[] strBoolYesNo = new string[]{
            Resources.STRBOOLYESNO_1, 
            Resources.STRBOOLYESNO_2
        };

        // 「○／レ」（未入力不可）
        public static string[] strBoolEnable = new string[]{
            Resources.STRBOOL_1, 
            Resources.STRBOOL_2
        };

        // 「なし／○／レ」（未入力可能）
        public static string[] strBoolEnableEntry = new string[]{
            "",
            Resources.STRBOOLENABLEENTRY_2, 
            Resources.STRBOOLENABLEENTRY_3
        };

        // 「属性名」
        public static readonly string strLabelAttributeName =Resources.STRLABELATTRIBUTENAME;
        // 属性値 
        public static readonly string strLabelAttributeValue = Resources.STRLABELATTRIBUTEVALUE;
    };
}
