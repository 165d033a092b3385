namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Assigning strings for type attribute values of the document half size characters
    /// </summary>
    public class HalfSizeCharAttributeInfo
    {
        /// <summary>
        /// Do not deal half-size characters
        /// </summary>
        public const int NOT_HALFSIZECHAR = 0;

        /// <summary>
        /// Deal with half-size characters
        /// </summary>
        public const int DEFAULT_HALFSIZECHAR = 1;
    }
}
