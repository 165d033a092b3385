using System;
using System.Globalization;
using System.Windows.Forms;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder
{
    /// <summary>
    /// Message box that adds right-to-left options when the current UI culture reads right to left.
    /// </summary>
    public static class DWDIRtlAwareMessageBox
    {
        /// <summary>
        /// Displays a message box with specified text and caption.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title of the message box.</param>
        /// <param name="buttons">One of the <see cref="T:System.Windows.Forms.MessageBoxButtons"/>
        /// values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="T:System.Windows.Forms.MessageBoxIcon"/>
        /// values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="T:System.Windows.Forms.MessageBoxDefaultButton"/>
        /// values that specifies the default button for the messge box.</param>
        /// <param name="options">One of the <see cref="T:System.Windows.Forms.MessageBoxOptions"/>
        /// values that specifies which display and association options will be used for the message box.</param>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                // Both flags are added so text is aligned right and also read right to left.
                options |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            // The box is shown without an owner when no owner window is set or its handle is zero.
            if (DWDIWebAPIOperation.Owner == null || DWDIWebAPIOperation.Owner.Handle == IntPtr.Zero)
            {
                return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
            }

            // With an owner set, the box is shown modal to that owner window.
            return MessageBox.Show(DWDIWebAPIOperation.Owner, text, caption, buttons, icon, defaultButton, options);
        }

    }
}
