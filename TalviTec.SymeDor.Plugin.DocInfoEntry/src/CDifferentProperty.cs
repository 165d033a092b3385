/*
 * Plain data holder pairing a document type with the kind and fixed input string of one same-named
 * property, with no logic of its own.
 */
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書種類ごとの同名プロパティ定義クラス
    /// </summary>
    internal class CDifferentProperty
    {
        #region プロパティ

        /// <summary>
        /// 文書種類
        /// </summary>
        public string DocTypeName
        {
            // Null until assigned, with no check on empty or repeated names.
            get;
            set;
        }

        /// <summary>
        /// プロパティ種別
        /// </summary>
        public string DiffPropType
        {
            get;
            set;
        }

        /// <summary>
        /// 固定入力文字列
        /// </summary>
        public string DiffFixValue
        {
            // Null until assigned; nothing here ties it to DiffPropType.
            get;
            set;
        }

        #endregion
    }
}
