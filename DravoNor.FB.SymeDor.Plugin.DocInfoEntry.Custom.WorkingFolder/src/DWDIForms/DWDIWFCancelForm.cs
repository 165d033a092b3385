/*
 * A small fixed dialog shown while communication runs; its only button closes it with
 * DialogResult.Cancel, and CallFormClose lets another thread close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms
{
    /// <summary>
    /// Working Folder 中断フォーム: 通信中に表示し、中断ボタンで閉じます。
    /// </summary>
    public class DWDIWFCancelForm : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DWDIWFCancelForm()
        {
            Text = DWDIWFResource.PluginName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 100);

            Label label = new Label();
            label.Text = DWDIWFResource.CancelFormMessage;
            label.SetBounds(12, 15, 296, 30);
            Controls.Add(label);

            Button cancelButton = new Button();
            cancelButton.Text = DWDIWFResource.CancelButton;
            // When the form is shown with ShowDialog, the button's DialogResult closes it on
            // click, and setting CancelButton makes Esc do the same.
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(120, 60, 80, 26);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
        }

        /// <summary>
        /// 別スレッドからフォームを閉じます。
        /// </summary>
        public void CallFormClose()
        {
            // Close must run on the thread that created the form; Invoke marshals it there and
            // waits until it has run.
            if (InvokeRequired)
            {
                Invoke(new Action(Close));
            }
            else
            {
                Close();
            }
        }
    }
}
