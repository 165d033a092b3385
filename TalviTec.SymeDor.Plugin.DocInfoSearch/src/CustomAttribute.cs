namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Holds one named document attribute; Type is one of the TYPE_ constants and says how Value is
    /// to be read.
    /// </summary>
    public class CustomAttribute
    {
        /// <summary>
        /// int型
        /// </summary>
        public const int TYPE_INT = 0;
        /// <summary>
        /// テキスト
        /// </summary>
        public const int TYPE_TEXT = 1;
        /// <summary>
        /// DateTime型
        /// </summary>
        public const int TYPE_DATE = 2;
        /// <summary>
        /// bool型
        /// </summary>
        public const int TYPE_BOOL = 3;
        /// <summary>
        /// 不明（データに型がない場合）
        /// </summary>
        public const int TYPE_OTHER = 4;

        /// <summary>
		/// PDFのテキストデータ型
		/// </summary>
		public const int TYPE_PDFTEXT = 5;

		/// <summary>
		/// 属性名
		/// </summary>
		public string Name
		{ get; set; }
		/// <summary>
		/// 属性型
		/// </summary>
		public int Type
		{ get; set; }
		/// <summary>
		/// 属性値
		/// </summary>
		public object Value
		{ get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CustomAttribute()
        {
            // A new attribute starts as TYPE_OTHER with a non-null placeholder Value, so code
            // reading Value needs no null check for default-built instances.
            Name = string.Empty;
            Type = TYPE_OTHER;
            Value = new object();
        }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CustomAttribute(string Name, int Type, object Value)
		{
			// This constructor stores the arguments as given and checks neither Type against the
			// TYPE_ constants nor nulls.
			this.Name = Name;
			this.Type = Type;
			this.Value = Value;
		}

	}
}
