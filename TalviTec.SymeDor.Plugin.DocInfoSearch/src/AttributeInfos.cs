namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Class of attributeInfo
    /// </summary>
    [XmlType("AttributeInfo")]
    public class AttributeInfos
    {
        /// <summary>
        /// <int>type</int>
        /// </summary>
        public const int TypeInt = 0;

        /// <summary>
        /// <text>type</text>
        /// </summary>
        public const int TypeText = 1;

        /// <summary>
        /// <date>type</date>
        /// </summary>
        public const int TypeDate = 2;

        /// <summary>
        /// <bool>type</bool>
        /// </summary>
        public const int TypeBool = 3;

        /// <summary>
        /// <other>type</other>
        /// </summary>
        public const int TypeOther = 4;

        /// <summary>
        /// pdf text type
        /// </summary>
        public const int TypePdfText = 5;

        /// <summary>
        /// Gets or sets attribute name
        /// </summary>
        [XmlElement(ElementName = "StrAttributeName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets attribute type
        /// </summary>
        [XmlElement(ElementName = "IAttributeType")]
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets value
        /// </summary>
        [XmlElement(ElementName = "ObjAttributeValue")]
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets additional value
        /// </summary>
        public object AdditionalValue { get; set; }

        /// <summary>
        /// Initializes new instance of the AttributeInfos class.
        /// </summary>
        public AttributeInfos()
        {
            // Type starts as TypeOther and Value/AdditionalValue as plain placeholder objects,
            // meaning "no condition set".
            this.Name = string.Empty;
            this.Type = TypeOther; // default value
            this.Value = new object();
            this.AdditionalValue = new object();
        }

        /// <summary>
        /// Initializes a new instance of the AttributeInfos class.
        /// </summary>
        /// <param name="previous">AttributeInfos</param>
        public AttributeInfos(AttributeInfos previous)
        {
            // The copy is shallow: Value and AdditionalValue are shared with the source, so a
            // mutable value changed through one is seen by both.
            this.Name = previous.Name;
            this.Type = previous.Type;
            this.Value = previous.Value;
            this.AdditionalValue = previous.AdditionalValue;
        }
    }
}
