namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// communicate between  ControlEnable 　View and　ControlEnable  Model
    /// </summary>
    internal class ControlEnableViewModel
    {
        /// <summary>
        /// holding  DwdisMainForm（View）
        /// </summary>
        private DwdisMainForm dwdisMainForm;

        /// <summary>
        /// holding  SearchConfiguration（Model）
        /// </summary>
        private SearchConfiguration searchConfig;

        /// <summary>
        /// Initializes ControlEnableViewModel
        /// </summary>
        /// <param name="dwdisMainForm">DwdisMainForm（View）</param>
        /// <param name="searchConfig">SearchConfiguration（Model）</param>
        public ControlEnableViewModel(DwdisMainForm dwdisMainForm, SearchConfiguration searchConfig)
        {
            this.dwdisMainForm = dwdisMainForm;
            this.searchConfig = searchConfig;
        }

        /// <summary>
        /// Function name        ：Control which is enable or not in DwdisMainForm(View)
        /// Overview             ：Control which is enable or not in DwdisMainForm(View)
        /// </summary>
        public void EnableChange()
        {
            try
            {
                // The [Search] button and the button to output search results are enable only
                // when SearchFolder contains a value.
                this.dwdisMainForm.buttonSearch.Enabled = true;
                // Each button starts enabled and every check below can only switch it off, so the
                // rules combine as AND and their order does not matter.
                this.dwdisMainForm.buttonOutput.Enabled = true;
                this.dwdisMainForm.checkBoxNotInclude.Enabled = true;
                
                // Without a target folder neither searching nor output is possible.
                if (string.IsNullOrEmpty(this.searchConfig.Conditions.TargetFolder))
                {
                    this.dwdisMainForm.buttonSearch.Enabled = false;
                    this.dwdisMainForm.buttonOutput.Enabled = false;
                }

                //if combobox of document type is '-----', or the document type name inside combobox is empty
                if (string.IsNullOrEmpty(this.searchConfig.Conditions.SpecifyDocumentType))
                {
                    this.dwdisMainForm.buttonSearch.Enabled = false;
                    this.dwdisMainForm.checkBoxNotInclude.Enabled = false;
                    // Unchecking as well as disabling keeps a hidden stale tick from reaching the
                    // search conditions.
                    this.dwdisMainForm.checkBoxNotInclude.Checked = false;
                }

                //if no attribute name is selected
                bool noAttributeNameSelected = true;
                // One non-empty attribute name anywhere in the list is enough to keep the checkbox
                // usable.
                foreach (AttributeInfos tempAttributeInfo in this.searchConfig.Conditions.SpecifyAttribute)
                {
                    if (!string.IsNullOrEmpty(tempAttributeInfo.Name))
                    {
                        noAttributeNameSelected = false;
                    }
                }

                if (noAttributeNameSelected)
                {
                    this.dwdisMainForm.checkBoxNotInclude.Enabled = false;
                    this.dwdisMainForm.checkBoxNotInclude.Checked = false;
                }

                // if checkbox is not checked
                if (this.searchConfig.Conditions.SearchSymeDorFile == false &&
                    this.searchConfig.Conditions.SearchPdfFile == false &&
                    this.searchConfig.Conditions.SearchOtherFile == false)
                {
                    // At least one file kind must be selected for a search or output to make
                    // sense.
                    this.dwdisMainForm.buttonSearch.Enabled = false;
                    this.dwdisMainForm.buttonOutput.Enabled = false;
                }
            }
            catch
            {
            }
        }
    }
}
