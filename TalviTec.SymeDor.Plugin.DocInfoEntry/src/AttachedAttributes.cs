/*
 * Keeps a document type name and a list of named, typed property values, and merges them into a
 * list of DocType definitions. ApplyKeywordList either fills the empty instance from keyword data
 * or retypes the properties it already holds. ApplyProperties copies a held type and parsed value
 * back onto a caller's property that has the same name. UpdateDocType replaces the DocType of the
 * same name with one rebuilt from the properties, the existing type's other attributes and its
 * settings, or appends a new DocType built from the properties alone. IsOverMaxProperties is set
 * when the attribute slots run out during that merge, and ShowOrverPropMessage reports it
 * afterwards.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoEntry {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

    /// <summary>
    /// 見出し情報付属情報のクラス。
    /// </summary>
    internal class AttachedAttributes
    {
        #region フィールド

        /// <summary>
        /// ファイル名
        /// </summary>
        private const string noChangedFileName = "";

        /// <summary>
        /// フォルダ名
        /// </summary>
        private const string noChangedFolderName = "";

        #endregion フィールド

        #region プロパティ

        /// <summary>
        /// 文書の種類名
        /// </summary>
        public string DocumentTypeName { get; set; }

        /// <summary>
        /// 文書のプロパティ
        /// </summary>
        public List<PropertyInfo> DocumentProperties { get; set; }

        /// <summary>
        /// 文書の種類を追加したか
        /// </summary>
        public bool IsAddedDocumentType { get; set; }

        /// <summary>
        /// 属性の文字数が文書の種類設定の最大数以上かの判定
        /// </summary>
        public bool IsOverMaxProperties { get; set; }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AttachedAttributes()
        {
            // An empty name together with an empty list is the unset state: ApplyKeywordList then
            // takes the keyword data wholesale, and UpdateDocType does nothing.
            this.DocumentTypeName = string.Empty;
            this.DocumentProperties = new List<PropertyInfo>();
            this.IsAddedDocumentType = false;
            this.IsOverMaxProperties = false;
        }

        #endregion コンストラクタ

        #region publicメソッド

        /// <summary>
        /// プロパティ情報(PropertyInfo)を見出し情報付属情報(AttachedAttributes)
        /// に反映させる。
        /// </summary>
        /// <param name="inputProperty">プロパティ情報</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool ApplyProperties(ref PropertyInfo inputProperty)
        {
            // Only the first held property with an exactly equal name is used, and later
            // duplicates are never consulted. The caller's object gets the held type and a value
            // re-parsed for that type.
            foreach (PropertyInfo documentProperty in this.DocumentProperties)
            {
                if (string.Equals(inputProperty.PropName, documentProperty.PropName))
                {
                    inputProperty.PropType = documentProperty.PropType;
                    // parseValue yields an int, string, DateTime or bool, or a bare object when
                    // the held value does not convert, and true is still returned in that case.
                    inputProperty.PropValue = parseValue(documentProperty.PropType, documentProperty.PropValue);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// キーワード情報(文書の種類とプロパティ)を見出し情報付属情報(AttachedAttributes)
        /// に反映させる。
        /// </summary>
        /// <param name="keywordDocumentType">文書の種類</param>
        /// <param name="keywordProperties">プロパティ</param>
        public void ApplyKeywordList(string keywordDocumentType, List<PropertyInfo> keywordProperties)
        {
            // In the unset state the keyword document type and properties are adopted as given.
            // Otherwise only the types of properties already held can change, and no property is
            // added.
            if (this.DocumentProperties.Count == 0 && string.Equals(this.DocumentTypeName, string.Empty))
            {
                this.DocumentTypeName = keywordDocumentType;
                foreach (PropertyInfo keywordProperty in keywordProperties)
                {
                    // The entry named after the documentType resource is skipped, so the document
                    // type itself never becomes a property.
                    if (string.Equals(keywordProperty.PropName, Resources.documentType))
                    {
                        continue;
                    }

                    this.DocumentProperties.Add(keywordProperty);
                }
            }
            else
            {
                foreach (PropertyInfo documentProperty in this.DocumentProperties)
                {
                    foreach (PropertyInfo keywordProperty in keywordProperties)
                    {
                        // A keyword retypes a held property only when the held value parses under
                        // the keyword's type. For example, a held "12" with a Number keyword
                        // becomes the int 12, while a held "abc" keeps its old type and value.
                        if (string.Equals(keywordProperty.PropName, documentProperty.PropName)
                            && canParse(keywordProperty.PropType, documentProperty.PropValue))
                        {
                            documentProperty.PropType = keywordProperty.PropType;
                            documentProperty.PropValue = parseValue(documentProperty.PropType, documentProperty.PropValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 文書の種類リストを更新する。
        /// </summary>
        /// <param name="documentTypeList">更新するdocTypeの一覧</param>
        /// <param name="isAdaptedDocType">適用できたdocTypeか</param>
        public void UpdateDocType(ref List<DocType> documentTypeList, ref bool isAdaptedDocType)
        {
            // Reset on every call, so the flag reports only an append made by this call.
            this.IsAddedDocumentType = false;

            // Any exception inside is caught and dropped, so no error reaches the caller, and
            // isAdaptedDocType and IsAddedDocumentType keep whatever values they had at that
            // point.
            try
            {
                // With neither a name nor properties there is nothing to merge, and both the list
                // and isAdaptedDocType are left untouched.
                if (string.IsNullOrEmpty(this.DocumentTypeName) && this.DocumentProperties.Count == 0)
                {
                    return;
                }

                var targetIndex = 0;

                // targetIndex starts at 0 because isIncludedDocumentType counts up from it to the
                // matching position.
                if (this.isIncludedDocumentType(documentTypeList, ref targetIndex))
                {
                    // Computed against the existing entry before it is replaced, so it tells
                    // whether every held property name was already an attribute of that type.
                    isAdaptedDocType = this.adaptedDocType(documentTypeList[targetIndex]);
                    var combinedDocType = new DocType();
                    this.combineExistingDocType(ref combinedDocType, documentTypeList[targetIndex]);
                    documentTypeList[targetIndex] = combinedDocType;
                }
                else
                {
                    var newDocType = new DocType();
                    // A blank DocType as the source means no attribute settings are inherited, and
                    // each slot is filled from the properties alone. With an empty name,
                    // createNewDocType uses the NotExistingDocType resource and stores that name
                    // on this instance, so a later call matches the appended entry instead of
                    // adding another.
                    this.createNewDocType(ref newDocType, new DocType());
                    documentTypeList.Add(newDocType);
                    this.IsAddedDocumentType = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 文書の種類の更新できたか。
        /// </summary>
        /// <param name="documentType">見出し情報</param>
        /// <returns>true:できた、false:できない</returns>
        private bool adaptedDocType(DocType documentType)
        {
            var findFlag = false;

            // Returns true only if each property name equals some attribute name of documentType,
            // and an empty property list gives true. For example, properties A and B against
            // attributes A and C return false, because B is not found.
            foreach (PropertyInfo property in this.DocumentProperties)
            {
                foreach (AttributeInfo attr in documentType.ai)
                {
                    if (string.Equals(property.PropName, attr.StrAttributeName))
                    {
                        findFlag = true;
                        break;
                    }
                }

                if (!findFlag)
                {
                    return false;
                }

                // Reset so that the next property must find its own match.
                findFlag = false;
            }

            return true;
        }

        /// <summary>
        /// 見出し情報付属情報からフォルダ名を生成する。
        /// </summary>
        /// <returns>フォルダ名</returns>
        public string FetchFolderName()
        {
            // Returns the fixed noChangedFolderName constant; nothing from the properties or the
            // type name is used.
            return noChangedFolderName;
        }

        /// <summary>
        /// 見出し情報付属情報からファイル名を生成する。
        /// </summary>
        /// <returns>ファイル名</returns>
        public string FetchFileName()
        {
            // Returns the fixed noChangedFileName constant, whatever the instance holds.
            return noChangedFileName;
        }

        /// <summary>
        /// 属性の件数が文書の種類の最大数以上の場合のメッセージを出す。
        /// </summary>
        public void ShowOrverPropMessage()
        {
            // IsOverMaxProperties is set only by the merge in UpdateDocType, so the message
            // appears only after a merge ran out of attribute slots.
            if (this.IsOverMaxProperties)
            {
                MessageBox.Show(Resources.OverMaxPropertiesMessage, Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion publicメソッド

        #region privateメソッド

        /// <summary>
        /// 文書の種類の更新を行う。
        /// </summary>
        /// <param name="templateDocType">書き込む文書の種類</param>
        /// <param name="environmentDocType">登録されている文書の種類</param>
        private void combineExistingDocType(ref DocType templateDocType, DocType environmentDocType)
        {
            // Runs first so that PDF text properties take the existing attribute's type before
            // createNewDocType maps property types to attribute types.
            this.updatePdfTextType(environmentDocType);
            this.createNewDocType(ref templateDocType, environmentDocType);

            // On overflow the template holds only the properties that fitted, with none of the
            // existing type's settings or extra attributes.
            if (this.IsOverMaxProperties)
            {
                return;
            }

            // Sort rules and the CSV and date options come from the existing type, because the
            // template was built without them.
            this.updateDocTypeSetting(ref templateDocType, environmentDocType);

            // Existing attributes are appended after the slots the properties took. For example,
            // properties A and B with existing attributes B, C, an unnamed one and D fill the
            // slots A, B, C, D, and with only three slots, reaching D sets IsOverMaxProperties.
            var index = this.DocumentProperties.Count;

            try
            {
                for (var i = 0; i < environmentDocType.ai.Length; i++)
                {
                    // Unnamed attribute slots are skipped.
                    if (!string.Equals(environmentDocType.ai[i].StrAttributeName, string.Empty))
                    {
                        if (index >= templateDocType.ai.Length)
                        {
                            this.IsOverMaxProperties = true;
                            return;
                        }

                        // Attributes already named by a property were placed by createNewDocType,
                        // so they are not added twice.
                        if (!this.isIncludedProperties(environmentDocType.ai[i]))
                        {
                            // 文書の種類の見出し情報へ見出し情報を設定する。
                            templateDocType.ai[index] = new AttributeInfo(environmentDocType.ai[i]);
                            index++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 文書の種類を設定する。
        /// </summary>
        /// <param name="templateDocType">設定する文書の種類</param>
        /// <param name="environmentDocType">文書の種類のテンプレートとなるもの</param>
        private void createNewDocType(ref DocType templateDocType, DocType environmentDocType)
        {
            // When there are properties but no name, the type is named after the
            // NotExistingDocType resource. The instance takes that name too, so later lookups by
            // name find it.
            if (string.Equals(this.DocumentTypeName, string.Empty) && this.DocumentProperties.Count != 0)
            {
                templateDocType.StrDocTypeName = Resources.NotExistingDocType;
                this.DocumentTypeName = Resources.NotExistingDocType;
            }
            else
            {
                templateDocType.StrDocTypeName = this.DocumentTypeName;
            }

            var index = 0;

            try
            {
                foreach (PropertyInfo property in this.DocumentProperties)
                {
                    // Slots are filled in property order. A property beyond the template's
                    // attribute count sets IsOverMaxProperties and stops the loop, leaving the
                    // earlier slots filled.
                    if (index >= templateDocType.ai.Length)
                    {
                        this.IsOverMaxProperties = true;
                        return;
                    }

                    // When the source type has an attribute with the same name, the slot starts as
                    // a new AttributeInfo built from it, and with several matches the last one
                    // wins. Otherwise the template's own slot object is reused.
                    foreach (AttributeInfo attribute in environmentDocType.ai)
                    {
                        if (string.Equals(property.PropName, attribute.StrAttributeName))
                        {
                            templateDocType.ai[index] = new AttributeInfo(attribute);
                        }
                    }

                    // Name and type always come from the property, overriding whatever the copied
                    // attribute held.
                    templateDocType.ai[index].StrAttributeName = property.PropName;
                    templateDocType.ai[index].IAttributeType = this.convertPropToAttrType(property.PropType);
                    // The value is reset to a bare object, and updateListType below may replace it
                    // with the existing list value.
                    templateDocType.ai[index].ObjAttributeValue = new object();
                    this.updateListType(ref templateDocType, environmentDocType, property, index);
                    index++;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 文書の種類がリストに存在するかを判定する。
        /// </summary>
        /// <param name="docTypeList">リスト</param>
        /// <param name="index">存在した見出し情報のインデックス</param>
        /// <returns>true:リスト内のdocTypeに存在する、false:存在しない</returns>
        private bool isIncludedDocumentType(List<DocType> docTypeList, ref int index)
        {
            // The name comparison is exact and case-sensitive, and the first match wins. index
            // must start at 0 and ends at the match position, or at the list count when nothing
            // matches.
            foreach (DocType docType in docTypeList)
            {
                if (string.Equals(this.DocumentTypeName, docType.StrDocTypeName))
                {
                    return true;
                }

                index++;
            }

            return false;
        }

        /// <summary>
        /// PDFテキストの型を更新する。
        /// </summary>
        /// <param name="originalDocType">文書の種類</param>
        private void updatePdfTextType(DocType originalDocType)
        {
            foreach (PropertyInfo property in this.DocumentProperties)
            {
                foreach (AttributeInfo attribute in originalDocType.ai)
                {
                    // Each property looks only at the first attribute that carries its name, and
                    // unnamed attributes are skipped.
                    if (string.IsNullOrEmpty(attribute.StrAttributeName) ||
                        (!string.Equals(property.PropName, attribute.StrAttributeName)))
                    {
                        continue;
                    }

                    // Only PDF text properties are retyped, and only their type changes, not their
                    // value; every other kind keeps its type.
                    if (property.PropType == (int)PropType.PDFText)
                    {
                        var type = this.convertAttrToPropType(attribute.IAttributeType);

                        // コピーしたPDF情報の型と、文書の種類の型が一致していなかったらそのまま状態を返す。
                        if (!this.canParse(type, property.PropValue))
                        {
                            // If the value does not parse under the attribute's type, for example
                            // "abc" against a number attribute, the property stays PDF text.
                            break;
                        }

                        // PDF形式の情報の場合は、SPDF情報の型を反映する。
                        property.PropType = type;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 文書の種類設定の更新。
        /// </summary>
        /// <param name="templateDocType">書き込む文書の種類</param>
        /// <param name="environmentDocType">登録されている文書の種類</param>
        private void updateDocTypeSetting(ref DocType templateDocType, DocType environmentDocType)
        {
            // The sort rule lists are rebuilt with their copy constructors, while the CSV, date
            // and UTC options are assigned directly.
            templateDocType.SortDlrRule = new DirRuleList(environmentDocType.SortDlrRule);
            templateDocType.SortFileRule = new FileRuleList(environmentDocType.SortFileRule);
            templateDocType.BIsCsvOutput = environmentDocType.BIsCsvOutput;
            templateDocType.StrDate = environmentDocType.StrDate;
            templateDocType.BIsUseUtcTime = environmentDocType.BIsUseUtcTime;
            templateDocType.CsvEncoding = environmentDocType.CsvEncoding;
            templateDocType.OutputCsvHeader = environmentDocType.OutputCsvHeader;
        }

        /// <summary>
        /// 見出し情報属性がプロパティに存在するか判定する。
        /// </summary>
        /// <param name="attribute">判定する属性</param>
        /// <returns>true:リスト内の属性に存在する、false:存在しない</returns>
        private bool isIncludedProperties(AttributeInfo attribute)
        {
            // Exact, case-sensitive comparison of the attribute name against each property name.
            foreach (PropertyInfo property in this.DocumentProperties)
            {
                if (string.Equals(property.PropName, attribute.StrAttributeName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 文書の種類の見出し情報のリスト形式を更新する。
        /// </summary>
        /// <param name="templateDocType">書き込む文書の種類</param>
        /// <param name="environmentDocType">登録されている文書の種類</param>
        /// <param name="property">プロパティ</param>
        /// <param name="index">リストのインデックス番号</param>
        private void updateListType(ref DocType templateDocType, DocType environmentDocType, PropertyInfo property, int index)
        {
            foreach (AttributeInfo attribute in environmentDocType.ai)
            {
                // Only slots that are still of type Text can become lists, so properties mapped to
                // number, date or yes/no keep their type.
                if ((string.Equals(property.PropName, attribute.StrAttributeName))
                    && (templateDocType.ai[index].IAttributeType == (int)AttrType.Text))
                {
                    // A free list takes the existing attribute's value as it is, regardless of the
                    // property value.
                    if (attribute.IAttributeType == (int)AttrType.FreeList)
                    {
                        templateDocType.ai[index].IAttributeType = (int)AttrType.FreeList;
                        templateDocType.ai[index].ObjAttributeValue = attribute.ObjAttributeValue;
                    }
                    else if (attribute.IAttributeType == (int)AttrType.SelectionList
                            && attribute.ObjAttributeValue.ToString().Split(',').Contains<object>(property.PropValue))
                    {
                        // Reached only when the property value equals one of the comma-separated
                        // items of the existing value. Items are not trimmed, so in "Red, Blue"
                        // the second item is " Blue", the value "Blue" does not match, and the
                        // slot stays Text.
                        templateDocType.ai[index].IAttributeType = (int)AttrType.SelectionList;
                        templateDocType.ai[index].ObjAttributeValue = attribute.ObjAttributeValue;
                    }
                }
            }
        }

        #region switch文変換

        /// <summary>
        /// 見出し情報のタイプを属性のタイプに変換する。
        /// </summary>
        /// <param name="propType">情報のプロパティタイプ</param>
        /// <returns>属性タイプ番号</returns>
        private int convertPropToAttrType(int propType)
        {
            var attrType = 0;

            // Number, Date and YN map one to one, while Text, Wording, PDF text and any other
            // value become Text.
            switch (propType)
            {
                case (int)PropType.Number:
                    attrType = (int)AttrType.Number;
                    break;
                case (int)PropType.Date:
                    attrType = (int)AttrType.Date;
                    break;
                case (int)PropType.YN:
                    attrType = (int)AttrType.YN;
                    break;
                default:
                    attrType = (int)AttrType.Text;
                    break;
            }

            return attrType;
        }

        /// <summary>
        /// 属性のタイプを見出し情報のタイプに変換する。
        /// </summary>
        /// <param name="attrType">属性のタイプ</param>
        /// <returns>情報のプロパティタイプ番号</returns>
        private int convertAttrToPropType(int attrType)
        {
            var propType = 0;

            // The reverse mapping turns list types and any other value into Text, so a free or
            // selection list attribute makes a PDF text property Text.
            switch (attrType)
            {
                case (int)AttrType.Number:
                    propType = (int)PropType.Number;
                    break;
                case (int)AttrType.Date:
                    propType = (int)PropType.Date;
                    break;
                case (int)AttrType.YN:
                    propType = (int)PropType.YN;
                    break;
                default:
                    propType = (int)PropType.Text;
                    break;
            }

            return propType;
        }

        #endregion

        /// <summary>
        /// 属性がプロパティ型かどうかを判定する。
        /// </summary>
        /// <param name="type">型</param>
        /// <param name="value">調べる文字列</param>
        /// <returns>判定結果(true:プロパティ型、false:プロパティ型じゃない)</returns>
        private bool canParse(int type, object value)
        {
            // Checks the value without converting it. A value rejected here would make parseValue
            // return a bare object.
            switch (type)
            {
                case (int)PropType.Number:
                    var isNum = 0;
                    // Accepts whole numbers in int range only: "42" passes, while "4.2" and
                    // "3000000000" fail.
                    return int.TryParse(value.ToString(), out isNum);
                case (int)PropType.Text:
                case (int)PropType.Wording:
                case (int)PropType.PDFText:
                    // The text kinds accept only actual string instances, so a boxed number fails.
                    return value is string;
                case (int)PropType.Date:
                    var isDate = new DateTime();
                    // Parses using the current culture's date formats.
                    return DateTime.TryParse(value.ToString(), out isDate);
                case (int)PropType.YN:
                    var isYn = true;
                    // Accepts "True" or "false" in any letter case, but not "1" or "Y".
                    return bool.TryParse(value.ToString(), out isYn);
                default:
                    return false;
            }
        }

        /// <summary>
        /// プロパティ型に値を変換する。
        /// </summary>
        /// <param name="type">型</param>
        /// <param name="value">文字列</param>
        /// <returns>型に変換した値</returns>
        private object parseValue(int type, object value)
        {
            try
            {
                // Each case returns the converted value, and an unknown type falls through to the
                // bare object below.
                switch (type)
                {
                    case (int)PropType.Number:
                        return int.Parse(value.ToString());
                    case (int)PropType.Text:
                    case (int)PropType.Wording:
                    case (int)PropType.PDFText:
                        return value.ToString();
                    case (int)PropType.Date:
                        return DateTime.Parse(value.ToString());
                    case (int)PropType.YN:
                        return bool.Parse(value.ToString());
                    default:
                        break;
                }
            }
            catch
            {
                // Any parse failure, such as a bad format or an int overflow, yields a bare object
                // instead of an exception.
                return new object();
            }

            return new object();
        }

        #endregion privateメソッド
    }
}
