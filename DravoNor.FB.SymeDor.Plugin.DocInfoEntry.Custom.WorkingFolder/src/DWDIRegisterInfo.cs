/*
 * Groups registry key paths and the names of entries read under them as static strings and
 * constants; the struct holds no instance data.
 */
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
	internal struct DWDIRegisterInfo
	{
		/// <summary>
		/// Same path as WebAPIKey, but static readonly rather than const, so callers read it at run
		/// time instead of having it copied in.
		/// </summary>
		public static readonly string subKey = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\ExtDWDI";
		/// <summary>
		/// Parent key of subKey.
		/// </summary>
		public static readonly string subKey_dwdi = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry";
		public const string WebAPIKey = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\ExtDWDI";
		public const string Server = @"SERVER";
		public const string ExtForThumbnailDoc = @"ExtForThumbnailDoc";
		public const string WfsUserInfoKey = @"SOFTWARE\DRAVONOR\SymeDor Document Information Entry\Settings\WFS";
        public const string MinIntervalItem = @"MinInterval";
        public const string AutoUpdate = @"AutoUpdate";
        public const string AutoUpdateInterval = @"Interval";
        public const string WorkwithMultifunctionDevice = @"WorkwithMultifunctionDevice";
        public const string IntervalModule = @"IntervalModule";
        public const string MaxSizeOfFileUpload = @"MaxSizeOfFileUpload";

	}
}
