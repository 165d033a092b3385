/*
 * Holds one attribute's settings in a form that XmlSerializer writes as an AttributeInfo element,
 * and converts between it and the AttributeInfo type used by the settings code. Set copies eight
 * values from an AttributeInfo before writing, and Get builds a new AttributeInfo from them after
 * reading. The Order values fix the element sequence Name, Type, Value, Required, ReadOnly,
 * EvidenceAtr, EvidenceID, ViewSetting, and Set and Get must keep the same member pairs for a
 * round trip to hold.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry {
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// 属性設定の見出し情報付属情報と情報チェック用クラスとのつなぎクラス
    /// </summary>
    [XmlType("AttributeInfo")]
    public class AttributeInformation
    {
        /// <summary>
        /// 属性の初期化を行うタイプ
        /// </summary>
        [XmlElement(Order = 0)]
        private const int initType = 0;

        /// <summary>
        /// 属性名
        /// </summary>
        [XmlElement("Name", Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// 属性のタイプ
        /// </summary>
        [XmlElement("Type", Order = 2)]
        public int Type { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        [XmlElement("Value", Order = 3)]
        public object Value { get; set; }

        /// <summary>
        /// 入力必須
        /// </summary>
        [XmlElement("Required", Order = 4)]
        public bool Required { get; set; }

        /// <summary>
        /// 入力編集禁止
        /// </summary>
        [XmlElement("ReadOnly", Order = 5)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// 証拠力付加属性
        /// </summary>
        [XmlElement("EvidenceAtr", Order = 6)]
        public bool EvidenceAtr { get; set; }

        /// <summary>
        /// 証拠力レポートID
        /// </summary>
        [XmlElement("EvidenceID", Order = 7)]
        public string EvidenceID { get; set; }

        /// <summary>
        /// プロパティ入力画面の表示イメージ設定
        /// </summary>
        [XmlElement("ViewSetting", Order = 8)]
        public DisplayImageSetting ViewSetting { get; set; }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AttributeInformation()
        {
            // XmlSerializer needs this public parameterless constructor. An element missing from
            // the XML keeps these defaults: type 0, a non-null name, value and ID, and a fresh
            // view setting.
            this.Name = string.Empty;
            this.Type = initType;
            this.Value = new object();
            this.Required = false;
            this.ReadOnly = false;
            this.EvidenceAtr = false;
            this.EvidenceID = string.Empty;
            this.ViewSetting = new DisplayImageSetting();
        }

        #endregion // コンストラクタ

        #region publicメソッド

        /// <summary>
        /// 見出し情報付属情報クラスから
        /// クラスのメンバを更新する。（Dwdiset→Xml）
        /// </summary>
        /// <param name="attributeInfo">属性情報</param>
        public void Set(AttributeInfo attributeInfo)
        {
            try
            {
                // Every member is overwritten, so nothing from an earlier Set or from
                // deserialization remains. Required, ReadOnly and EvidenceAtr come from
                // BRequiredInput, bIsEditBlock and bIsEvidenceAtr.
                this.Name = attributeInfo.StrAttributeName;
                this.Type = attributeInfo.IAttributeType;
                this.Value = attributeInfo.ObjAttributeValue;
                this.Required = attributeInfo.BRequiredInput;
                this.ReadOnly = attributeInfo.bIsEditBlock;
                this.EvidenceAtr = attributeInfo.bIsEvidenceAtr;
                this.EvidenceID = attributeInfo.StrEvidenceID;
                this.ViewSetting = attributeInfo.ViewSetting;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// AttributeInformationのデータを反映させた属性情報を取得する。
        /// （Xml→Dwdiset）
        /// </summary>
        /// <returns>属性情報</returns>
        public AttributeInfo Get()
        {
            // Each call makes a new AttributeInfo and writes back the same eight members that Set
            // reads, so Set followed by Get carries these values across unchanged.
            var attribute = new AttributeInfo();
            try
            {
                attribute.StrAttributeName = this.Name;
                attribute.IAttributeType = this.Type;
                attribute.ObjAttributeValue = this.Value;
                attribute.BRequiredInput = this.Required;
                attribute.bIsEditBlock = this.ReadOnly;
                attribute.bIsEvidenceAtr = this.EvidenceAtr;
                attribute.StrEvidenceID = this.EvidenceID;
                attribute.ViewSetting = this.ViewSetting;
            }
            catch
            {
                throw;
            }

            return attribute;
        }

        #endregion // publicメソッド
    }
}
