using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Represents Date Attribute View Model, provide services for Date Attribute.
    /// </summary>
    public class DateAttributeViewModel
    {
        #region Private Parameters
        private SearchConfiguration searchConfiguration;
        private List<UserControlDateAttribute> userControlDate;
        #endregion Private Parameters

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DateAttributeViewModel"/> class.
        /// </summary>
        /// <param name="searchConfiguration">The search configuration.</param>
        /// <param name="userControlDate">The user control date.</param>
        public DateAttributeViewModel(SearchConfiguration searchConfiguration, List<UserControlDateAttribute> userControlDate)
        {
            this.searchConfiguration = searchConfiguration;
            this.userControlDate = userControlDate;
        }
        #endregion Constructor

        /// <summary>
        /// Adds the user control.
        /// </summary>
        internal void AddUserControl()
        {
            try
            {
                // Builds five date rows stacked 26 pixels apart from y=62, so row 4 sits at y=166;
                // tab indexes run 9, 11, 13, 15, 17, leaving the odd gaps between rows.
                for (int i = 0; i < 5; i++)
                {
                    // Each control gets this view model so its pickers can call back into the
                    // validation methods below.
                    this.userControlDate.Add(new UserControlDateAttribute(this)
                    {
                        Location = new System.Drawing.Point(173, 26 * i + 62),
                        TabIndex = 2 * i + 9,
                        ControlIndex = i
                    });//add to the list date attribute object user control
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the specified row index.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        internal void Clear(int rowIndex)
        {
            try
            {
                // A bare object marks the row as empty; ConvertDateTime fails on it, so no range
                // check passes until the row is initialized again.
                searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = new object();
                searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = new object();
            }
            catch 
            {
            }
        }
       
        /// <summary>
        /// Initializes the specified row index.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        internal void Initialize(int rowIndex)
        {
            try
            {
                // Both ends start at today's date with no time part, so a new row begins as a
                // valid one-day range.
                searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = System.DateTime.Now.Date;
                searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = System.DateTime.Now.Date;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Converts the date time.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="convertedValue">The converted value.</param>
        /// <returns></returns>
        public bool ConvertDateTime(object value, ref DateTime convertedValue)
        {
            try
            {
                // Only the date part is kept, so two pickers on the same day compare equal
                // whatever their time of day.
                convertedValue = Convert.ToDateTime(value).Date;
                return true;
            }
            catch 
            {
            }
            // Reached only when the conversion throws, for example on a bare object or an
            // unparsable string; convertedValue is then left as it was.
            return false;
        }

        /// <summary>
        /// Compares the date.
        /// </summary>
        /// <param name="before">The before.</param>
        /// <param name="after">The after.</param>
        /// <returns></returns>
        public bool CompareDate(DateTime before, DateTime after)
        {
            // CompareTo returns a negative number, zero or a positive number, so "< 1" accepts
            // before <= after and an equal start and end is valid.
            if (before.CompareTo(after) < 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the attribute value.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void SetAttributeValue(object dateTime, int rowIndex)
        {
            try
            {
                searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value = dateTime;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Sets the attribute additional value.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void SetAttributeAdditionalValue(object dateTime, int rowIndex)
        {
            // Unlike SetAttributeValue, an out-of-range rowIndex here throws to the caller.
            this.searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue = dateTime;
        }

        /// <summary>
        /// the previous date time picker vaildated event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void DateTimePickerDateValueFormerValidated(Object sender, int  rowIndex)
        {
            try
            {
                DateTime datePickerValue = (sender as DateTimePicker).Value.Date;
                DateTime oldDate = new System.DateTime();

                // The new start date is accepted only when the stored end date converts and is not
                // earlier than it.
                if (ConvertDateTime(searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue, ref oldDate) && CompareDate(datePickerValue, oldDate))
                {
                    SetAttributeValue(datePickerValue, rowIndex);
                }
                else
                {
                    new MessageBoxUtility().Show(
                        Properties.Resources.InvalidValueError,
                        Properties.Resources.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                    (sender as DateTimePicker).Value = Convert.ToDateTime(searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value).Date;
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// the latter date time picker vaildated event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void DateTimePickerDateValueLatterValidated(Object sender, int rowIndex)
        {
            try
            {
                DateTime oldDate = new System.DateTime();
                DateTime datePickerValue = (sender as DateTimePicker).Value;

                // Mirror of the start check: the stored start must convert and must not be later
                // than the new end date.
                if (ConvertDateTime(searchConfiguration.Conditions.SpecifyAttribute[rowIndex].Value, ref oldDate) && CompareDate(oldDate, datePickerValue))
                {
                    SetAttributeAdditionalValue(datePickerValue, rowIndex);
                }
                else
                {
                    new MessageBoxUtility().Show(
                        Properties.Resources.InvalidValueError,
                        Properties.Resources.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                    (sender as DateTimePicker).Value = Convert.ToDateTime(searchConfiguration.Conditions.SpecifyAttribute[rowIndex].AdditionalValue).Date;
                }
            }
            catch 
            {
            }

        }
    }
}
