using System.Collections.Generic;
using System.Xml.Serialization;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 属性テンプレートクラス
    /// </summary>
    [XmlType( "Property" )]
    public class AttributeTemplate
    {
        /// <summary>
        /// 書類種名プロパティ群リスト
        /// </summary>
        public List<DocumentType> DocumentTypes { get; set; }

        /// <summary>
        /// スキーマバージョン格納用文字列
        /// </summary>
        [XmlAttribute]
        public string version = "DWDI AttributeFile 1.0";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AttributeTemplate()
        {
            DocumentTypes = new List<DocumentType>();
        }
        
        /// <summary>
        /// テンプレートへの追加
        /// </summary>
        /// <param name="originalDocumentTypes">元の書類種情報</param>
        /// <param name="updateDocumentTypes">変更後の書類種情報</param>
        public bool Add( DocType[] originalDocumentTypes, ref DocType[] updateDocumentTypes )
        {
            // 設定の有効数カウント用
            int nowMaxCnt = 0;

            // Names copied from the original slots; template entries whose name is already here
            // are skipped rather than merged.
            List<string> docNames = new List<string>();

            // 元となるオブジェクトの有効数と
            // 書類種リストを取得する
            for ( int i = 0; i < originalDocumentTypes.Length; i++ )
            {
                // Slots with a null or empty name are free and are not copied.
                if ( string.IsNullOrEmpty( originalDocumentTypes[i].StrDocTypeName ) == false )
                {
                    // Named slots are copied to the front in order, so appended entries follow
                    // them even when free slots are interleaved.
                    updateDocumentTypes[nowMaxCnt] = new DocType( originalDocumentTypes[i] );
                    
                    docNames.Add( originalDocumentTypes[i].StrDocTypeName );
                    nowMaxCnt++;
                }
            }

            // 書類種リストにない書類種を末尾に追加していく
            foreach ( DocumentType docType in DocumentTypes )
            {
                if ( docNames.Contains( docType.DocumentTypeName ) == false )
                {
                    // nowMaxCnt is the next free index; once it passes the last slot the template
                    // does not fit and false is returned, with the output array already partly
                    // filled.
                    if ( nowMaxCnt > ( originalDocumentTypes.Length - 1 ) )
                    {
                        return false;
                    }

                    // This instance is immediately replaced by the result of Get on the next line.
                    updateDocumentTypes[nowMaxCnt] = new DocType();
                    updateDocumentTypes[nowMaxCnt] = docType.Get();
                    nowMaxCnt++;
                }
            }

            return true;
        }
        /// <summary>
        /// テンプレートからの設定
        /// </summary>
        /// <param name="originalDocumentTypes">設定対象となるユーザー定義情報</param>
        public void Set( DocType[] originalDocumentTypes )
        {
            // The list is rebuilt on every call, so Set replaces any earlier content instead of
            // adding to it.
            DocumentTypes = new List<DocumentType>();

            for ( int i = 0; i < originalDocumentTypes.Length; i++ )
            {
                // Only named document types are exported, in slot order.
                if ( string.IsNullOrEmpty( originalDocumentTypes[i].StrDocTypeName ) == false )
                {
                    DocumentType docType = new DocumentType();
                    docType.Set( originalDocumentTypes[i] );

                    // 順に書類種を設定する
                    DocumentTypes.Add( docType );
                }
            }
        }
    }
}
