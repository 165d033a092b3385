namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 検索・出力処理の状態
    /// </summary>
    internal class OutputStatus
    {
        /// <summary>
        /// 処理中かどうか
        /// </summary>
        public bool statusRunning;

        /// <summary>
        /// 中止が要求されたかどうか
        /// </summary>
        public bool cancelRequest;

        /// <summary>
        /// 処理できたファイル数
        /// </summary>
        public int successCount;

        /// <summary>
        /// 状態を初期化する
        /// </summary>
        public void InitStatus()
        {
            this.statusRunning = false;
            this.cancelRequest = false;
            this.successCount = 0;
        }
    }
}
