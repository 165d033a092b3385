namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Communicate between View and Model of bool attribute
    /// </summary>
    public class BoolAttributeViewModel
    {
        /// <summary>
        /// SearchConfiguration instance
        /// </summary>
        private SearchConfiguration searchConfiguration;

        /// <summary>
        /// userControlBool instance
        /// </summary>
        private List<UserControlBoolAttribute> userControlBool;

        /// <summary>
        /// Initializes BoolAttributeViewModel
        /// </summary>
        /// <param name="searchConfiguration">searchConfiguration</param>
        /// <param name="userControlBool">userControlBool</param>
        public BoolAttributeViewModel(SearchConfiguration searchConfiguration, List<UserControlBoolAttribute> userControlBool)
        {
            this.searchConfiguration = searchConfiguration;
            this.userControlBool = userControlBool;
        }

        /// <summary>
        /// Function name        ：AddUserControl
        /// Overview             ：add userControlBool
        /// </summary>
        internal void AddUserControl()
        {
            try
            {
                // Five bool controls, one per attribute row, placed to the right of the name combo
                // boxes at the same vertical step.
                for (int i = 0; i < 5; i++)
                {
                    this.userControlBool.Add(new UserControlBoolAttribute(this)
                    {
                        Location = new Point(173, 62 + (26 * i)),
                        TabIndex = 9 + (2 * i),
                        ControlIndex = i
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：ControlInitialize
        /// Overview      ：Useolr control initialize
        /// </summary>
        /// <param name="rowIndex">row index of comboBoxAttribute</param>
        internal void Initialize(int rowIndex)
        {
            try
            {
                // A newly selected yes/no attribute defaults to true, matching the initially
                // selected "yes" button.
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = true;
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = string.Empty;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name：ControlClear
        /// Overview      ：Usercontrol clear
        /// </summary>
        /// <param name="rowIndex">row index of comboBoxAttribute</param>
        internal void Clear(int rowIndex)
        {
            try
            {
                // Placeholder objects mark the row as having no yes/no value, as the
                // AttributeInfos constructor does.
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = new object();
                this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = new object();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function name        ：Set the value of attribute
        /// Overview             ：Set the value of attribute
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="rowIndex">get）Lowest radio button index</param>
        public void RadioButtonTrueCheckedChanged(object sender, int rowIndex)
        {
            try
            {
                // The handler runs for the "true" button, so it being unchecked means "false" was
                // chosen.
                if (((RadioButton)sender).Checked)
                {
                    this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = true;
                }
                else
                {
                    this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = false;
                }
            }
            catch
            {
            }
        }
    }
}
