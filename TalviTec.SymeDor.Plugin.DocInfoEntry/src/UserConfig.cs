/*  [UTF-8 BOM付き！]
 *  
 *     XMLファイルをやり取りするためのクラス
 *     (UserConfig.xml)
 *  
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// コンフィグファイル定義
    /// </summary>
    public class UserConfig
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserConfig()
        {
            // Field initializers run before this body, so dt already holds 10 null slots. The
            // foreach is only used to count, and each slot is filled by index with a new DocType.
            int c = 0;
            foreach (DocType el in dt)
            {
                dt[c] = new DocType();
                c++;
            }
            this.BIsUseWinUser = true;                  // ユーザ情報の使用選択
            this.StrUserName = string.Empty;            // ユーザ名
            this.SaveUserName = false;                  // ユーザ名保持選択

            this.NotPreviewDocument = false;            // プレビューの非表示選択

            this.StrRootDirPath = string.Empty;         // ルートフォルダ

            this.BIsImageView = true;                   // イメージ表示をしているか
            this.PreviewSetting = new PreviewSetting(); // プレビュー設定(縦横倍率, ビュー種類, プレビュー文書からドキュメント作成時にフォルダオープン）

            this.SelectDocumentTypeName = string.Empty; // 選択している文書定義名

            this.StrUserLogOputPath = string.Empty;     // ログ使用時のファイルパス

            
            this.IViewPoint = 0;                        // 「参照点」から始める設定 0:TopLeft, 1:TopReight, 2:BottomLeft, 3:BottomReight

            //v1.4.2
            // 登録先設定(フォルダ/トレイ）
            this.RegistDestination = RegistTo.FOLDER;

            // トレイ情報
            this.RegistTrayInfomation = new TrayInformation();

            // WF情報
            this.RegistWFInformation = new WFInformation();

            // 支店・工場コード定義ボタン情報
            this.ButtonInformations = new List<ButtonInformation>();

            // OCR設定
            this.OCRSetting = new OCRSetting();  // v2.2
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="srcConfig"></param>
        public UserConfig(UserConfig srcConfig)
        {
            this.BIsUseWinUser = srcConfig.BIsUseWinUser;
            this.StrUserName = srcConfig.StrUserName;
            this.SaveUserName = srcConfig.SaveUserName;
            this.NotPreviewDocument = srcConfig.NotPreviewDocument;
            this.SelectDocumentTypeName = srcConfig.SelectDocumentTypeName;
            this.StrRootDirPath = srcConfig.StrRootDirPath;
            this.BIsImageView = srcConfig.BIsImageView;
            this.IViewPoint = srcConfig.IViewPoint;
            // PreviewSetting is copied into a separate object, like the other nested settings.
            CustomXmlSerializer serializer = new CustomXmlSerializer();
            // The copy is made by turning the source PreviewSetting into text with GetText and
            // then building a new PreviewSetting from that text with GetInstance.
            this.PreviewSetting = serializer.GetInstance<PreviewSetting>(serializer.GetText(srcConfig.PreviewSetting));
            this.StrUserLogOputPath = srcConfig.StrUserLogOputPath;
            int c = 0;
            // Fills this config's 10 slots from the source by index, so the source dt must hold no
            // more than 10 entries. Each entry is passed to the DocType copy constructor.
            foreach (DocType el in srcConfig.dt)
            {
                dt[c] = new DocType(srcConfig.dt[c]);
                c++;
            }

            //v1.4.2
            this.RegistDestination = srcConfig.RegistDestination;
            // Both nested values are copied with their copy constructors, so neither may be null
            // in the source.
            this.RegistWFInformation = new WFInformation(srcConfig.RegistWFInformation);
            this.RegistTrayInfomation = new TrayInformation(srcConfig.RegistTrayInfomation);
            // A new list is built from the source's items, so adding or removing buttons on one
            // config does not change the other config's list.
            this.ButtonInformations = new List<ButtonInformation>(srcConfig.ButtonInformations);
            this.OCRSetting = new OCRSetting(srcConfig.OCRSetting);  // ver2.2
        }

        /// <summary>
        /// XmlSerializer writes this as an XML attribute rather than as an element. The copy
        /// constructor does not set it, so a copy always has this initial text.
        /// </summary>
        [XmlAttribute]
        public string version = "DWDI ProperyFile 2.0";
        public bool BIsUseWinUser { get; set; }
        public string StrUserName { get; set; }
        public bool SaveUserName { get; set; }
        public bool NotPreviewDocument { get; set; }
        public string SelectDocumentTypeName { get; set; }
        public string StrRootDirPath { get; set; }
        public RegistTo RegistDestination { get; set; }
        public TrayInformation RegistTrayInfomation { get; set; }
        public WFInformation RegistWFInformation { get; set; }
        public bool BIsImageView { get; set; }
        public int IViewPoint { get; set; }
        public PreviewSetting PreviewSetting { get; set; }
        public string StrUserLogOputPath { get; set; }
        public bool IsTurningOnViewSetting { get; set; }
        public List<ButtonInformation> ButtonInformations { get; set; }
        public OCRSetting OCRSetting { get; set; }
        /// <summary>
        /// Has 10 slots, the same number as Constants.N_MAX_DOCUMENT_TYPE_SIZE. Both constructors
        /// fill every slot by index, so those loops depend on this length.
        /// </summary>
        public DocType[] dt = new DocType[10];
    }
}
