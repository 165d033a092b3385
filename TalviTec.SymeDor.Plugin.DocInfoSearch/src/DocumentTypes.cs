using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Declare the content of document types.xml
    /// </summary>
    [XmlType("DocType")]
    public class DocumentTypes
    {
        // the name of document type
        [XmlElement(ElementName = "StrDocTypeName")]
        public string DocumentTypeName { get; set; }

        /// <summary>
        /// The list is serialized under the element name "ai" in the document types file.
        /// </summary>
        [XmlArray(ElementName = "ai")]
        public List<AttributeInfos> AttributeInfo;

        public DocumentTypes()
        {
            DocumentTypeName = String.Empty;
            // Created empty so a file entry without attribute items still yields a usable list.
            AttributeInfo = new List<AttributeInfos>();
        }
    }
}
