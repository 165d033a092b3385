namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    partial class DwdisMainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label labelSearchFolder;
        public System.Windows.Forms.ComboBox comboBoxSearchFolder;
        public System.Windows.Forms.Button buttonReference;
        public System.Windows.Forms.CheckBox checkBoxSearchSubFolder;
        public System.Windows.Forms.Label labelDocumentType;
        public System.Windows.Forms.ComboBox comboBoxDocumentType;
        public System.Windows.Forms.CheckBox checkBoxNotInclude;
        public System.Windows.Forms.TabControl tabControlCondition;
        public System.Windows.Forms.TabPage tabPageCondition;
        public System.Windows.Forms.Label labelAttribute;
        public System.Windows.Forms.RadioButton radioButtonAllMatch;
        public System.Windows.Forms.RadioButton radioButtonEitherMatch;
        public System.Windows.Forms.TabPage tabPageDetail;
        public System.Windows.Forms.TextBox textBoxComment;
        public System.Windows.Forms.Button buttonSearch;
        public System.Windows.Forms.Button buttonOutput;
        public System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Button buttonClear;
        public System.Windows.Forms.Button buttonSaveCondition;
        public System.Windows.Forms.Button buttonOption;
        public System.Windows.Forms.Button buttonSubstitution;
        public System.Windows.Forms.Label labelStatus;
        public System.Windows.Forms.DataGridView dataGridViewResult;
        public System.Windows.Forms.Button buttonClose;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DwdisMainForm));
            this.labelSearchFolder = new System.Windows.Forms.Label();
            this.comboBoxSearchFolder = new System.Windows.Forms.ComboBox();
            this.buttonReference = new System.Windows.Forms.Button();
            this.checkBoxSearchSubFolder = new System.Windows.Forms.CheckBox();
            this.labelDocumentType = new System.Windows.Forms.Label();
            this.comboBoxDocumentType = new System.Windows.Forms.ComboBox();
            this.checkBoxNotInclude = new System.Windows.Forms.CheckBox();
            this.tabControlCondition = new System.Windows.Forms.TabControl();
            this.tabPageCondition = new System.Windows.Forms.TabPage();
            this.labelAttribute = new System.Windows.Forms.Label();
            this.radioButtonAllMatch = new System.Windows.Forms.RadioButton();
            this.radioButtonEitherMatch = new System.Windows.Forms.RadioButton();
            this.tabPageDetail = new System.Windows.Forms.TabPage();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonOutput = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSaveCondition = new System.Windows.Forms.Button();
            this.buttonOption = new System.Windows.Forms.Button();
            this.buttonSubstitution = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.dataGridViewResult = new System.Windows.Forms.DataGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tabControlCondition.SuspendLayout();
            this.tabPageCondition.SuspendLayout();
            this.tabPageDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSearchFolder
            // 
            resources.ApplyResources(this.labelSearchFolder, "labelSearchFolder");
            this.labelSearchFolder.Name = "labelSearchFolder";
            // 
            // comboBoxSearchFolder
            // 
            resources.ApplyResources(this.comboBoxSearchFolder, "comboBoxSearchFolder");
            this.comboBoxSearchFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearchFolder.FormattingEnabled = true;
            this.comboBoxSearchFolder.Name = "comboBoxSearchFolder";
            this.comboBoxSearchFolder.SelectedIndexChanged += new System.EventHandler(this.comboBoxSearchFolder_SelectedIndexChanged);
            this.comboBoxSearchFolder.Enter += new System.EventHandler(this.control_Enter);
            // 
            // buttonReference
            // 
            resources.ApplyResources(this.buttonReference, "buttonReference");
            this.buttonReference.UseVisualStyleBackColor = true;
            this.buttonReference.Name = "buttonReference";
            this.buttonReference.Click += new System.EventHandler(this.buttonReference_Click);
            // 
            // checkBoxSearchSubFolder
            // 
            resources.ApplyResources(this.checkBoxSearchSubFolder, "checkBoxSearchSubFolder");
            this.checkBoxSearchSubFolder.UseVisualStyleBackColor = true;
            this.checkBoxSearchSubFolder.Name = "checkBoxSearchSubFolder";
            this.checkBoxSearchSubFolder.CheckedChanged += new System.EventHandler(this.checkBoxSearchSubFolder_CheckedChanged);
            // 
            // labelDocumentType
            // 
            resources.ApplyResources(this.labelDocumentType, "labelDocumentType");
            this.labelDocumentType.Name = "labelDocumentType";
            // 
            // comboBoxDocumentType
            // 
            resources.ApplyResources(this.comboBoxDocumentType, "comboBoxDocumentType");
            this.comboBoxDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocumentType.FormattingEnabled = true;
            this.comboBoxDocumentType.Name = "comboBoxDocumentType";
            this.comboBoxDocumentType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDocumentType_SelectedIndexChanged);
            this.comboBoxDocumentType.Enter += new System.EventHandler(this.control_Enter);
            // 
            // checkBoxNotInclude
            // 
            resources.ApplyResources(this.checkBoxNotInclude, "checkBoxNotInclude");
            this.checkBoxNotInclude.UseVisualStyleBackColor = true;
            this.checkBoxNotInclude.Name = "checkBoxNotInclude";
            this.checkBoxNotInclude.CheckedChanged += new System.EventHandler(this.checkBoxNotInclude_CheckedChanged);
            // 
            // tabControlCondition
            // 
            resources.ApplyResources(this.tabControlCondition, "tabControlCondition");
            this.tabControlCondition.Controls.Add(this.tabPageCondition);
            this.tabControlCondition.Controls.Add(this.tabPageDetail);
            this.tabControlCondition.SelectedIndex = 0;
            this.tabControlCondition.Name = "tabControlCondition";
            // 
            // tabPageCondition
            // 
            resources.ApplyResources(this.tabPageCondition, "tabPageCondition");
            this.tabPageCondition.Controls.Add(this.labelAttribute);
            this.tabPageCondition.Controls.Add(this.radioButtonAllMatch);
            this.tabPageCondition.Controls.Add(this.radioButtonEitherMatch);
            this.tabPageCondition.BackColor = System.Drawing.Color.White;
            this.tabPageCondition.Name = "tabPageCondition";
            // 
            // labelAttribute
            // 
            resources.ApplyResources(this.labelAttribute, "labelAttribute");
            this.labelAttribute.Name = "labelAttribute";
            // 
            // radioButtonAllMatch
            // 
            resources.ApplyResources(this.radioButtonAllMatch, "radioButtonAllMatch");
            this.radioButtonAllMatch.TabStop = true;
            this.radioButtonAllMatch.UseVisualStyleBackColor = true;
            this.radioButtonAllMatch.Name = "radioButtonAllMatch";
            this.radioButtonAllMatch.CheckedChanged += new System.EventHandler(this.radioButtonMatch_CheckedChanged);
            // 
            // radioButtonEitherMatch
            // 
            resources.ApplyResources(this.radioButtonEitherMatch, "radioButtonEitherMatch");
            this.radioButtonEitherMatch.UseVisualStyleBackColor = true;
            this.radioButtonEitherMatch.Name = "radioButtonEitherMatch";
            this.radioButtonEitherMatch.CheckedChanged += new System.EventHandler(this.radioButtonMatch_CheckedChanged);
            // 
            // tabPageDetail
            // 
            resources.ApplyResources(this.tabPageDetail, "tabPageDetail");
            this.tabPageDetail.BackColor = System.Drawing.Color.White;
            this.tabPageDetail.Name = "tabPageDetail";
            this.tabPageDetail.Enter += new System.EventHandler(this.control_Enter);
            // 
            // textBoxComment
            // 
            resources.ApplyResources(this.textBoxComment, "textBoxComment");
            this.textBoxComment.Multiline = true;
            this.textBoxComment.ReadOnly = true;
            this.textBoxComment.TabStop = false;
            this.textBoxComment.Name = "textBoxComment";
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonOutput
            // 
            resources.ApplyResources(this.buttonOutput, "buttonOutput");
            this.buttonOutput.UseVisualStyleBackColor = true;
            this.buttonOutput.Name = "buttonOutput";
            this.buttonOutput.Click += new System.EventHandler(this.buttonOutput_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Enabled = false;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSaveCondition
            // 
            resources.ApplyResources(this.buttonSaveCondition, "buttonSaveCondition");
            this.buttonSaveCondition.UseVisualStyleBackColor = true;
            this.buttonSaveCondition.Name = "buttonSaveCondition";
            this.buttonSaveCondition.Click += new System.EventHandler(this.buttonSaveCondition_Click);
            this.buttonSaveCondition.Enter += new System.EventHandler(this.control_Enter);
            // 
            // buttonOption
            // 
            resources.ApplyResources(this.buttonOption, "buttonOption");
            this.buttonOption.UseVisualStyleBackColor = true;
            this.buttonOption.Name = "buttonOption";
            this.buttonOption.Click += new System.EventHandler(this.buttonOption_Click);
            // 
            // buttonSubstitution
            // 
            resources.ApplyResources(this.buttonSubstitution, "buttonSubstitution");
            this.buttonSubstitution.UseVisualStyleBackColor = true;
            this.buttonSubstitution.Name = "buttonSubstitution";
            this.buttonSubstitution.Click += new System.EventHandler(this.buttonSubstitution_Click);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // dataGridViewResult
            // 
            resources.ApplyResources(this.dataGridViewResult, "dataGridViewResult");
            this.dataGridViewResult.AllowUserToAddRows = false;
            this.dataGridViewResult.AllowUserToDeleteRows = false;
            this.dataGridViewResult.ReadOnly = true;
            this.dataGridViewResult.RowHeadersVisible = false;
            this.dataGridViewResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewResult.Name = "dataGridViewResult";
            this.dataGridViewResult.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewResult_CellDoubleClick);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // DwdisMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridViewResult);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonSubstitution);
            this.Controls.Add(this.buttonOption);
            this.Controls.Add(this.buttonSaveCondition);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOutput);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.tabControlCondition);
            this.Controls.Add(this.checkBoxNotInclude);
            this.Controls.Add(this.comboBoxDocumentType);
            this.Controls.Add(this.labelDocumentType);
            this.Controls.Add(this.checkBoxSearchSubFolder);
            this.Controls.Add(this.buttonReference);
            this.Controls.Add(this.comboBoxSearchFolder);
            this.Controls.Add(this.labelSearchFolder);
            this.Name = "DwdisMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DwdisMainForm_FormClosing);
            this.Load += new System.EventHandler(this.DwdisMainForm_Load);
            this.Shown += new System.EventHandler(this.DwdisMainForm_Shown);
            this.tabControlCondition.ResumeLayout(false);
            this.tabPageCondition.ResumeLayout(false);
            this.tabPageCondition.PerformLayout();
            this.tabPageDetail.ResumeLayout(false);
            this.tabPageDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
