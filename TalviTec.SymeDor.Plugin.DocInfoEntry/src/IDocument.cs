using System;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// ドキュメントに関するインターフェースです。
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// ドキュメントのフルパスを取得・設定します。
        /// </summary>
        /// <exception cref="ArgumentNullException">設定するパスがnullです。</exception>
        /// <exception cref="ArgumentException">設定するパスが空文字列です。</exception>
        string FilePath
        {
            // Implementations reject a null path with ArgumentNullException and an empty one with
            // ArgumentException. The path should be set before OpenDocument is called, because
            // every other operation works on the document at this path.
            get;
            set;
        }

        /// <summary>
        /// ドキュメントの開閉状態を表すフラグを取得・設定します。
        /// </summary>
        int Status
        {
            // This holds the open or closed state. Most methods throw InvalidOperationException
            // while the document is closed. OpenDocument throws when the state does not allow
            // opening, and CloseDocument throws while a close is already underway. The
            // result-returning methods give 0 on success and a nonzero code on failure, and
            // SymeDorDocumentException reports a failure in the document toolkit itself. Values
            // passed by ref are filled only when the call succeeds.
            get;
            set;
        }

        /// <summary>
        /// ドキュメントをオープンします。
        /// </summary>
        /// <param name="accessType">アクセス権限</param>
        /// <exception cref="ArgumentOutOfRangeException">引数のドキュメントのオープンタイプが定義されていません。</exception>
        /// <exception cref="SymeDorDocumentException">ドキュメントのオープンに失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントはオープン処理が行えない状態です。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int OpenDocument(int accessType);

        /// <summary>
        /// ドキュメントをクローズします。
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントのクローズに失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズ中です。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int CloseDocument();

        /// <summary>
        ///  ドキュメントの情報を取得します。
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントの情報取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetDocumentInfo();

        /// <summary>
        /// ドキュメントのキーワードを取得します。
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントの情報取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetKeywords(ref string keywords);

        /// <summary>
        ///  ポリシー定義文書のセキュリティ情報を取得します。
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントのセキュリティ情報取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetDocumentImageInfo(ref ImageInfo imgInfo);

        /// <summary>
        ///  保護文書の保護属性と編集制限属性を取得します。
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントの保護文書の保護属性と編集制限属性取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetProtectionInformation(ref int protectType, ref int permission);

        /// <summary>
        /// ドキュメントを上書き保存します。 
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメントの上書き保存に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int SaveDocument();

        /// <summary>
        /// ドキュメント属性の名前、型、値を取得します。 
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメント属性取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetDocumentAttributeByName(string attName, ref int attType, ref object attVal);

        /// <summary>
        /// ドキュメント属性の順序、名前、型、値を取得します。 
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメント属性取得に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int GetDocumentAttributeByOrder(int order, ref string attName, ref int attType, ref object attVal);

        /// <summary>
        /// ドキュメント属性を追加・更新します。 
        /// </summary>
        /// <exception cref="SymeDorDocumentException">ドキュメント属性の追加・更新に失敗しました。</exception>
        /// <exception cref="InvalidOperationException">ドキュメントがクローズです。</exception>
        /// <returns>正常な場合は返却値は0<br/>
        /// エラーが発生した場合は0以外</returns>
        int SetDocumentAttribute(string attName, int attType, object attVal);
    }
}
