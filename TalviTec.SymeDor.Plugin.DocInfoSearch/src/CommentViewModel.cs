namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.Windows.Forms;
    using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

    /// <summary>
    /// Communicate between comment of view and comment of model
    /// </summary>
    public class CommentViewModel
    {
        /// <summary>
        /// holding dwdisMainForm（View）
        /// </summary>
        private DwdisMainForm dwdisMainForm;

        /// <summary>
        /// Initializes CommentViewModel
        /// </summary>
        /// <param name="dwdisMainForm">dwdisMainForm（View）</param>
        public CommentViewModel(DwdisMainForm dwdisMainForm)
        {
            this.dwdisMainForm = dwdisMainForm;
            // The help box shows the initial text as soon as the form is wired, before any control
            // gets focus.
            this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentInitialValue;
        }

        /// <summary>
        /// Function name        ：Update comment(change comment of MainForm when control options is fouscused)
        /// Overview             ：Update comment(change comment of MainForm when control options is fouscused)
        /// </summary>
        /// <param name="sender">
        /// sender
        /// </param>
        public void ChangeMainForm(object sender)
        {
            if (sender is ComboBox)
            {
                //if sender is searchFolder's combobox
                if (string.Compare((sender as ComboBox).Name, this.dwdisMainForm.comboBoxSearchFolder.Name) == 0)
                {
                    this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentSearchFolder;
                }
                else if (string.Compare((sender as ComboBox).Name, this.dwdisMainForm.comboBoxDocumentType.Name) == 0)
                {
                    this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentDocumentType;
                }

                // Attribute combo boxes are recognised by the name "AttributeComboBox" plus their
                // index, checked for every index up to the list count; a box named otherwise gets
                // no help text.
                for (int i = 0; i < this.dwdisMainForm.comboBoxAttribute.Count; i++)
                {
                    string comboBoxAttribute = "AttributeComboBox" + i.ToString();
                    if (string.Compare((sender as ComboBox).Name, comboBoxAttribute) == 0)
                    {
                        this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentAttribute;
                        // Return once matched, since no other branch applies to a combo box.
                        return;
                    }
                }
            }
            //if sender is UserControlText, display text's comment
            else if (sender is UserControlTextAttribute)
            {
                this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentTextAttribute;
            }
            // if sender is UserControlNumber, display number's comment
            else if (sender is UserControlNumberAttribute)
            {
                this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentNumberAttribute;
            }
            // if sender is UserControlDate, display date's comment
            else if (sender is UserControlDateAttribute)
            {
                this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentDateAttribute;
            }
            else if (sender is TabPage)
            {
                if (string.Compare((sender as TabPage).Name, this.dwdisMainForm.tabPageDetail.Name) == 0)
                {
                    this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentDetailSetting;
                }    
            }
            else if (sender is Button)
            {
                if (string.Compare((sender as Button).Name, this.dwdisMainForm.buttonSaveCondition.Name) == 0)
                {
                    // Unlike the other messages this one is shown without the comment prefix.
                    this.dwdisMainForm.textBoxComment.Text = Resources.CommentSaveSearchConditions;
                }
            }
        }

        /// <summary>
        /// Function name        ：Update comment
        /// Overview             ：Update initial value of comment
        /// </summary>
        public void ChangeInitial()
        {
            this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentInitialValue;
        }

        /// <summary>
        /// Function name        ：Change comment Of DetailSetting.ascx
        /// Overview             ：Change comment Of DetailSetting.ascx
        /// </summary>
        /// <param name="sender">Comment change event information</param>
        /// <param name="e">DetailSettingViewModel.CommentChangeEventArgs e</param>
        public void ChangeDetailSetting(object sender, DetailSettingViewModel.CommentChangeEventArgs e)
        {
            // activate true means the "other" checkbox in the detail settings has focus; otherwise
            // the general detail-settings text is restored.
            if (e.activate == true)
            {
                this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentCheckBoxOther;
            }
            else
            {
                this.dwdisMainForm.textBoxComment.Text = Resources.CommentPrefix + Resources.CommentDetailSetting;
            }
        }
    }
}
