/*
 * Limits, fixed English message texts, XML tag strings and labels from resources, shared across
 * the plugin. The const values are fixed when the code is built. The three static readonly labels
 * are read from Resources once, when the class is first used.
 */
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    internal static class Constants
    {
        // ドキュメント定義保持最大数
        public const int N_MAX_DOCUMENT_TYPE_SIZE = 10;
        // 属性最大数
        public const int N_MAX_ATTRIBUTE_INFO_SIZE = 20;
        // フォルダ登録タイプルール保持最大数
        public const int N_MAX_DETAIL_FOLDER_RULE_SIZE = 4;
        // ファイル登録タイプルール保持最大数
        public const int N_MAX_DETAIL_FILE_RULE_SIZE = 10;
        // 日付指定選択欄最大数(西暦・年号のみです。月日は数の固定となっています)
        public const int N_MAX_DATE_INDEX = 3;
        // 固定リストの最大数
        public const int N_MAX_ATTRIBUTE_LIST_FIX_ITEM = 20;
        // テキスト入力型リストの最大数
        public const int N_MAX_ATTRIBUTE_LIST_TEXT_ITEM = 19;
        // 属性リストの文字数
        public const int N_MAX_ATTRIBURE_LIST_ITEM_LENGTH = 20;
        // 登録フォルダパスの文字数
        public const int N_MAX_DIRPATH_LENGTH = 244;

        /// <summary>
        /// These status texts for argument, doc-type, file, XML, backup and required-value errors
        /// and for successful reads and writes do not come from resources, so they stay in English
        /// whatever the UI language is.
        /// </summary>
        public const string MSG_ERR_ARG_EMPTY                = "Argument Enpty Error.";
        public const string MSG_ERR_NO_DOCTYPE               = "Not Find this DocType.";
        public const string MSG_ERR_FILE_READ                = "Raad UserConfig File Error.";
        public const string MSG_ERR_FILE_WRITE               = "Write UserConfig File Error.";
        public const string MSG_ERR_XML_READ                 = "Raad UserConfig Infomation(xml) Error.";
        public const string MSG_ERR_XML_WRITE                = "Wrire UserConfig Infomation(xml) Error.";
        public const string MSG_ERR_BACKUP                   = "Make Backup File Error.";
        public const string MSG_ERR_REQUIRED_VALUE_EMPTY     = "Required Value is Empty.";
        public const string MSG_FILE_READ_SUCSSESS           = "Read UserConfig File Sucsess.";
        public const string MSG_FILE_WRITE_SUCSSESS          = "Write UserConfig File Sucsess.";

        // Ver.1.4よりトレイ登録の旧Config読み込みマークを付与する
        public const string OLD_TRAY_TAG = "<RegistToFolder>false</RegistToFolder>";
        /// <summary>
        /// The old config form stores a bool RegistToFolder element, and the newer form stores a
        /// RegistDestination element set to TRAY or FOLDER. Read across these pairs, false matches
        /// TRAY and true matches FOLDER. An exact text match on these strings only finds elements
        /// written with no extra spaces or attributes.
        /// </summary>
        public const string OLD_FOLDER_TAG = "<RegistToFolder>true</RegistToFolder>";
        public const string NEW_TRAY_TAG = "<RegistDestination>TRAY</RegistDestination>";
        public const string NEW_FOLDER_TAG = "<RegistDestination>FOLDER</RegistDestination>";

        /// <summary>
        /// These are read from Resources only once, so they keep the resource culture that was in
        /// effect when the class was first used.
        /// </summary>
        public static readonly string strDefaultFileName = Resources.STRDEFAULTFILENAME;
        public static readonly string strDocTypeNameLabel = Resources.STRDOCTYPENAMELABEL;
        public static readonly string OldButtonName = Resources.OLDBUTTONNAME;
    }
}
