using System.Collections.Generic;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Reads the document type and the non-reserved properties of a PDF file; the reading itself is
    /// done by the base class.
    /// </summary>
    class PdfDocumentAttribute : DocumentAttribute
    {
        public PdfDocumentAttribute()
        {
            DocumentAttributes = new List<PropertyInfo>();
        }

        /// <summary>
        /// Parses the document attributes of the specified pdf document file. 
        /// </summary>
        public bool PickOut(ref string documentTypeName, ref List<PropertyInfo> properties)
        {
            // The document type is read first, and on failure the properties are never read.
            if (!pickOutDocumentType(ref documentTypeName))
            {
                return false;
            }

            // Properties whose names are in the reserved list are passed to the base reader so it
            // can tell them apart from typed keyword properties.
            if (!pickOutAttributes(ref properties, reservedProperties))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Property list for reserved by Pdf Document.
        /// </summary>
        private static List<string> reservedProperties = new List<string>()
        {
            "Author", "Title", "Creator", "Subject", "CreationDate",
            "ModDate", "Keywords", "Producer", "Trapped"
        };
    }
}
