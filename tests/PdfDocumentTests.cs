namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using PdfSharp.Pdf.IO;
    using TalviTec.SymeDor.Plugin.DocInfoEntry;
    using TalviTec.SymeDor.Plugin.DocInfoSearch;
    using Xunit;
    using SearchAttribute = TalviTec.SymeDor.Plugin.DocInfoSearch.DocumentAttribute;
    using SharpDocument = PdfSharp.Pdf.PdfDocument;

    /// <summary>
    /// PDF document information: 004 CPdfDocument writes attributes, 003 reads them; XMP date and
    /// properties; encrypted PDFs; the trailer ID. The test PDFs are made with PDFsharp.
    /// </summary>
    public class PdfDocumentTests : IDisposable
    {
        private const string XmpFormat =
            "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" +
            "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n" +
            "<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\" xmp:MetadataDate=\"{0}\"/>\n" +
            "<rdf:Description rdf:about=\"\" xmlns:pdfx=\"http://ns.adobe.com/pdfx/1.3/\"><pdfx:担当>山田</pdfx:担当><pdfx:Memo>m</pdfx:Memo></rdf:Description>\n" +
            "</rdf:RDF></x:xmpmeta>\n<?xpacket end=\"w\"?>";

        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfdoc-" + Guid.NewGuid().ToString("N"));

        public PdfDocumentTests()
        {
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            Directory.Delete(this.dir, true);
        }

        private string MakePdf(string name, Action<SharpDocument> fill = null)
        {
            var doc = new SharpDocument();
            doc.AddPage();
            if (fill != null)
            {
                fill(doc);
            }
            string path = Path.Combine(this.dir, name);
            doc.Save(path);
            return path;
        }

        /// <summary>A PDF whose metadata stream holds the XMP packet (PDFsharp writes its own on save, so the packet is put in through the PDF layer the documents use).</summary>
        private string MakePdfWithXmp(string name, string xmp)
        {
            string path = this.MakePdf(name);
            var pd = org.apache.pdfbox.pdmodel.PDDocument.load(path);
            var stream = pd.getDocumentCatalog().getMetadata().createOutputStream();
            stream.write(Encoding.UTF8.GetBytes(xmp));
            stream.close();
            pd.save(path);
            pd.close();
            return path;
        }

        private static byte[] ReadXmp(string path)
        {
            var doc = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            return doc.Internals.Catalog.Elements.GetDictionary("/Metadata").Stream.UnfilteredValue;
        }

        /// <summary>DocInfoEntry's document controller holding the file, without preview.</summary>
        private static CDocumentController Entry(string path)
        {
            var controller = new CDocumentController();
            Assert.Equal(0UL, controller.SetOriginalDocuments(new List<string> { path }, true));
            return controller;
        }

        private static void Write(string path, params object[] nameTypeValue)
        {
            var properties = new List<PropertyInfo>();
            for (int i = 0; i < nameTypeValue.Length; i += 3)
            {
                properties.Add(new PropertyInfo { PropName = (string)nameTypeValue[i], PropType = (int)nameTypeValue[i + 1], PropValue = nameTypeValue[i + 2] });
            }
            Assert.Equal(0UL, Entry(path).SetPropertySets(CDocumentController.DOC_TARGET_ORG, 0, properties));
        }

        [Fact]
        public void EntryWritesAttributesThatSearchReadsBack()
        {
            string path = this.MakePdf("a.pdf", d => d.Info.Title = "表題");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A culture whose date separator is not a slash still writes the date with slashes.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Write(path,
                    "金額", AttributeType.INT, 1200,
                    "期日", AttributeType.DATE, new DateTime(2024, 1, 31, 15, 30, 0),
                    "確認", AttributeType.BOOL, true,
                    "件名", AttributeType.STRING, "請求書");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            var properties = new List<CustomAttribute>();
            var special = new SearchAttribute();
            Assert.Equal(0UL, new DocumentController().GetPropertyPDF(path, ref properties, ref special));

            var read = new Dictionary<string, object>();
            foreach (CustomAttribute attribute in properties)
            {
                Assert.Equal((int)DIEAttrType.StringValue, attribute.Type);
                read.Add(attribute.Name, attribute.Value);
            }
            Assert.Equal(new Dictionary<string, object> { { "金額", "1200" }, { "期日", "2024/01/31" }, { "確認", "true" }, { "件名", "請求書" } }, read);
            Assert.Equal("表題", special.title);
            Assert.Equal(1, special.pages);
        }

        /// <summary>
        /// The image information of a PDF comes from its first page: paper size in 1/100 mm, and
        /// the resolution, depth and colour of the page's images.
        /// </summary>
        [Fact]
        public void ImageInfoComesFromTheFirstPageImages()
        {
            string png = Path.Combine(this.dir, "scan.png");
            using (var bitmap = new System.Drawing.Bitmap(200, 100))
            {
                bitmap.SetPixel(5, 5, System.Drawing.Color.Red);
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            string path = this.MakePdf("img.pdf", d =>
            {
                var page = d.Pages[0];
                page.Width = PdfSharp.Drawing.XUnit.FromPoint(144);
                page.Height = PdfSharp.Drawing.XUnit.FromPoint(72);
                using (var image = PdfSharp.Drawing.XImage.FromFile(png))
                using (var graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page))
                {
                    graphics.DrawImage(image, 0, 0, 144, 72);
                }
            });

            var info = new ImageInfo();
            Assert.Equal(0UL, Entry(path).GetImageInfo(CDocumentController.DOC_TARGET_ORG, 0, ref info));
            Assert.Equal(5080, info.Width);
            Assert.Equal(2540, info.Height);
            Assert.Equal(100, info.HorizontalResolution);
            Assert.Equal(100, info.VerticalResolution);
            Assert.Equal(24, info.Depth);
            Assert.Equal(ImageInfo.COLOR_COLOR, info.Color);
        }

        /// <summary>
        /// Keywords "n,type,name,value,...": n from 1 to 9 and exactly n triples, else nothing is
        /// taken; the triple named as the document type gives its value; a triple with an unknown
        /// type or bad value is dropped alone.
        /// </summary>
        [Fact]
        public void KeywordListFollowsTheCountTypeNameValueFormat()
        {
            string typeValue = "none";
            List<PropertyInfo> list = this.Keywords("4,i,金額,1200,d,期日,20240131,s,書類種,請求書,x,他,1", ref typeValue);
            Assert.Equal("請求書", typeValue);
            Assert.Equal(2, list.Count);
            Assert.Equal("金額", list[0].PropName);
            Assert.Equal((int)PdfProperty.PROP_INT, list[0].PropType);
            Assert.Equal(1200, list[0].PropValue);
            Assert.Equal((int)PdfProperty.PROP_DATE, list[1].PropType);
            Assert.Equal(new DateTime(2024, 1, 31), list[1].PropValue);

            foreach (string keywords in new[] { "2,i,金額,1200", "10,i,a,1,i,b,2,i,c,3,i,d,4,i,e,5,i,f,6,i,g,7,i,h,8,i,i,9,i,j,10", "a,i,金額,1200", "" })
            {
                typeValue = "none";
                Assert.Empty(this.Keywords(keywords, ref typeValue));
                Assert.Equal("none", typeValue);
            }
        }

        private List<PropertyInfo> Keywords(string keywords, ref string typeValue)
        {
            string path = this.MakePdf("k" + Guid.NewGuid().ToString("N") + ".pdf", d => d.Info.Keywords = keywords);
            var list = new List<PropertyInfo> { new PropertyInfo() };
            Assert.Equal(0UL, Entry(path).GetKeywordList(CDocumentController.DOC_TARGET_ORG, 0, ref list, "書類種", ref typeValue));
            return list;
        }

        /// <summary>
        /// An XMP metadata date at or past the clock puts ModDate one second after it; an older one
        /// leaves ModDate at the clock. The XMP packet is kept as it was when nothing is deleted.
        /// </summary>
        [Fact]
        public void ModificationDateStaysAfterTheXmpMetadataDate()
        {
            string xmp = string.Format(XmpFormat, "2099-01-02T03:04:05+09:00");
            string future = this.MakePdfWithXmp("future.pdf", xmp);
            Write(future, "件名", AttributeType.STRING, "a");
            Assert.Equal(new DateTime(2099, 1, 1, 18, 4, 6, DateTimeKind.Utc), PdfReader.Open(future, PdfDocumentOpenMode.Import).Info.ModificationDate.ToUniversalTime());
            Assert.Equal(Encoding.UTF8.GetBytes(xmp), ReadXmp(future));

            string past = this.MakePdfWithXmp("past.pdf", string.Format(XmpFormat, "2000-01-02T03:04:05Z"));
            DateTime before = DateTime.UtcNow.AddSeconds(-2);
            Write(past, "件名", AttributeType.STRING, "a");
            DateTime written = PdfReader.Open(past, PdfDocumentOpenMode.Import).Info.ModificationDate.ToUniversalTime();
            Assert.InRange(written, before, DateTime.UtcNow.AddSeconds(2));
        }

        /// <summary>
        /// Removing an attribute (null value) removes the Info entry and the XMP property of the
        /// same name, and only that one.
        /// </summary>
        [Fact]
        public void RemovingAnAttributeRemovesItsXmpProperty()
        {
            string path = this.MakePdfWithXmp("x.pdf", string.Format(XmpFormat, "2000-01-02T03:04:05Z"));
            Write(path, "担当", AttributeType.STRING, "山田");
            Write(path, "担当", AttributeType.STRING, null);

            var xmp = new XMPMetadata();
            xmp.LoadXMP(Encoding.UTF8.GetString(ReadXmp(path)));
            string value = null;
            Assert.False(xmp.GetProperty("担当", ref value));
            Assert.True(xmp.GetProperty("Memo", ref value));
            Assert.Equal("m", value);
            Assert.False(PdfReader.Open(path, PdfDocumentOpenMode.Import).Info.Elements.ContainsKey("/担当"));
        }

        /// <summary>
        /// An encrypted PDF reports protection -1 with its permission bits; the entry gives it no
        /// preview (detail 26) and the search refuses it (detail 20) before reading any attribute.
        /// </summary>
        [Fact]
        public void EncryptedPdfIsRefused()
        {
            string path = this.MakePdf("enc.pdf", d =>
            {
                d.SecuritySettings.UserPassword = "u";
                d.SecuritySettings.OwnerPassword = "o";
                d.SecuritySettings.PermitPrint = false;
            });

            int protectType = 0;
            int permission = 0;
            Assert.Equal(0, new CPdfDocument(path).GetProtectionInformation(ref protectType, ref permission));
            Assert.Equal(-1, protectType);
            Assert.Equal(0, permission & 4);
            string preview = null;
            Assert.Equal(26UL, (Entry(path).GetPreviewDocument(0, ref preview) >> 32) & 0xFF);
            Assert.Equal(string.Empty, preview);

            var properties = new List<CustomAttribute>();
            var special = new SearchAttribute();
            ulong result = new DocumentController().GetPropertyPDF(path, ref properties, ref special);
            Assert.Equal(20UL, (result >> 32) & 0xFF);
            Assert.Empty(properties);
        }

        /// <summary>Saving keeps the first trailer ID and renews the second as a version 3 UUID.</summary>
        [Fact]
        public void SavingRenewsTheSecondTrailerId()
        {
            string path = this.MakePdf("id.pdf");
            var latin1 = Encoding.GetEncoding("ISO-8859-1");
            var before = PdfReader.Open(path, PdfDocumentOpenMode.Import).Internals;
            Write(path, "件名", AttributeType.STRING, "a");
            var after = PdfReader.Open(path, PdfDocumentOpenMode.Import).Internals;

            Assert.Equal(before.FirstDocumentID, after.FirstDocumentID);
            Assert.NotEqual(before.SecondDocumentID, after.SecondDocumentID);
            byte[] id = latin1.GetBytes(after.SecondDocumentID);
            Assert.Equal(0x30, id[6] & 0xF0);
            Assert.Equal(0x80, id[8] & 0xC0);
        }
    }
}
