namespace TalviTec.SymeDor.Plugin.DocInfoSearch.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources", typeof(Resources).Assembly);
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
        ///  System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        ///</summary>
        internal static System.Drawing.Bitmap about {
            get {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///  AND に類似した文字列を検索します。
        ///</summary>
        internal static string ALLMATCH {
            get {
                return ResourceManager.GetString("ALLMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///  OR に類似した文字列を検索します。
        ///</summary>
        internal static string ANYMATCH {
            get {
                return ResourceManager.GetString("ANYMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSV (*.csv)|*.csv|全てのファイル (*.*)|*.*
        ///に類似した文字列を検索します。
        ///</summary>
        internal static string CMN_CSV_SAVE_FILTER_TEXT {
            get {
                return ResourceManager.GetString("CMN_CSV_SAVE_FILTER_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSV保存 に類似した文字列を検索します。
        ///</summary>
        internal static string CMN_CSV_SAVE_TITLE_TEXT {
            get {
                return ResourceManager.GetString("CMN_CSV_SAVE_TITLE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  属性情報 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNATTRIBUTEINFO {
            get {
                return ResourceManager.GetString("COLUMNATTRIBUTEINFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作成者 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNAUTHOR {
            get {
                return ResourceManager.GetString("COLUMNAUTHOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  備考 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNCOMMENT {
            get {
                return ResourceManager.GetString("COLUMNCOMMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作成日 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNCREATIONDATE {
            get {
                return ResourceManager.GetString("COLUMNCREATIONDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル名 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNFILENAME {
            get {
                return ResourceManager.GetString("COLUMNFILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  保存パス に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNFILEPATH {
            get {
                return ResourceManager.GetString("COLUMNFILEPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルサイズ に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNFILESIZE {
            get {
                return ResourceManager.GetString("COLUMNFILESIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイル種類 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNFILETYPE {
            get {
                return ResourceManager.GetString("COLUMNFILETYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フォルダパス に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNFOLDERPATH {
            get {
                return ResourceManager.GetString("COLUMNFOLDERPATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///  キーワード に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNKEYWORD {
            get {
                return ResourceManager.GetString("COLUMNKEYWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///  最終アクセス日 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNLASTACCESSDATE {
            get {
                return ResourceManager.GetString("COLUMNLASTACCESSDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  最終更新日 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNLASTUPDATEDATE {
            get {
                return ResourceManager.GetString("COLUMNLASTUPDATEDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ページ数 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNPAGES {
            get {
                return ResourceManager.GetString("COLUMNPAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///  件名 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNSUBTITLE {
            get {
                return ResourceManager.GetString("COLUMNSUBTITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  作成元 に類似した文字列を検索します。
        ///</summary>
        internal static string COLUMNTITLE {
            get {
                return ResourceManager.GetString("COLUMNTITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文字列属性 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentAttribute {
            get {
                return ResourceManager.GetString("CommentAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///  その他 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentCheckBoxOther {
            get {
                return ResourceManager.GetString("CommentCheckBoxOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付属性 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentDateAttribute {
            get {
                return ResourceManager.GetString("CommentDateAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ファイルの名前を自動で変更するための設定（2-2.ファイル名一括編集）も併せて行っている場合は、形式と桁数、初期値が一致していることを確認してください。
        ///
        ///管理番号の形式・初期値を変更した場合、「ファイル自動名前機能」の連番と初期値が変更前の状態に戻る可能性があります。 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentDetailSetting {
            get {
                return ResourceManager.GetString("CommentDetailSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書種類 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentDocumentType {
            get {
                return ResourceManager.GetString("CommentDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  連番の初期値 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentInitialValue {
            get {
                return ResourceManager.GetString("CommentInitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  数値属性 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentNumberAttribute {
            get {
                return ResourceManager.GetString("CommentNumberAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プレフィックス に類似した文字列を検索します。
        ///</summary>
        internal static string CommentPrefix {
            get {
                return ResourceManager.GetString("CommentPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///  処理状態 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentProcessingStateResult {
            get {
                return ResourceManager.GetString("CommentProcessingStateResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///  No に類似した文字列を検索します。
        ///</summary>
        internal static string CommentProcessingStateResultCsv {
            get {
                return ResourceManager.GetString("CommentProcessingStateResultCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索条件の保存 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentSaveSearchConditions {
            get {
                return ResourceManager.GetString("CommentSaveSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索対象の格納フォルダ に類似した文字列を検索します。
        ///</summary>
        internal static string CommentSearchFolder {
            get {
                return ResourceManager.GetString("CommentSearchFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///  テキスト属性 に類似した文字列を検索します。
        ///</summary>
        internal static string CommentTextAttribute {
            get {
                return ResourceManager.GetString("CommentTextAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書一覧 に類似した文字列を検索します。
        ///</summary>
        internal static string CSVFILENAME {
            get {
                return ResourceManager.GetString("CSVFILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索中フォルダ： に類似した文字列を検索します。
        ///</summary>
        internal static string CSVPROCESS_OTHER_2 {
            get {
                return ResourceManager.GetString("CSVPROCESS_OTHER_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  詳細情報出力中 に類似した文字列を検索します。
        ///</summary>
        internal static string CSVPROCESS_OTHER_3 {
            get {
                return ResourceManager.GetString("CSVPROCESS_OTHER_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSVファイル保存中 に類似した文字列を検索します。
        ///</summary>
        internal static string CSVPROCESS_OTHER_4 {
            get {
                return ResourceManager.GetString("CSVPROCESS_OTHER_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  CSVファイルの保存を中止しました に類似した文字列を検索します。
        ///</summary>
        internal static string CSVPROCESS_OTHER_5 {
            get {
                return ResourceManager.GetString("CSVPROCESS_OTHER_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///  DocWorks API にアクセスできません。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_API_ACCESS {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_API_ACCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  DocWorks API の関数名が不正です (%s)。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_API_INVNAME {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_API_INVNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///  重大なエラーが発生しました (%s)。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_CRITICAL {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_CRITICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書のプロパティを取得できませんでした。(UID=%08X)。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_GETPROP {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_GETPROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///  セキュア文書は処理できません。(UID=%08X)。 に類似した文字列を検索します。
        ///</summary>
        internal static string DC_MSG_ERR_SECUREDOC {
            get {
                return ResourceManager.GetString("DC_MSG_ERR_SECUREDOC", resourceCulture);
            }
        }
        
        /// <summary>
        ///  日付 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultAttributeDate {
            get {
                return ResourceManager.GetString("DefaultAttributeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///  品名 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultAttributeItem {
            get {
                return ResourceManager.GetString("DefaultAttributeItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///  金額 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultAttributeMoney {
            get {
                return ResourceManager.GetString("DefaultAttributeMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///  納品先 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultAttributeSuppliers {
            get {
                return ResourceManager.GetString("DefaultAttributeSuppliers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  出荷依頼書 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultDocumentTypeDeliveryNote {
            get {
                return ResourceManager.GetString("DefaultDocumentTypeDeliveryNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///  請求書 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultDocumentTypeInvoice {
            get {
                return ResourceManager.GetString("DefaultDocumentTypeInvoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///  発注書 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultDocumentTypePurchaseOrder {
            get {
                return ResourceManager.GetString("DefaultDocumentTypePurchaseOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///  見積書 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultDocumentTypeQuotation {
            get {
                return ResourceManager.GetString("DefaultDocumentTypeQuotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///  領収書 に類似した文字列を検索します。
        ///</summary>
        internal static string DefaultDocumentTypeReceipt {
            get {
                return ResourceManager.GetString("DefaultDocumentTypeReceipt", resourceCulture);
            }
        }
        
        /// <summary>
        ///  エラー に類似した文字列を検索します。
        ///</summary>
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %sが見つかりません に類似した文字列を検索します。
        ///</summary>
        internal static string FILENOTFOUND {
            get {
                return ResourceManager.GetString("FILENOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索対象フォルダの指定に関するメッセージ に類似した文字列を検索します。
        ///</summary>
        internal static string FolderBrowesrDialogMessage {
            get {
                return ResourceManager.GetString("FolderBrowesrDialogMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フォルダパスの指定で、変換指定子と条件を確認してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string InvalidFolderPathError {
            get {
                return ResourceManager.GetString("InvalidFolderPathError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フォルダパスが長すぎます。フォルダパスを正しく設定してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string InvalidFolderPathLengthError {
            get {
                return ResourceManager.GetString("InvalidFolderPathLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  桁数には数値を入力してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string InvalidSubstitutionLengthError {
            get {
                return ResourceManager.GetString("InvalidSubstitutionLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プレフィックスには9文字以下の英数字を入力してください。また、設定されているファイルパスに有効な文字を入力してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string InvalidSubstitutionValueError {
            get {
                return ResourceManager.GetString("InvalidSubstitutionValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  不正な値が指定されています。 に類似した文字列を検索します。
        ///</summary>
        internal static string InvalidValueError {
            get {
                return ResourceManager.GetString("InvalidValueError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  dwprop.exe の取得が完了しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_1 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  一時ファイルの削除が完了しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_2 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  フルパスの取得が完了しました。 に類似した文字列を検索します。
        ///</summary>
        internal static string LOGMESSAGE_3 {
            get {
                return ResourceManager.GetString("LOGMESSAGE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///  メッセージ に類似した文字列を検索します。
        ///</summary>
        internal static string MESSAGE {
            get {
                return ResourceManager.GetString("MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDor文書情報抽出プラグイン | ドキュメントセレクションウィンドウ に類似した文字列を検索します。
        ///</summary>
        internal static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索条件の入力欄を初期化しますか？ に類似した文字列を検索します。
        ///</summary>
        internal static string MessageConfirmInputClear {
            get {
                return ResourceManager.GetString("MessageConfirmInputClear", resourceCulture);
            }
        }
        
        /// <summary>
        ///  メッセージ に類似した文字列を検索します。
        ///</summary>
        internal static string MessageConfirmNotSave {
            get {
                return ResourceManager.GetString("MessageConfirmNotSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///  サポートされていない拡張子です。
        ///
        ///PDF/XPS/VSD/VSDX/Office 文書以外のファイルの検索結果に対して「H1から登録」は使用できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageConfirmNotSupportClone {
            get {
                return ResourceManager.GetString("MessageConfirmNotSupportClone", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索結果をクリアしますか？
        ///このメッセージで「はい」を選択すると、条件を変更していない検索が再度実行されます。
        ///なお、変更された検索条件を戻したい場合は、「キャンセル」ボタンを使用してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string MessageConfirmResultClear {
            get {
                return ResourceManager.GetString("MessageConfirmResultClear", resourceCulture);
            }
        }
        
        /// <summary>
        ///  現在の検索条件とフォルダパスを上書き保存しますか？ に類似した文字列を検索します。
        ///</summary>
        internal static string MessageConfirmSaveSearchConditions {
            get {
                return ResourceManager.GetString("MessageConfirmSaveSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書情報抽出プラグインでは保存ファイルパスが256文字以上のファイルを扱うことができません。保存ファイルパスが255文字以下になるよう、設定を見直してください。検索条件で検索された文書数分この警告ダイアログが表示されます。画面に表示されたダイアログ全てにOKをクリックしてから文書情報の抽出を再開してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_FILENAME_EXCEPTION_TEXT {
            get {
                return ResourceManager.GetString("MSGBOX_FILENAME_EXCEPTION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  有効なファイルパスは次の条件を満たしている必要があります。
        ///
        ///ファイルパスに次の文字を含めない:
        ///オペレーティングシステムによってサポートされていない16ビットの文字 に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_FILENAME_TOOLONG_TEXT {
            get {
                return ResourceManager.GetString("MSGBOX_FILENAME_TOOLONG_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  文書登録プロパティ修正プラグインを終了しますか？ に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_SUBSTITUTIONFORM_CANCEL {
            get {
                return ResourceManager.GetString("MSGBOX_SUBSTITUTIONFORM_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///  この操作を実行すると、元に戻すことができません。
        ///属性抽出結果を取り消して、文書情報抽出ツールウィンドウの方の文書を、最初から再度検索しますか？ に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_SUBSTITUTIONFORM_CONFIRMATION {
            get {
                return ResourceManager.GetString("MSGBOX_SUBSTITUTIONFORM_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///  修正する文書が 1つも見つかりませんでした。
        ///文書情報抽出ツールウィンドウの方で、文書に対して、
        ///「右クリック」メニューの「登録プロパティの修正」を使って文書を指定してください。
        ///（このメニューが有効になっていない場合は、
        ///ウィンドウのリストを「右クリック」して「列スタイル」-&gt;「詳細」を選択し、
        ///リストに「登録プロパティ」を表示してくださいその情報を見て、
        ///「登録プロパティ」 列で「−」になっていない文書を右クリックしてください）。
        ///その後、文書登録プロパティ修正プラグインから再度実行してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_SUBSTITUTIONFORM_NOFILE {
            get {
                return ResourceManager.GetString("MSGBOX_SUBSTITUTIONFORM_NOFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プロパティ修正作業にお疲れ様でした。
        ///レポートを、複合機から印刷してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_SUBSTITUTIONFORM_OUTPUT {
            get {
                return ResourceManager.GetString("MSGBOX_SUBSTITUTIONFORM_OUTPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プロパティを修正できない文書状態が見つかりました。
        ///「登録プロパティ：修正文書状態」の列を確認してください。
        ///処理が停止した文書については、文書情報抽出ツールの方で、「右クリック」メニューの「登録プロパティの修正」を使って文書を指定してください。
        ///（このメニューが有効になっていない場合は、
        ///ウィンドウのリストを「右クリック」して「列スタイル」-&gt;「詳細」を選択し、
        ///リストに「登録プロパティ」を表示してくださいその情報を見て、
        ///「登録プロパティ」 列で「−」になっていない文書を右クリックしてください）。
        ///その後、文書登録プロパティ修正プラグインから再度実行してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string MSGBOX_SUBSTITUTIONFORM_STATUS {
            get {
                return ResourceManager.GetString("MSGBOX_SUBSTITUTIONFORM_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  プラグインの設定ファイルが見つかりません。unhackc2.inf に類似した文字列を検索します。
        ///</summary>
        internal static string NotFindConfigurationError {
            get {
                return ResourceManager.GetString("NotFindConfigurationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  未指定 に類似した文字列を検索します。
        ///</summary>
        internal static string NotSpecified {
            get {
                return ResourceManager.GetString("NotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %s ※登録プロパティで優先される項目です に類似した文字列を検索します。
        ///</summary>
        internal static string OUTFILE_HEADER_DOCUMENTTYPE {
            get {
                return ResourceManager.GetString("OUTFILE_HEADER_DOCUMENTTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  未指定 に類似した文字列を検索します。
        ///</summary>
        internal static string OUTFILE_KEY_NOTSPECIFIED {
            get {
                return ResourceManager.GetString("OUTFILE_KEY_NOTSPECIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  公開できません に類似した文字列を検索します。
        ///</summary>
        internal static string PDFDOCUMENT_OTHER_12 {
            get {
                return ResourceManager.GetString("PDFDOCUMENT_OTHER_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///  保守契約期間が切れているため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_CONFIRMATION_EXPIRED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_CONFIRMATION_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  有効期限が切れているため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_EXPIRED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_EXPIRED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  間もなく期限切れになるため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_EXPIRED_SOON {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_EXPIRED_SOON", resourceCulture);
            }
        }
        
        /// <summary>
        ///  ライセンスキーが間違っています。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_LICENSE {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  対象のフォルダのリンクを解除してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_LINK_FOLDER {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_LINK_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  滅失対策に使用する暗号鍵が無効です。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_LOCK_CODE_INVALID {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_LOCK_CODE_INVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  このバージョンのプログラムはこのシステムでは使用できないため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_REVOKED {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_REVOKED", resourceCulture);
            }
        }
        
        /// <summary>
        ///  設定ファイルで指定したディレクトリには、格納フォルダを設定できません。正しい場所に格納フォルダを設定し直してください。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_ROOT_FOLDER {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_ROOT_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///  有効期限 が切れているため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_SUBSCRIPTION {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_SUBSCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///  SymeDorのバージョンが、プログラムのバージョンと異なるため、dwsearch.exe は起動できません。 に類似した文字列を検索します。
        ///</summary>
        internal static string PRG_MSG_ERR_VERSION {
            get {
                return ResourceManager.GetString("PRG_MSG_ERR_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %s の取得中 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_4 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %sの取得中 に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_5 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///  %s中にエラーが発生しました に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_6 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///  dwprop.exe中に予期せぬ処理が行われました に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_7 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///  dwprop.exe処理で例外エラーが発生しました に類似した文字列を検索します。
        ///</summary>
        internal static string PROGRAM_OTHER_8 {
            get {
                return ResourceManager.GetString("PROGRAM_OTHER_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///  下記バージョンの有効な保守契約をお持ちです。 に類似した文字列を検索します。
        ///</summary>
        internal static string SubcribedLicenseText {
            get {
                return ResourceManager.GetString("SubcribedLicenseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  成功 に類似した文字列を検索します。
        ///</summary>
        internal static string SUCCESS {
            get {
                return ResourceManager.GetString("SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  テキスト出力中 に類似した文字列を検索します。
        ///</summary>
        internal static string TEXTOUTPUTING {
            get {
                return ResourceManager.GetString("TEXTOUTPUTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///  検索結果テキスト出力中 に類似した文字列を検索します。
        ///</summary>
        internal static string TEXTSEARCHING {
            get {
                return ResourceManager.GetString("TEXTSEARCHING", resourceCulture);
            }
        }
        
        /// <summary>
        ///  下記SymeDorバージョン及び出荷製品版数で動きます。
        ///  V8 / 8.0.4.423
        ///  V7 / 7.1.0.91 に類似した文字列を検索します。
        ///</summary>
        internal static string VersionLicenseText {
            get {
                return ResourceManager.GetString("VersionLicenseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  下記SymeDorのバージョンで動きます。
        ///  V9 / 9.0.8.310
        ///  V8 / 8.0.4.423 に類似した文字列を検索します。
        ///</summary>
        internal static string VersionNotLicenseText {
            get {
                return ResourceManager.GetString("VersionNotLicenseText", resourceCulture);
            }
        }
    }
}
