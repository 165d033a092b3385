namespace TalviTec.SymeDor.Plugin.DocInfoEntry.Properties {
    /// <summary>
    ///  厳密に型指定されたリソース クラスです。文字列の検索などを行います。
    ///</summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///  このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  このクラスを使用して、すべてのリソース検索に対する現在のスレッドの CurrentUICulture
        ///  プロパティをオーバーライドします。
        ///</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  文書の属性 に類似した文字列を検索します。
        ///</summary>
        internal static string AttachedAttributesTitle {
            get {
                return ResourceManager.GetString("AttachedAttributesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMECOMMON_1 {
            get {
                return ResourceManager.GetString("ATTRNAMECOMMON_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  金額 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMECOMMON_2 {
            get {
                return ResourceManager.GetString("ATTRNAMECOMMON_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  納品先 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMECOMMON_3 {
            get {
                return ResourceManager.GetString("ATTRNAMECOMMON_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMENOUHIN_1 {
            get {
                return ResourceManager.GetString("ATTRNAMENOUHIN_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  品名 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMENOUHIN_2 {
            get {
                return ResourceManager.GetString("ATTRNAMENOUHIN_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  納品先 に類似した文字列を検索します。
        ///</summary>
        internal static string ATTRNAMENOUHIN_3 {
            get {
                return ResourceManager.GetString("ATTRNAMENOUHIN_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  キーワードがありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string CDOCUMENTCONTROLLER_OTHER_37 {
            get {
                return ResourceManager.GetString("CDOCUMENTCONTROLLER_OTHER_37", resourceCulture);
            }
        }
        
        /// <summary>
        ///  キーワードの件数が数値ではありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string CDOCUMENTCONTROLLER_OTHER_38 {
            get {
                return ResourceManager.GetString("CDOCUMENTCONTROLLER_OTHER_38", resourceCulture);
            }
        }
        
        /// <summary>
        ///  キーワードの件数が範囲外です。 に類似した文字列を検索します。
        ///</summary>
        internal static string CDOCUMENTCONTROLLER_OTHER_39 {
            get {
                return ResourceManager.GetString("CDOCUMENTCONTROLLER_OTHER_39", resourceCulture);
            }
        }
        
        /// <summary>
        ///  キーワードの項目数が件数と合いません。 に類似した文字列を検索します。
        ///</summary>
        internal static string CDOCUMENTCONTROLLER_OTHER_40 {
            get {
                return ResourceManager.GetString("CDOCUMENTCONTROLLER_OTHER_40", resourceCulture);
            }
        }
        
        /// <summary>
        ///  トレースログを書き込めませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string CFUNCTIONMANAGER_OTHER_173 {
            get {
                return ResourceManager.GetString("CFUNCTIONMANAGER_OTHER_173", resourceCulture);
            }
        }
        
        /// <summary>
        ///  白黒（速度優先） に類似した文字列を検索します。
        ///</summary>
        internal static string COLORTYPE_0 {
            get {
                return ResourceManager.GetString("COLORTYPE_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///  白黒（精度優先） に類似した文字列を検索します。
        ///</summary>
        internal static string COLORTYPE_1 {
            get {
                return ResourceManager.GetString("COLORTYPE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  カラー に類似した文字列を検索します。
        ///</summary>
        internal static string COLORTYPE_2 {
            get {
                return ResourceManager.GetString("COLORTYPE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ハッシュ関数を取得できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string CPDFDOCUMENT_OTHER_12 {
            get {
                return ResourceManager.GetString("CPDFDOCUMENT_OTHER_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書を開けませんでした。ほかのアプリケーションで使用中でないか確認してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_API_ACCESS {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_API_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の名前が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_API_INVNAME {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_API_INVNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  OCR処理に失敗しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_APLYOCR {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_APLYOCR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  重大なエラーが発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_CRITICAL {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_CRITICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書を作成できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_CRTXDW {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_CRTXDW", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の画像情報を取得できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_GETIMGINFO {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_GETIMGINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の属性を取得できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_GETPROP {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_GETPROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///  暗号化された文書は処理できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_ISENCRYPTEDFILE {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_ISENCRYPTEDFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  この文書は処理できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_NOTSUPPORTFILE {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_NOTSUPPORTFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の属性を設定できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_SETPRPP {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_SETPRPP", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書を開けませんでした。ほかのアプリケーションで使用中でないか確認してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_XCT_ACCESS {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_XCT_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  重大なエラーが発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string DISP_MESSAGE_ERROR_CRITICAL {
            get {
                return ResourceManager.GetString("DISP_MESSAGE_ERROR_CRITICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書情報を取得できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DISP_MESSAGE_ERROR_DocInfoInv {
            get {
                return ResourceManager.GetString("DISP_MESSAGE_ERROR_DocInfoInv", resourceCulture);
            }
        }
        
        /// <summary>
        ///  処理中に問題が発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string DISP_MESSAGE_ERROR_WARNING {
            get {
                return ResourceManager.GetString("DISP_MESSAGE_ERROR_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プレビューを表示できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DISP_MESSAGE_INFO_PreviewInv {
            get {
                return ResourceManager.GetString("DISP_MESSAGE_INFO_PreviewInv", resourceCulture);
            }
        }
        
        /// <summary>
        ///  表示位置を設定できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string DISP_MESSAGE_INFO_VIEWPOS {
            get {
                return ResourceManager.GetString("DISP_MESSAGE_INFO_VIEWPOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  領収書 に類似した文字列を検索します。
        ///</summary>
        internal static string DOCUMENTNAME_1 {
            get {
                return ResourceManager.GetString("DOCUMENTNAME_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  請求書 に類似した文字列を検索します。
        ///</summary>
        internal static string DOCUMENTNAME_2 {
            get {
                return ResourceManager.GetString("DOCUMENTNAME_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  見積書 に類似した文字列を検索します。
        ///</summary>
        internal static string DOCUMENTNAME_3 {
            get {
                return ResourceManager.GetString("DOCUMENTNAME_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  出荷依頼書 に類似した文字列を検索します。
        ///</summary>
        internal static string DOCUMENTNAME_4 {
            get {
                return ResourceManager.GetString("DOCUMENTNAME_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  発注書 に類似した文字列を検索します。
        ///</summary>
        internal static string DOCUMENTNAME_5 {
            get {
                return ResourceManager.GetString("DOCUMENTNAME_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %s ※登録プロパティで優先される項目です に類似した文字列を検索します。
        ///</summary>
        internal static string documentType {
            get {
                return ResourceManager.GetString("documentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  UTF-8 に類似した文字列を検索します。
        ///</summary>
        internal static string ENCODING_UTF8 {
            get {
                return ResourceManager.GetString("ENCODING_UTF8", resourceCulture);
            }
        }
        
        /// <summary>
        ///  初期化に失敗しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string ENTRYFORM_OTHER_2 {
            get {
                return ResourceManager.GetString("ENTRYFORM_OTHER_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ユーザ設定の読み込みに失敗しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string ENTRYFORM_OTHER_3 {
            get {
                return ResourceManager.GetString("ENTRYFORM_OTHER_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSVファイルを作成できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_CREATE_CSV {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_CREATE_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///  重大なエラーが発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_CRITICAL {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_CRITICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルが見つかりません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FILE_NOT_FOUND {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FILE_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルにアクセスできませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FILEACCESS {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FILEACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルを更新できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FILEACCESS_UPDATE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FILEACCESS_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルのパスが長すぎます。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FILENAME_MAXPATH {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FILENAME_MAXPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル名が長すぎます。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FILENAME_TOO_LONG {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FILENAME_TOO_LONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フォルダパスが長すぎます。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_FOLDERPATH_TOO_LONG {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_FOLDERPATH_TOO_LONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作業用のコピーを作成できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_LOCALCOPY {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_LOCALCOPY", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フォルダにファイルがありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_NO_FILES_IN_THE_FOLDER {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_NO_FILES_IN_THE_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  対応しているファイルがありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_NO_SUPPORTFILE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_NO_SUPPORTFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  元のファイルにアクセスできませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_ORIGINALFILE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_ORIGINALFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  元のファイルを更新できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_ORIGINALFILE_UPDATE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_ORIGINALFILE_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  トレイに文書を登録できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_PUSH_TRAY_FILE_FAILED {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_PUSH_TRAY_FILE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Working Folder に文書を登録できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_PUSH_WF_FILE_FAILED {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_PUSH_WF_FILE_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル名を変更できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_RENAMEFILE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_RENAMEFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書を保存できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_SAVEDOCUMENT {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_SAVEDOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  選択したファイルにアクセスできませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_SELECT_FILEACCESS {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_SELECT_FILEACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  更新日時を設定できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_SETMODDATE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_SETMODDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書のIDを設定できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_SETTRAILERID {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_SETTRAILERID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  XMPの属性を設定できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_SETXMPPROP {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_SETXMPPROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作業フォルダにアクセスできませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_TEMPACCESS {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_TEMPACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作業フォルダのファイルを更新できませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_TEMPACCESS_UPDATE {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_TEMPACCESS_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSVファイルに書き込めませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_WRITE_CSV {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_WRITE_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ログを書き込めませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_ERR_WRITELOG {
            get {
                return ResourceManager.GetString("FM_MSG_ERR_WRITELOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ログの出力先が設定されていないため、既定の場所に出力します。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_INFO_DEFLOG {
            get {
                return ResourceManager.GetString("FM_MSG_INFO_DEFLOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類が異なる文書が含まれています。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_INFO_DIFFDOCTYPE {
            get {
                return ResourceManager.GetString("FM_MSG_INFO_DIFFDOCTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  対応していないファイルが含まれています。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_INFO_INCLUDE_NOSUPPORT {
            get {
                return ResourceManager.GetString("FM_MSG_INFO_INCLUDE_NOSUPPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性の設定値が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_ATTRIBUTE_PARAM {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_ATTRIBUTE_PARAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル名の規則に使えない属性が指定されています。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_FILENAME_ERR {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_FILENAME_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書を開けませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_FILEOPEN_ERR {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_FILEOPEN_ERR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性が入力されていません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_PROPPARAM {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_PROPPARAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///  同じ名前の文書があるため、ファイル名を変更して登録しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_TRAY_CHANGED_NAME {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_TRAY_CHANGED_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  登録先のトレイが見つかりません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_TRAY_NOT_FOUND {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_TRAY_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///  トレイは利用できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FM_MSG_WARN_TRAY_OPTION_NO_AVALIABLE {
            get {
                return ResourceManager.GetString("FM_MSG_WARN_TRAY_OPTION_NO_AVALIABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ブール値は 0 または 1 で指定してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRBOOLCODEERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRBOOLCODEERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ブール値が数値ではありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRBOOLFORMATERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRBOOLFORMATERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付は yyyyMMdd の形式で指定してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRDATETIMEPARSEERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRDATETIMEPARSEERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  整数値が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRINTPARSEERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRINTPARSEERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性の型が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRTYPEERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRTYPEERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性の型の指定が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string FXQRTYPEFORMATERRORMESSAGE {
            get {
                return ResourceManager.GetString("FXQRTYPEFORMATERRORMESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  エラーが発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string GETMODULEMESSAGEDEFAULT {
            get {
                return ResourceManager.GetString("GETMODULEMESSAGEDEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  yyyy/MM/dd HH:mm:ss に類似した文字列を検索します。
        ///</summary>
        internal static string InitCsvDateFormat {
            get {
                return ResourceManager.GetString("InitCsvDateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ユーザ設定 に類似した文字列を検索します。
        ///</summary>
        internal static string LABEL_USER_CONFIG {
            get {
                return ResourceManager.GetString("LABEL_USER_CONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  すでに起動しています。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_1 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDorのバージョンが対応していません。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_2 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスの状態が不正です ({0})。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_3 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  入力できない文字を削除しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string MES_CONTROL_CHAR_DEL {
            get {
                return ResourceManager.GetString("MES_CONTROL_CHAR_DEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスの有効期限まで残り{0}日です。 に類似した文字列を検索します。
        ///</summary>
        internal static string MESSAGE {
            get {
                return ResourceManager.GetString("MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  エクスポートに失敗しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageExportFailure {
            get {
                return ResourceManager.GetString("MessageExportFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///  エクスポートしました。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageExportSuccess {
            get {
                return ResourceManager.GetString("MessageExportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///  インポートに失敗しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageImportFailure {
            get {
                return ResourceManager.GetString("MessageImportFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類の数が上限を超えるため、インポートできません。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageImportOverLimit {
            get {
                return ResourceManager.GetString("MessageImportOverLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///  インポートしました。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageImportSuccess {
            get {
                return ResourceManager.GetString("MessageImportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///  標準 に類似した文字列を検索します。
        ///</summary>
        internal static string NOISEPARA_1 {
            get {
                return ResourceManager.GetString("NOISEPARA_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  弱 に類似した文字列を検索します。
        ///</summary>
        internal static string NOISEPARA_2 {
            get {
                return ResourceManager.GetString("NOISEPARA_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  強 に類似した文字列を検索します。
        ///</summary>
        internal static string NOISEPARA_3 {
            get {
                return ResourceManager.GetString("NOISEPARA_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類なし に類似した文字列を検索します。
        ///</summary>
        internal static string NotExistingDocType {
            get {
                return ResourceManager.GetString("NotExistingDocType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  自動 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_DOCTYPE_AUTO {
            get {
                return ResourceManager.GetString("OCR_DOCTYPE_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  テキストのみ に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_DOCTYPE_PLAINTEXT {
            get {
                return ResourceManager.GetString("OCR_DOCTYPE_PLAINTEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  単段組 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_DOCTYPE_SINGLECOLUMN {
            get {
                return ResourceManager.GetString("OCR_DOCTYPE_SINGLECOLUMN", resourceCulture);
            }
        }
        
        /// <summary>
        ///  英語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_ENG {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_ENG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  インドネシア語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_INDONESIAN {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_INDONESIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日本語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_JP {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_JP", resourceCulture);
            }
        }
        
        /// <summary>
        ///  韓国語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_KOR {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_KOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  マレー語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_MALAY {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_MALAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///  中国語（簡体字） に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_SC {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_SC", resourceCulture);
            }
        }
        
        /// <summary>
        ///  タガログ語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_TAGALOG {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_TAGALOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///  中国語（繁体字） に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_TC {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_TC", resourceCulture);
            }
        }
        
        /// <summary>
        ///  タイ語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_THAI {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_THAI", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ベトナム語 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LANGUAGES_VIETNAM {
            get {
                return ResourceManager.GetString("OCR_LANGUAGES_VIETNAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///  自動 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LETTERDIRECTION_AUTO {
            get {
                return ResourceManager.GetString("OCR_LETTERDIRECTION_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  横書き多段 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LETTERDIRECTION_MULTIPLEHOLIZONTAL {
            get {
                return ResourceManager.GetString("OCR_LETTERDIRECTION_MULTIPLEHOLIZONTAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  縦書き多段 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LETTERDIRECTION_MULTIPLEVERTICAL {
            get {
                return ResourceManager.GetString("OCR_LETTERDIRECTION_MULTIPLEVERTICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  横書き単段 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LETTERDIRECTION_SINGLEHOLIZONTAL {
            get {
                return ResourceManager.GetString("OCR_LETTERDIRECTION_SINGLEHOLIZONTAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  縦書き単段 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_LETTERDIRECTION_SINGLEVERTICAL {
            get {
                return ResourceManager.GetString("OCR_LETTERDIRECTION_SINGLEVERTICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  精度優先 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_RECOG_MODE_ACCURACY {
            get {
                return ResourceManager.GetString("OCR_RECOG_MODE_ACCURACY", resourceCulture);
            }
        }
        
        /// <summary>
        ///  速度優先 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_RECOG_MODE_SPEED {
            get {
                return ResourceManager.GetString("OCR_RECOG_MODE_SPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  標準 に類似した文字列を検索します。
        ///</summary>
        internal static string OCR_RECOG_MODE_STANDARD {
            get {
                return ResourceManager.GetString("OCR_RECOG_MODE_STANDARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書情報登録 に類似した文字列を検索します。
        ///</summary>
        internal static string OLDBUTTONNAME {
            get {
                return ResourceManager.GetString("OLDBUTTONNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性の数が上限を超えています。上限までの属性を表示します。 に類似した文字列を検索します。
        ///</summary>
        internal static string OverMaxPropertiesMessage {
            get {
                return ResourceManager.GetString("OverMaxPropertiesMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  保守契約期間が切れているため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_CONFIRMATION_EXPIRED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_CONFIRMATION_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  有効期限が切れているため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_EXPIRED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスを確認できないため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_LICENSE {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスのロックコードが無効なため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_LOCK_CODE_INVALID {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_LOCK_CODE_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスが取り消されているため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_REVOKED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_REVOKED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDorのサブスクリプションが有効でないため、起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_SUBSCRIPTION {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_SUBSCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDor {0} 以降が必要です。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_VERSION {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDor 文書情報登録 に類似した文字列を検索します。
        ///</summary>
        internal static string PRODUCT_NAME {
            get {
                return ResourceManager.GetString("PRODUCT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プレビューなしで一括登録します。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_10 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///  起動しました:  に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_4 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル数の引数が数値ではありません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_5 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///  引数が不足しています。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_6 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///  登録画面を表示します。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_7 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ボタン設定を表示します。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_8 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///  引数が不正です。 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_9 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類 に類似した文字列を検索します。
        ///</summary>
        internal static string SORTDLRRULE {
            get {
                return ResourceManager.GetString("SORTDLRRULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付 に類似した文字列を検索します。
        ///</summary>
        internal static string SORTFILERULE {
            get {
                return ResourceManager.GetString("SORTFILERULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  テキスト型 に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_1 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  整数型 に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_2 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付型 に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_3 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  リスト型(テキスト入力) に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_4 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  リスト型(固定) に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_5 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ブール型 に類似した文字列を検索します。
        ///</summary>
        internal static string STRATTRIBUTETYPE_6 {
            get {
                return ResourceManager.GetString("STRATTRIBUTETYPE_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ○ に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOL_1 {
            get {
                return ResourceManager.GetString("STRBOOL_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  レ に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOL_2 {
            get {
                return ResourceManager.GetString("STRBOOL_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ○ に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOLENABLEENTRY_2 {
            get {
                return ResourceManager.GetString("STRBOOLENABLEENTRY_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  レ に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOLENABLEENTRY_3 {
            get {
                return ResourceManager.GetString("STRBOOLENABLEENTRY_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  はい に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOLYESNO_1 {
            get {
                return ResourceManager.GetString("STRBOOLYESNO_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  いいえ に類似した文字列を検索します。
        ///</summary>
        internal static string STRBOOLYESNO_2 {
            get {
                return ResourceManager.GetString("STRBOOLYESNO_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書 に類似した文字列を検索します。
        ///</summary>
        internal static string STRDEFAULTFILENAME {
            get {
                return ResourceManager.GetString("STRDEFAULTFILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類 に類似した文字列を検索します。
        ///</summary>
        internal static string STRDOCTYPENAMELABEL {
            get {
                return ResourceManager.GetString("STRDOCTYPENAMELABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性名 に類似した文字列を検索します。
        ///</summary>
        internal static string STRLABELATTRIBUTENAME {
            get {
                return ResourceManager.GetString("STRLABELATTRIBUTENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性値 に類似した文字列を検索します。
        ///</summary>
        internal static string STRLABELATTRIBUTEVALUE {
            get {
                return ResourceManager.GetString("STRLABELATTRIBUTEVALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  設定ファイルの処理で重大なエラーが発生しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string UC_MSG_ERR_XML_CRITICAL {
            get {
                return ResourceManager.GetString("UC_MSG_ERR_XML_CRITICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  設定ファイルを読み込めませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string UC_MSG_ERR_XML_READ {
            get {
                return ResourceManager.GetString("UC_MSG_ERR_XML_READ", resourceCulture);
            }
        }
        
        /// <summary>
        ///  設定ファイルに書き込めませんでした。 に類似した文字列を検索します。
        ///</summary>
        internal static string UC_MSG_ERR_XML_WRITE {
            get {
                return ResourceManager.GetString("UC_MSG_ERR_XML_WRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  出荷依頼書 に類似した文字列を検索します。
        ///</summary>
        internal static string USERCONFIGRATION_OTHER_24 {
            get {
                return ResourceManager.GetString("USERCONFIGRATION_OTHER_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類の属性 に類似した文字列を検索します。
        ///</summary>
        internal static string UserConfigTitle {
            get {
                return ResourceManager.GetString("UserConfigTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性名が空欄か、ほかの属性と同じです。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_ATTRIBUTE_NAME {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_ATTRIBUTE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性は{0}件までです。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_ATTRIBUTE_OVER {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_ATTRIBUTE_OVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類の名前が空欄か、ほかの文書の種類と同じです。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_DOCTYPE_NAME {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_DOCTYPE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書の種類は{0}件までです。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_DOCTYPE_OVER {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_DOCTYPE_OVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性「{0}」のリストは{1}項目、各{2}文字までです。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_LIST_OVER {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_LIST_OVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性「{0}」の値が入力できる範囲を超えています。 に類似した文字列を検索します。
        ///</summary>
        internal static string USERSETTING_MSG_VALUE_OVER {
            get {
                return ResourceManager.GetString("USERSETTING_MSG_VALUE_OVER", resourceCulture);
            }
        }
    }
}
