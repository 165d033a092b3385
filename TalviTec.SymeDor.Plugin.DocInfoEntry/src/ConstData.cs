using System;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Constant Value
    /// </summary>
    static class ConstData
    {
        //=============================================================
        // SymeDor Document Information Entry product name
        // It is a root of the SymeDor Document Information Entry folder in C:\Users\User_name\AppData\Local.
        public static String COMPANY_NAME    = "DRAVONOR";
        public static String PRODUCT_NAME    = "SymeDor Document Information Entry";
        /// <summary>
        /// Per-user data root; every other path below hangs off it, so changing PRODUCT_NAME moves
        /// all temp, log, config and backup locations at once.
        /// </summary>
        public static String ProductPath     = Utility.GetCurAppdataFolderPath(PRODUCT_NAME);      //-> ...\SymeDor Document Information Entry
        /// <summary>
        /// PreView, OCR and CSV sit under Temp, so clearing Temp removes all three together.
        /// </summary>
        public static String TempPath        = Utility.PathCombine(ProductPath, "Temp");           //-> ...\SymeDor Document Information Entry\Temp
        public static String PreViewPath     = Utility.PathCombine(TempPath, "PreView");           //-> ...\SymeDor Document Information Entry\Temp\PreView
        public static String OCRPath         = Utility.PathCombine(TempPath, "OCR");               //-> ...\SymeDor Document Information Entry\Temp\OCR
        public static String LogPath         = Utility.PathCombine(ProductPath, "Logs");           //-> ...\SymeDor Document Information Entry\Logs
        /// <summary>
        /// User settings file lives directly in the product root, not under Temp.
        /// </summary>
        public static String UserConfigPath  = Utility.PathCombine(ProductPath, "dwdiini.xml");    //-> ...\SymeDor Document Information Entry\dwdiini.xml
        public static String CsvPath         = Utility.PathCombine(TempPath, "CSV");               //-> ...\SymeDor Document Information Entry\Temp\CSV
        public static String BackupFilePath  = Utility.PathCombine(ProductPath, "Backup");         //-> ...\SymeDor Document Information Entry\Backup

        // SymeDor Document Information Entry Registry path
        //    HKEY_CURRENT_USER\SOFTWARE\DRAVONOR\SymeDor Document Information Entry
        //    HKEY_CURRENT_USER\SOFTWARE\TalviTec\MPM3
        public static String ProductKey      = String.Format(@"{0}\{1}\{2}", "SOFTWARE", COMPANY_NAME, PRODUCT_NAME);
        /// <summary>
        /// Two registry locations are kept for the same product name under different vendor
        /// folders; code reading SymeDor settings may need to try both.
        /// </summary>
        public static String ProductDWKey    = String.Format(@"{0}\{1}\{2}", "SOFTWARE", "DRAVONOR",   "MPM3");
        public static String ProductDWKey_FX = String.Format(@"{0}\{1}\{2}", "SOFTWARE", "TalviTec",  "MPM3");

        /// <summary>
        /// Compared as a dotted version string, so "9.0.2" is the lowest accepted release.
        /// </summary>
        public static string SupportedVersionMin = "9.0.2";

        public static string CsvExtension = ".csv";
    }
}
