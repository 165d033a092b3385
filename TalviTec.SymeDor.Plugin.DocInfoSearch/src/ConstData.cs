/*
 * Central store of constants and static settings for the document-information search: paths under
 * the per-user product folder, backslash-joined key strings, attribute-type codes, default
 * document types, text-match choices, dialog layout values and column headers. Static fields are
 * initialized in textual order when the class is first used, so every path is built from
 * ProductPath, which is computed once through Utility.GetCurAppdataFolderPath. A field that reads
 * another non-const static field must stay below it. Display strings are read from Resources once,
 * during static initialization.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Collections.Generic;
    using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;
    using System.Windows.Forms;
    using System.IO;

    /// <summary>
    /// 定数クラス
    /// </summary>
    internal static partial class ConstData
    {
        /// <summary>
        /// dwdi.exeから実行
        /// </summary>
        public const int FLAG_SELECT_DWDI = 0;

        /// <summary>
        /// FileDialogから実行
        /// </summary>
        public const int FLAG_SELECT_FDIALOG = 1;

        /// <summary>
        /// 会社名
        /// </summary>
        public static string CompanyName = "DRAVONOR";

        /// <summary>
        /// 製品名 version 2.2以降
        /// </summary>
        public static string PRODUCT_NAME = "SymeDor Document Information Entry";

        /// <summary>
        /// 製品名 version 2.1まで
        /// </summary>
        public static string PrevProductName = "SymeDor Document Information Entry";

        /// <summary>
        /// 動作対象とする製品のバージョン
        /// </summary>
        public static string SupportedVersionMin = "9.0.2";

        /// <summary>
        /// 製品ディレクトリパス
        /// </summary>
        public static string ProductPath = Utility.GetCurAppdataFolderPath(ConstData.PrevProductName);

        /// <summary>
        /// 製品コンフィグファイルパス
        /// </summary>
        public static readonly string DwdiiniPath = Path.Combine(ProductPath, "dwdiini.xml");

        /// <summary>
        /// 製品ディレクトリパス
        /// </summary>
        public static string PrevProductPath = Utility.GetCurAppdataFolderPath(ConstData.PrevProductName);

        /// <summary>
        /// ログフォルダのパス
        /// </summary>
        public static string LogPath = Utility.PathCombine(ProductPath, @"Logs");

        /// <summary>
        /// トレースディレクトリパス
        /// </summary>
        public static string TracePath = Utility.PathCombine(ProductPath, @"Trace");

        /// <summary>
        /// 文書情報入力ユーザコンフィグファイルパス
        /// </summary>
        public static string DocInfoEntryUserConfigPath = Utility.PathCombine(PrevProductPath, "dwdiini.xml");

        /// <summary>
        /// ユーザコンフィグファイルパス
        /// </summary>
        public static string UserConfigPath = Utility.PathCombine(ProductPath, "dwdisini.dwdis");

        /// <summary>
        /// 検索用一時フォルダのパス
        /// </summary>
        public static readonly string SearchTempPath = Path.Combine(ProductPath, Path.Combine("Search", "Temp"));

        /// <summary>
        /// 検索用ログフォルダのパス
        /// </summary>
        public static readonly string SearchLogsPath = Path.Combine(ProductPath, Path.Combine("Search", "Logs"));

        /// <summary>
        /// 製品コンフィグファイルキー
        /// </summary>
        public static string ProductKey = string.Format("{0}\\{1}\\{2}",
            "SOFTWARE",
            CompanyName,
            PRODUCT_NAME);

        /// <summary>
        /// 製品コンフィグファイルキー
        /// </summary>
        public static string PrevProductKey = string.Format("{0}\\{1}\\{2}",
            "SOFTWARE",
            CompanyName,
            PrevProductName);

        /// <summary>
        /// SymeDor.jpのSymeDorコンフィグファイルキー
        /// </summary>
        public static string ProductDWKey = string.Format("{0}\\{1}\\{2}",
            "SOFTWARE",
            "DRAVONOR",
            ("MPM3"));

        /// <summary>
        /// SymeDor.comのSymeDorコンフィグファイルキー
        /// </summary>
        public static string ProductDWKey_FX = string.Format("{0}\\{1}\\{2}",
            "SOFTWARE",
            "TalviTec",
            ("MPM3"));

        /// <summary>
        /// SymeDor.jpのSymeDorデスクトップコンフィグファイルキー
        /// </summary>
        public static string ProductDWDeskKey = string.Format("{0}\\{1}\\{2}\\{3}",
            "SOFTWARE",
            "DRAVONOR",
            ("MPM3"),
            ("MPWS"));

        /// <summary>
        /// SymeDor.comのSymeDorデスクトップコンフィグファイルキー
        /// </summary>
        public static string ProductDWDeskKey_FX = string.Format("{0}\\{1}\\{2}\\{3}",
            "SOFTWARE",
            "TalviTec",
            ("MPM3"),
            ("MPWS"));

        /// <summary>
        /// ユーザコンフィグファイルパス
        /// </summary>
        public static readonly string DwdisiniPath = Path.Combine(ProductPath, Path.Combine("Search", "Setting"), ConstData.DwdisiniFileName);

        /// <summary>
        /// 変換された定義ファイルパス
        /// </summary>
        public static readonly string ConvertedDwdisiniPath = Path.ChangeExtension(DwdisiniPath,DwdisExtension);

        /// <summary>
        /// csv拡張子
        /// </summary>
        public static string CsvExtension = ".csv";

        /// <summary>
        /// Used by DwdisiniPath, which is declared above it; this works because a const is folded
        /// in at compile time. Example: with ProductPath P, DwdisiniPath becomes
        /// P\Search\Setting\dwdisini.xml.
        /// </summary>
        public const string DwdisiniFileName = "dwdisini.xml";

        /// <summary>
        /// Written without a dot, because Path.ChangeExtension inserts one. ConvertedDwdisiniPath
        /// therefore turns P\Search\Setting\dwdisini.xml into P\Search\Setting\dwdisini.dwdis.
        /// </summary>
        public const string DwdisExtension = "dwdis";

        /// <summary>
        /// 文書情報入力ユーザ設定ファイル名
        /// 文書情報検索で使用
        /// </summary>
        public static string DwdiUserConfigXmlPath = "dwdiini.xml";

        /// <summary>
        /// Description:キャッシュ用の定義ファイルフルパスを取得
        /// </summary>
        public static string CachePath = Path.Combine(ProductPath, Path.Combine("Search", "Cache"), "dwdisini.cache");

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別 テキスト型
        /// </summary>
        public const int UserConfigTypeText = 0;

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別 数値型
        /// </summary>
        public const int UserConfigTypeInt = 1;

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別 日付型
        /// </summary>
        public const int UserConfigTypeDate = 2;

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別　リストBOX（テキストをディレクトリパスに使用）
        /// </summary>
        public const int UserConfigTypeListText = 3;

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別　リストBOX（数値をディレクトリパスに使用）
        /// </summary>
        public const int UserConfigTypeListFix = 4;

        /// <summary>
        /// 属性設定ユーザコンフィグファイルパス種別 ブール型
        /// </summary>
        public const int UserConfigTypeBool = 5;

        /// <summary>
        /// 属性予約語
        /// </summary>
        public static readonly AttributeInfos DefaultDate = new AttributeInfos() { Name = Resources.DefaultAttributeDate, Type = (int)ConstData.AttributeEventType.Date };

        /// <summary>
        /// DefaultDate and the other reserved attributes are each created once and reused in the
        /// lists of the default document types below. Type stores an AttributeEventType value cast
        /// to int.
        /// </summary>
        public static readonly AttributeInfos DefaultMoney = new AttributeInfos() { Name = Resources.DefaultAttributeMoney, Type = (int)ConstData.AttributeEventType.Number };

        public static readonly AttributeInfos DefaultSuppliers = new AttributeInfos() { Name = Resources.DefaultAttributeSuppliers, Type = (int)ConstData.AttributeEventType.Text };

        public static readonly AttributeInfos DefaultItem = new AttributeInfos() { Name = Resources.DefaultAttributeItem, Type = (int)ConstData.AttributeEventType.Text };

        /// <summary>
        /// Each default document type gets a new List of three reserved attributes, always in the
        /// order date, middle, suppliers. Receipt, invoice and purchase order use money in the
        /// middle; quotation and delivery note use item.
        /// </summary>
        public static readonly DocumentTypes DefaultReceipt = new DocumentTypes() { DocumentTypeName = Resources.DefaultDocumentTypeReceipt, AttributeInfo = new List<AttributeInfos>() { DefaultDate, DefaultMoney, DefaultSuppliers } };

        public static readonly DocumentTypes DefaultInvoice = new DocumentTypes() { DocumentTypeName = Resources.DefaultDocumentTypeInvoice, AttributeInfo = new List<AttributeInfos>() { DefaultDate, DefaultMoney, DefaultSuppliers } };

        public static readonly DocumentTypes DefaultQuotation = new DocumentTypes() { DocumentTypeName = Resources.DefaultDocumentTypeQuotation, AttributeInfo = new List<AttributeInfos>() { DefaultDate, DefaultItem, DefaultSuppliers } };

        public static readonly DocumentTypes DefaultDeliveryNote = new DocumentTypes() { DocumentTypeName = Resources.DefaultDocumentTypeDeliveryNote, AttributeInfo = new List<AttributeInfos>() { DefaultDate, DefaultItem, DefaultSuppliers } };

        public static readonly DocumentTypes DefaultPurchaseOrder = new DocumentTypes() { DocumentTypeName = Resources.DefaultDocumentTypePurchaseOrder, AttributeInfo = new List<AttributeInfos>() { DefaultDate, DefaultMoney, DefaultSuppliers } };

        /// <summary>
        /// 属性入力欄　最大入力件数
        /// </summary>
        public const int MaxConditionsNum = 5;

        /// <summary>
        /// Declared after the five defaults it lists, because static fields initialize in textual
        /// order; placed above them, it would read them before they are assigned. The entry order
        /// is receipt, invoice, quotation, delivery note, purchase order.
        /// </summary>
        public static readonly List<DocumentTypes> DefaultDocumentTypes = new List<DocumentTypes>()
        {
            DefaultReceipt,
            DefaultInvoice,
            DefaultQuotation,
            DefaultDeliveryNote,
            DefaultPurchaseOrder
        };

        /// <summary>
        /// 文字一致方法
        /// </summary>
        public struct TextMatch
        {
            public string Text { get; set; }
            /// <summary>
            /// Holds an OperatorGroup value cast to int: And for AllMatch and Or for AnyMatch.
            /// </summary>
            public int Index { get; set; }
            /// <summary>
            /// Chaining to this() zero-initializes the backing fields first, which lets the
            /// constructor assign the auto-properties under the struct definite-assignment rules.
            /// </summary>
            public TextMatch(string text, int index) : this()
            {
                Text = text;
                Index = index;
            }
        }
        /// <summary>
        /// Progress labels for the searching and outputting states, read from Resources once.
        /// </summary>
        public static readonly string TextSearching = Resources.TEXTSEARCHING;
        public static readonly string TextOutputing = Resources.TEXTOUTPUTING;
        /// <summary>
        /// TextMatch is a struct, so TextMatchConditions below holds copies of these two values.
        /// List index 0 is the And choice and index 1 is the Or choice. Like DefaultDocumentTypes,
        /// that list must stay below the fields it copies.
        /// </summary>
        public static readonly TextMatch AllMatch = new TextMatch(Resources.ALLMATCH, (int)ConstData.OperatorGroup.And);
        public static readonly TextMatch AnyMatch = new TextMatch(Resources.ANYMATCH, (int)ConstData.OperatorGroup.Or);

        /// <summary>
        /// 文字一致方法条件
        /// </summary>
        public static readonly List<TextMatch> TextMatchConditions = new List<TextMatch>
        {
            AllMatch,
            AnyMatch,
        };

        /// <summary>
        /// 検索or出力の選択のインデックス
        /// </summary>
        public const int SearchingMode = 0;

        /// <summary>
        /// 検索or出力の選択のインデックス
        /// </summary>
        public const int OutputingMode = 1;

        /// <summary>
        /// 画面上のコンボボックスの設定値
        /// </summary>
        public const int comboBoxLocationX = 9;
        /// <summary>
        /// These values are const, so callers get them compiled in and must be rebuilt after a
        /// change. The combo box starts at X 9 and is 158 wide, so it ends at 167, six pixels
        /// before the user control at X 173.
        /// </summary>
        public const int userControlLocationX = 173;
        public const int locationY = 62;
        public const int widthY = 26;
        public const int comboBoxWidth = 158;
        public const int comboBoxHeight = 20;
        /// <summary>
        /// Anchoring to top and left keeps the combo box at its position and size when the parent
        /// resizes.
        /// </summary>
        public const AnchorStyles comboBoxAnchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
        /// <summary>
        /// DropDownList lets the user pick only a listed item, with no free-text entry.
        /// </summary>
        public const ComboBoxStyle comboBoxStyle = ComboBoxStyle.DropDownList;
        /// <summary>
        /// Tab index 8 for the combo box and 9 for the user control put the user control directly
        /// after the combo box in tab order.
        /// </summary>
        public const int comboBoxTabIndex = 8;
        public const int userControlTabIndex = 9;

        /// <summary>
        /// ファイル名生成日付フォーマット
        /// </summary>
        public static string FileNameDateFormat = "_yyyyMMddHHmmss";

        /// <summary>
        /// テーブルの表示する項目の定義
        /// </summary>
        public struct ColumnElement
        {
            public string Name { get; set; }
            /// <summary>
            /// Holds a ColumnInfo value cast to int.
            /// </summary>
            public int Index { get; set; }
            public ColumnElement(string name, int index) : this()
            {
                Name = name;
                Index = index;
            }
        }
        /// <summary>
        /// One entry for each ColumnSetting flag, in the same order as its properties. Each entry
        /// pairs header text from Resources with the matching ColumnInfo position as its Index.
        /// </summary>
        public static readonly ColumnElement ColumnFileName = new ColumnElement(Resources.COLUMNFILENAME, (int)ConstData.ColumnInfo.FileName);
        public static readonly ColumnElement ColumnDocumentType = new ColumnElement(Resources.OUTFILE_HEADER_DOCUMENTTYPE, (int)ConstData.ColumnInfo.DocumentType);
        public static readonly ColumnElement ColumnAttributeInfo = new ColumnElement(Resources.COLUMNATTRIBUTEINFO, (int)ConstData.ColumnInfo.AttributeInfo);
        public static readonly ColumnElement ColumnFileSize = new ColumnElement(Resources.COLUMNFILESIZE, (int)ConstData.ColumnInfo.FileSize);
        public static readonly ColumnElement ColumnFileType = new ColumnElement(Resources.COLUMNFILETYPE, (int)ConstData.ColumnInfo.FileType);
        public static readonly ColumnElement ColumnLastUpdateDate = new ColumnElement(Resources.COLUMNLASTUPDATEDATE, (int)ConstData.ColumnInfo.LastUpdateDate);
        public static readonly ColumnElement ColumnCreationDate = new ColumnElement(Resources.COLUMNCREATIONDATE, (int)ConstData.ColumnInfo.CreationDate);
        public static readonly ColumnElement ColumnLastAccessDate = new ColumnElement(Resources.COLUMNLASTACCESSDATE, (int)ConstData.ColumnInfo.LastAccessDate);
        public static readonly ColumnElement ColumnPages = new ColumnElement(Resources.COLUMNPAGES, (int)ConstData.ColumnInfo.Pages);
        public static readonly ColumnElement ColumnTitle = new ColumnElement(Resources.COLUMNTITLE, (int)ConstData.ColumnInfo.Title);
        public static readonly ColumnElement ColumnSubtitle = new ColumnElement(Resources.COLUMNSUBTITLE, (int)ConstData.ColumnInfo.Subtitle);
        public static readonly ColumnElement ColumnAuthor = new ColumnElement(Resources.COLUMNAUTHOR, (int)ConstData.ColumnInfo.Author);
        public static readonly ColumnElement ColumnKeyword = new ColumnElement(Resources.COLUMNKEYWORD, (int)ConstData.ColumnInfo.Keyword);
        public static readonly ColumnElement ColumnComment = new ColumnElement(Resources.COLUMNCOMMENT, (int)ConstData.ColumnInfo.Comment);
        /// <summary>
        /// FilePath, like FileName, has an entry here even though it is always on and never stored
        /// in ColumnSetting XML.
        /// </summary>
        public static readonly ColumnElement ColumnFilePath = new ColumnElement(Resources.COLUMNFILEPATH, (int)ConstData.ColumnInfo.FilePath);
        /// <summary>
        /// Last of the 16 entries, one per bool property of ColumnSetting.
        /// </summary>
        public static readonly ColumnElement ColumnFolderPath = new ColumnElement(Resources.COLUMNFOLDERPATH, (int)ConstData.ColumnInfo.FolderPath);
    }
}
