namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 登録先設定情報定義クラス
    /// ユーザー定義ファイルの 情報を保持するクラス
    /// </summary>
    public class ButtonInformation
    {
        #region プロパティ

        /// <summary>ボタン名プロパティ</summary>
        /// <value>
        /// ボタン名を設定
        /// </value>
        public string ButtonName { get; set; }

        /// <summary>登録先プロパティ</summary>
        /// <value>
        /// 登録先を設定
        /// </value>
        public RegistTo RegistDestination { get; set; }

        /// <summary>フォルダ登録先のルートフォルダパスプロパティ</summary>
        /// <value>
        /// フォルダ登録先のルートフォルダパスを設定
        /// </value>
        public string RootFolder { get; set; }

        /// <summary>
        /// トレイ情報プロパティ
        /// </summary>
        /// <value>
        /// トレイ情報を設定
        /// </value>
        public TrayInformation RegistTrayInfomation { get; set; }

        /// <summary>
        /// ワークフロー情報プロパティ
        /// </summary>
        /// <value>
        /// ワークフロー情報を設定
        /// </value>
        public WFInformation RegistWFInformation { get; set; }

        /// <summary>
        /// 書類画像プレビュー画面非表示フラグプロパティ
        /// </summary>
        /// <value>
        /// 書類画像プレビュー画面非表示フラグを設定
        /// </value>
        public bool NotPreviewDocument { get; set; }

        /// <summary>書類種名プロパティ</summary>
        /// <value>
        /// 書類種名を設定
        /// </value>
        public string SelectDocumentTypeName { get; set; }

        #endregion プロパティ

        #region public メソッド

        /// <summary>
        /// インスタンスを初期化
        /// </summary>
        public ButtonInformation()
        {
            // ボタン名文字列の初期化
            ButtonName = string.Empty;

            // 書類種名の初期化
            SelectDocumentTypeName = string.Empty;

            // 登録先フォルダの初期化
            RegistDestination = RegistTo.FOLDER;

            // ルートフォルダパスの初期化
            RootFolder = string.Empty;

            // トレイ情報の初期化
            RegistTrayInfomation = new TrayInformation();

            // ワークフロー情報の初期化
            RegistWFInformation = new WFInformation();
        }

        /// <summary>
        /// 引数で渡された名称のボタンとなる条件定義を初期化
        /// </summary>
        /// <param name="cloneName">読取りフォームボタン名</param>
        public ButtonInformation( string cloneName )
        {
            // ボタン名文字列の初期化
            ButtonName = string.Copy( cloneName );

            // 書類種名の初期化
            SelectDocumentTypeName = string.Empty;
            
            // 登録先の初期化
            RegistDestination      = RegistTo.FOLDER;

            // ルートフォルダパスの初期化
            RootFolder             = string.Empty;

            // トレイ情報の初期化
            RegistTrayInfomation   = new TrayInformation();

            // ワークフロー情報の初期化
            RegistWFInformation    = new WFInformation();
        }

        /// <summary>
        /// ユーザー定義ファイルから渡されたオブジェクトで読取りフォームボタン値を設定
        /// </summary>
        /// <param name="src">ユーザー定義ファイルのオブジェクト値</param>
        public ButtonInformation( ButtonInformation src )
        {
            // Only references are copied, so the tray and workflow objects are shared with src.
            ButtonName             = src.ButtonName;
            SelectDocumentTypeName = src.SelectDocumentTypeName;

            // NotPreviewDocument is copied from src.
            NotPreviewDocument     = src.NotPreviewDocument;
            RegistDestination      = src.RegistDestination;
            RootFolder             = src.RootFolder;
            
            RegistTrayInfomation   = src.RegistTrayInfomation;
            RegistWFInformation    = src.RegistWFInformation;
        }

        #endregion public メソッド
    }
}
