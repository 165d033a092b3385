namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Assigning type strings to the OCR language attribute values of the document
    /// </summary>
    public class LanguageAttributeInfo
    {
        // English
        public const int OCR_LANGUAGES_ENG = 2;

        // French
        public const int OCR_LANGUAGES_FR = 4;

        // Simplified Chinese
        public const int OCR_LANGUAGES_SC = 8;

        // Traditional Chinese
        public const int OCR_LANGUAGES_TC = 16;

        // Thai
        public const int OCR_LANGUAGES_THA = 32;

        // Japanese
        public const int OCR_LANGUAGES_JPN = 64;

        // Korean
        public const int OCR_LANGUAGES_KOR = 128;

        // Vietnamese
        public const int OCR_LANGUAGES_VIETNAM = 256;

        // Indonesian
        public const int OCR_LANGUAGES_INDONESIA = 512;

        // Malay
        public const int OCR_LANGUAGES_MALAY = 1024;

        // Tagalog
        public const int OCR_LANGUAGES_TAGALOG = 2048;

        // language attribute display strings
        public static string[] strAttributeType = {
			Properties.Resources.OCR_LANGUAGES_JP,
			Properties.Resources.OCR_LANGUAGES_ENG,
			Properties.Resources.OCR_LANGUAGES_KOR,
			Properties.Resources.OCR_LANGUAGES_SC,
			Properties.Resources.OCR_LANGUAGES_TC,
			Properties.Resources.OCR_LANGUAGES_THAI,
			Properties.Resources.OCR_LANGUAGES_VIETNAM,
			Properties.Resources.OCR_LANGUAGES_INDONESIAN,
			Properties.Resources.OCR_LANGUAGES_MALAY,
			Properties.Resources.OCR_LANGUAGES_TAGALOG
		};
    }
}
