/*
 * Plain data holders for a registration result, a workflow server destination and a tray
 * destination, plus a helper that turns a time into Unix seconds. WFInformation and
 * TrayInformation each have a copy constructor that copies every property. Their properties are
 * only strings and a bool, so a copy shares no changeable state with its source.
 */
using System;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    class RegistrationInfo
    {
        /// <summary>
        /// Every string starts as empty rather than null, so code reading a new instance can check
        /// its length or join it to other text without a null check.
        /// </summary>
        public RegistrationInfo()
        {
            this.OutputFolderPath = string.Empty;
            this.Result = string.Empty;
            this.fileName = string.Empty;
            this.errorType = string.Empty;
            this.errorMsg = string.Empty;
        }

        public string OutputFolderPath { get; set; }

        public string Result { get; set; }

        public string fileName { get; set; }
        public string errorType{ get; set; }
        public string errorMsg { get; set; }

    }

    public class WFInformation
    {
        public WFInformation()

        {
            this.ServerURL = string.Empty;
            this.CabinetID = string.Empty;
            this.FolderID = string.Empty;
            this.WebAddress = string.Empty;
            this.IsEfsmPublicDrawer = false;
        }

        /// <summary>
        /// wfInfo must not be null, because its properties are read directly.
        /// </summary>
        public WFInformation(WFInformation wfInfo)

        {
            this.ServerURL = wfInfo.ServerURL;
            this.CabinetID = wfInfo.CabinetID;
            this.FolderID = wfInfo.FolderID;
            this.WebAddress = wfInfo.WebAddress;
            this.IsEfsmPublicDrawer = wfInfo.IsEfsmPublicDrawer;
        }

        public string ServerURL { get; set; }
        public string CabinetID { get; set; }
        public string FolderID { get; set; }
        public string WebAddress { get; set; }
        public bool IsEfsmPublicDrawer { get; set; }
    }

    public class TrayInformation
    {
        public TrayInformation()
        {
            this.TrayID = string.Empty;
            this.Name = string.Empty;
        }

        /// <summary>
        /// srcTray must not be null, because its properties are read directly.
        /// </summary>
        public TrayInformation(TrayInformation srcTray)
        {
            this.TrayID = srcTray.TrayID;
            this.Name = srcTray.Name;
        }

        public string TrayID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// UnixTime計算
    /// </summary>
    public static class UnixTime
    {
        /// <summary>
        /// UNIXエポック(1970/01/01 00:00:00 UTC)
        /// </summary>
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// UNIX時間を現在日時取得します
        /// </summary>
        public static long Now()
        {
            // DateTime.UtcNow already has Utc kind, so the ToUniversalTime call inside
            // FromDateTime leaves it unchanged.
            return FromDateTime(DateTime.UtcNow);
        }
        /// <summary>
        /// UNIX時間を指定日時から取得します
        /// </summary>
        public static long FromDateTime(DateTime dateTime)
        {
            // ToUniversalTime treats a value of Unspecified kind as local time. The cast to long
            // drops fractional seconds toward zero, so a time 1.9 s after the epoch gives 1, and a
            // time 0.5 s before it gives 0.
            return (long)(dateTime.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
        }
    }
}
