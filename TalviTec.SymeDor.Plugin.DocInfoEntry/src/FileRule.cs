/*
 * Keeps file-name rules as a list plus a separator string, converting to and from FileRuleList.
 * XML element order is fixed as Rules, then SeparateWord.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// ファイル名規則を表すクラス
    /// </summary>
    public class FileRule
    {
        /// <summary>
        /// ファイル名規則リスト
        /// </summary>
        [XmlElement(Order=0)]
        public List<DetailRuleInformation> Rules { get; set; }

        /// <summary>
        /// 区切り文字列
        /// </summary>
        [XmlElement(Order=1)]
        public string SeparateWord { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileRule()
        {
            this.Rules = new List<DetailRuleInformation>();
            this.SeparateWord = string.Empty;
        }

        /// <summary>
        /// ファイル名規則の設定
        /// </summary>
        /// <param name="fileRuleList">ファイル名規則</param>
        public void Set( FileRuleList fileRuleList )
        {
            try
            {
                // Every slot in dr is appended, empty ones included, and the list is not cleared
                // first, so a second Set adds after the earlier rules.
                for ( int i = 0; i < fileRuleList.dr.Length; i++ )
                {
                    DetailRuleInformation ruleInfo = new DetailRuleInformation();
                    ruleInfo.Set( fileRuleList.dr[i] );
                    this.Rules.Add( ruleInfo );
                }
                this.SeparateWord = fileRuleList.strSeparateWord;
            }
            catch
            {
                // Rethrows unchanged; rules already appended stay in the list.
                throw;
            }
        }

        /// <summary>
        /// ファイル名規則の取得
        /// </summary>
        /// <returns>ファイル名規則</returns>
        public FileRuleList Get()
        {
            FileRuleList fileRuleList = new FileRuleList();

            if ( this.Rules != null )
            {
                int num = this.Rules.Count;

                // Only as many rules as dr has slots are written; extra ones are dropped.
                if ( num > fileRuleList.dr.Length )
                {
                    num = fileRuleList.dr.Length;
                }

                for ( int i = 0; i < num; i++ )
                {
                    fileRuleList.dr[i] = Rules[i].Get();
                }

                // The separator is copied only when Rules is not null; otherwise an untouched new
                // FileRuleList comes back.
                fileRuleList.strSeparateWord = this.SeparateWord;
            }

            return fileRuleList;
        }
    }
}
