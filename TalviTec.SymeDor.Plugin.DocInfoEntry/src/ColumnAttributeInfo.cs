using System;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書の列情報属性値にタイプ文字列を割り当てる
    /// </summary>
    public class ColumnAttributeInfo
    {
        /// <summary>
        /// 自動
        /// </summary>
        public const int OCR_COLUMN_AUTO = 0;

        /// <summary>
        /// 横書き単段
        /// </summary>
        public const int OCR_COLUMN_HORIZONTAL_SINGLE = 1;

        /// <summary>
        /// 横書き多段
        /// </summary>
        public const int OCR_COLUMN_HORIZONTAL_MULTI = 2;

        /// <summary>
        /// 縦書き単段
        /// </summary>
        public const int OCR_COLUMN_VERTICAL_SINGLE = 3;

        /// <summary>
        /// 縦書き多段
        /// </summary>
        public const int OCR_COLUMN_VERTICAL_MULTI = 4;

        // letter writing direction attribute constant
        public static string[] strAttributeType =   {
				Properties.Resources.OCR_LETTERDIRECTION_AUTO,					// Common
				Properties.Resources.OCR_LETTERDIRECTION_SINGLEHOLIZONTAL,		// Horizontal Single
				Properties.Resources.OCR_LETTERDIRECTION_MULTIPLEHOLIZONTAL,	// Horizontal Multiple
				Properties.Resources.OCR_LETTERDIRECTION_SINGLEVERTICAL,		// Vertical Single
				Properties.Resources.OCR_LETTERDIRECTION_MULTIPLEVERTICAL		// Vertical Multiple
			};
    }
}
