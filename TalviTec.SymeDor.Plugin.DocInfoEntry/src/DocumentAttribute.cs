/*
 * Picks values out of DocumentAttributes, a list of property entries. pickOutDocumentType finds
 * the entry naming the document type, and pickOutAttributes collects the remaining usable entries
 * through the isValidAttribute filter. Both methods report any exception as a false return instead
 * of throwing. DocumentAttributes must be set before either runs, since a null list makes the loop
 * throw.
 */
using System.Collections.Generic;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 書類情報クラス
    /// </summary>
    internal class DocumentAttribute
    {
        #region "変数定義"
        /// <summary>
        /// タグ属性に指定可能な最大文字数（定数）
        /// </summary>
        private const int maxPropNameLength = 255;

        /// <summary>
        /// 書類種プロパティーのタグ属性名（定数）
        /// </summary>
        private string documentType = Properties.Resources.documentType;
        #endregion "変数定義"

        #region "プロパティ定義"
        /// <summary>
        /// 書類属性内のXDW_PROPERTY_INFO構造体リスト
        /// </summary>
        public List<PropertyInfo> DocumentAttributes {get; set;}
        #endregion "プロパティ定義"

        #region "protected メソッド"
        /// <summary>
        /// XDW_PROPERTY_INFO構造体リスト中の書類種プロパティー取得
        /// (XDW_PROPERTY_INFOのPropNameが書類種タグであり、
        ///  かつPropTypeが「文字列」もしくは「リスト」である場合はその値を取得し、
        ///  例外が発生した場合はfalseを返す)
        /// </summary>
        protected bool pickOutDocumentType( ref string documentTypeName )
        {
            // Cleared first, so a failed or unmatched scan leaves an empty name.
            documentTypeName = string.Empty;

            try
            {
                // 書類属性内のXDW_PROPERTY_INFO構造体を全走査し、
                // 「書類種」タグの属性を 取得する
                foreach ( PropertyInfo propInfo in DocumentAttributes )
                {
                    if ( string.Equals( propInfo.PropName, this.documentType ) )
                    {
                        // Only entries with type code 1 or 5 are taken; a same-named entry of
                        // another type is skipped and the scan goes on to later entries.
                        if ( ( propInfo.PropType == 1 ) ||
                            ( propInfo.PropType == 5 ) )
                        {
                            // 文字列またはリストに限り文字列変換を伴って取得
                            // かつ終了
                            documentTypeName = propInfo.PropValue.ToString();
                            // The first match wins; a null PropValue throws here, and the method
                            // then returns false.
                            break;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            // True means the scan finished, not that a name was found; an empty result means no
            // match.
            return true;
        }

        /// <summary>
        /// 書類属性内のXDW_PROPERTY_INFO構造体リストから
        /// UC定義済みXML内に入力値が存在する属性の抽出
        /// (抽出条件は次の通りで、例外が発生した場合はfalseを返す)
        /// （１）reservedPropertiesに含まれていない
        /// （２）タグ名が書類種タグと一致していない
        /// （３）タグ名が空文字列ではない
        /// （４）タグ名がXML制限値以下の長さである
        /// </summary>
        protected bool pickOutAttributes( ref List<PropertyInfo> attributes, List<string> reservedProperties )
        {
            try
            {
                // Cleared before filling, so after an exception the list holds only the entries
                // added before the failure.
                attributes.Clear();

                // 書類属性内のXDW_PROPERTY_INFO構造体を全走査し、
                // 属性を確定できた（タグも属性名が不正でなく、
                // UC定義済みXMLに含まれていない）を取得する
                foreach ( PropertyInfo propInfo in DocumentAttributes )
                {
                    if ( isValidAttribute( propInfo.PropName, reservedProperties ) == true )
                    {
                        // Entries keep their list order, and duplicates are not removed.
                        attributes.Add( propInfo );
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion "protected メソッド"

        #region "private メソッド"
        /// <summary>
        /// タグが不正でないかの判定を行うメソッド
        /// （１）指定したリストに含まれていない
        /// （２）書類種プロパティーではない
        /// （３）タグ文字列が空文字ではない
        /// （４）タグ属性がスキーマの制限以下である
        /// </summary>
        private bool isValidAttribute( string attributeName, List<string> specifiedAttributes )
        {
            // If PropName is contained in specifiedProperties, return false
            // PropNameがリストに含まれている
            if ( specifiedAttributes.Contains( attributeName ) )
            {
                return false;   // 対象外
            }

            // If PropName equals documentType, return false
            // 書類種プロパティーの場合
            if ( string.Equals( attributeName, this.documentType ) )
            {
                // The document-type entry, matched against the resource string, is left to
                // pickOutDocumentType.
                return false;   // 対象外
            }

            // If "", return false
            // 文字列が空である
            if ( string.Equals( attributeName, string.Empty ) )
            {
                // A null name passes the checks above and then throws at Length below;
                // pickOutAttributes catches that and returns false for the whole scan.
                return false;   // 対象外
            }

            // If PropName exceeded maxPropNameLength(255), return false
            // タグ属性がXDW規制値以下であるかチェック
            if ( attributeName.Length > maxPropNameLength )
            {
                // 255 characters pass; 256 are rejected.
                return false;   // 対象外
            }

            return true;        // 対象内
        }
        #endregion "private メソッド"
    }
}
