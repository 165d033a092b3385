namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// ドキュメントインターフェース
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        string FilePath { get; set; }

        /// <summary>
        /// ファイル状態
        /// </summary>
        int Status { get; set; }

        /// <summary>
        /// ドキュメントオープン
        /// </summary>
        /// <param name="accessType">
        /// アクセスタイプ<br/>
        /// 0:ファイルを開く<br/>
        /// 1:テンプレートファイルとして開く<br/>
        /// </param>
        /// <returns>ErrorCode</returns>
        int OpenDocument(int accessType);

        /// <summary>
        /// ドキュメントクローズ
        /// </summary>
        /// <returns>ErrorCode</returns>
        int CloseDocument();

        /// <summary>
        /// ドキュメント情報取得
        /// </summary>
        /// <returns>ErrorCode</returns>
        int GetDocumentInfo();

        /// <summary>
        /// ドキュメント保護情報取得
        /// </summary>
        /// <param name="protectType">
        /// 保護タイプ<br/>
        /// 0: 取得失敗<br/>
        /// 1: 保護無く作成されたドキュメント<br/>
        /// 2: 保護オプション無しで保護解除キー付きで作成されたドキュメント<br/>
        /// 3: 編集保護オプションにより保護されたドキュメント<br/>
        /// 4: PDFドキュメント<br/>
        /// 5: 編集保護オプションでSymeDorｼﾞｬﾝﾌﾟ(スキャニング専用ﾓｼﾞｭｰﾙ)により開けられないドキュメント<br/>
        /// 6: 編集保護オプションと1ページ目のSymeDorｼﾞｬﾝﾌﾟ(スキャニング専用ﾓｼﾞｭｰﾙ)を開くことを許可する属性で保護されたドキュメント<br/>
        /// </param>
        /// <param name="permission">
        /// 操作条件 <br/>
        /// 3,6の場合:<br/>
        /// 0: 許可されていない操作が行われた<br/>
        /// 1: 許可されている操作が行われた<br/>
        /// 3,6以外の場合:<br/>
        /// -1
        /// </param>
        /// <returns>ErrorCode</returns>
        int GetProtectionInformation(ref int protectType, ref int permission);

        /// <summary>
        /// ドキュメント保存
        /// </summary>
        /// <returns>ErrorCode</returns>
        int SaveDocument();

        /// <summary>
        /// アトリビュート数取得
        /// </summary>
        /// <returns>Attribute数</returns>
        int GetDocumentAttributeNumber();

        /// <summary>
        /// 名前による文書ユーザアトリビュート取得
        /// </summary>
        /// <param name="attName">アトリビュート名</param>
        /// <param name="attType">アトリビュートタイプ<br/>0:文字列の情報<br/>1:整数<br/>2:実数</param>
        /// <param name="attVal">アトリビュートの値<br/>領域は呼出しで元で確保</param>
        /// <returns></returns>
        int GetDocumentAttributeByName(string attName, ref int attType, ref object attVal);

        /// <summary>
        /// 順番による文書ユーザアトリビュート取得
        /// </summary>
        /// <param name="order">取得文書ユーザアトリビュート数</param>
        /// <param name="attName">アトリビュート名</param>
        /// <param name="attType">アトリビュートタイプ<br/>0:文字列の情報<br/>1:整数<br/>2:実数</param>
        /// <param name="attVal">アトリビュートの値<br/>領域は呼出しで元で確保</param>
        /// <returns></returns>
        int GetDocumentAttributeByOrder(int order, ref string attName, ref int attType, ref object attVal);

        /// <summary>
        /// 文書ユーザアトリビュート追記/更新
        /// </summary>
        /// <param name="attName">アトリビュート名</param>
        /// <param name="attType">アトリビュートタイプ<br/>0:文字列の情報<br/>1:整数<br/>2:実数</param>
        /// <param name="attVal">アトリビュートの値<br/>領域は呼出しで元で確保</param>
        /// <returns></returns>
        int SetDocumentAttribute(string attName, int attType, object attVal);
    }
}
