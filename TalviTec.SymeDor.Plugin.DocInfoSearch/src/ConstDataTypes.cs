/*
 * Enums used by the document-info search. Two of them take their values from constants defined
 * elsewhere, so a cast between an enum and its source constant keeps the value.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 定数クラス（列挙型）
    /// </summary>
    internal static partial class ConstData
    {
        /// <summary>
        /// 属性の種別（文書情報入力のユーザコンフィグ種別 UserConfigType* と同じ値）
        /// </summary>
        public enum AttributeEventType
        {
            /// <summary>
            /// Each member copies its UserConfigType constant, so a stored config type casts
            /// straight to this enum.
            /// </summary>
            Text = UserConfigTypeText,
            Number = UserConfigTypeInt,
            Date = UserConfigTypeDate,
            ListText = UserConfigTypeListText,
            ListFix = UserConfigTypeListFix,
            Bool = UserConfigTypeBool,
        }

        /// <summary>
        /// 文字一致方法（SearchConditions.MatchAll / MatchAny と同じ値）
        /// </summary>
        public enum OperatorGroup
        {
            /// <summary>
            /// Casting the radio-button choice to int yields the SearchConditions match value
            /// directly.
            /// </summary>
            And = SearchConditions.MatchAll,
            Or = SearchConditions.MatchAny,
        }

        /// <summary>
        /// テーブルの表示・出力項目（ColumnElement の並び順）
        /// </summary>
        public enum ColumnInfo
        {
            /// <summary>
            /// Implicit values run from FileName = 0 to FolderPath = 15, so inserting a member
            /// shifts every later index.
            /// </summary>
            FileName,
            DocumentType,
            AttributeInfo,
            FileSize,
            FileType,
            LastUpdateDate,
            CreationDate,
            LastAccessDate,
            Pages,
            Title,
            Subtitle,
            Author,
            Keyword,
            Comment,
            FilePath,
            FolderPath,
        }
    }
}
