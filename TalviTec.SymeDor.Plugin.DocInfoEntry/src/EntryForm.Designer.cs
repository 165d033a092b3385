namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    partial class EntryForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ListBox listBoxDocuments;
        public DravoNor.FB.SymeDor.Toolkit.DeskViewer previewViewer;
        public System.Windows.Forms.Label labelPreview;
        public System.Windows.Forms.Label labelDocumentType;
        public System.Windows.Forms.ComboBox comboBoxDocumentType;
        public System.Windows.Forms.DataGridView dataGridViewAttributes;
        public System.Windows.Forms.DataGridViewTextBoxColumn columnRequired;
        public System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        public System.Windows.Forms.DataGridViewTextBoxColumn columnValue;
        public System.Windows.Forms.DataGridViewTextBoxColumn columnType;
        public System.Windows.Forms.DataGridViewTextBoxColumn columnView;
        public System.Windows.Forms.Label labelOcrLanguage;
        public System.Windows.Forms.ComboBox comboBoxOcrLanguage;
        public System.Windows.Forms.Button buttonRegist;
        public System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.listBoxDocuments = new System.Windows.Forms.ListBox();
            this.previewViewer = new DravoNor.FB.SymeDor.Toolkit.DeskViewer();
            this.labelPreview = new System.Windows.Forms.Label();
            this.labelDocumentType = new System.Windows.Forms.Label();
            this.comboBoxDocumentType = new System.Windows.Forms.ComboBox();
            this.dataGridViewAttributes = new System.Windows.Forms.DataGridView();
            this.columnRequired = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnView = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelOcrLanguage = new System.Windows.Forms.Label();
            this.comboBoxOcrLanguage = new System.Windows.Forms.ComboBox();
            this.buttonRegist = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.previewViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttributes)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxDocuments
            // 
            this.listBoxDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxDocuments.IntegralHeight = false;
            this.listBoxDocuments.Location = new System.Drawing.Point(12, 12);
            this.listBoxDocuments.Name = "listBoxDocuments";
            this.listBoxDocuments.Size = new System.Drawing.Size(180, 520);
            this.listBoxDocuments.TabIndex = 0;
            this.listBoxDocuments.SelectedIndexChanged += new System.EventHandler(this.listBoxDocuments_SelectedIndexChanged);
            // 
            // previewViewer
            // 
            this.previewViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.previewViewer.Location = new System.Drawing.Point(200, 12);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(380, 496);
            this.previewViewer.TabIndex = 1;
            this.previewViewer.TabStop = false;
            // 
            // labelPreview
            // 
            this.labelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPreview.Location = new System.Drawing.Point(200, 514);
            this.labelPreview.Name = "labelPreview";
            this.labelPreview.Size = new System.Drawing.Size(380, 18);
            this.labelPreview.TabIndex = 2;
            // 
            // labelDocumentType
            // 
            this.labelDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDocumentType.AutoSize = true;
            this.labelDocumentType.Location = new System.Drawing.Point(590, 15);
            this.labelDocumentType.Name = "labelDocumentType";
            this.labelDocumentType.TabIndex = 3;
            // 
            // comboBoxDocumentType
            // 
            this.comboBoxDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocumentType.Location = new System.Drawing.Point(680, 12);
            this.comboBoxDocumentType.Name = "comboBoxDocumentType";
            this.comboBoxDocumentType.Size = new System.Drawing.Size(300, 21);
            this.comboBoxDocumentType.TabIndex = 4;
            this.comboBoxDocumentType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentType_SelectionChangeCommitted);
            // 
            // dataGridViewAttributes
            // 
            this.dataGridViewAttributes.AllowUserToAddRows = false;
            this.dataGridViewAttributes.AllowUserToDeleteRows = false;
            this.dataGridViewAttributes.AllowUserToResizeRows = false;
            this.dataGridViewAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAttributes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnRequired,
            this.columnName,
            this.columnValue,
            this.columnType,
            this.columnView});
            this.dataGridViewAttributes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewAttributes.Location = new System.Drawing.Point(590, 44);
            this.dataGridViewAttributes.MultiSelect = false;
            this.dataGridViewAttributes.Name = "dataGridViewAttributes";
            this.dataGridViewAttributes.RowHeadersVisible = false;
            this.dataGridViewAttributes.Size = new System.Drawing.Size(390, 452);
            this.dataGridViewAttributes.TabIndex = 5;
            this.dataGridViewAttributes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAttributes_CellEndEdit);
            this.dataGridViewAttributes.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewAttributes_EditingControlShowing);
            this.dataGridViewAttributes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewAttributes_DataError);
            // 
            // columnRequired
            // 
            this.columnRequired.HeaderText = "";
            this.columnRequired.Name = "columnRequired";
            this.columnRequired.ReadOnly = true;
            this.columnRequired.Width = 20;
            // 
            // columnName
            // 
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.Width = 110;
            // 
            // columnValue
            // 
            this.columnValue.Name = "columnValue";
            this.columnValue.Width = 160;
            // 
            // columnType
            // 
            this.columnType.HeaderText = "";
            this.columnType.Name = "columnType";
            this.columnType.ReadOnly = true;
            this.columnType.Width = 90;
            // 
            // columnView
            // 
            this.columnView.Name = "columnView";
            this.columnView.ReadOnly = true;
            this.columnView.Visible = false;
            // 
            // labelOcrLanguage
            // 
            this.labelOcrLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOcrLanguage.AutoSize = true;
            this.labelOcrLanguage.Location = new System.Drawing.Point(590, 509);
            this.labelOcrLanguage.Name = "labelOcrLanguage";
            this.labelOcrLanguage.TabIndex = 6;
            this.labelOcrLanguage.Text = "OCR";
            // 
            // comboBoxOcrLanguage
            // 
            this.comboBoxOcrLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOcrLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOcrLanguage.Location = new System.Drawing.Point(630, 506);
            this.comboBoxOcrLanguage.Name = "comboBoxOcrLanguage";
            this.comboBoxOcrLanguage.Size = new System.Drawing.Size(140, 21);
            this.comboBoxOcrLanguage.TabIndex = 7;
            this.comboBoxOcrLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxOcrLanguage_SelectedIndexChanged);
            // 
            // buttonRegist
            // 
            this.buttonRegist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRegist.Location = new System.Drawing.Point(800, 504);
            this.buttonRegist.Name = "buttonRegist";
            this.buttonRegist.Size = new System.Drawing.Size(85, 26);
            this.buttonRegist.TabIndex = 8;
            this.buttonRegist.Text = "登録";
            this.buttonRegist.UseVisualStyleBackColor = true;
            this.buttonRegist.Click += new System.EventHandler(this.buttonRegist_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(895, 504);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 26);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EntryForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(992, 544);
            this.Controls.Add(this.listBoxDocuments);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.labelPreview);
            this.Controls.Add(this.labelDocumentType);
            this.Controls.Add(this.comboBoxDocumentType);
            this.Controls.Add(this.dataGridViewAttributes);
            this.Controls.Add(this.labelOcrLanguage);
            this.Controls.Add(this.comboBoxOcrLanguage);
            this.Controls.Add(this.buttonRegist);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "EntryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EntryForm_FormClosing);
            this.Load += new System.EventHandler(this.EntryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.previewViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttributes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
