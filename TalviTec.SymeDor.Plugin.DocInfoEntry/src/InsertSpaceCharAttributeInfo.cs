namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Assigning values to the space character insertion attribute of the document
    /// </summary>
    public class InsertSpaceCharAttributeInfo
    {
        /// <summary>
        /// Do not insert space characters
        /// </summary>
        public const int DEFAULT_NOTINSERTSPACECHAR = 0;

        /// <summary>
        /// Insert space characters
        /// </summary>
        public const int INSERTSPACECHAR = 1;
    }
}
