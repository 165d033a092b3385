namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources {
    /// <summary>
    ///   Working Folder 連携の文字列リソース (DWDIWFResource.resx) の厳密に型指定されたクラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DWDIWFResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DWDIWFResource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources.DWDIWFResource", typeof(DWDIWFResource).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Working Folder 連携 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PluginName {
            get {
                return ResourceManager.GetString("PluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証に失敗しました。もう一度サインインしてください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorAuth {
            get {
                return ResourceManager.GetString("ErrorAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Working Folder へのアクセス権がありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorLoginNotAccess {
            get {
                return ResourceManager.GetString("ErrorLoginNotAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   使用できるキャビネットがありません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorNoUseableCabinet {
            get {
                return ResourceManager.GetString("ErrorNoUseableCabinet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバーが混み合っています。しばらくしてからもう一度実行してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorServerBusy {
            get {
                return ResourceManager.GetString("ErrorServerBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバーに接続できませんでした。ネットワークの設定を確認してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorConnectFail {
            get {
                return ResourceManager.GetString("ErrorConnectFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバーの接続数が上限を超えました。しばらくしてからもう一度実行してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorServerNumExceeded {
            get {
                return ResourceManager.GetString("ErrorServerNumExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   このユーザーは使用できません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorLoginUnfairUser {
            get {
                return ResourceManager.GetString("ErrorLoginUnfairUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダーを展開できませんでした。(0x{0:X8}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorFolderExpandedIsUnexpected {
            get {
                return ResourceManager.GetString("ErrorFolderExpandedIsUnexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインインに必要なブラウザーのランタイムが見つかりません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorWebView2RunTimeNotFound {
            get {
                return ResourceManager.GetString("ErrorWebView2RunTimeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインインに失敗しました。(0x{0:X8}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorLoginFailed {
            get {
                return ResourceManager.GetString("ErrorLoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバーとの通信がタイムアウトしました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorConnectTimeOut {
            get {
                return ResourceManager.GetString("ErrorConnectTimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文書をアップロードできませんでした。(0x{0:X8}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorUploadFile {
            get {
                return ResourceManager.GetString("ErrorUploadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダーを作成できませんでした。(0x{0:X8}) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorCreateFolder {
            get {
                return ResourceManager.GetString("ErrorCreateFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Working Folder からサインアウトします。よろしいですか? に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string IDS_LOGOUT_CONTENT {
            get {
                return ResourceManager.GetString("IDS_LOGOUT_CONTENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアウト に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string IDS_LOGOUT_TITLE {
            get {
                return ResourceManager.GetString("IDS_LOGOUT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Working Folder と通信しています... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CancelFormMessage {
            get {
                return ResourceManager.GetString("CancelFormMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中断 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SelectCancelButton {
            get {
                return ResourceManager.GetString("SelectCancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OkButton {
            get {
                return ResourceManager.GetString("OkButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信の準備をしています... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProgressFormPreparing {
            get {
                return ResourceManager.GetString("ProgressFormPreparing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信中 ({0}/{1}): {2} に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProgressFormMessage {
            get {
                return ResourceManager.GetString("ProgressFormMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存先の選択 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string AddressTreeFormTitle {
            get {
                return ResourceManager.GetString("AddressTreeFormTitle", resourceCulture);
            }
        }
    }
}
