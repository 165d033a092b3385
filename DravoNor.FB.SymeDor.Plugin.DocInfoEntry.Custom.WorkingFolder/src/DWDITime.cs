namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// 時刻に関する定数を保持します。
    /// </summary>
    public struct DWDITime
    {
        /// <summary>
        /// 1 秒あたりのミリ秒数を示します。
        /// </summary>
        public const int MillisecondsPerSecond = 1000;

        /// <summary>
        /// 1 分あたりの秒数を示します。
        /// </summary>
        public const int SecondsPerMinute = 60;
    }
}
