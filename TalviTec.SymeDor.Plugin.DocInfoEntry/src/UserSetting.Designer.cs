namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    partial class UserSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.TabControl tabControlMain;
        internal System.Windows.Forms.Button buttonOK;
        internal System.Windows.Forms.Button buttonCancel;
        internal System.Windows.Forms.TabPage tabPageButton;
        internal System.Windows.Forms.TabPage tabPageDocType;
        internal System.Windows.Forms.TabPage tabPageOption;
        internal System.Windows.Forms.Label labelDocType;
        internal System.Windows.Forms.ComboBox comboBoxDocType;
        internal System.Windows.Forms.Label labelDestination;
        internal System.Windows.Forms.ComboBox comboBoxDestination;
        internal System.Windows.Forms.Label labelRootFolder;
        internal System.Windows.Forms.TextBox textBoxRootFolder;
        internal System.Windows.Forms.Button buttonRootFolder;
        internal System.Windows.Forms.Label labelTray;
        internal System.Windows.Forms.TextBox textBoxTray;
        internal System.Windows.Forms.Button buttonTray;
        internal System.Windows.Forms.CheckBox checkBoxNotPreview;
        internal System.Windows.Forms.CheckBox checkBoxUseWinUser;
        internal System.Windows.Forms.Label labelUserName;
        internal System.Windows.Forms.TextBox textBoxUserName;
        internal System.Windows.Forms.Label labelLogPath;
        internal System.Windows.Forms.TextBox textBoxLogPath;
        internal System.Windows.Forms.Button buttonLogPath;
        internal System.Windows.Forms.ListBox listBoxDocTypes;
        internal System.Windows.Forms.TextBox textBoxDocTypeName;
        internal System.Windows.Forms.Button buttonAdd;
        internal System.Windows.Forms.Button buttonRename;
        internal System.Windows.Forms.Button buttonDelete;
        internal System.Windows.Forms.Button buttonExport;
        internal System.Windows.Forms.Button buttonImport;
        internal System.Windows.Forms.TabControl tabControlDocType;
        internal System.Windows.Forms.TabPage tabPageAttributes;
        internal System.Windows.Forms.TabPage tabPageRules;
        internal System.Windows.Forms.TabPage tabPageCsv;
        internal System.Windows.Forms.DataGridView dataGridViewAttributes;
        internal System.Windows.Forms.Label labelFolderRules;
        internal System.Windows.Forms.DataGridView dataGridViewFolderRules;
        internal System.Windows.Forms.Label labelFileRules;
        internal System.Windows.Forms.DataGridView dataGridViewFileRules;
        internal System.Windows.Forms.Label labelSeparator;
        internal System.Windows.Forms.TextBox textBoxSeparator;
        internal System.Windows.Forms.CheckBox checkBoxCsvOutput;
        internal System.Windows.Forms.Label labelDateFormat;
        internal System.Windows.Forms.TextBox textBoxDateFormat;
        internal System.Windows.Forms.CheckBox checkBoxUtc;
        internal System.Windows.Forms.Label labelEncoding;
        internal System.Windows.Forms.ComboBox comboBoxEncoding;
        internal System.Windows.Forms.CheckBox checkBoxCsvHeader;
        internal System.Windows.Forms.GroupBox groupBoxPreview;
        internal System.Windows.Forms.CheckBox checkBoxToolBar;
        internal System.Windows.Forms.CheckBox checkBoxBinderBar;
        internal System.Windows.Forms.CheckBox checkBoxStatusBar;
        internal System.Windows.Forms.CheckBox checkBoxThick;
        internal System.Windows.Forms.CheckBox checkBoxCharSmooth;
        internal System.Windows.Forms.CheckBox checkBoxImageView;
        internal System.Windows.Forms.GroupBox groupBoxOcr;
        internal System.Windows.Forms.CheckBox checkBoxNoiseReduce;
        internal System.Windows.Forms.ComboBox comboBoxNoiseLevel;
        internal System.Windows.Forms.Label labelPriority;
        internal System.Windows.Forms.ComboBox comboBoxPriority;
        internal System.Windows.Forms.Label labelEngineLevel;
        internal System.Windows.Forms.ComboBox comboBoxEngineLevel;
        internal System.Windows.Forms.Label labelLanguage;
        internal System.Windows.Forms.ComboBox comboBoxLanguage;
        internal System.Windows.Forms.Label labelColumn;
        internal System.Windows.Forms.ComboBox comboBoxColumn;
        internal System.Windows.Forms.Label labelForm;
        internal System.Windows.Forms.ComboBox comboBoxForm;
        internal System.Windows.Forms.CheckBox checkBoxDeskew;
        internal System.Windows.Forms.CheckBox checkBoxHalfSize;
        internal System.Windows.Forms.CheckBox checkBoxInsertSpace;
        internal System.Windows.Forms.SaveFileDialog saveFileDialogExport;
        internal System.Windows.Forms.OpenFileDialog openFileDialogImport;
        internal System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        internal System.Windows.Forms.DataGridViewTextBoxColumn columnAttributeName;
        internal System.Windows.Forms.DataGridViewComboBoxColumn columnAttributeType;
        internal System.Windows.Forms.DataGridViewTextBoxColumn columnAttributeValue;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn columnRequired;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn columnReadOnly;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn columnFolderUse;
        internal System.Windows.Forms.DataGridViewComboBoxColumn columnFolderRule;
        internal System.Windows.Forms.DataGridViewCheckBoxColumn columnFileUse;
        internal System.Windows.Forms.DataGridViewComboBoxColumn columnFileRule;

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
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabPageButton = new System.Windows.Forms.TabPage();
            this.tabPageDocType = new System.Windows.Forms.TabPage();
            this.tabPageOption = new System.Windows.Forms.TabPage();
            this.labelDocType = new System.Windows.Forms.Label();
            this.comboBoxDocType = new System.Windows.Forms.ComboBox();
            this.labelDestination = new System.Windows.Forms.Label();
            this.comboBoxDestination = new System.Windows.Forms.ComboBox();
            this.labelRootFolder = new System.Windows.Forms.Label();
            this.textBoxRootFolder = new System.Windows.Forms.TextBox();
            this.buttonRootFolder = new System.Windows.Forms.Button();
            this.labelTray = new System.Windows.Forms.Label();
            this.textBoxTray = new System.Windows.Forms.TextBox();
            this.buttonTray = new System.Windows.Forms.Button();
            this.checkBoxNotPreview = new System.Windows.Forms.CheckBox();
            this.checkBoxUseWinUser = new System.Windows.Forms.CheckBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelLogPath = new System.Windows.Forms.Label();
            this.textBoxLogPath = new System.Windows.Forms.TextBox();
            this.buttonLogPath = new System.Windows.Forms.Button();
            this.listBoxDocTypes = new System.Windows.Forms.ListBox();
            this.textBoxDocTypeName = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.tabControlDocType = new System.Windows.Forms.TabControl();
            this.tabPageAttributes = new System.Windows.Forms.TabPage();
            this.tabPageRules = new System.Windows.Forms.TabPage();
            this.tabPageCsv = new System.Windows.Forms.TabPage();
            this.dataGridViewAttributes = new System.Windows.Forms.DataGridView();
            this.labelFolderRules = new System.Windows.Forms.Label();
            this.dataGridViewFolderRules = new System.Windows.Forms.DataGridView();
            this.labelFileRules = new System.Windows.Forms.Label();
            this.dataGridViewFileRules = new System.Windows.Forms.DataGridView();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.textBoxSeparator = new System.Windows.Forms.TextBox();
            this.checkBoxCsvOutput = new System.Windows.Forms.CheckBox();
            this.labelDateFormat = new System.Windows.Forms.Label();
            this.textBoxDateFormat = new System.Windows.Forms.TextBox();
            this.checkBoxUtc = new System.Windows.Forms.CheckBox();
            this.labelEncoding = new System.Windows.Forms.Label();
            this.comboBoxEncoding = new System.Windows.Forms.ComboBox();
            this.checkBoxCsvHeader = new System.Windows.Forms.CheckBox();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.checkBoxToolBar = new System.Windows.Forms.CheckBox();
            this.checkBoxBinderBar = new System.Windows.Forms.CheckBox();
            this.checkBoxStatusBar = new System.Windows.Forms.CheckBox();
            this.checkBoxThick = new System.Windows.Forms.CheckBox();
            this.checkBoxCharSmooth = new System.Windows.Forms.CheckBox();
            this.checkBoxImageView = new System.Windows.Forms.CheckBox();
            this.groupBoxOcr = new System.Windows.Forms.GroupBox();
            this.checkBoxNoiseReduce = new System.Windows.Forms.CheckBox();
            this.comboBoxNoiseLevel = new System.Windows.Forms.ComboBox();
            this.labelPriority = new System.Windows.Forms.Label();
            this.comboBoxPriority = new System.Windows.Forms.ComboBox();
            this.labelEngineLevel = new System.Windows.Forms.Label();
            this.comboBoxEngineLevel = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.labelColumn = new System.Windows.Forms.Label();
            this.comboBoxColumn = new System.Windows.Forms.ComboBox();
            this.labelForm = new System.Windows.Forms.Label();
            this.comboBoxForm = new System.Windows.Forms.ComboBox();
            this.checkBoxDeskew = new System.Windows.Forms.CheckBox();
            this.checkBoxHalfSize = new System.Windows.Forms.CheckBox();
            this.checkBoxInsertSpace = new System.Windows.Forms.CheckBox();
            this.saveFileDialogExport = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogImport = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.columnAttributeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAttributeType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnAttributeValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRequired = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnReadOnly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnFolderUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnFolderRule = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnFileUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnFileRule = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabControlMain.SuspendLayout();
            this.tabPageButton.SuspendLayout();
            this.tabPageDocType.SuspendLayout();
            this.tabPageOption.SuspendLayout();
            this.tabControlDocType.SuspendLayout();
            this.tabPageAttributes.SuspendLayout();
            this.tabPageRules.SuspendLayout();
            this.tabPageCsv.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            this.groupBoxOcr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFolderRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFileRules)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageButton);
            this.tabControlMain.Controls.Add(this.tabPageDocType);
            this.tabControlMain.Controls.Add(this.tabPageOption);
            this.tabControlMain.Location = new System.Drawing.Point(12, 12);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.Size = new System.Drawing.Size(696, 440);
            this.tabControlMain.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(540, 462);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 26);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(628, 462);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tabPageButton
            // 
            this.tabPageButton.Controls.Add(this.labelDocType);
            this.tabPageButton.Controls.Add(this.comboBoxDocType);
            this.tabPageButton.Controls.Add(this.labelDestination);
            this.tabPageButton.Controls.Add(this.comboBoxDestination);
            this.tabPageButton.Controls.Add(this.labelRootFolder);
            this.tabPageButton.Controls.Add(this.textBoxRootFolder);
            this.tabPageButton.Controls.Add(this.buttonRootFolder);
            this.tabPageButton.Controls.Add(this.labelTray);
            this.tabPageButton.Controls.Add(this.textBoxTray);
            this.tabPageButton.Controls.Add(this.buttonTray);
            this.tabPageButton.Controls.Add(this.checkBoxNotPreview);
            this.tabPageButton.Controls.Add(this.checkBoxUseWinUser);
            this.tabPageButton.Controls.Add(this.labelUserName);
            this.tabPageButton.Controls.Add(this.textBoxUserName);
            this.tabPageButton.Controls.Add(this.labelLogPath);
            this.tabPageButton.Controls.Add(this.textBoxLogPath);
            this.tabPageButton.Controls.Add(this.buttonLogPath);
            this.tabPageButton.Location = new System.Drawing.Point(4, 22);
            this.tabPageButton.Name = "tabPageButton";
            this.tabPageButton.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageButton.Size = new System.Drawing.Size(688, 414);
            this.tabPageButton.TabIndex = 0;
            this.tabPageButton.Text = "ボタン";
            this.tabPageButton.UseVisualStyleBackColor = true;
            // 
            // tabPageDocType
            // 
            this.tabPageDocType.Controls.Add(this.listBoxDocTypes);
            this.tabPageDocType.Controls.Add(this.textBoxDocTypeName);
            this.tabPageDocType.Controls.Add(this.buttonAdd);
            this.tabPageDocType.Controls.Add(this.buttonRename);
            this.tabPageDocType.Controls.Add(this.buttonDelete);
            this.tabPageDocType.Controls.Add(this.buttonExport);
            this.tabPageDocType.Controls.Add(this.buttonImport);
            this.tabPageDocType.Controls.Add(this.tabControlDocType);
            this.tabPageDocType.Location = new System.Drawing.Point(4, 22);
            this.tabPageDocType.Name = "tabPageDocType";
            this.tabPageDocType.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDocType.Size = new System.Drawing.Size(688, 414);
            this.tabPageDocType.TabIndex = 1;
            this.tabPageDocType.Text = "文書の種類";
            this.tabPageDocType.UseVisualStyleBackColor = true;
            // 
            // tabPageOption
            // 
            this.tabPageOption.Controls.Add(this.groupBoxPreview);
            this.tabPageOption.Controls.Add(this.groupBoxOcr);
            this.tabPageOption.Location = new System.Drawing.Point(4, 22);
            this.tabPageOption.Name = "tabPageOption";
            this.tabPageOption.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOption.Size = new System.Drawing.Size(688, 414);
            this.tabPageOption.TabIndex = 2;
            this.tabPageOption.Text = "OCR・プレビュー";
            this.tabPageOption.UseVisualStyleBackColor = true;
            // 
            // labelDocType
            // 
            this.labelDocType.AutoSize = true;
            this.labelDocType.Location = new System.Drawing.Point(16, 20);
            this.labelDocType.Name = "labelDocType";
            this.labelDocType.Size = new System.Drawing.Size(120, 16);
            this.labelDocType.TabIndex = 0;
            this.labelDocType.Text = "文書の種類";
            // 
            // comboBoxDocType
            // 
            this.comboBoxDocType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocType.FormattingEnabled = true;
            this.comboBoxDocType.Location = new System.Drawing.Point(140, 16);
            this.comboBoxDocType.Name = "comboBoxDocType";
            this.comboBoxDocType.Size = new System.Drawing.Size(300, 20);
            this.comboBoxDocType.TabIndex = 1;
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(16, 52);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(120, 16);
            this.labelDestination.TabIndex = 2;
            this.labelDestination.Text = "登録先";
            // 
            // comboBoxDestination
            // 
            this.comboBoxDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDestination.FormattingEnabled = true;
            this.comboBoxDestination.Items.AddRange(new object[] {
            "フォルダ",
            "SymeDor Desk のトレイ",
            "Working Folder"});
            this.comboBoxDestination.Location = new System.Drawing.Point(140, 48);
            this.comboBoxDestination.Name = "comboBoxDestination";
            this.comboBoxDestination.Size = new System.Drawing.Size(300, 20);
            this.comboBoxDestination.TabIndex = 3;
            this.comboBoxDestination.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDestination_SelectionChangeCommitted);
            // 
            // labelRootFolder
            // 
            this.labelRootFolder.AutoSize = true;
            this.labelRootFolder.Location = new System.Drawing.Point(16, 84);
            this.labelRootFolder.Name = "labelRootFolder";
            this.labelRootFolder.Size = new System.Drawing.Size(120, 16);
            this.labelRootFolder.TabIndex = 4;
            this.labelRootFolder.Text = "登録フォルダ";
            // 
            // textBoxRootFolder
            // 
            this.textBoxRootFolder.Location = new System.Drawing.Point(140, 80);
            this.textBoxRootFolder.Name = "textBoxRootFolder";
            this.textBoxRootFolder.Size = new System.Drawing.Size(430, 20);
            this.textBoxRootFolder.TabIndex = 5;
            // 
            // buttonRootFolder
            // 
            this.buttonRootFolder.Location = new System.Drawing.Point(580, 78);
            this.buttonRootFolder.Name = "buttonRootFolder";
            this.buttonRootFolder.Size = new System.Drawing.Size(80, 26);
            this.buttonRootFolder.TabIndex = 6;
            this.buttonRootFolder.Text = "参照...";
            this.buttonRootFolder.UseVisualStyleBackColor = true;
            this.buttonRootFolder.Click += new System.EventHandler(this.buttonRootFolder_Click);
            // 
            // labelTray
            // 
            this.labelTray.AutoSize = true;
            this.labelTray.Location = new System.Drawing.Point(16, 116);
            this.labelTray.Name = "labelTray";
            this.labelTray.Size = new System.Drawing.Size(120, 16);
            this.labelTray.TabIndex = 7;
            this.labelTray.Text = "トレイ";
            // 
            // textBoxTray
            // 
            this.textBoxTray.Location = new System.Drawing.Point(140, 112);
            this.textBoxTray.Name = "textBoxTray";
            this.textBoxTray.Size = new System.Drawing.Size(430, 20);
            this.textBoxTray.TabIndex = 8;
            // 
            // buttonTray
            // 
            this.buttonTray.Location = new System.Drawing.Point(580, 110);
            this.buttonTray.Name = "buttonTray";
            this.buttonTray.Size = new System.Drawing.Size(80, 26);
            this.buttonTray.TabIndex = 9;
            this.buttonTray.Text = "参照...";
            this.buttonTray.UseVisualStyleBackColor = true;
            this.buttonTray.Click += new System.EventHandler(this.buttonTray_Click);
            // 
            // checkBoxNotPreview
            // 
            this.checkBoxNotPreview.Location = new System.Drawing.Point(140, 144);
            this.checkBoxNotPreview.Name = "checkBoxNotPreview";
            this.checkBoxNotPreview.Size = new System.Drawing.Size(300, 20);
            this.checkBoxNotPreview.TabIndex = 10;
            this.checkBoxNotPreview.Text = "プレビューを表示せずに登録する";
            this.checkBoxNotPreview.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseWinUser
            // 
            this.checkBoxUseWinUser.Location = new System.Drawing.Point(140, 184);
            this.checkBoxUseWinUser.Name = "checkBoxUseWinUser";
            this.checkBoxUseWinUser.Size = new System.Drawing.Size(300, 20);
            this.checkBoxUseWinUser.TabIndex = 11;
            this.checkBoxUseWinUser.Text = "ログオンしているユーザ名を使う";
            this.checkBoxUseWinUser.UseVisualStyleBackColor = true;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(16, 216);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(120, 16);
            this.labelUserName.TabIndex = 12;
            this.labelUserName.Text = "ユーザ名";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(140, 212);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(300, 20);
            this.textBoxUserName.TabIndex = 13;
            // 
            // labelLogPath
            // 
            this.labelLogPath.AutoSize = true;
            this.labelLogPath.Location = new System.Drawing.Point(16, 248);
            this.labelLogPath.Name = "labelLogPath";
            this.labelLogPath.Size = new System.Drawing.Size(120, 16);
            this.labelLogPath.TabIndex = 14;
            this.labelLogPath.Text = "ログの出力先";
            // 
            // textBoxLogPath
            // 
            this.textBoxLogPath.Location = new System.Drawing.Point(140, 244);
            this.textBoxLogPath.Name = "textBoxLogPath";
            this.textBoxLogPath.Size = new System.Drawing.Size(430, 20);
            this.textBoxLogPath.TabIndex = 15;
            // 
            // buttonLogPath
            // 
            this.buttonLogPath.Location = new System.Drawing.Point(580, 242);
            this.buttonLogPath.Name = "buttonLogPath";
            this.buttonLogPath.Size = new System.Drawing.Size(80, 26);
            this.buttonLogPath.TabIndex = 16;
            this.buttonLogPath.Text = "参照...";
            this.buttonLogPath.UseVisualStyleBackColor = true;
            this.buttonLogPath.Click += new System.EventHandler(this.buttonLogPath_Click);
            // 
            // listBoxDocTypes
            // 
            this.listBoxDocTypes.FormattingEnabled = true;
            this.listBoxDocTypes.ItemHeight = 15;
            this.listBoxDocTypes.Location = new System.Drawing.Point(12, 12);
            this.listBoxDocTypes.Name = "listBoxDocTypes";
            this.listBoxDocTypes.Size = new System.Drawing.Size(180, 238);
            this.listBoxDocTypes.TabIndex = 0;
            this.listBoxDocTypes.SelectedIndexChanged += new System.EventHandler(this.listBoxDocTypes_SelectedIndexChanged);
            // 
            // textBoxDocTypeName
            // 
            this.textBoxDocTypeName.Location = new System.Drawing.Point(12, 258);
            this.textBoxDocTypeName.MaxLength = 255;
            this.textBoxDocTypeName.Name = "textBoxDocTypeName";
            this.textBoxDocTypeName.Size = new System.Drawing.Size(180, 20);
            this.textBoxDocTypeName.TabIndex = 1;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(12, 286);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(88, 26);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.Location = new System.Drawing.Point(104, 286);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(88, 26);
            this.buttonRename.TabIndex = 3;
            this.buttonRename.Text = "名前の変更";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(12, 316);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(88, 26);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "削除";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(12, 358);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(88, 26);
            this.buttonExport.TabIndex = 5;
            this.buttonExport.Text = "エクスポート...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(104, 358);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(88, 26);
            this.buttonImport.TabIndex = 6;
            this.buttonImport.Text = "インポート...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // tabControlDocType
            // 
            this.tabControlDocType.Controls.Add(this.tabPageAttributes);
            this.tabControlDocType.Controls.Add(this.tabPageRules);
            this.tabControlDocType.Controls.Add(this.tabPageCsv);
            this.tabControlDocType.Location = new System.Drawing.Point(204, 8);
            this.tabControlDocType.Name = "tabControlDocType";
            this.tabControlDocType.Size = new System.Drawing.Size(476, 398);
            this.tabControlDocType.TabIndex = 7;
            this.tabControlDocType.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlDocType_Selecting);
            // 
            // tabPageAttributes
            // 
            this.tabPageAttributes.Controls.Add(this.dataGridViewAttributes);
            this.tabPageAttributes.Location = new System.Drawing.Point(4, 22);
            this.tabPageAttributes.Name = "tabPageAttributes";
            this.tabPageAttributes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttributes.Size = new System.Drawing.Size(468, 372);
            this.tabPageAttributes.TabIndex = 0;
            this.tabPageAttributes.Text = "属性";
            this.tabPageAttributes.UseVisualStyleBackColor = true;
            // 
            // tabPageRules
            // 
            this.tabPageRules.Controls.Add(this.labelFolderRules);
            this.tabPageRules.Controls.Add(this.dataGridViewFolderRules);
            this.tabPageRules.Controls.Add(this.labelFileRules);
            this.tabPageRules.Controls.Add(this.dataGridViewFileRules);
            this.tabPageRules.Controls.Add(this.labelSeparator);
            this.tabPageRules.Controls.Add(this.textBoxSeparator);
            this.tabPageRules.Location = new System.Drawing.Point(4, 22);
            this.tabPageRules.Name = "tabPageRules";
            this.tabPageRules.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRules.Size = new System.Drawing.Size(468, 372);
            this.tabPageRules.TabIndex = 1;
            this.tabPageRules.Text = "フォルダ・ファイル名";
            this.tabPageRules.UseVisualStyleBackColor = true;
            // 
            // tabPageCsv
            // 
            this.tabPageCsv.Controls.Add(this.checkBoxCsvOutput);
            this.tabPageCsv.Controls.Add(this.labelDateFormat);
            this.tabPageCsv.Controls.Add(this.textBoxDateFormat);
            this.tabPageCsv.Controls.Add(this.checkBoxUtc);
            this.tabPageCsv.Controls.Add(this.labelEncoding);
            this.tabPageCsv.Controls.Add(this.comboBoxEncoding);
            this.tabPageCsv.Controls.Add(this.checkBoxCsvHeader);
            this.tabPageCsv.Location = new System.Drawing.Point(4, 22);
            this.tabPageCsv.Name = "tabPageCsv";
            this.tabPageCsv.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCsv.Size = new System.Drawing.Size(468, 372);
            this.tabPageCsv.TabIndex = 2;
            this.tabPageCsv.Text = "CSV出力";
            this.tabPageCsv.UseVisualStyleBackColor = true;
            // 
            // dataGridViewAttributes
            // 
            this.dataGridViewAttributes.AllowUserToResizeRows = false;
            this.dataGridViewAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAttributeName,
            this.columnAttributeType,
            this.columnAttributeValue,
            this.columnRequired,
            this.columnReadOnly});
            this.dataGridViewAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAttributes.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewAttributes.Name = "dataGridViewAttributes";
            this.dataGridViewAttributes.RowHeadersVisible = false;
            this.dataGridViewAttributes.Size = new System.Drawing.Size(462, 366);
            this.dataGridViewAttributes.TabIndex = 0;
            this.dataGridViewAttributes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            // 
            // labelFolderRules
            // 
            this.labelFolderRules.AutoSize = true;
            this.labelFolderRules.Location = new System.Drawing.Point(8, 8);
            this.labelFolderRules.Name = "labelFolderRules";
            this.labelFolderRules.Size = new System.Drawing.Size(120, 16);
            this.labelFolderRules.TabIndex = 0;
            this.labelFolderRules.Text = "フォルダの規則（上から順に階層を作ります）";
            // 
            // dataGridViewFolderRules
            // 
            this.dataGridViewFolderRules.AllowUserToAddRows = false;
            this.dataGridViewFolderRules.AllowUserToDeleteRows = false;
            this.dataGridViewFolderRules.AllowUserToResizeRows = false;
            this.dataGridViewFolderRules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFolderRules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFolderUse,
            this.columnFolderRule});
            this.dataGridViewFolderRules.Location = new System.Drawing.Point(8, 26);
            this.dataGridViewFolderRules.Name = "dataGridViewFolderRules";
            this.dataGridViewFolderRules.RowHeadersVisible = false;
            this.dataGridViewFolderRules.Size = new System.Drawing.Size(450, 114);
            this.dataGridViewFolderRules.TabIndex = 1;
            this.dataGridViewFolderRules.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            // 
            // labelFileRules
            // 
            this.labelFileRules.AutoSize = true;
            this.labelFileRules.Location = new System.Drawing.Point(8, 148);
            this.labelFileRules.Name = "labelFileRules";
            this.labelFileRules.Size = new System.Drawing.Size(120, 16);
            this.labelFileRules.TabIndex = 2;
            this.labelFileRules.Text = "ファイル名の規則（上から順につなげます）";
            // 
            // dataGridViewFileRules
            // 
            this.dataGridViewFileRules.AllowUserToAddRows = false;
            this.dataGridViewFileRules.AllowUserToDeleteRows = false;
            this.dataGridViewFileRules.AllowUserToResizeRows = false;
            this.dataGridViewFileRules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFileRules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFileUse,
            this.columnFileRule});
            this.dataGridViewFileRules.Location = new System.Drawing.Point(8, 166);
            this.dataGridViewFileRules.Name = "dataGridViewFileRules";
            this.dataGridViewFileRules.RowHeadersVisible = false;
            this.dataGridViewFileRules.Size = new System.Drawing.Size(450, 160);
            this.dataGridViewFileRules.TabIndex = 3;
            this.dataGridViewFileRules.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            // 
            // labelSeparator
            // 
            this.labelSeparator.AutoSize = true;
            this.labelSeparator.Location = new System.Drawing.Point(8, 340);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(120, 16);
            this.labelSeparator.TabIndex = 4;
            this.labelSeparator.Text = "区切り文字";
            // 
            // textBoxSeparator
            // 
            this.textBoxSeparator.Location = new System.Drawing.Point(100, 336);
            this.textBoxSeparator.Name = "textBoxSeparator";
            this.textBoxSeparator.Size = new System.Drawing.Size(80, 20);
            this.textBoxSeparator.TabIndex = 5;
            // 
            // checkBoxCsvOutput
            // 
            this.checkBoxCsvOutput.Location = new System.Drawing.Point(12, 12);
            this.checkBoxCsvOutput.Name = "checkBoxCsvOutput";
            this.checkBoxCsvOutput.Size = new System.Drawing.Size(300, 20);
            this.checkBoxCsvOutput.TabIndex = 0;
            this.checkBoxCsvOutput.Text = "CSVファイルを出力する";
            this.checkBoxCsvOutput.UseVisualStyleBackColor = true;
            // 
            // labelDateFormat
            // 
            this.labelDateFormat.AutoSize = true;
            this.labelDateFormat.Location = new System.Drawing.Point(12, 46);
            this.labelDateFormat.Name = "labelDateFormat";
            this.labelDateFormat.Size = new System.Drawing.Size(120, 16);
            this.labelDateFormat.TabIndex = 1;
            this.labelDateFormat.Text = "日付の書式";
            // 
            // textBoxDateFormat
            // 
            this.textBoxDateFormat.Location = new System.Drawing.Point(120, 42);
            this.textBoxDateFormat.Name = "textBoxDateFormat";
            this.textBoxDateFormat.Size = new System.Drawing.Size(200, 20);
            this.textBoxDateFormat.TabIndex = 2;
            // 
            // checkBoxUtc
            // 
            this.checkBoxUtc.Location = new System.Drawing.Point(120, 70);
            this.checkBoxUtc.Name = "checkBoxUtc";
            this.checkBoxUtc.Size = new System.Drawing.Size(300, 20);
            this.checkBoxUtc.TabIndex = 3;
            this.checkBoxUtc.Text = "日時をUTCで出力する";
            this.checkBoxUtc.UseVisualStyleBackColor = true;
            // 
            // labelEncoding
            // 
            this.labelEncoding.AutoSize = true;
            this.labelEncoding.Location = new System.Drawing.Point(12, 104);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Size = new System.Drawing.Size(120, 16);
            this.labelEncoding.TabIndex = 4;
            this.labelEncoding.Text = "文字コード";
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.FormattingEnabled = true;
            this.comboBoxEncoding.Items.AddRange(new object[] {
            "UTF-8",
            "Shift_JIS"});
            this.comboBoxEncoding.Location = new System.Drawing.Point(120, 100);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(200, 20);
            this.comboBoxEncoding.TabIndex = 5;
            // 
            // checkBoxCsvHeader
            // 
            this.checkBoxCsvHeader.Location = new System.Drawing.Point(120, 132);
            this.checkBoxCsvHeader.Name = "checkBoxCsvHeader";
            this.checkBoxCsvHeader.Size = new System.Drawing.Size(300, 20);
            this.checkBoxCsvHeader.TabIndex = 6;
            this.checkBoxCsvHeader.Text = "ヘッダ行を出力する";
            this.checkBoxCsvHeader.UseVisualStyleBackColor = true;
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.checkBoxToolBar);
            this.groupBoxPreview.Controls.Add(this.checkBoxBinderBar);
            this.groupBoxPreview.Controls.Add(this.checkBoxStatusBar);
            this.groupBoxPreview.Controls.Add(this.checkBoxThick);
            this.groupBoxPreview.Controls.Add(this.checkBoxCharSmooth);
            this.groupBoxPreview.Controls.Add(this.checkBoxImageView);
            this.groupBoxPreview.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(320, 200);
            this.groupBoxPreview.TabIndex = 0;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "プレビュー";
            // 
            // checkBoxToolBar
            // 
            this.checkBoxToolBar.Location = new System.Drawing.Point(16, 24);
            this.checkBoxToolBar.Name = "checkBoxToolBar";
            this.checkBoxToolBar.Size = new System.Drawing.Size(290, 20);
            this.checkBoxToolBar.TabIndex = 0;
            this.checkBoxToolBar.Text = "ツールバーを表示する";
            this.checkBoxToolBar.UseVisualStyleBackColor = true;
            // 
            // checkBoxBinderBar
            // 
            this.checkBoxBinderBar.Location = new System.Drawing.Point(16, 52);
            this.checkBoxBinderBar.Name = "checkBoxBinderBar";
            this.checkBoxBinderBar.Size = new System.Drawing.Size(290, 20);
            this.checkBoxBinderBar.TabIndex = 1;
            this.checkBoxBinderBar.Text = "バインダーバーを表示する";
            this.checkBoxBinderBar.UseVisualStyleBackColor = true;
            // 
            // checkBoxStatusBar
            // 
            this.checkBoxStatusBar.Location = new System.Drawing.Point(16, 80);
            this.checkBoxStatusBar.Name = "checkBoxStatusBar";
            this.checkBoxStatusBar.Size = new System.Drawing.Size(290, 20);
            this.checkBoxStatusBar.TabIndex = 2;
            this.checkBoxStatusBar.Text = "ステータスバーを表示する";
            this.checkBoxStatusBar.UseVisualStyleBackColor = true;
            // 
            // checkBoxThick
            // 
            this.checkBoxThick.Location = new System.Drawing.Point(16, 108);
            this.checkBoxThick.Name = "checkBoxThick";
            this.checkBoxThick.Size = new System.Drawing.Size(290, 20);
            this.checkBoxThick.TabIndex = 3;
            this.checkBoxThick.Text = "文字を太く表示する";
            this.checkBoxThick.UseVisualStyleBackColor = true;
            // 
            // checkBoxCharSmooth
            // 
            this.checkBoxCharSmooth.Location = new System.Drawing.Point(16, 136);
            this.checkBoxCharSmooth.Name = "checkBoxCharSmooth";
            this.checkBoxCharSmooth.Size = new System.Drawing.Size(290, 20);
            this.checkBoxCharSmooth.TabIndex = 4;
            this.checkBoxCharSmooth.Text = "文字をなめらかに表示する";
            this.checkBoxCharSmooth.UseVisualStyleBackColor = true;
            // 
            // checkBoxImageView
            // 
            this.checkBoxImageView.Location = new System.Drawing.Point(16, 164);
            this.checkBoxImageView.Name = "checkBoxImageView";
            this.checkBoxImageView.Size = new System.Drawing.Size(290, 20);
            this.checkBoxImageView.TabIndex = 5;
            this.checkBoxImageView.Text = "属性の画像を表示する";
            this.checkBoxImageView.UseVisualStyleBackColor = true;
            // 
            // groupBoxOcr
            // 
            this.groupBoxOcr.Controls.Add(this.checkBoxNoiseReduce);
            this.groupBoxOcr.Controls.Add(this.comboBoxNoiseLevel);
            this.groupBoxOcr.Controls.Add(this.labelPriority);
            this.groupBoxOcr.Controls.Add(this.comboBoxPriority);
            this.groupBoxOcr.Controls.Add(this.labelEngineLevel);
            this.groupBoxOcr.Controls.Add(this.comboBoxEngineLevel);
            this.groupBoxOcr.Controls.Add(this.labelLanguage);
            this.groupBoxOcr.Controls.Add(this.comboBoxLanguage);
            this.groupBoxOcr.Controls.Add(this.labelColumn);
            this.groupBoxOcr.Controls.Add(this.comboBoxColumn);
            this.groupBoxOcr.Controls.Add(this.labelForm);
            this.groupBoxOcr.Controls.Add(this.comboBoxForm);
            this.groupBoxOcr.Controls.Add(this.checkBoxDeskew);
            this.groupBoxOcr.Controls.Add(this.checkBoxHalfSize);
            this.groupBoxOcr.Controls.Add(this.checkBoxInsertSpace);
            this.groupBoxOcr.Location = new System.Drawing.Point(344, 12);
            this.groupBoxOcr.Name = "groupBoxOcr";
            this.groupBoxOcr.Size = new System.Drawing.Size(330, 330);
            this.groupBoxOcr.TabIndex = 1;
            this.groupBoxOcr.TabStop = false;
            this.groupBoxOcr.Text = "OCR";
            // 
            // checkBoxNoiseReduce
            // 
            this.checkBoxNoiseReduce.Location = new System.Drawing.Point(16, 24);
            this.checkBoxNoiseReduce.Name = "checkBoxNoiseReduce";
            this.checkBoxNoiseReduce.Size = new System.Drawing.Size(140, 20);
            this.checkBoxNoiseReduce.TabIndex = 0;
            this.checkBoxNoiseReduce.Text = "ノイズを除去する";
            this.checkBoxNoiseReduce.UseVisualStyleBackColor = true;
            // 
            // comboBoxNoiseLevel
            // 
            this.comboBoxNoiseLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNoiseLevel.FormattingEnabled = true;
            this.comboBoxNoiseLevel.Location = new System.Drawing.Point(170, 22);
            this.comboBoxNoiseLevel.Name = "comboBoxNoiseLevel";
            this.comboBoxNoiseLevel.Size = new System.Drawing.Size(140, 20);
            this.comboBoxNoiseLevel.TabIndex = 1;
            // 
            // labelPriority
            // 
            this.labelPriority.AutoSize = true;
            this.labelPriority.Location = new System.Drawing.Point(16, 60);
            this.labelPriority.Name = "labelPriority";
            this.labelPriority.Size = new System.Drawing.Size(120, 16);
            this.labelPriority.TabIndex = 2;
            this.labelPriority.Text = "カラー";
            // 
            // comboBoxPriority
            // 
            this.comboBoxPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriority.FormattingEnabled = true;
            this.comboBoxPriority.Location = new System.Drawing.Point(120, 56);
            this.comboBoxPriority.Name = "comboBoxPriority";
            this.comboBoxPriority.Size = new System.Drawing.Size(190, 20);
            this.comboBoxPriority.TabIndex = 3;
            // 
            // labelEngineLevel
            // 
            this.labelEngineLevel.AutoSize = true;
            this.labelEngineLevel.Location = new System.Drawing.Point(16, 92);
            this.labelEngineLevel.Name = "labelEngineLevel";
            this.labelEngineLevel.Size = new System.Drawing.Size(120, 16);
            this.labelEngineLevel.TabIndex = 4;
            this.labelEngineLevel.Text = "認識モード";
            // 
            // comboBoxEngineLevel
            // 
            this.comboBoxEngineLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEngineLevel.FormattingEnabled = true;
            this.comboBoxEngineLevel.Location = new System.Drawing.Point(120, 88);
            this.comboBoxEngineLevel.Name = "comboBoxEngineLevel";
            this.comboBoxEngineLevel.Size = new System.Drawing.Size(190, 20);
            this.comboBoxEngineLevel.TabIndex = 5;
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(16, 124);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(120, 16);
            this.labelLanguage.TabIndex = 6;
            this.labelLanguage.Text = "言語";
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new System.Drawing.Point(120, 120);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(190, 20);
            this.comboBoxLanguage.TabIndex = 7;
            // 
            // labelColumn
            // 
            this.labelColumn.AutoSize = true;
            this.labelColumn.Location = new System.Drawing.Point(16, 156);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(120, 16);
            this.labelColumn.TabIndex = 8;
            this.labelColumn.Text = "文字の方向";
            // 
            // comboBoxColumn
            // 
            this.comboBoxColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumn.FormattingEnabled = true;
            this.comboBoxColumn.Location = new System.Drawing.Point(120, 152);
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.Size = new System.Drawing.Size(190, 20);
            this.comboBoxColumn.TabIndex = 9;
            // 
            // labelForm
            // 
            this.labelForm.AutoSize = true;
            this.labelForm.Location = new System.Drawing.Point(16, 188);
            this.labelForm.Name = "labelForm";
            this.labelForm.Size = new System.Drawing.Size(120, 16);
            this.labelForm.TabIndex = 10;
            this.labelForm.Text = "レイアウト";
            // 
            // comboBoxForm
            // 
            this.comboBoxForm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxForm.FormattingEnabled = true;
            this.comboBoxForm.Location = new System.Drawing.Point(120, 184);
            this.comboBoxForm.Name = "comboBoxForm";
            this.comboBoxForm.Size = new System.Drawing.Size(190, 20);
            this.comboBoxForm.TabIndex = 11;
            // 
            // checkBoxDeskew
            // 
            this.checkBoxDeskew.Location = new System.Drawing.Point(16, 222);
            this.checkBoxDeskew.Name = "checkBoxDeskew";
            this.checkBoxDeskew.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDeskew.TabIndex = 12;
            this.checkBoxDeskew.Text = "傾きを補正する";
            this.checkBoxDeskew.UseVisualStyleBackColor = true;
            // 
            // checkBoxHalfSize
            // 
            this.checkBoxHalfSize.Location = new System.Drawing.Point(16, 250);
            this.checkBoxHalfSize.Name = "checkBoxHalfSize";
            this.checkBoxHalfSize.Size = new System.Drawing.Size(300, 20);
            this.checkBoxHalfSize.TabIndex = 13;
            this.checkBoxHalfSize.Text = "小さな文字を含む";
            this.checkBoxHalfSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxInsertSpace
            // 
            this.checkBoxInsertSpace.Location = new System.Drawing.Point(16, 278);
            this.checkBoxInsertSpace.Name = "checkBoxInsertSpace";
            this.checkBoxInsertSpace.Size = new System.Drawing.Size(300, 20);
            this.checkBoxInsertSpace.TabIndex = 14;
            this.checkBoxInsertSpace.Text = "単語の間に空白を入れる";
            this.checkBoxInsertSpace.UseVisualStyleBackColor = true;
            // 
            // saveFileDialogExport
            // 
            this.saveFileDialogExport.DefaultExt = "xml";
            this.saveFileDialogExport.Filter = "XML (*.xml)|*.xml";
            // 
            // openFileDialogImport
            // 
            this.openFileDialogImport.Filter = "XML (*.xml)|*.xml";
            // 
            // folderBrowserDialog
            // 
            // 
            // columnAttributeName
            // 
            this.columnAttributeName.HeaderText = "属性名";
            this.columnAttributeName.Name = "columnAttributeName";
            this.columnAttributeName.Width = 130;
            // 
            // columnAttributeType
            // 
            this.columnAttributeType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.columnAttributeType.HeaderText = "型";
            this.columnAttributeType.Name = "columnAttributeType";
            this.columnAttributeType.Width = 130;
            // 
            // columnAttributeValue
            // 
            this.columnAttributeValue.HeaderText = "値（リストは , 区切り）";
            this.columnAttributeValue.Name = "columnAttributeValue";
            this.columnAttributeValue.Width = 110;
            // 
            // columnRequired
            // 
            this.columnRequired.HeaderText = "必須";
            this.columnRequired.Name = "columnRequired";
            this.columnRequired.Width = 40;
            // 
            // columnReadOnly
            // 
            this.columnReadOnly.HeaderText = "編集禁止";
            this.columnReadOnly.Name = "columnReadOnly";
            this.columnReadOnly.Width = 50;
            // 
            // columnFolderUse
            // 
            this.columnFolderUse.HeaderText = "使う";
            this.columnFolderUse.Name = "columnFolderUse";
            this.columnFolderUse.Width = 50;
            // 
            // columnFolderRule
            // 
            this.columnFolderRule.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.columnFolderRule.HeaderText = "項目";
            this.columnFolderRule.Name = "columnFolderRule";
            this.columnFolderRule.Width = 380;
            // 
            // columnFileUse
            // 
            this.columnFileUse.HeaderText = "使う";
            this.columnFileUse.Name = "columnFileUse";
            this.columnFileUse.Width = 50;
            // 
            // columnFileRule
            // 
            this.columnFileRule.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.columnFileRule.HeaderText = "項目";
            this.columnFileRule.Name = "columnFileRule";
            this.columnFileRule.Width = 380;
            // 
            // UserSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(720, 500);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ボタンの設定";
            this.Load += new System.EventHandler(this.UserSetting_Load);
            this.groupBoxOcr.ResumeLayout(false);
            this.groupBoxOcr.PerformLayout();
            this.groupBoxPreview.ResumeLayout(false);
            this.groupBoxPreview.PerformLayout();
            this.tabPageCsv.ResumeLayout(false);
            this.tabPageCsv.PerformLayout();
            this.tabPageRules.ResumeLayout(false);
            this.tabPageRules.PerformLayout();
            this.tabPageAttributes.ResumeLayout(false);
            this.tabControlDocType.ResumeLayout(false);
            this.tabPageOption.ResumeLayout(false);
            this.tabPageDocType.ResumeLayout(false);
            this.tabPageDocType.PerformLayout();
            this.tabPageButton.ResumeLayout(false);
            this.tabPageButton.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFolderRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFileRules)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
