using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Represents Document Type View Model, provide services for Document Type.
    /// </summary>
    public class DocumentTypeViewModel
    {
        #region Private Parameters
        private UserConfiguration userConfiguration;
        private SearchConfiguration searchConfiguration;
        private SearchConditions savedSearchConditions;
        private ComboBox comboBoxDocumentType;
        private CheckBox checkBoxNotInclude;

        #endregion Private Parameters

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentTypeViewModel"/> class.
        /// </summary>
        /// <param name="userConfiguration">The user configuration.</param>
        /// <param name="searchConfiguration">The search configuration.</param>
        /// <param name="savedSearchConditions">The saved search conditions.</param>
        /// <param name="comboBoxDocumentType">Type of the combo box document.</param>
        /// <param name="checkBoxNotInclude">The check box not include.</param>
        public DocumentTypeViewModel(UserConfiguration userConfiguration, SearchConfiguration searchConfiguration, SearchConditions savedSearchConditions, ComboBox comboBoxDocumentType, CheckBox checkBoxNotInclude)
        {
            this.userConfiguration = userConfiguration;
            this.searchConfiguration = searchConfiguration;
            this.savedSearchConditions = savedSearchConditions;
            this.comboBoxDocumentType = comboBoxDocumentType;
            this.checkBoxNotInclude = checkBoxNotInclude;
        }
        #endregion Constructor

        /// <summary>
        /// Setups the type of the document.
        /// </summary>
        public void SetupDocumentType()
        {
            try
            {
                // Names are appended to DocumentTypeNames, so calling this twice would add the
                // NotSpecified entry and every type again.
                setDocumentTypeNames();
                // set document types list 
                foreach (string documentTypeNames in userConfiguration.DocumentTypeNames)
                {
                    this.comboBoxDocumentType.Items.Add(documentTypeNames);
                }

                // choose the selected dlg document type
                if (this.userConfiguration.DocumentTypeNames.Contains(savedSearchConditions.SpecifyDocumentType))
                {
                    // Restores the saved type; the list index matches the combo index because the
                    // items were added in the same order.
                    this.comboBoxDocumentType.SelectedIndex = this.userConfiguration.DocumentTypeNames.IndexOf(savedSearchConditions.SpecifyDocumentType);
                }
                else	//if dose not contain the type from searchConditions.xml,the type will be changed to NotSpecified. 
                {
                    // The saved type is no longer defined, so the search falls back to no type and
                    // every attribute row is blanked, since those rows belonged to that type.
                    this.searchConfiguration.Conditions.SpecifyDocumentType = string.Empty;

                    foreach (AttributeInfos element in this.searchConfiguration.Conditions.SpecifyAttribute)
                    {
                        element.Name = string.Empty;
                        element.Type = 0;
                        element.Value = new object();
                        element.AdditionalValue = new object();
                    }

                    if (this.userConfiguration.DocumentTypeNames != null)
                    {
                        // Index 0 is always the NotSpecified entry added first by
                        // setDocumentTypeNames.
                        this.comboBoxDocumentType.SelectedIndex = 0;
                    }
                }
            }
            catch
            {
            }
        }

        //set the names of document types to combobox
        private void setDocumentTypeNames()
        {
            try
            {
                // NotSpecified is added first so it always sits at index 0 in the combo box.
                this.userConfiguration.DocumentTypeNames.Add(Properties.Resources.NotSpecified);

                // Types with an empty name are dropped from the configuration itself, not just
                // from the display list.
                removeEmptyDocumentType(ref this.userConfiguration.DocumentType);

                foreach (DocumentTypes type in userConfiguration.DocumentType)
                {
                    this.userConfiguration.DocumentTypeNames.Add(type.DocumentTypeName);
                }
            }
            catch
            {
            }
        }

        private void removeEmptyDocumentType(ref List<DocumentTypes> inputDocumentTypes)
        {
            try
            {
                inputDocumentTypes.RemoveAll(delegate(DocumentTypes element)
                {
                    return string.Equals(element.DocumentTypeName, string.Empty);
                });
            }
            catch
            {
            }
        }


        /// <summary>
        /// Sets the type of the document.
        /// </summary>
        public void SetDocumentType()
        {
            try
            {
                // A negative index means nothing is selected; the stored type is left unchanged.
                if (comboBoxDocumentType.SelectedIndex < 0)
                {
                    return;
                }

                // Both checks are needed: a user-defined type that happens to carry the
                // NotSpecified text sits at a different index and is stored by name.
                if (string.Equals(this.comboBoxDocumentType.SelectedItem.ToString(), Properties.Resources.NotSpecified)
                    && this.comboBoxDocumentType.SelectedIndex == 0)
                {
                    this.searchConfiguration.Conditions.SpecifyDocumentType = string.Empty;
                }
                else
                {
                    this.searchConfiguration.Conditions.SpecifyDocumentType = this.comboBoxDocumentType.SelectedItem.ToString();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Reflects the not include document type.
        /// </summary>
        public void ReflectNotIncludeDocumentType()
        {
            try
            {
                this.checkBoxNotInclude.Checked = this.searchConfiguration.Conditions.NotIncludeDocumentType;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Sets the not include document type.
        /// </summary>
        public void SetNotIncludeDocumentType()
        {
            try
            {
                this.searchConfiguration.Conditions.NotIncludeDocumentType = this.checkBoxNotInclude.Checked;
            }
            catch
            {
            }
        }
    }
}
