namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    public struct DWDITreeNodeKey
    {
        /// <summary>
        /// キーのフォーマット
        /// </summary>
        public const string TemplateObjectKey = "DWDITreeNodeKeyType|{0} * ID|{1} * URL|{2} * Permission|{3}";

        /// <summary>
        /// 最初の区切り文字
        /// </summary>
        public const char FirstSeperator = '*';

        /// <summary>
        /// 2番目の区切り文字
        /// </summary>
        public const char SecondSeperator = '|';

        /// <summary>
        /// キーの区切り結果からDWDITreeNodeKeyTypeを示すインデックス番号
        /// </summary>
        public const int IndexDWDITreeNodeKeyType = 0;

        /// <summary>
        /// キーの区切り結果からオブジェクトIDを示すインデックス番号
        /// </summary>
        public const int IndexID = 1;

        /// <summary>
        /// キーの区切り結果からURLを示すインデックス番号
        /// </summary>
        public const int IndexURL = 2;
    }

    /// <summary>
    /// Node kinds are strings so they can be embedded directly in the key format above.
    /// </summary>
    public struct DWDITreeNodeKeyType
    {
        /// <summary>
        /// 不明 もしくは 初期化前（このタイプをリストに格納しない為、本来なら使用されないはずである）
        /// </summary>
        public const string Nothing = "<Nothing>";

        /// <summary>
        /// SymeDor Cabinet Web API の ルート木
        /// </summary>
        public const string Root = "<Root>";

        /// <summary>
        /// キャビネット
        /// </summary>
        public const string Cabinet = "<Cabinet>";

        /// <summary>
        /// キャビネット下の引き出し
        /// </summary>
        public const string Drawer = "<Drawer>";

        /// <summary>
        /// キャビネット下の引き出しで、かつ、個人用引き出しであることを示す
        /// </summary>
        public const string UserDrawer = "<UserDrawer>";

        /// <summary>
        /// キャビネット下の引き出しで、かつ、他ユーザーの個人用引き出しであることを示す
        /// </summary>
        public const string ReadonlyDrawer = "<ReadonlyDrawer>";

        /// <summary>
        /// 引き出し or フォルダー下のフォルダー
        /// </summary>
        public const string Folder = "<Folder>";

        /// <summary>
        /// EFSM全文検索ドロア
        /// </summary>
        public const string EfsmDrawer = "<EfsmDrawer>";
    }

    /// <summary>
    /// These values fill the Permission slot of the key format.
    /// </summary>
    public struct DWDITreeNodeAccessPermissionFlag
    {
        /// <summary>
        /// ノードの表示フラグ<Hiden> 非表示
        /// </summary>
        public const string Hiding = "<Hiden>";
        /// <summary>
        /// ノードの表示フラグ<ReadOnly>
        /// </summary>
        public const string ReadOnly = "<ReadOnly>";
        /// <summary>
        /// ノードの表示フラグ<Normal> 通常
        /// </summary>
        public const string Normal = "<Normal>";
    }
}
