/*
 * Binds the attribute-name part of the search form to the search conditions: it builds five
 * drop-down combo boxes, fills them with the attribute names of the selected document type,
 * restores saved selections by index, writes a chosen name back into SpecifyAttribute, and mirrors
 * AllOrAny onto the all/either radio pair. The user configuration, search configuration and combo
 * box list are shared references, so each change is seen by the form and other code holding them.
 * AddComboBox must run before the rest, which index into the list, and UpdateComboBoxAttribute
 * rebuilds AttributeNames, which SetupAttributeName and SetAttributeName rely on. Each method
 * apart from the constructor swallows exceptions, so a failure stops it partway without notice.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Communicate between View and Model of attribute name
    /// </summary>
    public class AttributeNameViewModel
    {
        /// <summary>
        /// userConfiguration instance
        /// </summary>
        private UserConfiguration userConfiguration;

        /// <summary>
        /// SearchConfiguration instance
        /// </summary>
        private SearchConfiguration searchConfiguration;

        /// <summary>
        /// saved search condition
        /// </summary>
        private SearchConditions savedSearchConditions;

        /// <summary>
        /// RadioButtonAllMatch
        /// </summary>
        private RadioButton radioButtonAllMatch;

        /// <summary>
        /// radioButtonEitherMatch
        /// </summary>
        private RadioButton radioButtonEitherMatch;

        /// <summary>
        /// comboBoxAttribute
        /// </summary>
        private List<ComboBox> comboBoxAttribute;

        /// <summary>
        /// Initializes AttributeNameViewModel
        /// </summary>
        /// <param name="userConfiguration">userConfiguration</param>
        /// <param name="searchConfiguration">searchConfiguration</param>
        /// <param name="savedSearchConditions">savedSearchConditions</param>
        /// <param name="radioButtonAllMatch">radioButtonAllMatch</param>
        /// <param name="radioButtonEitherMatch">radioButtonEitherMatch</param>
        /// <param name="comboBoxAttribute">comboBoxAttribute</param>
        public AttributeNameViewModel(UserConfiguration userConfiguration, SearchConfiguration searchConfiguration, SearchConditions savedSearchConditions, RadioButton radioButtonAllMatch, RadioButton radioButtonEitherMatch, List<ComboBox> comboBoxAttribute)
        {
            this.userConfiguration = userConfiguration;
            this.searchConfiguration = searchConfiguration;
            this.savedSearchConditions = savedSearchConditions;
            this.radioButtonAllMatch = radioButtonAllMatch;
            this.radioButtonEitherMatch = radioButtonEitherMatch;
            // The caller's list is kept, not copied, so the boxes AddComboBox creates appear in
            // the caller's list too.
            this.comboBoxAttribute = comboBoxAttribute;
        }

        /// <summary>
        /// Function name        ：AddComboBox
        /// Overview             ：this function adds comboBoxAttribute
        /// </summary>
        public void AddComboBox()
        {
            try
            {
                // Boxes are spaced 26 pixels apart from y 62, so i = 4 lands at y 166; TabIndex
                // takes the even values 8 to 16, leaving the odd values for the control beside
                // each row, as the bool controls use 9 + 2i at x 173.
                for (int i = 0; i < 5; i++)
                {
                    // The new controls are only put in the list here; placing them on a form
                    // happens elsewhere.
                    this.comboBoxAttribute.Add(new ComboBox()
                    {
                        Location = new Point(9, 62 + (26 * i)),
                        Size = new Size(158, 20),
                        Anchor = AnchorStyles.Top | AnchorStyles.Left,
                        DropDownStyle = ComboBoxStyle.DropDownList,
                        TabIndex = 8 + (2 * i)
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：属性名復元処理
        /// Overview      ：属性名の初期値を設定する。
        /// </summary>
        public void SetupAttributeName()
        {
            try
            {
                // With no document type selected, both the reset of the conditions and the restore
                // are skipped.
                if (string.IsNullOrEmpty(this.searchConfiguration.Conditions.SpecifyDocumentType))
                {
                    return;
                }

                // Every condition slot is reset to an empty name and TypeInt with fresh
                // placeholder objects; below, only the combo selections are restored, not these
                // slots.
                foreach (AttributeInfos current in this.searchConfiguration.Conditions.SpecifyAttribute)
                {
                    current.Name = string.Empty;
                    current.Type = AttributeInfos.TypeInt;
                    current.Value = new object();
                    current.AdditionalValue = new object();
                }

                // At most five saved attributes are restored; with 7 saved, only the first 5 are
                // used.
                int numberOfAttribute = this.savedSearchConditions.SpecifyAttribute.Count;
                const int MaxAttributesInGUI = 5;
                if (numberOfAttribute > MaxAttributesInGUI)
                {
                    numberOfAttribute = MaxAttributesInGUI;
                }

                for (int i = 0; i < numberOfAttribute; i++)
                {
                    // A saved name missing from AttributeNames leaves that box as it is. An empty
                    // saved name matches the blank entry at index 0 and selects it. The boxes must
                    // already hold the same items, or setting SelectedIndex throws and the
                    // remaining rows are skipped.
                    if (this.userConfiguration.AttributeNames.Contains(this.savedSearchConditions.SpecifyAttribute[i].Name))
                    {
                        this.comboBoxAttribute[i].SelectedIndex = this.userConfiguration.AttributeNames.IndexOf(this.savedSearchConditions.SpecifyAttribute[i].Name);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：属性名コンボボックスの更新処理
        /// Overview      ：属性名のコンボボックスを更新する。
        /// </summary>
        public void UpdateComboBoxAttribute()
        {
            try
            {
                // Boxes are emptied and disabled first, so they stay disabled whenever the method
                // returns early.
                foreach (ComboBox comboBox in this.comboBoxAttribute)
                {
                    comboBox.Items.Clear();
                    comboBox.Enabled = false;
                }

                foreach (AttributeInfos current in this.searchConfiguration.Conditions.SpecifyAttribute)
                {
                    current.Name = string.Empty;
                    current.Type = AttributeInfos.TypeInt;
                    current.Value = new object();
                    current.AdditionalValue = new object();
                }

                // A null document type throws on ToString and lands in the catch, leaving the
                // boxes cleared and disabled.
                if (string.Equals(this.searchConfiguration.Conditions.SpecifyDocumentType.ToString(), string.Empty))
                {
                    return;
                }

                // Rebuilds AttributeNames and AttributeTypes for the current document type before
                // the boxes are filled.
                this.getAttributeInfo();

                // A count of 1 means only the leading blank entry exists, so there is nothing to
                // pick and the boxes stay disabled.
                if (this.userConfiguration.AttributeNames.Count == 0 || this.userConfiguration.AttributeNames.Count == 1)
                {
                    return;
                }

                foreach (ComboBox comboBox in this.comboBoxAttribute)
                {
                    comboBox.Enabled = true;
                    // Each box gets the full list with the blank entry first, so item indexes
                    // equal AttributeNames indexes, as SetupAttributeName expects.
                    comboBox.Items.AddRange(this.userConfiguration.AttributeNames.ToArray());
                }
            }
            catch
            {
            }
        }

        /// <summary> 
        /// Function name：属性情報取得処理
        /// Overview      ：属性情報を取得する。
        /// </summary>
        private void getAttributeInfo()
        {
            try
            {
                // Both lists are replaced on each call, and index 0 of each holds a blank name
                // paired with TypeInt, keeping the two lists parallel.
                this.userConfiguration.AttributeNames = new List<string>();
                this.userConfiguration.AttributeTypes = new List<int>();
                this.userConfiguration.AttributeNames.Add(string.Empty);
                this.userConfiguration.AttributeTypes.Add(AttributeInfos.TypeInt);

                foreach (DocumentTypes current in this.userConfiguration.DocumentType)
                {
                    // Ordinal comparison of names; each matching document type appends its
                    // attributes to the lists.
                    if (string.Equals(this.searchConfiguration.Conditions.SpecifyDocumentType, current.DocumentTypeName))
                    {
                        // Blank-named entries are removed from the list held in the user
                        // configuration itself, not from a copy.
                        this.removeEmptyAttributeInfo(ref current.AttributeInfo);

                        if (current.AttributeInfo.Count == 0)
                        {
                            // This return leaves the whole loop, so AttributeNames keeps only the
                            // blank entry and later document types are not read.
                            return;
                        }

                        foreach (AttributeInfos attribute in current.AttributeInfo)
                        {
                            this.userConfiguration.AttributeNames.Add(attribute.Name);
                            // The type code is mapped rather than copied: TypeText becomes
                            // TypeInt, TypeDate stays TypeDate, TypePdfText becomes TypeBool, and
                            // anything else, such as TypeInt or TypeBool, becomes TypeText.
                            if (attribute.Type == AttributeInfos.TypeText)
                            {
                                this.userConfiguration.AttributeTypes.Add(AttributeInfos.TypeInt);
                            }
                            else if (attribute.Type == AttributeInfos.TypeDate)
                            {
                                this.userConfiguration.AttributeTypes.Add(AttributeInfos.TypeDate);
                            }
                            else if (attribute.Type == AttributeInfos.TypePdfText)
                            {
                                this.userConfiguration.AttributeTypes.Add(AttributeInfos.TypeBool);
                            }
                            else
                            {
                                this.userConfiguration.AttributeTypes.Add(AttributeInfos.TypeText);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：Clear empty attribute information
        /// Overview      ：Clear empty attribute information
        /// </summary>
        /// <param name="inputAttributeInfos">
        /// dirty attribute list
        /// </param>
        private void removeEmptyAttributeInfo(ref List<AttributeInfos> inputAttributeInfos)
        {
            try
            {
                // Only names equal to the empty string are removed; null or whitespace names stay.
                inputAttributeInfos.RemoveAll(
                        delegate(AttributeInfos element) { return string.Equals(element.Name, string.Empty); });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：Set attribute name
        /// Overview      ：Set attribute name
        /// </summary>
        /// <param name="rowIndex">
        /// index of combo box
        /// </param>
        public void SetAttributeName(int rowIndex)
        {
            try
            {
                // rowIndex indexes both the condition list and the combo list. With no selection,
                // SelectedItem is null, the call throws, and the name is left unchanged.
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Name = this.comboBoxAttribute[rowIndex].SelectedItem.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reflect "all match" and "either match" from search conditions
        /// </summary>
        /// <remarks>
        /// Both of all match and either match are checked default
        /// </remarks>
        public void ReflectAllOrAny()
        {
            try
            {
                // Only 1 selects "either"; 0 and any other value select "all".
                if (this.searchConfiguration.Conditions.AllOrAny == 1)
                {
                    this.radioButtonAllMatch.Checked = false;
                    this.radioButtonEitherMatch.Checked = true;
                }
                else
                {
                    this.radioButtonAllMatch.Checked = true;
                    this.radioButtonEitherMatch.Checked = false;
                }
            }
            catch
            {    
            }
        }

        /// <summary>
        /// Save "all match" and "either match" into search conditions
        /// </summary>
        /// <remarks>
        /// Both of all match and either match are checked default.
        /// If they are not checked, search condition is not changed.
        /// </remarks>
        public void SetAllOrAny()
        {
            try
            {
                // The checks run in order, so if both buttons were checked, AllOrAny ends as 1; if
                // neither is checked, it keeps its old value.
                if (this.radioButtonAllMatch.Checked)
                {
                    this.searchConfiguration.Conditions.AllOrAny = 0;
                }

                if (this.radioButtonEitherMatch.Checked)
                {
                    this.searchConfiguration.Conditions.AllOrAny = 1;
                }
            }
            catch
            {
            }
        }
    }
}
