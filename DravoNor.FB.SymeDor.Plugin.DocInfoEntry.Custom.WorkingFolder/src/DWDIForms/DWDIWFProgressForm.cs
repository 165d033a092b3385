/*
 * Shows which file of how many is being sent, with a bar of finished files, and raises Canceled
 * when its button is pressed before closing itself. The sender calls ShowProgress for each file,
 * from the thread that owns the form, since it sets control properties directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIResources;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder.DWDIForms
{
    /// <summary>
    /// Working Folder 送信進捗フォーム: 何件目のどのファイルを送信中かを表示し、中断できます。
    /// </summary>
    public class DWDIWFProgressForm : Form
    {
        private readonly Label messageLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        /// <summary>
        /// 中断ボタンが押されたときに発生します。
        /// </summary>
        public event EventHandler Canceled;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DWDIWFProgressForm()
        {
            Text = DWDIWFResource.PluginName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(400, 130);

            messageLabel.Text = DWDIWFResource.ProgressFormPreparing;
            messageLabel.SetBounds(12, 12, 376, 36);
            Controls.Add(messageLabel);

            progressBar.SetBounds(12, 54, 376, 20);
            Controls.Add(progressBar);

            Button cancelButton = new Button();
            cancelButton.Text = DWDIWFResource.CancelButton;
            cancelButton.SetBounds(160, 90, 80, 26);
            cancelButton.Click += (s, e) =>
            {
                if (Canceled != null)
                {
                    // Subscribers run before Close, while the form is still open.
                    Canceled(this, EventArgs.Empty);
                }
                Close();
            };
            Controls.Add(cancelButton);
        }

        /// <summary>
        /// 進捗を表示します。
        /// </summary>
        /// <param name="current">送信中のファイルの番号(1から)</param>
        /// <param name="total">ファイル数</param>
        /// <param name="filePath">送信中のファイル</param>
        public void ShowProgress(int current, int total, string filePath)
        {
            // Only the file name is shown, not its directory.
            messageLabel.Text = string.Format(DWDIWFResource.ProgressFormMessage, current, total, System.IO.Path.GetFileName(filePath));
            progressBar.Maximum = Math.Max(total, 1);
            // The bar counts finished files, so it shows current minus one clamped to 0..Maximum:
            // current 3 of 5 gives Maximum 5 and Value 2, and total 0 gives Maximum 1 so the range
            // stays valid.
            progressBar.Value = Math.Min(Math.Max(current - 1, 0), progressBar.Maximum);
        }
    }
}
