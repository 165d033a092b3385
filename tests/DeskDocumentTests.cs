namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using Xunit;
    using SearchController = TalviTec.SymeDor.Plugin.DocInfoSearch.DocumentController;
    using SearchAttribute = TalviTec.SymeDor.Plugin.DocInfoSearch.CustomAttribute;
    using SearchSpecialInfo = TalviTec.SymeDor.Plugin.DocInfoSearch.DocumentAttribute;

    /// <summary>
    /// Desk documents (.xdw) read and written through DocInfoEntry's CDocumentController and
    /// DocInfoSearch's DocumentController over the desk stand-in.
    /// </summary>
    public class DeskDocumentTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "desk-doc-" + Guid.NewGuid().ToString("N"));

        public DeskDocumentTests()
        {
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            Directory.Delete(this.dir, true);
        }

        /// <summary>An image with the given text on white, saved as BMP.</summary>
        private string image(string text)
        {
            string path = Path.Combine(this.dir, "scan.bmp");
            using (var bitmap = new Bitmap(640, 120))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font("DejaVu Sans", 36))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, font, Brushes.Black, 10, 25);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return path;
        }

        /// <summary>A document made from an image, as DocInfoEntry makes one before OCR.</summary>
        private string document()
        {
            string path = Path.Combine(this.dir, "doc.xdw");
            Assert.Equal(0, new CXdwDocument().CreateXdwFromImageFile(this.image("x"), path));
            return path;
        }

        /// <summary>
        /// Attributes of each type set and saved by DocInfoEntry come back with their type and value,
        /// in a new controller, and DocInfoSearch reads the same attributes and the page count.
        /// </summary>
        [Fact]
        public void AttributesRoundTripByType()
        {
            string path = this.document();
            var written = new List<PropertyInfo>
            {
                new PropertyInfo { PropName = "Amount", PropType = (int)PropType.Number, PropValue = 42 },
                new PropertyInfo { PropName = "Customer", PropType = (int)PropType.Text, PropValue = "Kato\t\"A\"\nB\\" },
                new PropertyInfo { PropName = "Due", PropType = (int)PropType.Date, PropValue = new DateTime(2024, 2, 29) },
                new PropertyInfo { PropName = "Paid", PropType = (int)PropType.YN, PropValue = true },
            };
            var entry = new CDocumentController();
            Assert.Equal(0UL, entry.SetOriginalDocuments(new List<string> { path }, true));
            Assert.Equal(0UL, entry.SetPropertySets(CDocumentController.DOC_TARGET_ORG, 0, written));

            var reader = new CDocumentController();
            reader.SetOriginalDocuments(new List<string> { path }, true);
            var read = written.Select(p => new PropertyInfo { PropName = p.PropName }).ToList();
            Assert.Equal(0UL, reader.GetPropertySets(CDocumentController.DOC_TARGET_ORG, 0, ref read));
            Assert.Equal(written.Select(p => Tuple.Create(p.PropType, p.PropValue)), read.Select(p => Tuple.Create(p.PropType, p.PropValue)));

            var search = new SearchController();
            Assert.Equal(0UL, search.SetOriginalDocument(path));
            Assert.Equal(0UL, search.SetPropertySets(SearchController.DOC_TARGET_ORG, 0, new SearchAttribute("Amount", SearchAttribute.TYPE_INT, 43)));
            var attributes = new List<SearchAttribute>();
            var special = new SearchSpecialInfo();
            Assert.Equal(0UL, search.GetPropertySymeDor(path, ref attributes, ref special));
            Assert.Equal(new[] { "Amount", "Customer", "Due", "Paid" }, attributes.Select(a => a.Name));
            Assert.Equal(43, attributes[0].Value);
            Assert.Equal(1, special.pages);
        }

        /// <summary>
        /// A protected document is refused: DocInfoSearch does not take it, DocInfoEntry shows no
        /// preview and cannot write its attributes, and the file stays as it was.
        /// </summary>
        [Fact]
        public void ProtectedDocumentIsRefused()
        {
            string path = Path.Combine(this.dir, "protected.xdw");
            string content = "SYMEDOR-DESK-DOCUMENT\t1\txdw\nprotect\t1\t0\nattr\t1\tCustomer\tKato\n";
            File.WriteAllText(path, content);

            Assert.NotEqual(0UL, new SearchController().SetOriginalDocument(path));

            var entry = new CDocumentController();
            Assert.Equal(0UL, entry.SetOriginalDocuments(new List<string> { path }, true));
            string preview = null;
            Assert.NotEqual(0UL, entry.GetPreviewDocument(0, ref preview));
            Assert.Equal(string.Empty, preview);
            var change = new List<PropertyInfo> { new PropertyInfo { PropName = "Customer", PropType = (int)PropType.Text, PropValue = "Sato" } };
            Assert.NotEqual(0UL, entry.SetPropertySets(CDocumentController.DOC_TARGET_ORG, 0, change));
            Assert.Equal(content, File.ReadAllText(path));
        }

        /// <summary>
        /// A file that is not a desk document is reported unreadable, not taken for unprotected:
        /// DocInfoSearch refuses it and DocInfoEntry gives its read error instead of a preview.
        /// </summary>
        [Fact]
        public void UnreadableDocumentIsReported()
        {
            string path = Path.Combine(this.dir, "other.xdw");
            File.WriteAllText(path, "%PDF-1.4\n");

            Assert.NotEqual(0UL, new SearchController().SetOriginalDocument(path));

            var entry = new CDocumentController();
            entry.SetOriginalDocuments(new List<string> { path }, true);
            string preview = null;
            ulong result = entry.GetPreviewDocument(0, ref preview);
            Assert.NotEqual(0UL, result);
            Assert.Equal(string.Empty, preview);
            Assert.Equal(unchecked((int)0x8007000B), CResultCommon.GetApiCode(result)); // BAD_FORMAT
        }

        /// <summary>
        /// An image becomes a one-page document whose OCR text (tesseract) is read back, and the
        /// temporary document is removed.
        /// </summary>
        [Fact]
        public void ImageOcrTextIsReadBack()
        {
            var entry = new CDocumentController();
            Assert.Equal(0UL, entry.SetTempForlderPath(this.dir, this.dir));
            var setting = new OCRSetting();
            setting.OCRDetailSetting.Language = 2; // English (LanguageAttributeInfo.OCR_LANGUAGES_ENG)
            string text = null;
            Assert.Equal(0UL, entry.ApplyOcr(this.image("INVOICE 2024"), setting, ref text));
            Assert.Contains("INVOICE 2024", text);
            Assert.Empty(Directory.GetFiles(this.dir, "*.xdw"));
        }
    }
}
