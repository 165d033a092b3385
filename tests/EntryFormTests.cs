namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using Xunit;

    /// <summary>
    /// The entry dialog of dwdiset_main, started as Program.Main starts it after the licence check
    /// (CFunctionManager's start-up, then EntryForm), and driven through its controls.
    /// </summary>
    [Collection("DocInfoEntry functions")]
    public class EntryFormTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwdi-form-" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly string target;

        /// <summary>Texts of the message boxes the dialog showed (each closed at once).</summary>
        private readonly List<string> messages = new List<string>();

        public EntryFormTests()
        {
            DocInfoEntryFunctionTests.useProductFolder(root);
            source = Path.Combine(root, "source");
            target = Path.Combine(root, "target");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);

            // Button "Clone1" files "Invoice" documents (a required customer, an amount) into
            // <target>/Invoice, named by the customer.
            var settings = new UserConfigration();
            settings.CreateDefaultSettingFromCode();
            DocType invoice = settings.Config.dt[5];
            invoice.StrDocTypeName = "Invoice";
            invoice.ai[0].StrAttributeName = "Customer";
            invoice.ai[0].IAttributeType = AttributeValueInfo.ATTRIBUTE_TEXT;
            invoice.ai[0].BRequiredInput = true;
            invoice.ai[1].StrAttributeName = "Amount";
            invoice.ai[1].IAttributeType = AttributeValueInfo.ATTRIBUTE_INT;
            invoice.SortDlrRule.dr[0] = new DetailRule { bIsDetailRule = true, StrDetailRule = Constants.strDocTypeNameLabel };
            invoice.SortFileRule.dr[0] = new DetailRule { bIsDetailRule = true, StrDetailRule = "Customer" };
            settings.Config.ButtonInformations.Add(new ButtonInformation("Clone1") { SelectDocumentTypeName = "Invoice", RootFolder = target });
            settings.WriteUserConfig(ConstData.UserConfigPath);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The first document keeps the customer it carries and gets a typed amount; the second
        /// gets its customer by OCR of a clipboard image. Registering places both by the rules
        /// with their attributes, and closes the dialog.
        /// </summary>
        [Fact]
        public void RegistrationThroughTheDialogPlacesTwoDocuments()
        {
            var files = new List<string> { makeDocument("scan1", "ACME"), makeDocument("scan2", null) };

            DialogResult result = runDialog(files, form =>
            {
                Assert.Equal(new object[] { "scan1.xdw", "scan2.xdw" }, form.listBoxDocuments.Items.Cast<object>());
                Assert.NotNull(form.previewViewer.Image);
                Assert.Equal("ACME", valueCell(form, "Customer").Value);
                type(form, "Amount", "1200");
                form.listBoxDocuments.SelectedIndex = 1;
                form.dataGridViewAttributes.CurrentCell = valueCell(form, "Customer");
                clipboardImage(form, "GLOBEX");
                Assert.Equal("GLOBEX", valueCell(form, "Customer").Value);
                form.buttonRegist.PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Empty(messages);
            string folder = Path.Combine(target, "Invoice");
            Assert.Equal(new[] { "ACME.xdw", "GLOBEX.xdw" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(1200, DocInfoEntryFunctionTests.readAttribute(Path.Combine(folder, "ACME.xdw"), "Amount"));
            Assert.Equal("GLOBEX", DocInfoEntryFunctionTests.readAttribute(Path.Combine(folder, "GLOBEX.xdw"), "Customer"));
            Assert.Equal("Invoice", DocInfoEntryFunctionTests.readAttribute(Path.Combine(folder, "GLOBEX.xdw"), TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.documentType));
        }

        /// <summary>
        /// An amount that is not a whole number (CCommonLimits.IsLimitInt32) is refused with the
        /// message of an illegal attribute value; nothing is placed and the dialog stays open.
        /// </summary>
        [Fact]
        public void WrongNumberIsRefusedAndNothingIsPlaced()
        {
            var files = new List<string> { makeDocument("scan1", "ACME"), makeDocument("scan2", "Globex") };

            DialogResult result = runDialog(files, form =>
            {
                form.listBoxDocuments.SelectedIndex = 1;
                type(form, "Amount", "12x");
                form.buttonRegist.PerformClick();
                Assert.True(form.Visible);
                form.buttonCancel.PerformClick();
            });

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(new[] { TalviTec.SymeDor.Plugin.DocInfoEntry.Properties.Resources.FM_MSG_WARN_ATTRIBUTE_PARAM }, messages);
            Assert.Empty(Directory.GetFileSystemEntries(target));
        }

        /// <summary>
        /// Starts the dialog as Program.Main does after the licence check, runs the steps once it is
        /// shown and closes every message box it shows, keeping the text.
        /// </summary>
        private DialogResult runDialog(List<string> files, Action<EntryForm> steps)
        {
            var functionManager = new CFunctionManager();
            Assert.Equal(0UL, functionManager.Init(source, files));
            Assert.Equal(0UL, functionManager.InitUserConfig("Clone1"));
            using (var form = new EntryForm { FilePathAll = string.Join("|", files), CloneName = "Clone1", OrgDocPath = functionManager.OrgDocPath })
            {
                return DialogRunner.Run(form, steps, messages);
            }
        }

        private static DataGridViewCell valueCell(EntryForm form, string attribute)
        {
            return form.dataGridViewAttributes.Rows.Cast<DataGridViewRow>().First(r => r.Tag is AttributeInfo && (string)r.Cells[1].Value == attribute).Cells[2];
        }

        private static void type(EntryForm form, string attribute, string text)
        {
            DataGridView grid = form.dataGridViewAttributes;
            grid.CurrentCell = valueCell(form, attribute);
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>
        /// A document image put on the clipboard by the desk. Mono's clipboard carries no images
        /// and sends no clipboard notice, so the viewer's event is raised as its WndProc raises it.
        /// </summary>
        private void clipboardImage(EntryForm form, string text)
        {
            object viewer = typeof(EntryForm).GetField("clipboardViewer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var handler = (Delegate)typeof(MyClipboardViewer).GetField("ClipboardHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
            using (Bitmap image = textImage(text, 300, 100))
            {
                handler.DynamicInvoke(viewer, new ClipboardEventArgs(image));
            }
        }

        private static Bitmap textImage(string text, int width, int height)
        {
            var image = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 28))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, 20, 20);
            }
            return image;
        }

        /// <summary>A desk document with one page showing its name, and a customer.</summary>
        private string makeDocument(string name, string customer)
        {
            string image = Path.Combine(source, name + ".png");
            using (Bitmap page = textImage("Invoice " + name, 400, 300))
            {
                page.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            string path = Path.Combine(source, name + ".xdw");
            var document = new CXdwDocument();
            Assert.True(document.CreateXdwFromImageFile(image, path) >= 0);
            File.Delete(image);
            document.FilePath = path;
            document.OpenDocument(CDocumentController.DOC_ACCESSTYPE_UPDATE);
            document.GetDocumentInfo();
            if (customer != null)
            {
                document.SetDocumentAttribute("Customer", (int)PropType.Text, customer);
            }
            document.SaveDocument();
            document.CloseDocument();
            return path;
        }
    }
}
