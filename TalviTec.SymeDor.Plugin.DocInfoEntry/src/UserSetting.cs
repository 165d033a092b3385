/*
 * Edits one button's settings and the shared document-type definitions, keeping every change in an
 * in-memory UserConfigration until OK writes the user config file. Load reads that file or builds
 * default settings, calls ReadButtonInformation with CloneName and copies the configuration into
 * the controls. The caller must therefore set CloneName before the form is shown, and save copies
 * the controls back the same way. The document-type editor shows one DocType at a time, held in
 * selectedDocType. commitDocType must succeed before the selection moves, the list is rebuilt, or
 * types are added, renamed, imported, exported or saved. Combo box positions map to numeric
 * setting values by adding the first value of each list, and stored values outside a list show as
 * no selection and are kept on save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.Custom.WorkingFolder;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// ボタン設定ダイアログ（dwdiset_config）。
    /// 起動したボタンの文書の種類と登録先、共通の文書の種類の定義（属性、フォルダ・ファイル名の規則、CSV出力）、
    /// ユーザ名とログ、プレビューとOCRの設定を編集し、OKでユーザ設定ファイル（dwdiini.xml）に書き込みます。
    /// </summary>
    public partial class UserSetting : Form
    {
        #region フィールド

        /// <summary>
        /// OCR言語の選択肢（LanguageAttributeInfo.strAttributeType の順）の言語コード。英語はどの言語にも付けます。
        /// </summary>
        private static readonly int[] languageCodes = new int[] {
            LanguageAttributeInfo.OCR_LANGUAGES_JPN | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_KOR | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_SC | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_TC | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_THA | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_VIETNAM | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_INDONESIA | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_MALAY | LanguageAttributeInfo.OCR_LANGUAGES_ENG,
            LanguageAttributeInfo.OCR_LANGUAGES_TAGALOG | LanguageAttributeInfo.OCR_LANGUAGES_ENG
        };

        /// <summary>
        /// 編集中のユーザ設定（OKで書き込むまでファイルは変わりません）
        /// </summary>
        private UserConfigration configration = new UserConfigration();

        /// <summary>
        /// 一覧で選んでいる文書の種類（なければ null）
        /// </summary>
        private DocType selectedDocType;

        #endregion フィールド

        /// <summary>
        /// 設定するボタンの名前
        /// </summary>
        public string CloneName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserSetting()
        {
            // Each combo box gets its choices in the order of its strAttributeType array, because
            // selectedValue and selectIndex turn a position into a value by adding or subtracting
            // the first value of that list.
            InitializeComponent();
            // Stays empty until the caller sets it; it must be set before the form loads, since
            // UserSetting_Load passes it to ReadButtonInformation and adds it to the title.
            this.CloneName = string.Empty;
            this.columnAttributeType.Items.AddRange(AttributeValueInfo.strAttributeType);
            this.comboBoxNoiseLevel.Items.AddRange(LevelAttributeInfo.strAttributeType);
            this.comboBoxPriority.Items.AddRange(PriorityAttributeInfo.strAttributeType);
            this.comboBoxEngineLevel.Items.AddRange(EngineLevelAttributeInfo.strAttributeType);
            this.comboBoxLanguage.Items.AddRange(LanguageAttributeInfo.strAttributeType);
            this.comboBoxColumn.Items.AddRange(ColumnAttributeInfo.strAttributeType);
            this.comboBoxForm.Items.AddRange(FromAttributeInfo.strAttributeType);
        }

        #region イベント

        /// <summary>
        /// ユーザ設定ファイルを読み込み（なければ既定の設定）、ボタンの設定を表示します。
        /// </summary>
        private void UserSetting_Load(object sender, EventArgs e)
        {
            // Only ReadUserConfig sets a return code; the default branch leaves it at its initial
            // value.
            ulong result = 0;
            if (File.Exists(ConstData.UserConfigPath))
            {
                result = this.configration.ReadUserConfig(ConstData.UserConfigPath);
            }
            else
            {
                this.configration.CreateDefaultSettingFromCode();
            }
            if (CResultCommon.IsErr(result))
            {
                showMessage(CResultCommon.GetIndicateMessage(result), MessageBoxIcon.Error);
                // The form closes without showing any settings, so nothing from a failed read can
                // reach save.
                this.Close();
                return;
            }
            // Runs only after the file or default settings are in place; showSettings then copies
            // configration.Config into the controls.
            this.configration.ReadButtonInformation(this.CloneName);
            this.Text = this.Text + " - " + this.CloneName;
            showSettings();
        }

        /// <summary>
        /// 設定を書き込んで閉じます。入力が制限を超えるときは書き込みません。
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The shown document type is committed first; on failure refuse has already shown the
            // reason, so only the tab holding the bad input is brought forward.
            if (!commitDocType())
            {
                this.tabControlMain.SelectedTab = this.tabPageDocType;
                return;
            }
            // The root folder is checked here rather than in save, so an overlong path keeps the
            // dialog open with the button tab shown.
            if (this.textBoxRootFolder.Text.Length > Constants.N_MAX_DIRPATH_LENGTH)
            {
                this.tabControlMain.SelectedTab = this.tabPageButton;
                showMessage(Resources.FM_MSG_ERR_FOLDERPATH_TOO_LONG, MessageBoxIcon.Warning);
                return;
            }
            // If writing fails the dialog stays open with the error and the edits are kept;
            // DialogResult becomes OK only after a successful write.
            ulong result = save();
            if (CResultCommon.IsErr(result))
            {
                showMessage(CResultCommon.GetIndicateMessage(result), MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Picks the root folder through browseFolder, which opens at the current text.
        /// </summary>
        private void buttonRootFolder_Click(object sender, EventArgs e)
        {
            browseFolder(this.textBoxRootFolder);
        }

        /// <summary>
        /// Same as the root folder, but for the tray path that save turns into TrayID and Name.
        /// </summary>
        private void buttonTray_Click(object sender, EventArgs e)
        {
            browseFolder(this.textBoxTray);
        }

        /// <summary>
        /// Working Folder を選んだときは、そのフォルダを選んでボタンの登録先にします。選ばなければ元の登録先に戻します。
        /// </summary>
        private void comboBoxDestination_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo box lists RegistTo values starting at FOLDER, so position + FOLDER is the
            // destination; any choice other than Working Folder needs nothing until save.
            if (this.comboBoxDestination.SelectedIndex + (int)RegistTo.FOLDER != (int)RegistTo.WORKINGFOLDER)
            {
                return;
            }
            DWDIUrlInfo urlInfo;
            WFOperation.LogFolderPath = ConstData.LogPath;
            new WFOperation().SelectWFFolder(out urlInfo, this.Handle);
            // A null urlInfo means no folder was chosen; the combo box goes back to the
            // destination held in the configuration, which only save changes.
            if (urlInfo == null)
            {
                selectIndex(this.comboBoxDestination, (int)this.configration.Config.RegistDestination - (int)RegistTo.FOLDER);
                return;
            }
            // The chosen folder is stored in the configuration at once, while RegistDestination
            // itself is written by save from the combo box.
            this.configration.Config.RegistWFInformation = new WFInformation() { ServerURL = urlInfo.Server, CabinetID = urlInfo.CabinetID, FolderID = urlInfo.FolderID, WebAddress = urlInfo.WebAddress, IsEfsmPublicDrawer = urlInfo.IsEfsmPublicDrawer };
        }

        /// <summary>
        /// Picks the folder that save stores as StrUserLogOputPath.
        /// </summary>
        private void buttonLogPath_Click(object sender, EventArgs e)
        {
            browseFolder(this.textBoxLogPath);
        }

        /// <summary>
        /// 表示中の文書の種類を確定してから、選んだ文書の種類を表示します。
        /// </summary>
        private void listBoxDocTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // List positions match namedDocTypes because showDocTypeList fills the list box from
            // the same call.
            int index = this.listBoxDocTypes.SelectedIndex;
            List<DocType> docTypes = namedDocTypes();
            DocType next = (index < 0) ? null : docTypes[index];
            // This also ends the nested event raised when the selection is set back below, where
            // next is again the shown type.
            if (next == this.selectedDocType)
            {
                return;
            }
            // The shown type must be committed before another is displayed, otherwise its grid
            // edits would be lost when showDocType refills the controls.
            if (!commitDocType())
            {
                // 確定できない間は選択を戻します
                this.listBoxDocTypes.SelectedIndex = docTypes.IndexOf(this.selectedDocType);
                return;
            }
            // selectedDocType changes only after a successful commit, so the grids always belong
            // to it.
            this.selectedDocType = next;
            showDocType();
        }

        /// <summary>
        /// 入力した名前の文書の種類を空いている枠に追加します。
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The name is trimmed, so " A " and "A" count as the same name.
            string name = this.textBoxDocTypeName.Text.Trim();
            // Committing first keeps the shown type's edits, since showDocTypeList rebuilds the
            // list and selects the new type.
            if (!commitDocType() || !isNewDocTypeName(name))
            {
                return;
            }
            DocType[] dt = this.configration.Config.dt;
            // The dt array has a fixed number of slots and the first one with an empty name is
            // free; for example with slots [A, B, empty, empty] the new type goes into slot 2.
            int free = Array.FindIndex(dt, d => string.IsNullOrEmpty(d.StrDocTypeName));
            if (free < 0)
            {
                // No free slot is left; the message gets dt.Length as the maximum count.
                showMessage(string.Format(Resources.USERSETTING_MSG_DOCTYPE_OVER, dt.Length), MessageBoxIcon.Warning);
                return;
            }
            // A new type starts with the default CSV date format; its other fields take DocType
            // defaults.
            dt[free] = new DocType() { StrDocTypeName = name, StrDate = Resources.InitCsvDateFormat };
            // The button's current document type is passed through so the rebuilt combo box keeps
            // it.
            showDocTypeList(name, this.comboBoxDocType.SelectedItem as string);
        }

        /// <summary>
        /// 選んでいる文書の種類の名前を変えます。ボタンがその種類を選んでいれば新しい名前に付け替えます。
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection; renaming a type to its own name is refused,
            // because isNewDocTypeName finds that name among the existing types.
            string name = this.textBoxDocTypeName.Text.Trim();
            if (this.selectedDocType == null || !commitDocType() || !isNewDocTypeName(name))
            {
                return;
            }
            string buttonDocType = this.comboBoxDocType.SelectedItem as string;
            // Compared before renaming: if the button used the old name, the rebuilt combo box
            // must look for the new one, or the button's choice would be lost.
            if (buttonDocType == this.selectedDocType.StrDocTypeName)
            {
                buttonDocType = name;
            }
            // The name is written into the selected DocType object itself.
            this.selectedDocType.StrDocTypeName = name;
            showDocTypeList(name, buttonDocType);
        }

        /// <summary>
        /// 選んでいる文書の種類を削除し、後ろの種類を詰めます。
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (this.selectedDocType == null)
            {
                return;
            }
            // The deleted type is not committed first, so its unsaved edits are dropped with it.
            DocType[] dt = this.configration.Config.dt;
            // Removing by reference and appending a blank DocType keeps the array length and moves
            // later types forward; for example [A, B, C, empty] with B deleted becomes [A, C,
            // empty, blank].
            List<DocType> rest = dt.Where(d => d != this.selectedDocType).ToList();
            rest.Add(new DocType());
            rest.CopyTo(dt);
            // If the button used the deleted type its choice is cleared; passing null as the list
            // choice selects the first remaining type.
            string buttonDocType = this.comboBoxDocType.SelectedItem as string;
            showDocTypeList(null, (buttonDocType == this.selectedDocType.StrDocTypeName) ? null : buttonDocType);
        }

        /// <summary>
        /// Export runs only if the user confirms a target file; ExportDocTypes does the commit.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (this.saveFileDialogExport.ShowDialog(this) == DialogResult.OK)
            {
                ExportDocTypes(this.saveFileDialogExport.FileName);
            }
        }

        /// <summary>
        /// Import runs only if the user confirms a file; ImportDocTypes commits and refreshes.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (this.openFileDialogImport.ShowDialog(this) == DialogResult.OK)
            {
                ImportDocTypes(this.openFileDialogImport.FileName);
            }
        }

        /// <summary>
        /// 規則のタブを開くとき、項目の選択肢を属性の一覧に合わせます。
        /// </summary>
        private void tabControlDocType_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage == this.tabPageRules)
            {
                // The rule grids are read into a throwaway DocType, so the choices are rebuilt
                // from the attribute grid as edited so far without committing the shown type;
                // readRules drops rows beyond the throwaway lists' length.
                DocType shown = new DocType();
                readRules(this.dataGridViewFolderRules, shown.SortDlrRule);
                readRules(this.dataGridViewFileRules, shown.SortFileRule);
                showRules(shown);
            }
        }

        /// <summary>
        /// 選択肢にない値の表示エラーは無視します（値はそのまま残ります）。
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cells whose value is missing from their combo column's items raise DataError;
            // turning off the exception keeps the grid usable.
            e.ThrowException = false;
        }

        #endregion イベント

        #region internalメソッド

        /// <summary>
        /// 表示中の文書の種類を確定し、すべての文書の種類の定義をファイルに書き出します。
        /// </summary>
        /// <param name="filePath">定義ファイルのパス</param>
        internal void ExportDocTypes(string filePath)
        {
            // Nothing is written if the shown type fails validation, so the file always contains
            // its latest edits.
            if (commitDocType())
            {
                // Exports from configration.Config, that is, all committed types in memory, not
                // the saved file.
                new ImportExport(this.configration.Config).Export(filePath);
            }
        }

        /// <summary>
        /// 表示中の文書の種類を確定して定義ファイルを取り込み、一覧を表示し直します。同じ名前の種類は取り込みません。
        /// </summary>
        /// <param name="filePath">定義ファイルのパス</param>
        internal void ImportDocTypes(string filePath)
        {
            if (!commitDocType())
            {
                return;
            }
            // The name is taken before importing because showDocTypeList clears selectedDocType
            // while rebuilding.
            string selectedName = (this.selectedDocType == null) ? null : this.selectedDocType.StrDocTypeName;
            // The list is rebuilt only when Import reports success; the button combo keeps its
            // choice if that name still exists.
            if (new ImportExport(this.configration.Config).Import(filePath))
            {
                showDocTypeList(selectedName, this.comboBoxDocType.SelectedItem as string);
            }
        }

        /// <summary>
        /// 画面の設定をボタンの設定とともにユーザ設定ファイルへ書き込みます（前のファイルはバックアップします）。
        /// </summary>
        /// <returns>リターンコード</returns>
        internal ulong save()
        {
            // save does not commit the shown document type itself; buttonOK_Click calls
            // commitDocType before it.
            UserConfig config = this.configration.Config;
            // No button type chosen is stored as an empty string.
            config.SelectDocumentTypeName = (this.comboBoxDocType.SelectedItem as string) ?? string.Empty;
            // 選択がなければ登録先は変えません
            if (this.comboBoxDestination.SelectedIndex >= 0)
            {
                // Inverse of showSettings: position 0 is RegistTo.FOLDER.
                config.RegistDestination = (RegistTo)(this.comboBoxDestination.SelectedIndex + (int)RegistTo.FOLDER);
            }
            config.StrRootDirPath = this.textBoxRootFolder.Text;
            // The tray name is the last path segment; for example a path ending in \Trays\Inbox\
            // is trimmed to ...\Inbox and gives Inbox.
            config.RegistTrayInfomation = new TrayInformation() { TrayID = this.textBoxTray.Text, Name = Path.GetFileName(this.textBoxTray.Text.TrimEnd(Path.DirectorySeparatorChar)) };
            config.NotPreviewDocument = this.checkBoxNotPreview.Checked;
            config.BIsUseWinUser = this.checkBoxUseWinUser.Checked;
            config.StrUserName = this.textBoxUserName.Text;
            config.StrUserLogOputPath = this.textBoxLogPath.Text;

            config.PreviewSetting.DisplayedToolBar = this.checkBoxToolBar.Checked;
            config.PreviewSetting.DisplayedBinderBar = this.checkBoxBinderBar.Checked;
            config.PreviewSetting.DisplayedStatusBar = this.checkBoxStatusBar.Checked;
            config.PreviewSetting.IsThick = this.checkBoxThick.Checked;
            config.PreviewSetting.IsCharSmooth = this.checkBoxCharSmooth.Checked;
            config.BIsImageView = this.checkBoxImageView.Checked;

            OCRSetting ocr = config.OCRSetting;
            ocr.BIsNoiseReduce = this.checkBoxNoiseReduce.Checked;
            // selectedValue turns a position back into a value, for example position 2 of the
            // noise list gives REDUCENOISE_NORMAL + 2; with no selection the loaded value stays.
            ocr.NoiseReduction = selectedValue(this.comboBoxNoiseLevel, LevelAttributeInfo.REDUCENOISE_NORMAL, ocr.NoiseReduction);
            ocr.Priority = selectedValue(this.comboBoxPriority, PriorityAttributeInfo.PRIORITY_MONO_SPEED, ocr.Priority);
            ocr.OCRDetailSetting.EngineLevel = selectedValue(this.comboBoxEngineLevel, EngineLevelAttributeInfo.OCR_ENGINE_LEVEL_SPEED, ocr.OCRDetailSetting.EngineLevel);
            ocr.OCRDetailSetting.Column = selectedValue(this.comboBoxColumn, ColumnAttributeInfo.OCR_COLUMN_AUTO, ocr.OCRDetailSetting.Column);
            ocr.OCRDetailSetting.Form = selectedValue(this.comboBoxForm, FromAttributeInfo.OCR_FORM_AUTO, ocr.OCRDetailSetting.Form);
            int language = this.comboBoxLanguage.SelectedIndex;
            // 選び直したときだけ変えます（複数の言語を持つコードを保ちます）
            if (language >= 0 && language != languageIndex(ocr.OCRDetailSetting.Language))
            {
                ocr.OCRDetailSetting.Language = languageCodes[language];
            }
            // Each check box maps to one of two attribute values, so any other stored value
            // becomes one of these two on save.
            ocr.OCRDetailSetting.AutoDeskew = this.checkBoxDeskew.Checked ? DeskewAttributeInfo.DEFAULT_AUTODESKEW : DeskewAttributeInfo.NOT_AUTODESKEW;
            ocr.OCRDetailSetting.HalfSizeChar = this.checkBoxHalfSize.Checked ? HalfSizeCharAttributeInfo.DEFAULT_HALFSIZECHAR : HalfSizeCharAttributeInfo.NOT_HALFSIZECHAR;
            ocr.OCRDetailSetting.InsertSpaceCharacter = this.checkBoxInsertSpace.Checked ? InsertSpaceCharAttributeInfo.INSERTSPACECHAR : InsertSpaceCharAttributeInfo.DEFAULT_NOTINSERTSPACECHAR;

            // WriteButtonInformation runs before WriteUserConfig, with the same CloneName that
            // Load read with.
            this.configration.WriteButtonInformation(this.CloneName);
            // The config file's folder may not exist on the first save; CreateDirectory does
            // nothing if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(ConstData.UserConfigPath));
            // The return code goes back to buttonOK_Click, which decides whether the dialog
            // closes.
            return this.configration.WriteUserConfig(ConstData.UserConfigPath);
        }

        #endregion internalメソッド

        #region privateメソッド

        /// <summary>
        /// 読み込んだ設定を画面に表示します。
        /// </summary>
        private void showSettings()
        {
            // SelectDocumentTypeName picks both the type shown in the editor and the button's
            // type; if it is not among the names, the first type is shown and the button has no
            // selection.
            UserConfig config = this.configration.Config;
            showDocTypeList(config.SelectDocumentTypeName, config.SelectDocumentTypeName);
            // Values below FOLDER or past the list show as no selection, and save then keeps the
            // stored destination.
            selectIndex(this.comboBoxDestination, (int)config.RegistDestination - (int)RegistTo.FOLDER);
            this.textBoxRootFolder.Text = config.StrRootDirPath;
            // Only TrayID is shown; save rebuilds Name from it.
            this.textBoxTray.Text = config.RegistTrayInfomation.TrayID;
            this.checkBoxNotPreview.Checked = config.NotPreviewDocument;
            this.checkBoxUseWinUser.Checked = config.BIsUseWinUser;
            this.textBoxUserName.Text = config.StrUserName;
            this.textBoxLogPath.Text = config.StrUserLogOputPath;

            this.checkBoxToolBar.Checked = config.PreviewSetting.DisplayedToolBar;
            this.checkBoxBinderBar.Checked = config.PreviewSetting.DisplayedBinderBar;
            this.checkBoxStatusBar.Checked = config.PreviewSetting.DisplayedStatusBar;
            this.checkBoxThick.Checked = config.PreviewSetting.IsThick;
            this.checkBoxCharSmooth.Checked = config.PreviewSetting.IsCharSmooth;
            this.checkBoxImageView.Checked = config.BIsImageView;

            OCRSetting ocr = config.OCRSetting;
            this.checkBoxNoiseReduce.Checked = ocr.BIsNoiseReduce;
            // Subtracting the first value gives the position, for example REDUCENOISE_NORMAL + 1
            // selects position 1.
            selectIndex(this.comboBoxNoiseLevel, ocr.NoiseReduction - LevelAttributeInfo.REDUCENOISE_NORMAL);
            selectIndex(this.comboBoxPriority, ocr.Priority - PriorityAttributeInfo.PRIORITY_MONO_SPEED);
            selectIndex(this.comboBoxEngineLevel, ocr.OCRDetailSetting.EngineLevel - EngineLevelAttributeInfo.OCR_ENGINE_LEVEL_SPEED);
            selectIndex(this.comboBoxColumn, ocr.OCRDetailSetting.Column - ColumnAttributeInfo.OCR_COLUMN_AUTO);
            selectIndex(this.comboBoxForm, ocr.OCRDetailSetting.Form - FromAttributeInfo.OCR_FORM_AUTO);
            // languageIndex picks the entry for the stored code, preferring a language other than
            // English.
            selectIndex(this.comboBoxLanguage, languageIndex(ocr.OCRDetailSetting.Language));
            // Each check box is on only when the stored value equals its matching constant.
            this.checkBoxDeskew.Checked = ocr.OCRDetailSetting.AutoDeskew == DeskewAttributeInfo.DEFAULT_AUTODESKEW;
            this.checkBoxHalfSize.Checked = ocr.OCRDetailSetting.HalfSizeChar == HalfSizeCharAttributeInfo.DEFAULT_HALFSIZECHAR;
            this.checkBoxInsertSpace.Checked = ocr.OCRDetailSetting.InsertSpaceCharacter == InsertSpaceCharAttributeInfo.INSERTSPACECHAR;
        }

        /// <summary>
        /// 名前のある文書の種類（設定の並び順）
        /// </summary>
        private List<DocType> namedDocTypes()
        {
            // Every call builds a new list, so positions from it match the list box only while the
            // list box is not rebuilt.
            List<DocType> docTypes = new List<DocType>();
            this.configration.getDocTypeList(ref docTypes);
            return docTypes;
        }

        /// <summary>
        /// 文書の種類の一覧とボタンの文書の種類の選択肢を作り直し、指定の種類（なければ先頭）を表示します。
        /// </summary>
        /// <param name="selectName">一覧で選ぶ種類</param>
        /// <param name="buttonDocType">ボタンの文書の種類</param>
        private void showDocTypeList(string selectName, string buttonDocType)
        {
            List<DocType> docTypes = namedDocTypes();
            string[] names = docTypes.Select(d => d.StrDocTypeName).ToArray();
            // 選択の変更で表示中の種類を確定しないように、先に外しておきます
            this.selectedDocType = null;
            // Clearing the list box raises SelectedIndexChanged with index -1; with
            // selectedDocType already null the handler commits nothing.
            this.listBoxDocTypes.Items.Clear();
            this.listBoxDocTypes.Items.AddRange(names);
            this.comboBoxDocType.Items.Clear();
            this.comboBoxDocType.Items.AddRange(names);
            // A name not in the list gives -1, which leaves the button without a type.
            this.comboBoxDocType.SelectedIndex = Array.IndexOf(names, buttonDocType);
            int index = Array.IndexOf(names, selectName);
            // Example: names [A, B] with selectName C select A; with no names the index stays -1.
            this.listBoxDocTypes.SelectedIndex = (index < 0 && names.Length != 0) ? 0 : index;
            // Setting a position raises SelectedIndexChanged, which sets selectedDocType and calls
            // showDocType; with an empty list the selection does not change, so the editor is
            // cleared here.
            if (this.listBoxDocTypes.SelectedIndex < 0)
            {
                showDocType();
            }
        }

        /// <summary>
        /// 選んでいる文書の種類の属性、規則とCSV出力を表示します。
        /// </summary>
        private void showDocType()
        {
            // With no selection a blank DocType fills the controls and the editor tabs are
            // disabled, so nothing can be typed that commitDocType would skip.
            DocType docType = this.selectedDocType ?? new DocType();
            this.tabControlDocType.Enabled = (this.selectedDocType != null);
            this.textBoxDocTypeName.Text = docType.StrDocTypeName;
            this.dataGridViewAttributes.Rows.Clear();
            // Only named attributes are listed; the unnamed slots of the fixed ai array are
            // padding.
            foreach (AttributeInfo attribute in docType.ai.Where(a => !string.IsNullOrEmpty(a.StrAttributeName)))
            {
                // Types outside strAttributeType's range show an empty type cell, and
                // commitDocType then keeps the stored type.
                bool knownType = 0 <= attribute.IAttributeType && attribute.IAttributeType < AttributeValueInfo.N_ATTRIBUTE_SIZE;
                // Only string values are shown; the bare object that commitDocType stores for an
                // empty value shows as an empty cell.
                int row = this.dataGridViewAttributes.Rows.Add(attribute.StrAttributeName, knownType ? AttributeValueInfo.strAttributeType[attribute.IAttributeType] : null,
                    attribute.ObjAttributeValue as string, attribute.BRequiredInput, attribute.bIsEditBlock);
                // The Tag keeps the source attribute, so commitDocType can build from it and keep
                // fields the grid does not show.
                this.dataGridViewAttributes.Rows[row].Tag = attribute;
            }
            // showRules reads attribute names from the grid filled just above, so it must run
            // after it.
            showRules(docType);
            this.textBoxSeparator.Text = docType.SortFileRule.strSeparateWord;
            this.checkBoxCsvOutput.Checked = docType.BIsCsvOutput;
            this.textBoxDateFormat.Text = docType.StrDate;
            this.checkBoxUtc.Checked = docType.BIsUseUtcTime;
            // An encoding missing from the combo box is added, so it can be selected and
            // commitDocType reads it back unchanged.
            if (!this.comboBoxEncoding.Items.Contains(docType.CsvEncoding))
            {
                this.comboBoxEncoding.Items.Add(docType.CsvEncoding);
            }
            this.comboBoxEncoding.SelectedItem = docType.CsvEncoding;
            this.checkBoxCsvHeader.Checked = docType.OutputCsvHeader;
        }

        /// <summary>
        /// フォルダとファイル名の規則を表示します。項目は文書の種類、元のファイル名、属性名から選べます。
        /// </summary>
        /// <param name="docType">規則を持つ文書の種類</param>
        private void showRules(DocType docType)
        {
            // Rule values already in use are added so stored rules still display after their
            // attribute is removed; empty and duplicate entries are dropped, for example a rule
            // using attribute A plus an attribute A give one choice A.
            List<string> items = new List<string>() { Constants.strDocTypeNameLabel, Constants.strDefaultFileName };
            items.AddRange(this.dataGridViewAttributes.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)));
            items.AddRange(docType.SortDlrRule.dr.Concat(docType.SortFileRule.dr).Select(r => r.StrDetailRule));
            object[] choices = items.Where(i => !string.IsNullOrEmpty(i)).Distinct().ToArray();
            // Both rule grids share the same choices.
            fillRules(this.dataGridViewFolderRules, this.columnFolderRule, docType.SortDlrRule, choices);
            fillRules(this.dataGridViewFileRules, this.columnFileRule, docType.SortFileRule, choices);
        }

        /// <summary>
        /// 規則の表に規則を一行ずつ入れます。
        /// </summary>
        private static void fillRules(DataGridView grid, DataGridViewComboBoxColumn column, DetailRuleList rules, object[] choices)
        {
            grid.Rows.Clear();
            column.Items.Clear();
            column.Items.AddRange(choices);
            foreach (DetailRule rule in rules.dr)
            {
                // An empty rule shows as a null cell, meaning no selection, rather than an empty
                // string missing from the choices.
                grid.Rows.Add(rule.bIsDetailRule, string.IsNullOrEmpty(rule.StrDetailRule) ? null : rule.StrDetailRule);
            }
        }

        /// <summary>
        /// 規則の表の内容を規則に書き戻します。
        /// </summary>
        private static void readRules(DataGridView grid, DetailRuleList rules)
        {
            // EndEdit pushes a cell still being edited into its Value before it is read.
            grid.EndEdit();
            // Writes at most as many rules as both the list and the grid hold; rules past the
            // grid's row count keep their old values.
            for (int i = 0; i < rules.dr.Length && i < grid.Rows.Count; i++)
            {
                DataGridViewRow row = grid.Rows[i];
                // An unset check box (null) reads as false, and an empty rule cell becomes an
                // empty string through Convert.ToString.
                rules.dr[i] = new DetailRule() { bIsDetailRule = true.Equals(row.Cells[0].Value), StrDetailRule = Convert.ToString(row.Cells[1].Value) };
            }
        }

        /// <summary>
        /// 表示中の文書の種類を画面の内容で更新します。属性名が空欄・重複のとき、
        /// 属性数や値が制限（CCommonLimits、Constants）を超えるときはメッセージを出し、何も変えません。
        /// </summary>
        /// <returns>更新できたとき true</returns>
        private bool commitDocType()
        {
            // With no shown type there is nothing to keep, so callers may go on.
            if (this.selectedDocType == null)
            {
                return true;
            }
            // EndEdit commits a cell still in edit so its value is validated too.
            this.dataGridViewAttributes.EndEdit();
            List<AttributeInfo> attributes = new List<AttributeInfo>();
            foreach (DataGridViewRow row in this.dataGridViewAttributes.Rows)
            {
                // The blank row the grid offers for new input is not an attribute.
                if (row.IsNewRow)
                {
                    continue;
                }
                // Each attribute is built from the row's Tag, the attribute it was shown from, or
                // from a fresh AttributeInfo for rows the user added.
                AttributeInfo attribute = new AttributeInfo((row.Tag as AttributeInfo) ?? new AttributeInfo());
                attribute.StrAttributeName = Convert.ToString(row.Cells[0].Value).Trim();
                // Names are compared after trimming and case-sensitively; an empty or repeated
                // name stops the commit before anything is changed.
                if (attribute.StrAttributeName.Length == 0 || attributes.Any(a => a.StrAttributeName == attribute.StrAttributeName))
                {
                    return refuse(Resources.USERSETTING_MSG_ATTRIBUTE_NAME);
                }
                // A type cell not found in strAttributeType keeps the attribute's previous type.
                int type = Array.IndexOf(AttributeValueInfo.strAttributeType, row.Cells[1].Value);
                attribute.IAttributeType = (type < 0) ? attribute.IAttributeType : type;
                string value = Convert.ToString(row.Cells[2].Value);
                string error = valueError(attribute.IAttributeType, value);
                if (error != null)
                {
                    // The message takes the attribute name, the list item limit for the type and
                    // the list item length limit as its three arguments.
                    return refuse(string.Format(error, attribute.StrAttributeName, listItemLimit(attribute.IAttributeType), CCommonLimits.DataLimitValue.MaxLengthList));
                }
                // An empty value is stored as a bare object, not a string, which showDocType
                // displays as empty.
                attribute.ObjAttributeValue = string.IsNullOrEmpty(value) ? new object() : value;
                attribute.BRequiredInput = true.Equals(row.Cells[3].Value);
                attribute.bIsEditBlock = true.Equals(row.Cells[4].Value);
                attributes.Add(attribute);
            }
            // All rows are validated before the DocType is touched, so a refusal leaves it as it
            // was.
            if (attributes.Count > Constants.N_MAX_ATTRIBUTE_INFO_SIZE)
            {
                return refuse(string.Format(Resources.USERSETTING_MSG_ATTRIBUTE_OVER, Constants.N_MAX_ATTRIBUTE_INFO_SIZE));
            }

            DocType docType = this.selectedDocType;
            // ai is always rebuilt at full size and padded with unnamed attributes; for example 3
            // rows with a limit of N give 3 attributes and N - 3 blanks.
            docType.ai = new AttributeInfo[Constants.N_MAX_ATTRIBUTE_INFO_SIZE];
            for (int i = 0; i < docType.ai.Length; i++)
            {
                docType.ai[i] = (i < attributes.Count) ? attributes[i] : new AttributeInfo();
            }
            // Rules and CSV fields are copied without checks.
            readRules(this.dataGridViewFolderRules, docType.SortDlrRule);
            readRules(this.dataGridViewFileRules, docType.SortFileRule);
            docType.SortFileRule.strSeparateWord = this.textBoxSeparator.Text;
            docType.BIsCsvOutput = this.checkBoxCsvOutput.Checked;
            docType.StrDate = this.textBoxDateFormat.Text;
            docType.BIsUseUtcTime = this.checkBoxUtc.Checked;
            // With no encoding selected the previous encoding stays.
            docType.CsvEncoding = (this.comboBoxEncoding.SelectedItem as string) ?? docType.CsvEncoding;
            docType.OutputCsvHeader = this.checkBoxCsvHeader.Checked;
            return true;
        }

        /// <summary>
        /// 属性の値が型の制限を超えるときのメッセージ（書式：属性名、リストの項目数、項目の文字数）。
        /// リスト型の値はカンマ区切りの項目です。
        /// </summary>
        /// <returns>制限内なら null</returns>
        private static string valueError(int type, string value)
        {
            bool over;
            switch (type)
            {
                case AttributeValueInfo.ATTRIBUTE_TEXT:
                    over = CCommonLimits.IsLimitStringText(value);
                    break;
                case AttributeValueInfo.ATTRIBUTE_INT:
                    over = CCommonLimits.IsLimitInt32(value);
                    break;
                case AttributeValueInfo.ATTRIBUTE_DATE:
                    over = CCommonLimits.IsLimitXdwapiDateTime(value);
                    break;
                case AttributeValueInfo.ATTRIBUTE_LIST_TEXT:
                case AttributeValueInfo.ATTRIBUTE_LIST_FIX:
                    // List values are comma-separated items; for example "a,b,c" is 3 items,
                    // counted against listItemLimit, and each item is checked against the list
                    // length limit; an empty value has no items.
                    string[] items = string.IsNullOrEmpty(value) ? new string[0] : value.Split(',');
                    return (items.Length > listItemLimit(type) || items.Any(CCommonLimits.IsLimitStringList)) ? Resources.USERSETTING_MSG_LIST_OVER : null;
                // Other types have no value check.
                default:
                    over = false;
                    break;
            }
            // All non-list types share one message.
            return over ? Resources.USERSETTING_MSG_VALUE_OVER : null;
        }

        /// <summary>
        /// リスト型の項目数の上限
        /// </summary>
        private static int listItemLimit(int type)
        {
            // Any type other than list text gets the fixed-list limit; valueError and its message
            // use it only for the two list types.
            return (type == AttributeValueInfo.ATTRIBUTE_LIST_TEXT) ? Constants.N_MAX_ATTRIBUTE_LIST_TEXT_ITEM : Constants.N_MAX_ATTRIBUTE_LIST_FIX_ITEM;
        }

        /// <summary>
        /// 文書の種類の新しい名前として使えるか（空欄でなく、ほかの種類にない）を確かめます。
        /// </summary>
        private bool isNewDocTypeName(string name)
        {
            // refuse shows the message and returns false, so the expression is false with a
            // warning whenever the name is empty or already in use.
            return (name.Length != 0 && !namedDocTypes().Any(d => d.StrDocTypeName == name)) || refuse(Resources.USERSETTING_MSG_DOCTYPE_NAME);
        }

        /// <summary>
        /// 入力を受け付けない理由を表示します。
        /// </summary>
        /// <returns>常に false</returns>
        private bool refuse(string message)
        {
            showMessage(message, MessageBoxIcon.Warning);
            return false;
        }

        private void showMessage(string message, MessageBoxIcon icon)
        {
            // Every message is owned by this form and titled with LABEL_USER_CONFIG.
            MessageBox.Show(this, message, Resources.LABEL_USER_CONFIG, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// フォルダを選んでテキストボックスに入れます。
        /// </summary>
        private void browseFolder(TextBox textBox)
        {
            // The dialog opens at the current text, and the box changes only when the user
            // confirms.
            this.folderBrowserDialog.SelectedPath = textBox.Text;
            if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                textBox.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// 言語コードに当たる選択肢（英語以外の言語を優先）。なければ -1。
        /// </summary>
        private static int languageIndex(int language)
        {
            // Finds the first entry sharing a language bit other than English; for example JPN|ENG
            // or JPN alone give 0, and JPN|KOR|ENG also gives 0 because Japanese comes first.
            int index = Array.FindIndex(languageCodes, code => (language & code & ~LanguageAttributeInfo.OCR_LANGUAGES_ENG) != 0);
            // A code of English alone shares no such bit, so it is looked up exactly; any other
            // code without a match, such as 0, gives -1.
            return (index < 0 && language == LanguageAttributeInfo.OCR_LANGUAGES_ENG) ? Array.IndexOf(languageCodes, language) : index;
        }

        /// <summary>
        /// 範囲内なら選び、範囲外なら選択なしにします。
        /// </summary>
        private static void selectIndex(ComboBox comboBox, int index)
        {
            // Setting ComboBox.SelectedIndex below -1 or past the items throws, so those positions
            // map to -1, no selection.
            comboBox.SelectedIndex = (0 <= index && index < comboBox.Items.Count) ? index : -1;
        }

        /// <summary>
        /// 選んだ項目の値（先頭の値 + 位置）。選択がなければ元の値。
        /// </summary>
        private static int selectedValue(ComboBox comboBox, int firstValue, int value)
        {
            // Example: firstValue V with position 3 gives V + 3.
            return (comboBox.SelectedIndex < 0) ? value : firstValue + comboBox.SelectedIndex;
        }

        #endregion privateメソッド
    }
}
