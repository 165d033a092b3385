/*
 * Holds user-editable settings read from XML. The XmlSerializer attributes name the type
 * UserConfig, map PreviousRootFolder to element StrRootDirPath and DocumentType to array dt, and
 * keep StartUpFolder and RootFolders out of the XML. The constructor sets every member to an empty
 * string or empty list, so none is null before loading. Read replaces the caller's reference with
 * a newly loaded object instead of filling this one. GetInitValue sets only the given object's
 * DocumentType from ConstData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// ユーザーが変更可能な設定情報を持つクラス
    /// </summary>
    [XmlType("UserConfig")]
    public class UserConfiguration
    {
        /// <summary>
        /// 以前に選択されていたルートフォルダ
        /// </summary>
        [XmlElement("StrRootDirPath")]
        public string PreviousRootFolder { get; set; }

        /// <summary>
        /// 起動時に表示するフォルダパス
        /// </summary>
        [XmlIgnore]
        public string StartUpFolder { get; set; }

        /// <summary>
        /// ルートフォルダ
        /// </summary>
        [XmlIgnore]
        public List<string> RootFolders { get; set; }

        /// <summary>
        /// ボタン情報のリスト
        /// </summary>
        public List<ButtonInformation> ButtonInformations;

        /// <summary>
        /// 文書種類情報のリスト
        /// </summary>
        [XmlArray("dt")]
        public List<DocumentTypes> DocumentType;

        /// <summary>
        /// 検索指定の文書種類のリスト
        /// </summary>
        public List<string> DocumentTypeNames { get; set; }
        
        /// <summary>
        /// 文字列型属性名称
        /// </summary>
        public List<string> AttributeNames { get; set; }

        /// <summary>
        /// 属性型情報
        /// </summary>
        public List<int> AttributeTypes { get; set; }

        /// <summary>
        /// 一覧表示を行う際の項目リスト
        /// </summary>
        public List<string> ColumnTitle { get; set; }

        /// <summary>
        /// SymeDor Document Info Searchのユーザー設定のデフォルトコンストラクタ
        /// </summary>
        public UserConfiguration()
        {
            PreviousRootFolder = string.Empty;
            StartUpFolder = string.Empty;
            RootFolders = new List<string>();
            ButtonInformations = new List<ButtonInformation>();
            DocumentType = new List<DocumentTypes>();
            DocumentTypeNames = new List<string>();
            AttributeNames = new List<string>();
            AttributeTypes = new List<int>();
            ColumnTitle = new List<string>();
        }

        /// <summary>
        /// ユーザーコンフィグ読み込み
        /// </summary>
        /// <param name="userConfig">ユーザーコンフィグ情報</param>
        /// <param name="filePath">ユーザーコンフィグファイルパス</param>
        public void Read(ref UserConfiguration userConfig, string filePath)
        {
            // The loaded object reaches the caller only through the ref parameter; this instance
            // is not changed.
            userConfig = new CustomXmlSerializer().Read<UserConfiguration>(filePath);
        }
        /// <summary>
        /// ユーザーコンフィグ初期化
        /// </summary>
        /// <param name="userConfig">ユーザーコンフィグ情報</param>
        public void GetInitValue(ref UserConfiguration userConfig)
        {
            // Only DocumentType is set; every other member keeps its current value.
            userConfig.DocumentType = ConstData.DefaultDocumentTypes;
        }
    }
}
