/*
 * Carries a detail rule's on/off flag and name as a DetailRule XML element. Set fills it from a
 * DetailRule before writing, and Get builds a new DetailRule from it after reading.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry {
    using System.Xml.Serialization;

    /// <summary>
    /// 文書の種類詳細ルール設定の見出し情報付属情報と情報チェック用クラスとのつなぎクラス
    /// </summary>
    [XmlType("DetailRule")]
    public class DetailRuleInformation
    {
        /// <summary>
        /// 詳細ルールの使用有無
        /// </summary>
        [XmlElement("Use", Order = 0)]
        public bool Use { get; set; }

        /// <summary>
        /// 詳細ルール名
        /// </summary>
        [XmlElement("Name", Order = 1)]
        public string Name { get; set; }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DetailRuleInformation()
        {
            // Defaults for the parameterless constructor that XmlSerializer requires: off, with a
            // non-null name.
            this.Use = false;
            this.Name = string.Empty;
        }

        #endregion // コンストラクタ

        #region publicメソッド

        /// <summary>
        /// 文書の種類詳細ルール設定クラスから
        /// クラスのメンバを更新する。（Dwdiset→Xml）
        /// </summary>
        /// <param name="detailRule">文書の種類詳細ルール設定クラス</param>
        public void Set(DetailRule detailRule)
        {
            try
            {
                // Use comes from bIsDetailRule and Name from StrDetailRule, and both are
                // overwritten.
                this.Use = detailRule.bIsDetailRule;
                this.Name = detailRule.StrDetailRule;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 文書の種類詳細ルールをクラスに読み込む（Xml→Dwdiset）
        /// </summary>
        /// <returns>文書の種類詳細ルール設定</returns>
        public DetailRule Get()
        {
            // Each call returns a new DetailRule that holds only these two values, reversing Set.
            var tmpDetail = new DetailRule();
            try
            {
                tmpDetail.bIsDetailRule = this.Use;
                tmpDetail.StrDetailRule = this.Name;
            }
            catch
            {
                throw;
            }

            return tmpDetail;
        }

        #endregion // publicメソッド
    }
}
