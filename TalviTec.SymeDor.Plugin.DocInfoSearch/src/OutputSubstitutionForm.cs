/*
 * Shows a fixed-size dialog that reports the success and error counts of an output run. The
 * constructor builds the controls and then fills the status label from a resource format string
 * with the two counts. The dialog has two buttons: one opens the search-log folder in the Windows
 * shell, and the other closes the form.
 */
using System;
using System.Windows.Forms;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// 出力結果を表示する画面
    /// </summary>
	public class OutputSubstitutionForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonClose;
        /// <summary>
        /// Clicking this button opens the log folder; because its DialogResult is Cancel, a dialog
        /// shown with ShowDialog also closes after the click.
        /// </summary>
        private Button buttonOpenCSVFolder;
        public Label labelOutputStatus;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public OutputSubstitutionForm(string SuccessCount, string ErrorCount)
        {
            // InitializeComponent has to run first because labelOutputStatus is null until it
            // creates the label.
            InitializeComponent();

            // 出力結果を表示
            this.labelOutputStatus.Text = string.Format(global::TalviTec.SymeDor.Plugin.DocInfoSearch.Properties.Resources.MSGBOX_SUBSTITUTIONFORM_OUTPUT, SuccessCount, ErrorCount);
        }

        /// <summary>
        /// 「フォルダを開く」ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void buttonOpenCSVFolder_Click(object sender, EventArgs e)
        {
            // The trailing backslash makes GetDirectoryName return SearchLogsPath itself, not its
            // parent, so "C:\logs" becomes "C:\logs\" and then "C:\logs" again.
            string csvpath = ConstData.SearchLogsPath + "\\";

            // If the folder cannot be opened, the exception is swallowed and the user sees
            // nothing.
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(csvpath));
            }
            catch (System.Exception)
            {
                // 開けなかったらそれまで
            }
        }

        /// <summary>
        /// 「閉じる」ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region フォームデザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check keeps Dispose from
            // calling through a null field.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputSubstitutionForm));
            this.buttonClose = new Button();
            this.buttonOpenCSVFolder = new Button();
            this.labelOutputStatus = new Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOpenCSVFolder
            // 
            resources.ApplyResources(this.buttonOpenCSVFolder, "buttonOpenCSVFolder");
            this.buttonOpenCSVFolder.DialogResult = DialogResult.Cancel;
            this.buttonOpenCSVFolder.Name = "buttonOpenCSVFolder";
            this.buttonOpenCSVFolder.UseVisualStyleBackColor = true;
            this.buttonOpenCSVFolder.Click += new System.EventHandler(this.buttonOpenCSVFolder_Click);

            // 
            // labelOutputStatus
            // 
            resources.ApplyResources(this.labelOutputStatus, "labelOutputStatus");
            this.labelOutputStatus.Name = "labelOutputStatus";
            // 
            // OutputSubstitutionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonOpenCSVFolder);
            this.Controls.Add(this.labelOutputStatus);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutputSubstitutionForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
