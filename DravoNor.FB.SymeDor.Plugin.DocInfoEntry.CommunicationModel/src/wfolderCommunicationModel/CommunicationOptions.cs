using System;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// Options handed in over COM. AuthManager reads the proxy, timeout, log and window-handle
    /// fields, but ignores keepLoginFlag and always uses true. Field order fixes the marshalled
    /// layout, so fields must not be reordered.
    /// </summary>
    [ComVisible(true)]
    public struct CommunicationOptions
    {
        /// <summary>
        /// ログを取得する
        /// </summary>
        public bool logFlag;
        /// <summary>
        /// ログの出力先
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string logPath;
        /// <summary>
        /// ログイン用タイムアウト
        /// </summary>
        public int loginTimeOut;
        /// <summary>
        /// 通信用タイムアウト
        /// </summary>
        public int operationTimeOut;
        /// <summary>
        /// グループ操作検知用の文字列を含んだユーザエージェント
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string userAgent;
        /// <summary>
        /// プロキシ使用有無
        /// </summary>
        public Boolean proxyUseFlag;
        /// <summary>
        /// プロキシのURI
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Host;
        /// <summary>
        /// プロキシのポート
        /// </summary>
        public int Port;
        /// <summary>
        /// プロキシの認証用アカウント
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string userName;
        /// <summary>
        /// プロキシの認証用パスワード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string password;
        /// <summary>
        /// クライアントのバージョン
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string version;
        /// <summary>
        /// 親ウィンドウのハンドル
        /// </summary>
        [MarshalAs(UnmanagedType.SysInt)]
        public IntPtr hwndDesk;
        /// <summary>
        /// 認証情報保存フラグ
        /// </summary>
        public Boolean keepLoginFlag;
    }
}
