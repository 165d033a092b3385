namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 文書の属性の型(CustomAttribute の TYPE_* と同じ値)
    /// </summary>
    public enum DIEAttrType
    {
        /// <summary>整数</summary>
        IntegerValue = CustomAttribute.TYPE_INT,
        /// <summary>テキスト</summary>
        OtherValue = CustomAttribute.TYPE_TEXT,
        /// <summary>日付</summary>
        DateValue = CustomAttribute.TYPE_DATE,
        /// <summary>ブール</summary>
        BooleanValue = CustomAttribute.TYPE_BOOL,
        /// <summary>型のない値</summary>
        UnknownValue = CustomAttribute.TYPE_OTHER,
        /// <summary>PDFのテキスト(PDFから読んだ属性の型)</summary>
        StringValue = CustomAttribute.TYPE_PDFTEXT,
    }

    /// <summary>
    /// 検索条件の属性の型(条件の Type は UserConfiguration.AttributeTypes の値: AttributeInfos の TypeInt/TypeText/TypeDate/TypeBool)
    /// </summary>
    public enum DOCUMENT_ATTRIBUTE_VALUE_TYPE
    {
        /// <summary>テキスト</summary>
        DOCUMENT_ATTRIBUTE_VALUE_TYPE_STRING = 1,
        /// <summary>整数</summary>
        DOCUMENT_ATTRIBUTE_VALUE_TYPE_INTEGER = 0,
        /// <summary>日付</summary>
        DOCUMENT_ATTRIBUTE_VALUE_TYPE_DATE = 2,
        /// <summary>ブール</summary>
        DOCUMENT_ATTRIBUTE_VALUE_TYPE_BOOL = 3,
    }
}
