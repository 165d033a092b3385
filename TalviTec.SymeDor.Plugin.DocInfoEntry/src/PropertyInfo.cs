namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書の属性1件(属性名、属性の型、属性値)
    /// </summary>
    public class PropertyInfo
    {
        /// <summary>属性名</summary>
        public string PropName { get; set; }

        /// <summary>属性の型(<see cref="PropType"/> の値)</summary>
        public int PropType { get; set; }

        /// <summary>属性値</summary>
        public object PropValue { get; set; }
    }

    /// <summary>
    /// 文書の属性の型(文書から読み書きする型コード)
    /// </summary>
    public enum PropType
    {
        /// <summary>整数</summary>
        Number = 0,
        /// <summary>テキスト</summary>
        Text = 1,
        /// <summary>日付</summary>
        Date = 2,
        /// <summary>はい／いいえ</summary>
        YN = 3,
        /// <summary>型のない文言</summary>
        Wording = 4,
        /// <summary>PDFのテキスト</summary>
        PDFText = 5,
    }

    /// <summary>
    /// PDFキーワードに書かれた属性の型(<see cref="PropType"/> と同じ値)
    /// </summary>
    public enum PdfProperty
    {
        /// <summary>型なし</summary>
        PROP_NONE = -1,
        /// <summary>整数</summary>
        PROP_INT = PropType.Number,
        /// <summary>テキスト</summary>
        PROP_STRING = PropType.Text,
        /// <summary>日付</summary>
        PROP_DATE = PropType.Date,
        /// <summary>ブール</summary>
        PROP_BOOL = PropType.YN,
    }

    /// <summary>
    /// 文書の種類の属性の型(<see cref="AttributeValueInfo"/> の ATTRIBUTE_* と同じ値)
    /// </summary>
    public enum AttrType
    {
        /// <summary>テキスト型</summary>
        Text = AttributeValueInfo.ATTRIBUTE_TEXT,
        /// <summary>整数型</summary>
        Number = AttributeValueInfo.ATTRIBUTE_INT,
        /// <summary>日付型</summary>
        Date = AttributeValueInfo.ATTRIBUTE_DATE,
        /// <summary>リスト型(テキスト入力)</summary>
        FreeList = AttributeValueInfo.ATTRIBUTE_LIST_TEXT,
        /// <summary>リスト型(固定)</summary>
        SelectionList = AttributeValueInfo.ATTRIBUTE_LIST_FIX,
        /// <summary>ブール型</summary>
        YN = AttributeValueInfo.ATTRIBUTE_BOOL,
    }

    /// <summary>
    /// PDF文書の属性の型(<see cref="PropType"/> と同じ値)
    /// </summary>
    public static class AttributeType
    {
        /// <summary>整数</summary>
        public const int INT = (int)DocInfoEntry.PropType.Number;
        /// <summary>テキスト</summary>
        public const int STRING_CONTENTS = (int)DocInfoEntry.PropType.Text;
        /// <summary>日付</summary>
        public const int DATE = (int)DocInfoEntry.PropType.Date;
        /// <summary>ブール</summary>
        public const int BOOL = (int)DocInfoEntry.PropType.YN;
        /// <summary>型のない値</summary>
        public const int DOUBLE = (int)DocInfoEntry.PropType.Wording;
        /// <summary>PDFのテキスト(PDFから読んだ属性の型)</summary>
        public const int STRING = (int)DocInfoEntry.PropType.PDFText;
    }

    /// <summary>
    /// 文書を開くときのアクセス種別
    /// </summary>
    public static class OpenType
    {
        /// <summary>指定なし</summary>
        public const int none = 0;
    }

    /// <summary>
    /// COM のエラーコード
    /// </summary>
    public static class ComErrDefine
    {
        /// <summary>アクセスが拒否されました (0x80070005)</summary>
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);
    }
}
