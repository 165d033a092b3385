// Stand-in for org.apache.pdfbox.pdmodel of Apache PDFBox 1.x compiled for .NET: only the members the
// PDF documents call, handing the reading and writing on to PDFsharp.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using java.util;
using org.apache.pdfbox.cos;
using org.apache.pdfbox.pdmodel.common;
using org.apache.pdfbox.pdmodel.encryption;
using org.apache.pdfbox.pdmodel.graphics.color;
using org.apache.pdfbox.pdmodel.graphics.xobject;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace org.apache.pdfbox.pdmodel
{
    public class PDDocument
    {
        private static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly PdfSharp.Pdf.PdfDocument document;
        private readonly PDEncryptionDictionary encryption;

        public PDDocument() : this(new PdfSharp.Pdf.PdfDocument(), null)
        {
        }

        private PDDocument(PdfSharp.Pdf.PdfDocument document, PDEncryptionDictionary encryption)
        {
            this.document = document;
            this.encryption = encryption;
        }

        /// <summary>
        /// Loads a PDF for changing. As in PDFBox, an encrypted file loads without a password and
        /// is not decrypted: it is opened read-only when it has no user password, else it stays an
        /// empty document; either way it reports its encryption dictionary.
        /// </summary>
        public static PDDocument load(string path)
        {
            bool encrypted = false;
            PdfSharp.Pdf.PdfDocument document = null;
            try
            {
                // PDFsharp asks for the owner password to change an encrypted file; giving none
                // makes it return null.
                document = PdfReader.Open(path, PdfDocumentOpenMode.Modify, args =>
                {
                    encrypted = true;
                    args.Abort = true;
                });
            }
            catch (Exception) when (encrypted)
            {
            }
            if (!encrypted)
            {
                return new PDDocument(document, null);
            }
            try
            {
                document = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly);
            }
            catch (PdfReaderException)
            {
                // Every later call then sees this empty document: no pages and no information
                // entries. PDFBox instead keeps the file's page tree and information dictionary
                // readable, with their strings still encrypted.
                document = new PdfSharp.Pdf.PdfDocument();
            }
            return new PDDocument(document, new PDEncryptionDictionary(readPermissions(File.ReadAllBytes(path))));
        }

        /// <summary>The /P entry of the encryption dictionary, which is never encrypted itself.</summary>
        private static int readPermissions(byte[] file)
        {
            string text = latin1.GetString(file);
            MatchCollection references = Regex.Matches(text, @"/Encrypt\s*(\d+)\s+(\d+)\s+R");
            int start;
            if (references.Count > 0)
            {
                Match reference = references[references.Count - 1];
                start = Regex.Match(text, @"(?<!\d)" + reference.Groups[1].Value + @"\s+" + reference.Groups[2].Value + @"\s+obj\b").Index;
            }
            else
            {
                MatchCollection direct = Regex.Matches(text, @"/Encrypt\s*<<");
                start = direct[direct.Count - 1].Index;
            }
            return int.Parse(new Regex(@"/P\s*(-?\d+)").Match(text, start).Groups[1].Value);
        }

        public bool isEncrypted()
        {
            return encryption != null;
        }

        public PDEncryptionDictionary getEncryptionDictionary()
        {
            return encryption;
        }

        public PDDocumentInformation getDocumentInformation()
        {
            return new PDDocumentInformation(document.Info);
        }

        public PDDocumentCatalog getDocumentCatalog()
        {
            return new PDDocumentCatalog(document);
        }

        public COSDocument getDocument()
        {
            return new COSDocument(document);
        }

        public int getNumberOfPages()
        {
            return document.PageCount;
        }

        /// <summary>
        /// Saves the document. PDFsharp writes its own XMP metadata stream on every save; when the
        /// document has a metadata stream of its own, that stream is put back after the save as an
        /// incremental update replacing PDFsharp's.
        /// </summary>
        public void save(string path)
        {
            PdfDictionary metadata = document.Internals.Catalog.Elements.GetDictionary("/Metadata");
            byte[] xmp = metadata == null ? null : metadata.Stream.UnfilteredValue;
            document.Save(path);
            if (xmp != null)
            {
                appendMetadata(path, document.Internals.Catalog.Elements.GetReference("/Metadata"), xmp);
            }
        }

        private static void appendMetadata(string path, PdfReference target, byte[] xmp)
        {
            string text = latin1.GetString(File.ReadAllBytes(path));
            int startxref = text.LastIndexOf("startxref", StringComparison.Ordinal);
            int trailer = text.LastIndexOf("trailer", startxref, StringComparison.Ordinal);
            string previous = Regex.Match(text.Substring(startxref + 9), @"\d+").Value;
            string trailerDict = text.Substring(trailer + 7, startxref - trailer - 7).Trim();
            trailerDict = "<</Prev " + previous + trailerDict.Substring(2);

            using (FileStream file = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                long offset = file.Position + 1;
                write(file, string.Format("\n{0} {1} obj\n<</Type/Metadata/Subtype/XML/Length {2}>>\nstream\n",
                    target.ObjectNumber, target.GenerationNumber, xmp.Length));
                file.Write(xmp, 0, xmp.Length);
                write(file, "\nendstream\nendobj\n");
                long xref = file.Position;
                write(file, string.Format("xref\n{0} 1\n{1:D10} {2:D5} n\r\ntrailer\n{3}\nstartxref\n{4}\n%%EOF\n",
                    target.ObjectNumber, offset, target.GenerationNumber, trailerDict, xref));
            }
        }

        private static void write(Stream stream, string text)
        {
            byte[] bytes = latin1.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void close()
        {
            document.Close();
        }
    }

    /// <summary>
    /// The document information dictionary. Key names are handed out and taken as PDFBox does:
    /// one char per byte of the name's UTF-8 form.
    /// </summary>
    public class PDDocumentInformation
    {
        private static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly PdfDocumentInformation info;

        public PDDocumentInformation() : this(new PdfSharp.Pdf.PdfDocument().Info)
        {
        }

        internal PDDocumentInformation(PdfDocumentInformation info)
        {
            this.info = info;
        }

        private static string toPdfKey(string name)
        {
            return "/" + Encoding.UTF8.GetString(latin1.GetBytes(name));
        }

        public Set getMetadataKeys()
        {
            LinkedHashSet keys = new LinkedHashSet();
            foreach (string key in info.Elements.Keys)
            {
                keys.add(latin1.GetString(Encoding.UTF8.GetBytes(key.Substring(1))));
            }
            return keys;
        }

        /// <summary>The text of a string entry, or null when the entry is missing or no string.</summary>
        public string getCustomMetadataValue(string fieldName)
        {
            PdfItem item = info.Elements[toPdfKey(fieldName)];
            if (item is PdfReference)
            {
                item = ((PdfReference)item).Value;
            }
            if (item is PdfString)
            {
                return ((PdfString)item).Value;
            }
            return item is PdfDate ? item.ToString() : null;
        }

        /// <summary>Sets a string entry; a null value removes it.</summary>
        public void setCustomMetadataValue(string fieldName, string fieldValue)
        {
            if (fieldValue == null)
            {
                info.Elements.Remove(toPdfKey(fieldName));
            }
            else
            {
                info.Elements.SetString(toPdfKey(fieldName), fieldValue);
            }
        }

        public void setModificationDate(Calendar date)
        {
            info.ModificationDate = date.ToDateTime();
        }

        public string getTitle()
        {
            return getCustomMetadataValue("Title");
        }

        public string getSubject()
        {
            return getCustomMetadataValue("Subject");
        }

        public string getAuthor()
        {
            return getCustomMetadataValue("Author");
        }

        public string getKeywords()
        {
            return getCustomMetadataValue("Keywords");
        }
    }

    public class PDDocumentCatalog
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PDDocumentCatalog(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        public PDMetadata getMetadata()
        {
            PdfDictionary metadata = document.Internals.Catalog.Elements.GetDictionary("/Metadata");
            return metadata == null || metadata.Stream == null ? null : new PDMetadata(metadata);
        }

        public List getAllPages()
        {
            ArrayList pages = new ArrayList();
            foreach (PdfPage page in document.Pages)
            {
                pages.add(new PDPage(page));
            }
            return pages;
        }
    }

    public class PDPage
    {
        private readonly PdfPage page;

        internal PDPage(PdfPage page)
        {
            this.page = page;
        }

        public PDRectangle findMediaBox()
        {
            // The box is rebuilt from its width and height alone, so its lower-left corner is
            // always at the origin. PDFBox keeps the page's own corner coordinates.
            return new PDRectangle((float)page.MediaBox.Width, (float)page.MediaBox.Height);
        }

        public PDResources findResources()
        {
            return new PDResources(page.Elements.GetDictionary("/Resources"));
        }
    }

    public class PDResources
    {
        private readonly PdfDictionary resources;

        internal PDResources(PdfDictionary resources)
        {
            this.resources = resources;
        }

        /// <summary>The image XObjects by resource name.</summary>
        public Map getImages()
        {
            LinkedHashMap images = new LinkedHashMap();
            PdfDictionary xobjects = resources == null ? null : resources.Elements.GetDictionary("/XObject");
            if (xobjects != null)
            {
                foreach (string name in xobjects.Elements.Keys)
                {
                    PdfDictionary xobject = xobjects.Elements.GetDictionary(name);
                    if (xobject != null && xobject.Elements.GetName("/Subtype") == "/Image")
                    {
                        images.put(name.Substring(1), new PDXObjectImage(xobject));
                    }
                }
            }
            return images;
        }
    }
}

namespace org.apache.pdfbox.pdmodel.encryption
{
    public class PDEncryptionDictionary
    {
        private readonly int permissions;

        internal PDEncryptionDictionary(int permissions)
        {
            this.permissions = permissions;
        }

        public int getPermissions()
        {
            return permissions;
        }
    }
}

namespace org.apache.pdfbox.pdmodel.graphics.xobject
{
    public class PDXObjectImage
    {
        private readonly PdfDictionary image;

        internal PDXObjectImage(PdfDictionary image)
        {
            this.image = image;
        }

        public int getWidth()
        {
            return image.Elements.GetInteger("/Width");
        }

        public int getHeight()
        {
            return image.Elements.GetInteger("/Height");
        }

        /// <summary>Bits per component; an image mask has one.</summary>
        public int getBitsPerComponent()
        {
            return image.Elements.GetBoolean("/ImageMask") ? 1 : image.Elements.GetInteger("/BitsPerComponent");
        }

        /// <summary>The colour space, or null when the image names none (image masks, JPEG 2000).</summary>
        public PDColorSpace getColorSpace()
        {
            PdfItem item = image.Elements["/ColorSpace"];
            return item == null ? null : new PDColorSpace(item);
        }
    }
}

namespace org.apache.pdfbox.pdmodel.graphics.color
{
    public class PDColorSpace
    {
        private readonly PdfItem space;

        internal PDColorSpace(PdfItem space)
        {
            this.space = space;
        }

        /// <summary>Components per pixel: by family name, /N of an ICC profile, one for indexed and separation spaces.</summary>
        public int getNumberOfComponents()
        {
            PdfItem item = space is PdfReference ? ((PdfReference)space).Value : space;
            PdfArray array = item as PdfArray;
            string family = (array != null ? array.Elements[0] : item).ToString();
            switch (family)
            {
                case "/DeviceRGB":
                case "/CalRGB":
                case "/Lab":
                    return 3;
                case "/DeviceCMYK":
                    return 4;
                case "/ICCBased":
                    return array.Elements.GetDictionary(1).Elements.GetInteger("/N");
                case "/DeviceN":
                    return array.Elements.GetArray(1).Elements.Count;
                default:
                    return 1;
            }
        }
    }
}
