using System;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    //add the comment condition change control
    public class DetailSettingViewModel
    {

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailSettingViewModel"/> class.
        /// </summary>
        /// <param name="searchConfiguration">The search configuration.</param>
        /// <param name="tabPageDetailSetting">The tab page detail setting.</param>
        public DetailSettingViewModel(SearchConfiguration searchConfiguration, TabPage tabPageDetailSetting)
        {
            this.searchConfiguration = searchConfiguration;
            this.tabPageDetailSetting = tabPageDetailSetting;
        }
        #endregion

        #region Private Parameters
        private SearchConfiguration searchConfiguration;
        private TabPage tabPageDetailSetting;
        private UserControlDetailSetting userControlDetailSetting;
        #endregion

        #region OnCommentChange
        /// <summary>
        /// Raised through ChangeComment so the hosted user control can tell listeners to enable or
        /// disable the comment condition.
        /// </summary>
        public event OnCommentChangeEventHandler OnCommentChange;
        public delegate void OnCommentChangeEventHandler(object sender, CommentChangeEventArgs e);
        protected virtual void OnChangeComment(bool activate)
        {
            // Without subscribers the event is null, so raising it unchecked would throw.
            if (OnCommentChange != null)
            {
                OnCommentChange(this, new CommentChangeEventArgs(activate));
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Checkbox SymeDor got properties
        /// </summary>
        public CheckBox CheckBoxSymeDor
        {
            get
            {
                // These getters return null until AddControl has created the user control.
                if (userControlDetailSetting != null)
                {
                    return userControlDetailSetting.checkBoxSymeDor;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Checkbox PDF got properties
        /// </summary>
        public CheckBox CheckBoxPDF
        {
            get
            {
                if (userControlDetailSetting != null)
                {
                    return userControlDetailSetting.checkBoxPDF;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Checkbox other type file got properties
        /// </summary>
        public CheckBox CheckBoxOther
        {
            get
            {
                if (userControlDetailSetting != null)
                {
                    return userControlDetailSetting.checkBoxOther;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion Properties

        #region Method
        /// <summary>
        /// Adds the control.
        /// </summary>
        internal void AddControl()
        {
            try
            {
                // The user control receives this view model so its checkboxes can write back
                // through the Set methods.
                userControlDetailSetting = new UserControlDetailSetting(this)
                {
                    Location = new System.Drawing.Point(0, 0)
                };

                // Must run before any Reflect, Refresh or Set method; those read
                // userControlDetailSetting and fail while it is null.
                tabPageDetailSetting.Controls.Add(userControlDetailSetting);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reflects the type of the search file.
        /// </summary>
        public void ReflectSearchFileType()
        {
            try
            {
                // Copies the saved file-kind flags into the checkboxes; a failure is swallowed,
                // leaving the boxes as they were.
                userControlDetailSetting.checkBoxSymeDor.Checked = searchConfiguration.Conditions.SearchSymeDorFile;
                userControlDetailSetting.checkBoxPDF.Checked = searchConfiguration.Conditions.SearchPdfFile;
                userControlDetailSetting.checkBoxOther.Checked = searchConfiguration.Conditions.SearchOtherFile;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ignore the upper  character type.
        /// </summary>
        public void ReflectIgnoreCharType()
        {
            try
            {
                userControlDetailSetting.checkBoxUpperLower.Checked = searchConfiguration.Conditions.IgnoreUpperLower;
                userControlDetailSetting.checkBoxHalfDouble.Checked = searchConfiguration.Conditions.IgnoreHalfDouble;
                userControlDetailSetting.checkBoxHiraganaKatakana.Checked = searchConfiguration.Conditions.IgnoreHiraganaKatakana;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refreshes the type of the search file.
        /// </summary>
        public void RefreshSearchFileType()
        {
            // Defaults: both main file kinds searched, other files not.
            userControlDetailSetting.checkBoxSymeDor.Checked = true;
            userControlDetailSetting.checkBoxPDF.Checked = true;
            userControlDetailSetting.checkBoxOther.Checked = false;
        }

        /// <summary>
        /// Ignore the refresh character type.
        /// </summary>
        public void RefreshIgnoreCharType()
        {
            // Defaults ignore every character difference: case, width and hiragana against
            // katakana.
            userControlDetailSetting.checkBoxUpperLower.Checked = true;
            userControlDetailSetting.checkBoxHalfDouble.Checked = true;
            userControlDetailSetting.checkBoxHiraganaKatakana.Checked = true;
        }

        /// <summary>
        /// Sets the search symedor.
        /// </summary>
        public void SetSearchSymeDor()
        {
            // The Set methods copy a checkbox state into the conditions and have no try block, so
            // they throw if AddControl has not run.
            searchConfiguration.Conditions.SearchSymeDorFile = this.userControlDetailSetting.checkBoxSymeDor.Checked;
        }

        /// <summary>
        /// Sets the search PDF.
        /// </summary>
        public void SetSearchPDF()
        {
            searchConfiguration.Conditions.SearchPdfFile = this.userControlDetailSetting.checkBoxPDF.Checked;
        }

        /// <summary>
        /// Sets the search other.
        /// </summary>
        public void SetSearchOther()
        {
            searchConfiguration.Conditions.SearchOtherFile = this.userControlDetailSetting.checkBoxOther.Checked;
        }

        /// <summary>
        /// Ignore the set upper  character type.
        /// </summary>
        public void SetIgnoreUpperLower()
        {
            searchConfiguration.Conditions.IgnoreUpperLower = this.userControlDetailSetting.checkBoxUpperLower.Checked;
        }

        /// <summary>
        /// Ignore the set half double character type.
        /// </summary>
        public void SetIgnoreHalfDouble()
        {
            searchConfiguration.Conditions.IgnoreHalfDouble = this.userControlDetailSetting.checkBoxHalfDouble.Checked;
        }

        /// <summary>
        /// Ignore the set hiragana katakana character type.
        /// </summary>
        public void SetIgnoreHiraganaKatakana()
        {
            searchConfiguration.Conditions.IgnoreHiraganaKatakana = this.userControlDetailSetting.checkBoxHiraganaKatakana.Checked;
        }
        #endregion
        //add the comment condition change control
        #region OnCommentChange
        internal void ChangeComment(bool activate)
        {
            OnChangeComment(activate);
        }
        public class CommentChangeEventArgs : EventArgs
        {
            public bool activate;
            public CommentChangeEventArgs(bool activate)
            {
                this.activate = activate;
            }
        }
        #endregion
    }
}
