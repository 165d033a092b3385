/*
 * Runs the document information entry dialog. On load it starts the documents and the started
 * button's settings, reads the type and attributes each document already holds, and shows the
 * first document. Per-document state lives in parallel lists indexed like OrgFiles and the list
 * box. The grid shows one document at a time, and shownIndex ties edits to that document. Values
 * typed into cells or read by OCR from a clipboard image are kept by attribute name, so they
 * survive switching documents or types. Registering first validates every document, then registers
 * those not yet registered.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// 文書情報入力ダイアログ: the started documents with their preview, the document type of
    /// each, the attribute grid (the attributes already in the document above those of its type),
    /// OCR of a clipboard image into the selected attribute, and the registration.
    /// </summary>
    internal partial class EntryForm : Form
    {
        #region フィールド

        /// <summary>Grid column of the attribute values.</summary>
        private const int valueColumnIndex = 2;

        /// <summary>OCR language bits, in the order of LanguageAttributeInfo.strAttributeType.</summary>
        private static readonly int[] ocrLanguages =
        {
            LanguageAttributeInfo.OCR_LANGUAGES_JPN, LanguageAttributeInfo.OCR_LANGUAGES_ENG, LanguageAttributeInfo.OCR_LANGUAGES_KOR,
            LanguageAttributeInfo.OCR_LANGUAGES_SC, LanguageAttributeInfo.OCR_LANGUAGES_TC, LanguageAttributeInfo.OCR_LANGUAGES_THA,
            LanguageAttributeInfo.OCR_LANGUAGES_VIETNAM, LanguageAttributeInfo.OCR_LANGUAGES_INDONESIA, LanguageAttributeInfo.OCR_LANGUAGES_MALAY,
            LanguageAttributeInfo.OCR_LANGUAGES_TAGALOG
        };

        /// <summary>
        /// Created at the start of Load and used by every handler after it. FormClosing finalizes
        /// it even when the start failed.
        /// </summary>
        private CFunctionManager functionManager;
        /// <summary>
        /// Created with this form. Its event delivers clipboard images to the OCR handler.
        /// </summary>
        private MyClipboardViewer clipboardViewer;
        /// <summary>
        /// Replaced on every grid fill. It places the title rows and records their positions.
        /// </summary>
        private DataGridViewDisplay display = new DataGridViewDisplay();

        /// <summary>The document whose attributes the grid shows; -1 while it is refilled.</summary>
        private int shownIndex = -1;

        /// <summary>Per document: the attributes it already holds.</summary>
        private List<AttachedAttributes> attached = new List<AttachedAttributes>();
        /// <summary>Per document: the chosen document type.</summary>
        private List<string> documentTypes = new List<string>();
        /// <summary>Per document: the entered values by attribute name (null until first read).</summary>
        private List<Dictionary<string, object>> values = new List<Dictionary<string, object>>();
        /// <summary>Per document: registered already.</summary>
        private List<bool> registered = new List<bool>();
        /// <summary>Per document: the desk document made from the PDF preview copy.</summary>
        private Dictionary<int, string> pdfPreviews = new Dictionary<int, string>();

        #endregion フィールド

        #region プロパティ

        /// <summary>Paths of the documents, separated by '|'; empty: the documents of OrgDocPath.</summary>
        public string FilePathAll { get; set; }

        /// <summary>Name of the started button.</summary>
        public string CloneName { get; set; }

        /// <summary>Folder of the started documents.</summary>
        public string OrgDocPath { get; set; }

        #endregion プロパティ

        public EntryForm()
        {
            InitializeComponent();
            this.Text = Resources.PRODUCT_NAME;
            this.labelDocumentType.Text = Constants.strDocTypeNameLabel;
            this.columnName.HeaderText = AttributeValueInfo.strLabelAttributeName;
            this.columnValue.HeaderText = AttributeValueInfo.strLabelAttributeValue;
            // Items are added in the order of ocrLanguages, so a combo index is also an index into
            // that array.
            this.comboBoxOcrLanguage.Items.AddRange(LanguageAttributeInfo.strAttributeType);
            this.clipboardViewer = new MyClipboardViewer(this);
            // Clipboard images can arrive before Load. The handler ignores them until an
            // attribute's value cell is current.
            this.clipboardViewer.ClipboardHandler += new cbEventHandler(this.clipboardViewer_ClipboardHandler);
        }

        #region イベント

        /// <summary>
        /// Starts the documents and the button's settings as the program start does, and shows the
        /// first document. A start error of level 7 and up closes the dialog.
        /// </summary>
        private void EntryForm_Load(object sender, EventArgs e)
        {
            this.functionManager = new CFunctionManager();
            // An empty FilePathAll gives an empty list, which leaves the choice of documents to
            // OrgDocPath. Otherwise each '|'-separated part is one path.
            List<string> files = string.IsNullOrEmpty(this.FilePathAll) ? new List<string>() : this.FilePathAll.Split('|').ToList();
            // The || stops at the first failed start, so InitUserConfig runs only after Init
            // passes. Both show a message for any nonzero code.
            if (!this.checkStart(this.functionManager.Init(this.OrgDocPath, files)) || !this.checkStart(this.functionManager.InitUserConfig(this.CloneName)))
            {
                this.DialogResult = DialogResult.Abort;
                // Close is posted so that it runs after Load returns, and the caller sees Abort.
                this.BeginInvoke(new MethodInvoker(this.Close));
                return;
            }
            // Subscribed only after a successful start. FormClosing removes it.
            this.functionManager.DocumentController.StorePreviewEvent += this.documentController_StorePreviewEvent;

            UserConfig config = this.functionManager.UserConfigration().Config;
            // Picks the first language whose bit is set in the setting; with none set, FindIndex
            // gives -1 and the first entry is used. Setting SelectedIndex raises
            // comboBoxOcrLanguage_SelectedIndexChanged, which writes back that single bit. A
            // setting of JPN and ENG therefore becomes JPN alone.
            int language = Array.FindIndex(ocrLanguages, bit => (config.OCRSetting.OCRDetailSetting.Language & bit) != 0);
            this.comboBoxOcrLanguage.SelectedIndex = Math.Max(language, 0);

            // Adds one entry to each per-document list and one list box item per file, keeping all
            // indexes aligned.
            for (int index = 0; index < this.functionManager.OrgFiles.Count; index++)
            {
                AttachedAttributes attributes = this.readAttachedAttributes(index);
                this.attached.Add(attributes);
                // A document that holds no type starts with the settings' selected type.
                this.documentTypes.Add(string.IsNullOrEmpty(attributes.DocumentTypeName) ? config.SelectDocumentTypeName : attributes.DocumentTypeName);
                // Stays null until valuesOf first reads the document's values when it is shown.
                this.values.Add(null);
                this.registered.Add(false);
                this.listBoxDocuments.Items.Add(Path.GetFileName(this.functionManager.OrgFiles[index]));
            }
            // Runs after every document is read, because it merges the types the documents hold
            // into the choices.
            this.fillDocumentTypes();
            if (this.listBoxDocuments.Items.Count != 0)
            {
                // Selecting raises SelectedIndexChanged, which shows the first document's preview
                // and grid.
                this.listBoxDocuments.SelectedIndex = 0;
            }
        }

        private void listBoxDocuments_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.listBoxDocuments.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            // Setting the item from code does not raise SelectionChangeCommitted, which fires only
            // on a user's choice, so the stored type is not rewritten here.
            this.comboBoxDocumentType.SelectedItem = this.documentTypes[index];
            this.showPreview(index);
            this.showAttributes(index);
        }

        private void comboBoxDocumentType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int index = this.listBoxDocuments.SelectedIndex;
            if (index < 0 || this.comboBoxDocumentType.SelectedItem == null)
            {
                return;
            }
            // Ends a pending edit while shownIndex still points at this document, so CellEndEdit
            // keeps the value before the grid is refilled.
            this.dataGridViewAttributes.EndEdit();
            this.documentTypes[index] = (string)this.comboBoxDocumentType.SelectedItem;
            // Values are kept by attribute name, so an attribute of the same name in the new type
            // shows the value entered before.
            this.showAttributes(index);
        }

        private void comboBoxOcrLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.functionManager != null && this.comboBoxOcrLanguage.SelectedIndex >= 0)
            {
                // The combo index selects a single language bit, which replaces the whole language
                // setting.
                this.functionManager.UserConfigration().Config.OCRSetting.OCRDetailSetting.Language = ocrLanguages[this.comboBoxOcrLanguage.SelectedIndex];
            }
        }

        /// <summary>
        /// Keeps an entered value for the shown document; control characters are removed from a
        /// text, with the notice the list input gives.
        /// </summary>
        private void dataGridViewAttributes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // shownIndex is -1 while showAttributes refills the grid, so edits ended by that
            // refill are not stored.
            int index = this.shownIndex;
            DataGridViewRow row = this.dataGridViewAttributes.Rows[e.RowIndex];
            // Only value cells of rows tagged with an AttributeInfo count. Rows of held attributes
            // and title rows carry no such tag.
            if (index >= 0 && e.ColumnIndex == valueColumnIndex && row.Tag is AttributeInfo)
            {
                string text = row.Cells[valueColumnIndex].Value as string;
                if (Utility.IsControlCharInString(text))
                {
                    row.Cells[valueColumnIndex].Value = Utility.DeleteControlCharInString(text);
                    MessageBox.Show(this, Resources.MES_CONTROL_CHAR_DEL, Resources.PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // values[index] is not null here, because showAttributes calls valuesOf before it
                // sets shownIndex.
                this.values[index][((AttributeInfo)row.Tag).StrAttributeName] = row.Cells[valueColumnIndex].Value;
            }
        }

        /// <summary>A free list takes typed text: its combo box is editable.</summary>
        private void dataGridViewAttributes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;
            if (combo != null)
            {
                // Free-list cells use MyDataGridViewComboBoxEditingControl and become editable.
                // Other lists accept only their items.
                combo.DropDownStyle = (e.Control is MyDataGridViewComboBoxEditingControl) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            }
        }

        private void dataGridViewAttributes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Data errors are dropped without the grid's default error dialog.
            e.ThrowException = false;
        }

        /// <summary>A PDF preview copy is ready: it is shown when its document is.</summary>
        private void documentController_StorePreviewEvent(object sender, PreviewEventArgs e)
        {
            // BeginInvoke runs the update on the form's thread without holding the thread that
            // raised the event. The check avoids posting to a form that is already gone.
            if (!this.IsDisposed && this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // The preview is refreshed only when the ready copy's document is still
                    // selected.
                    if (this.listBoxDocuments.SelectedIndex == e.FileIndex)
                    {
                        this.showPreview(e.FileIndex);
                    }
                }));
            }
        }

        /// <summary>
        /// A document image on the clipboard: its text, read by OCR, becomes the value of the
        /// selected attribute.
        /// </summary>
        private void clipboardViewer_ClipboardHandler(object sender, ClipboardEventArgs ev)
        {
            DataGridViewCell cell = this.dataGridViewAttributes.CurrentCell;
            // Only an editable value cell of a document type attribute takes OCR text, and only
            // when the event carries an image.
            if (cell == null || cell.ColumnIndex != valueColumnIndex || cell.ReadOnly || !(cell.OwningRow.Tag is AttributeInfo) || ev.Image == null)
            {
                return;
            }
            // The image goes to a randomly named .bmp file in ConstData.OCRPath, with
            // GetRandomFileName's own extension dropped.
            string bmpFile = Path.Combine(ConstData.OCRPath, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".bmp");
            string text = null;
            ulong result;
            try
            {
                ev.Image.Save(bmpFile, ImageFormat.Bmp);
                result = this.functionManager.EntryOcr(bmpFile, ref text);
            }
            finally
            {
                // The temporary bitmap is deleted whether saving and OCR succeed or throw.
                FileCtrl.DeleteFile(bmpFile);
            }
            if (result != 0)
            {
                // A failed OCR shows its message and leaves the cell unchanged.
                this.functionManager.ShowErrorCheckMessage(result, this, false);
                return;
            }
            // Lines are joined with single spaces, control characters are removed and the ends are
            // trimmed: "ABC\r\n\r\n123\n" becomes "ABC 123".
            text = Utility.DeleteControlCharInString(string.Join(" ", (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))).Trim();
            DataGridViewComboBoxCell combo = cell as DataGridViewComboBoxCell;
            // A list cell can hold only one of its items. A free list gets the text inserted at
            // the top; a selection list without the text keeps its value.
            if (combo != null && !combo.Items.Contains(text))
            {
                if (!(combo is MyDataGridViewComboBoxCell))
                {
                    return;
                }
                combo.Items.Insert(0, text);
            }
            // Ends any edit in progress before the cell's value is replaced.
            this.dataGridViewAttributes.EndEdit();
            cell.Value = text;
            // Setting Value from code raises no CellEndEdit, so the value is stored here.
            this.values[this.shownIndex][((AttributeInfo)cell.OwningRow.Tag).StrAttributeName] = text;
        }

        /// <summary>
        /// Checks every entered value, then registers each document not registered yet and shows
        /// the result; the dialog closes when all are registered.
        /// </summary>
        private void buttonRegist_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited, so its value reaches values through CellEndEdit.
            this.dataGridViewAttributes.EndEdit();
            var properties = new List<List<PropertyInfo>>();
            // The first pass checks every document before any is registered. The first wrong value
            // selects its document, logs the attribute name, shows a warning and registers
            // nothing.
            for (int index = 0; index < this.attached.Count; index++)
            {
                List<PropertyInfo> documentProperties;
                string wrongAttribute = this.collectProperties(index, out documentProperties);
                if (wrongAttribute != null)
                {
                    this.listBoxDocuments.SelectedIndex = index;
                    ulong code = CResultFM.Create(CResultCommon.LEVEL_WARN, CResultCommon.TYPE_LOCAL, CResultFM.DETAIL_REGIST_PROP, CResultFM.RESULT_ATTRIBUTE_ILLEGAL_PARAM_WARN);
                    DevLog.WriteWarn(DevLog.ModMainForm, wrongAttribute);
                    this.functionManager.ShowErrorCheckMessage(code, this, false);
                    return;
                }
                properties.Add(documentProperties);
            }

            // The second pass skips documents registered on an earlier click, so a retry after a
            // failure registers each document once.
            for (int index = 0; index < this.attached.Count; index++)
            {
                if (this.registered[index])
                {
                    continue;
                }
                ulong result = this.functionManager.RegistDocument(index, this.documentTypes[index], properties[index]);
                // A result below warning level counts as registered, and a nonzero one still shows
                // its message.
                this.registered[index] = CResultCommon.GetErrorLevel(result) < CResultCommon.LEVEL_WARN;
                if (result != 0)
                {
                    this.functionManager.ShowErrorCheckMessage(result, this, false);
                }
                // A document left unregistered is selected and the loop stops; later documents
                // wait for the next click.
                if (!this.registered[index])
                {
                    this.listBoxDocuments.SelectedIndex = index;
                    return;
                }
            }
            // Reached only when every document is registered.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void EntryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // functionManager is set at the start of Load, so this also runs after a failed start.
            if (this.functionManager != null)
            {
                // Unsubscribes first so that no preview event reaches the closing form, then stops
                // any PDF conversion before finalizing.
                this.functionManager.DocumentController.StorePreviewEvent -= this.documentController_StorePreviewEvent;
                this.functionManager.DocumentController.CancelCreateXdwFromPdf();
                this.functionManager.FinalizeFunction();
            }
            // Leaves the viewer with no document.
            this.previewViewer.ShowDocument(null);
        }

        #endregion イベント

        #region privateメソッド

        /// <summary>Shows a start result; false for level 7 and up, which ends the dialog.</summary>
        private bool checkStart(ulong code)
        {
            // Any nonzero code is shown, but only level 7 or more stops the start. Lower levels
            // let the dialog open.
            if (code != 0)
            {
                this.functionManager.ShowErrorCheckMessage(code, this, false);
            }
            return CResultCommon.GetErrorLevel(code) < 7;
        }

        /// <summary>The document type and attributes a document holds already.</summary>
        private AttachedAttributes readAttachedAttributes(int index)
        {
            AttachedAttributes attributes = new AttachedAttributes();
            string typeName = string.Empty;
            List<PropertyInfo> documentProperties = new List<PropertyInfo>();
            // When the fetch fails, the AttachedAttributes fields keep their initial values.
            if (this.functionManager.DocumentController.FetchDocumentAttribute(CDocumentController.DOC_TARGET_ORG, index, ref typeName, ref documentProperties) == 0)
            {
                attributes.DocumentTypeName = typeName;
                attributes.DocumentProperties = documentProperties;
            }
            List<PropertyInfo> keywords = new List<PropertyInfo>();
            string keywordTypeName = string.Empty;
            // Keywords are read separately and applied only when that read succeeds.
            if (this.functionManager.DocumentController.GetKeywordList(CDocumentController.DOC_TARGET_ORG, index, ref keywords, Resources.documentType, ref keywordTypeName) == 0)
            {
                attributes.ApplyKeywordList(keywordTypeName, keywords);
            }
            return attributes;
        }

        /// <summary>
        /// The document types to choose from: the settings' ones, with those the documents hold
        /// merged in (added when unknown).
        /// </summary>
        private void fillDocumentTypes()
        {
            UserConfig config = this.functionManager.UserConfigration().Config;
            // Works on a copy of the configured types. UpdateDocType adds or adapts the types the
            // documents hold, and the result replaces config.dt.
            List<DocType> types = config.dt.ToList();
            foreach (AttachedAttributes attributes in this.attached)
            {
                bool adapted = false;
                attributes.UpdateDocType(ref types, ref adapted);
                attributes.ShowOrverPropMessage();
            }
            config.dt = types.ToArray();
            List<DocType> named = new List<DocType>();
            this.functionManager.UserConfigration().getDocTypeList(ref named);
            this.comboBoxDocumentType.Items.Clear();
            // The combo lists the types the settings return after the merge, each name once.
            this.comboBoxDocumentType.Items.AddRange(named.Select(d => (object)d.StrDocTypeName).Distinct().ToArray());
        }

        /// <summary>
        /// Shows a document's preview: the document itself, or for a PDF the desk document made
        /// from its preview copy once the copy is ready.
        /// </summary>
        private void showPreview(int index)
        {
            string path = null;
            ulong result = this.functionManager.DocumentController.GetPreviewDocument(index, ref path);
            // Only a PDF is converted; other documents are shown from the returned path.
            if (result == 0 && path != null && this.functionManager.DocumentController.DocumentType[index] == CDocumentController.DOC_TYPE_PDF)
            {
                string xdwPath;
                // The converted document is cached by index. A failed conversion is not cached, so
                // the next showing tries again.
                if (!this.pdfPreviews.TryGetValue(index, out xdwPath))
                {
                    xdwPath = Path.ChangeExtension(path, ".xdw");
                    result = this.functionManager.DocumentController.CreateXdwFromPdf(path, xdwPath);
                    if (result == 0)
                    {
                        this.pdfPreviews[index] = xdwPath;
                    }
                }
                // After a failed conversion, path holds the target name, but result is nonzero, so
                // nothing is shown.
                path = xdwPath;
            }
            bool shown = (result == 0) && this.previewViewer.ShowDocument(path);
            ulong invalid = CResultMF.Create(CResultCommon.LEVEL_INFO, CResultCommon.TYPE_LOCAL, CResultMF.DETAIL_INFO_PREVIEW_INV, 0);
            // The label is empty when the preview is shown or when there is no preview path yet.
            // Otherwise it shows the invalid-preview message.
            this.labelPreview.Text = (shown || (result == 0 && path == null)) ? string.Empty : CResultMF.GetModuleMessage(invalid);
        }

        /// <summary>
        /// Fills the grid for a document: a title and the attributes the document holds (unless
        /// its document type has them all), then a title and the attributes of its document type
        /// with the values entered or read from the document.
        /// </summary>
        private void showAttributes(int index)
        {
            string typeName = this.documentTypes[index];
            Dictionary<string, object> entered = this.valuesOf(index);
            List<AttributeInfo> attributes = new List<AttributeInfo>();
            this.functionManager.UserConfigration().getAttributeList(typeName, ref attributes);
            // At most 20 held attributes are shown.
            List<PropertyInfo> documentProperties = this.attached[index].DocumentProperties.Take(20).ToList();
            this.display = new DataGridViewDisplay();
            this.display.AttachedPropNum = documentProperties.Count;
            this.display.TotalPropNum = documentProperties.Count + attributes.Count;
            // The held section is left out only when the chosen type is the document's own and
            // every held attribute name is one of the type's attributes.
            this.display.IsAdaptedDocType = typeName == this.attached[index].DocumentTypeName && documentProperties.All(p => attributes.Any(a => a.StrAttributeName == p.PropName));

            DataGridView grid = this.dataGridViewAttributes;
            grid.EndEdit();
            // From here until the grid is filled, CellEndEdit ignores edits ended while rows are
            // cleared or added.
            this.shownIndex = -1;
            grid.Rows.Clear();
            if (!this.display.IsAdaptedDocType)
            {
                foreach (PropertyInfo property in documentProperties)
                {
                    DataGridViewRow row = gridRow(null, property.PropName, new DataGridViewTextBoxCell { Value = Convert.ToString(property.PropValue) }, null);
                    // Held attributes are read-only and untagged, so they are never edited or
                    // collected.
                    row.ReadOnly = true;
                    grid.Rows.Add(row);
                }
                DataGridViewRow title = new DataGridViewRow();
                int titleIndex = 0;
                // The display decides whether a title row goes above the held rows, and at which
                // index, and records it.
                if (this.display.IsAddDocTitleRow(ref title, ref titleIndex))
                {
                    grid.Rows.Insert(titleIndex, title);
                    this.display.ChangeDocTitleFlagOn(titleIndex);
                }
            }
            foreach (AttributeInfo attribute in attributes)
            {
                object value;
                entered.TryGetValue(attribute.StrAttributeName, out value);
                // IAttributeType serves as the index into strAttributeType.
                string typeText = AttributeValueInfo.strAttributeType[attribute.IAttributeType];
                DataGridViewRow row = gridRow(attribute.BRequiredInput ? "*" : string.Empty, attribute.StrAttributeName, valueCell(attribute, value), typeText);
                row.Tag = attribute;
                grid.Rows.Add(row);
                // Attributes with bIsEditBlock keep a read-only value cell.
                row.Cells[valueColumnIndex].ReadOnly = attribute.bIsEditBlock;
            }
            DataGridViewRow configTitle = new DataGridViewRow();
            int configIndex = 0;
            if (this.display.IsAddConfigTitleRow(ref configTitle, ref configIndex))
            {
                grid.Rows.Insert(configIndex, configTitle);
                this.display.ChangeConfigTitleFlagOn(configIndex);
            }
            // The first attribute row's value cell becomes current, so a clipboard image has a
            // target without a click.
            DataGridViewRow first = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag is AttributeInfo);
            if (first != null)
            {
                grid.CurrentCell = first.Cells[valueColumnIndex];
            }
            // Set last, so edits and OCR text are stored for this document only from here on.
            this.shownIndex = index;
        }

        /// <summary>
        /// A document's entered values, with the values it holds for the attributes of its
        /// document type where nothing is entered.
        /// </summary>
        private Dictionary<string, object> valuesOf(int index)
        {
            // Entered values win: held values fill only names with no entry, and dates become
            // short-date text in the current culture.
            Dictionary<string, object> entered = this.values[index] ?? new Dictionary<string, object>();
            List<PropertyInfo> read = new List<PropertyInfo>();
            this.functionManager.ReadDocumentProperties(index, this.documentTypes[index], ref read);
            foreach (PropertyInfo property in read.Where(p => !entered.ContainsKey(p.PropName)))
            {
                entered[property.PropName] = (property.PropValue is DateTime) ? ((DateTime)property.PropValue).ToString("d") : property.PropValue;
            }
            // Stored back, so values[index] is never null after the first call.
            this.values[index] = entered;
            return entered;
        }

        /// <summary>A grid row: required mark, name, value, type, and the unused view column.</summary>
        private static DataGridViewRow gridRow(string mark, string name, DataGridViewCell value, string type)
        {
            DataGridViewRow row = new DataGridViewRow();
            // Five cells in column order, with the value cell at valueColumnIndex, 2.
            row.Cells.AddRange(new DataGridViewTextBoxCell { Value = mark }, new DataGridViewTextBoxCell { Value = name }, value, new DataGridViewTextBoxCell { Value = type }, new DataGridViewTextBoxCell());
            return row;
        }

        /// <summary>The value cell of an attribute type: text, number, date, lists and yes/no.</summary>
        private static DataGridViewCell valueCell(AttributeInfo attribute, object value)
        {
            DataGridViewComboBoxCell combo;
            switch (attribute.IAttributeType)
            {
                case (int)AttrType.Number:
                    return new DataGridViewNumberBoxCell { Value = value };
                // Free lists use MyDataGridViewComboBoxCell, which EditingControlShowing makes
                // editable.
                case (int)AttrType.FreeList:
                    combo = new MyDataGridViewComboBoxCell();
                    break;
                case (int)AttrType.SelectionList:
                    combo = new DataGridViewComboBoxCell();
                    break;
                case (int)AttrType.YN:
                    combo = new DataGridViewComboBoxCell();
                    combo.Items.Add(string.Empty);
                    combo.Items.AddRange(AttributeValueInfo.strBoolYesNo);
                    // true shows the first yes/no string and false the second. The empty item
                    // allows no answer.
                    combo.Value = (value is bool) ? AttributeValueInfo.strBoolYesNo[(bool)value ? 0 : 1] : (value ?? string.Empty);
                    return combo;
                // Other types, Date included, get a plain text cell.
                default:
                    return new DataGridViewTextBoxCell { Value = value };
            }
            combo.Items.Add(string.Empty);
            // ObjAttributeValue holds comma-separated items: "A,,B" gives the items "", "A" and
            // "B".
            combo.Items.AddRange(Convert.ToString(attribute.ObjAttributeValue).Split(',').Where(item => item.Length != 0).ToArray());
            // A value that is not among the items, such as one read from the document, is added so
            // the cell can hold it.
            if (value != null && !combo.Items.Contains(value))
            {
                combo.Items.Add(value);
            }
            combo.Value = value ?? string.Empty;
            return combo;
        }

        /// <summary>
        /// The attribute values of a document, typed by their attributes; empty values are left
        /// out. A value past its limit (CCommonLimits) or not of its type gives the attribute's name.
        /// </summary>
        private string collectProperties(int index, out List<PropertyInfo> properties)
        {
            // When a wrong value returns early, the list holds only the attributes checked before
            // it, and the caller discards it.
            properties = new List<PropertyInfo>();
            List<AttributeInfo> attributes = new List<AttributeInfo>();
            this.functionManager.UserConfigration().getAttributeList(this.documentTypes[index], ref attributes);
            foreach (AttributeInfo attribute in attributes)
            {
                object value;
                // Looks up the value by attribute name in the entered values, which valuesOf
                // merges with the document's held values.
                this.valuesOf(index).TryGetValue(attribute.StrAttributeName, out value);
                string text = Convert.ToString(value, CultureInfo.CurrentCulture);
                // Empty values are left out of the registered properties.
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                PropertyInfo property = new PropertyInfo { PropName = attribute.StrAttributeName, PropType = (int)PropType.Text, PropValue = text };
                switch (attribute.IAttributeType)
                {
                    case (int)AttrType.Number:
                        int number;
                        // Fails on a value CCommonLimits flags or on text that is not a number in
                        // the current culture. NumberStyles.Currency also accepts group separators
                        // and a currency symbol, so "1,234" gives 1234 where ',' is the group
                        // separator.
                        if (CCommonLimits.IsLimitInt32(text) || !int.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out number))
                        {
                            return attribute.StrAttributeName;
                        }
                        property.PropType = (int)PropType.Number;
                        property.PropValue = number;
                        break;
                    case (int)AttrType.Date:
                        if (CCommonLimits.IsLimitXdwapiDateTime(text))
                        {
                            return attribute.StrAttributeName;
                        }
                        // Once past the limit check, the text is parsed with DateTime.Parse in the
                        // current culture.
                        property.PropType = (int)PropType.Date;
                        property.PropValue = DateTime.Parse(text);
                        break;
                    case (int)AttrType.YN:
                        property.PropType = (int)PropType.YN;
                        // Only the first yes/no string gives true; any other text gives false.
                        property.PropValue = text == AttributeValueInfo.strBoolYesNo[0];
                        break;
                    case (int)AttrType.FreeList:
                    case (int)AttrType.SelectionList:
                        if (CCommonLimits.IsLimitStringList(text))
                        {
                            return attribute.StrAttributeName;
                        }
                        break;
                    default:
                        // Text attributes and any other type are checked against the text limit.
                        if (CCommonLimits.IsLimitStringText(text))
                        {
                            return attribute.StrAttributeName;
                        }
                        break;
                }
                properties.Add(property);
            }
            // null means every attribute value of the document is valid.
            return null;
        }

        #endregion privateメソッド
    }
}
