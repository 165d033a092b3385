namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Assigning type to OCR format attribute value of document
    /// </summary>
    public class FromAttributeInfo
    {
        // Lines, space, table
        public const int OCR_FORM_AUTO = 0;

        // Table
        public const int OCR_FORM_TABLE = 1;

        // Writing on lines, lines, paragraph
        public const int OCR_FORM_WRITING = 2;

        //plain text ocr form attribute constant
        public static string[] strAttributeType = {
			Properties.Resources.OCR_DOCTYPE_AUTO,
			Properties.Resources.OCR_DOCTYPE_SINGLECOLUMN,
			Properties.Resources.OCR_DOCTYPE_PLAINTEXT
		};
    }
}
