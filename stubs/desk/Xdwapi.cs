// Stand-in for the SymeDor Desk toolkit's managed API (DravoNor.FB.SymeDor.Toolkit.Xdwapi): only the
// members the project calls, written from its callers. Documents are the stand-in's own plain file
// format (DeskDocument.cs); OCR hands on to Debian's tesseract-ocr; desk information comes from the
// settings that stubs/desk/setup-desk.sh writes into the (Mono) registry. The native entry points
// of xdwapi.dll / xdwapib.dll (xdwapi.c) call the private Native* methods below, so a handle opened
// on either side is valid on the other. Results are 0 or a negative error code, with the values of
// the project's XdwapiWrapper.Error.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DravoNor.FB.SymeDor.Toolkit
{
    /// <summary>The desk's document API (stand-in).</summary>
    public class Xdwapi
    {
        private const int ACCESSDENIED = -2147024891;
        private const int BAD_FORMAT = -2147024885;
        private const int FILE_EXISTS = -2147024816;
        private const int FILE_NOT_FOUND = -2147024894;
        private const int INFO_NOT_FOUND = -2147221502;
        private const int INSUFFICIENT_BUFFER = -2147024774;
        private const int INVALIDARG = -2147024809;
        private const int INVALID_OPERATION = -2147221500;
        private const int NOT_INSTALLED = -2147221503;
        private const int UNEXPECTED = -2147418113;
        private const int WRITE_FAULT = -2147024867;

        /// <summary>Open mode option: read only (also the mode when none is given).</summary>
        public const int XDW_OPEN_READONLY = 0;
        /// <summary>Open mode option: read and write.</summary>
        public const int XDW_OPEN_UPDATE = 1;

        /// <summary>XDW_GetInformation index: the user's folder.</summary>
        public const int XDW_GI_USERFOLDER = 6;
        /// <summary>XDW_GetInformation index: the file-name delimiter (one character).</summary>
        public const int XDW_GI_DWDESK_FILENAME_DELIMITER = 1001;
        /// <summary>XDW_GetInformation index: digits of the serial number in file names (integer).</summary>
        public const int XDW_GI_DWDESK_FILENAME_DIGITS = 1002;
        /// <summary>XDW_GetInformation index: the desk root folder.</summary>
        public const int XDW_GI_DWDESK_ROOT = 1003;

        /// <summary>Registry key (current user) holding the desk settings written by setup-desk.sh.</summary>
        public const string SettingsKey = @"SOFTWARE\DRAVONOR\MPM3\MPWS";

        /// <summary>A document handle.</summary>
        public class XDW_DOCUMENT_HANDLE
        {
            public IntPtr Handle { get; set; }
        }

        /// <summary>How a document is opened.</summary>
        public class XDW_OPEN_MODE_EX
        {
            public int Option { get; set; }
            public int AuthMode { get; set; }
        }

        /// <summary>Document structure information.</summary>
        public class XDW_DOCUMENT_INFO
        {
            public int Pages { get; set; }
        }

        /// <summary>Image information of a page (size in pixels, resolution in dpi, color 0 mono / 1 color).</summary>
        public class XDW_PAGE_INFO
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public int HorizontalResolution { get; set; }
            public int VerticalResolution { get; set; }
            public int Depth { get; set; }
            public int Color { get; set; }
        }

        /// <summary>OCR options. Language is a set of language bits (2 English, 4 French, 64 Japanese, ...).</summary>
        public class XDW_OCR_OPTION_V9
        {
            public int NoiseReduction { get; set; }
            public int Language { get; set; }
            public int InsertSpaceCharacter { get; set; }
            public int Form { get; set; }
            public int Column { get; set; }
            public int DisplayProcess { get; set; }
            public int AutoDeskew { get; set; }
            public int Priority { get; set; }
            public int EngineLevel { get; set; }
            public int HalfSizeChar { get; set; }
        }

        /// <summary>OCR text to store on a page.</summary>
        public class XDW_OCR_TEXTINFO
        {
            public string Text { get; set; }
        }

        private class OpenDocument
        {
            public string Path;
            public bool Update;
            public DeskDocument Document;
        }

        private static readonly Dictionary<IntPtr, OpenDocument> handles = new Dictionary<IntPtr, OpenDocument>();
        private static long lastHandle;

        private static readonly string[] tesseractLanguages =
        {
            null, "eng", "fra", "chi_sim", "chi_tra", "tha", "jpn", "kor", "vie", "ind", "msa", "tgl"
        };

        /// <summary>Reads one of the desk's settings (the indexes above) as text.</summary>
        public static int XDW_GetInformation(int index, ref string value)
        {
            object setting;
            int ret = readSetting(index, out setting);
            if (ret == 0)
            {
                value = Convert.ToString(setting);
            }
            return ret;
        }

        /// <summary>Opens a document; mode null opens it read only.</summary>
        public static int XDW_OpenDocumentHandle(string filePath, ref XDW_DOCUMENT_HANDLE handle, XDW_OPEN_MODE_EX mode)
        {
            if (handle == null || string.IsNullOrEmpty(filePath))
            {
                return INVALIDARG;
            }
            IntPtr h;
            int ret = open(filePath, mode != null && mode.Option == XDW_OPEN_UPDATE, out h);
            if (ret == 0)
            {
                handle.Handle = h;
            }
            return ret;
        }

        /// <summary>Closes a handle; changes not saved are dropped.</summary>
        public static int XDW_CloseDocumentHandle(XDW_DOCUMENT_HANDLE handle)
        {
            lock (handles)
            {
                if (handle == null || !handles.Remove(handle.Handle))
                {
                    return INVALIDARG;
                }
            }
            handle.Handle = IntPtr.Zero;
            return 0;
        }

        /// <summary>Writes the document's current state to its file.</summary>
        public static int XDW_SaveDocument(XDW_DOCUMENT_HANDLE handle)
        {
            OpenDocument doc;
            int ret = get(handle, true, out doc);
            if (ret != 0)
            {
                return ret;
            }
            try
            {
                doc.Document.Save(doc.Path);
            }
            catch (UnauthorizedAccessException)
            {
                return ACCESSDENIED;
            }
            catch (IOException)
            {
                return WRITE_FAULT;
            }
            return 0;
        }

        public static int XDW_GetDocumentInformation(XDW_DOCUMENT_HANDLE handle, XDW_DOCUMENT_INFO info)
        {
            OpenDocument doc;
            int ret = get(handle, false, out doc);
            if (ret == 0)
            {
                info.Pages = doc.Document.Pages.Count;
            }
            return ret;
        }

        /// <summary>Image information of page <paramref name="page"/> (1 = first).</summary>
        public static int XDW_GetPageInformation(XDW_DOCUMENT_HANDLE handle, int page, XDW_PAGE_INFO info)
        {
            DeskPage p;
            int ret = getPage(handle, page, false, out p);
            if (ret == 0)
            {
                info.Width = p.Width;
                info.Height = p.Height;
                info.HorizontalResolution = p.DpiX;
                info.VerticalResolution = p.DpiY;
                info.Depth = p.Depth;
                info.Color = p.Color;
            }
            return ret;
        }

        /// <summary>Protection type (0 = not protected) and permission (-1 = none).</summary>
        public static int XDW_GetProtectionInformation(XDW_DOCUMENT_HANDLE handle, ref int protectType, ref int permission)
        {
            OpenDocument doc;
            int ret = get(handle, false, out doc);
            if (ret == 0)
            {
                protectType = doc.Document.ProtectType;
                permission = doc.Document.Permission;
            }
            return ret;
        }

        /// <summary>Number of document attributes, or a negative error code.</summary>
        public static int XDW_GetDocumentAttributeNumber(XDW_DOCUMENT_HANDLE handle)
        {
            OpenDocument doc;
            int ret = get(handle, false, out doc);
            return ret == 0 ? doc.Document.Attributes.Count : ret;
        }

        public static int XDW_GetDocumentAttributeByName(XDW_DOCUMENT_HANDLE handle, string name, ref int type, ref object value)
        {
            OpenDocument doc;
            int ret = get(handle, false, out doc);
            if (ret != 0)
            {
                return ret;
            }
            DeskAttribute a = doc.Document.Find(name);
            if (a == null)
            {
                return INFO_NOT_FOUND;
            }
            type = a.Type;
            value = a.Value;
            return 0;
        }

        /// <summary>Attribute number <paramref name="order"/> (1 = first).</summary>
        public static int XDW_GetDocumentAttributeByOrder(XDW_DOCUMENT_HANDLE handle, int order, ref string name, ref int type, ref object value)
        {
            OpenDocument doc;
            int ret = get(handle, false, out doc);
            if (ret != 0)
            {
                return ret;
            }
            if (order < 1 || order > doc.Document.Attributes.Count)
            {
                return INFO_NOT_FOUND;
            }
            DeskAttribute a = doc.Document.Attributes[order - 1];
            name = a.Name;
            type = a.Type;
            value = a.Value;
            return 0;
        }

        /// <summary>Adds or replaces an attribute; a null value removes it.</summary>
        public static int XDW_SetDocumentAttribute(XDW_DOCUMENT_HANDLE handle, string name, int type, object value)
        {
            OpenDocument doc;
            int ret = get(handle, true, out doc);
            if (ret != 0)
            {
                return ret;
            }
            if (string.IsNullOrEmpty(name))
            {
                return INVALIDARG;
            }
            DeskAttribute a = doc.Document.Find(name);
            if (value == null)
            {
                return a != null && doc.Document.Attributes.Remove(a) ? 0 : INFO_NOT_FOUND;
            }
            object typed;
            try
            {
                typed = DeskDocument.ToType(type, value);
            }
            catch (Exception)
            {
                return INVALIDARG;
            }
            if (a == null)
            {
                a = new DeskAttribute { Name = name };
                doc.Document.Attributes.Add(a);
            }
            a.Type = type;
            a.Value = typed;
            return 0;
        }

        /// <summary>The text of page <paramref name="page"/> (1 = first).</summary>
        public static int XDW_GetPageTextToMemory(XDW_DOCUMENT_HANDLE handle, int page, ref string text)
        {
            DeskPage p;
            int ret = getPage(handle, page, false, out p);
            if (ret == 0)
            {
                text = p.Text;
            }
            return ret;
        }

        /// <summary>Creates a document holding one image page from an image file.</summary>
        public static int XDW_CreateXdwFromImageFile(string imagePath, string outputPath)
        {
            int ret = checkCreate(imagePath, outputPath);
            if (ret != 0)
            {
                return ret;
            }
            DeskPage page = new DeskPage();
            try
            {
                setImage(page, File.ReadAllBytes(imagePath));
            }
            catch (Exception)
            {
                return BAD_FORMAT;
            }
            DeskDocument doc = new DeskDocument { Kind = kindOf(outputPath) };
            doc.Pages.Add(page);
            return save(doc, outputPath);
        }

        /// <summary>
        /// Creates a document from an image PDF (read with PDFsharp): one page for each PDF page,
        /// holding the page's largest image (JPEG as it is, 8-bit RGB or gray pixels as PNG).
        /// </summary>
        public static int XDW_CreateXdwFromImagePdfFile(string pdfPath, string outputPath)
        {
            int ret = checkCreate(pdfPath, outputPath);
            if (ret != 0)
            {
                return ret;
            }
            DeskDocument doc = new DeskDocument { Kind = kindOf(outputPath) };
            try
            {
                using (PdfDocument pdf = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfPage pdfPage in pdf.Pages)
                    {
                        doc.Pages.Add(pageOf(pdfPage));
                    }
                }
            }
            catch (Exception)
            {
                return BAD_FORMAT;
            }
            return save(doc, outputPath);
        }

        /// <summary>
        /// Recognizes the images of the first <paramref name="pages"/> pages with tesseract and
        /// stores the text on each page (in memory, until the document is saved).
        /// </summary>
        public static int XDW_ApplyOcr(XDW_DOCUMENT_HANDLE handle, int pages, int ocrEngine, XDW_OCR_OPTION_V9 option)
        {
            if (option == null || pages < 1)
            {
                return INVALIDARG;
            }
            for (int page = 1; page <= pages; page++)
            {
                DeskPage p;
                int ret = getPage(handle, page, true, out p);
                if (ret == 0)
                {
                    ret = ocr(p, option);
                }
                if (ret != 0)
                {
                    return ret;
                }
            }
            return 0;
        }

        private static int ocr(DeskPage p, XDW_OCR_OPTION_V9 option)
        {
            if (p.Image.Length == 0)
            {
                return INVALID_OPERATION;
            }
            string imageFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "." + p.ImageFormat);
            try
            {
                File.WriteAllBytes(imageFile, p.Image);
                StringBuilder langs = new StringBuilder();
                for (int bit = 1; bit < tesseractLanguages.Length; bit++)
                {
                    if ((option.Language & (1 << bit)) != 0)
                    {
                        langs.Append(langs.Length == 0 ? "" : "+").Append(tesseractLanguages[bit]);
                    }
                }
                ProcessStartInfo psi = new ProcessStartInfo("tesseract")
                {
                    Arguments = "\"" + imageFile + "\" stdout" + (langs.Length == 0 ? "" : " -l " + langs),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = Encoding.UTF8
                };
                // One page is small work; tesseract's own threads only wait on each other when the machine is busy.
                psi.EnvironmentVariables["OMP_THREAD_LIMIT"] = "1";
                using (Process process = Process.Start(psi))
                {
                    process.ErrorDataReceived += (s, e) => { };
                    process.BeginErrorReadLine();
                    string text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        return UNEXPECTED;
                    }
                    p.Text = text.TrimEnd('\f', '\n', '\r', ' ');
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return NOT_INSTALLED;
            }
            finally
            {
                File.Delete(imageFile);
            }
            return 0;
        }

        /// <summary>Stores OCR text on page <paramref name="page"/> (1 = first), or on every page for -1.</summary>
        public static int XDW_SetOcrData(XDW_DOCUMENT_HANDLE handle, int page, XDW_OCR_TEXTINFO textInfo)
        {
            OpenDocument doc;
            int ret = get(handle, true, out doc);
            if (ret != 0 || textInfo == null)
            {
                return ret != 0 ? ret : INVALIDARG;
            }
            if (page != -1 && (page < 1 || page > doc.Document.Pages.Count))
            {
                return INVALIDARG;
            }
            for (int i = 0; i < doc.Document.Pages.Count; i++)
            {
                if (page == -1 || page == i + 1)
                {
                    doc.Document.Pages[i].Text = textInfo.Text ?? string.Empty;
                }
            }
            return 0;
        }

        /// <summary>Closes every handle still open.</summary>
        public static int XDW_Finalize()
        {
            lock (handles)
            {
                handles.Clear();
            }
            return 0;
        }

        #region entry points of the native xdwapi.dll / xdwapib.dll (called from xdwapi.c)

        private static int NativeOpenV8DocumentHandleW(IntPtr filePath, IntPtr pHandle, IntPtr pMode)
        {
            if (filePath == IntPtr.Zero || pHandle == IntPtr.Zero)
            {
                return INVALIDARG;
            }
            // XDW_OPEN_MODE_EX: int nSize, int nOption, int nAuthMode.
            bool update = pMode != IntPtr.Zero && Marshal.ReadInt32(pMode, 4) == XDW_OPEN_UPDATE;
            IntPtr h;
            int ret = open(Marshal.PtrToStringUni(filePath), update, out h);
            if (ret == 0)
            {
                Marshal.WriteIntPtr(pHandle, h);
            }
            return ret;
        }

        /// <summary>Writes an integer setting as an int and a text setting as UTF-16; returns the bytes it needs.</summary>
        private static int NativeGetInformationW(int index, IntPtr output, int size, IntPtr reserved)
        {
            object setting;
            int ret = readSetting(index, out setting);
            if (ret != 0)
            {
                return ret;
            }
            if (setting is int)
            {
                if (size < sizeof(int))
                {
                    return INSUFFICIENT_BUFFER;
                }
                Marshal.WriteInt32(output, (int)setting);
                return sizeof(int);
            }
            char[] chars = ((string)setting + "\0").ToCharArray();
            // The terminator may be left out when the text fills the buffer exactly.
            int count = Math.Min(chars.Length, size / 2);
            if (count < chars.Length - 1)
            {
                return INSUFFICIENT_BUFFER;
            }
            Marshal.Copy(chars, 0, output, count);
            return chars.Length * 2;
        }

        /// <summary>Xdwa_ApplyOcr: reads the XDW_OCR_OPTION_V9 struct and runs the managed OCR.</summary>
        private static int NativeApplyOcr(IntPtr handle, int page, int ocrEngine, IntPtr pOption, IntPtr reserved)
        {
            // Struct layout: nSize, nNoiseReduction, nLanguage, nInsertSpaceCharacter, ...
            if (pOption == IntPtr.Zero || Marshal.ReadInt32(pOption) < 12)
            {
                return INVALIDARG;
            }
            XDW_OCR_OPTION_V9 option = new XDW_OCR_OPTION_V9
            {
                NoiseReduction = Marshal.ReadInt32(pOption, 4),
                Language = Marshal.ReadInt32(pOption, 8),
                InsertSpaceCharacter = Marshal.ReadInt32(pOption, 12)
            };
            return XDW_ApplyOcr(new XDW_DOCUMENT_HANDLE { Handle = handle }, page, ocrEngine, option);
        }

        #endregion

        private static int open(string path, bool update, out IntPtr handle)
        {
            handle = IntPtr.Zero;
            DeskDocument document;
            try
            {
                if (!File.Exists(path))
                {
                    return FILE_NOT_FOUND;
                }
                document = DeskDocument.Load(path);
            }
            catch (UnauthorizedAccessException)
            {
                return ACCESSDENIED;
            }
            catch (Exception)
            {
                return BAD_FORMAT;
            }
            // A protected document opens for reading only.
            if (update && document.ProtectType != 0)
            {
                return ACCESSDENIED;
            }
            lock (handles)
            {
                handle = new IntPtr(++lastHandle);
                handles.Add(handle, new OpenDocument { Path = path, Update = update, Document = document });
            }
            return 0;
        }

        private static int get(XDW_DOCUMENT_HANDLE handle, bool write, out OpenDocument doc)
        {
            doc = null;
            lock (handles)
            {
                if (handle == null || !handles.TryGetValue(handle.Handle, out doc))
                {
                    return INVALIDARG;
                }
            }
            return write && !doc.Update ? ACCESSDENIED : 0;
        }

        private static int getPage(XDW_DOCUMENT_HANDLE handle, int page, bool write, out DeskPage p)
        {
            p = null;
            OpenDocument doc;
            int ret = get(handle, write, out doc);
            if (ret != 0)
            {
                return ret;
            }
            if (page < 1 || page > doc.Document.Pages.Count)
            {
                return INVALIDARG;
            }
            p = doc.Document.Pages[page - 1];
            return 0;
        }

        /// <summary>A new document needs an existing input file and an output path that holds no file yet.</summary>
        private static int checkCreate(string inputPath, string outputPath)
        {
            if (string.IsNullOrEmpty(inputPath) || string.IsNullOrEmpty(outputPath))
            {
                return INVALIDARG;
            }
            if (!File.Exists(inputPath))
            {
                return FILE_NOT_FOUND;
            }
            return File.Exists(outputPath) ? FILE_EXISTS : 0;
        }

        private static int save(DeskDocument doc, string path)
        {
            try
            {
                doc.Save(path);
                return 0;
            }
            catch (UnauthorizedAccessException)
            {
                return ACCESSDENIED;
            }
            catch (DirectoryNotFoundException)
            {
                return FILE_NOT_FOUND;
            }
            catch (IOException)
            {
                return WRITE_FAULT;
            }
        }

        /// <summary>Sets a page's image and reads its size, resolution and depth from it.</summary>
        private static void setImage(DeskPage page, byte[] bytes)
        {
            using (Image image = Image.FromStream(new MemoryStream(bytes)))
            {
                page.ImageFormat = new ImageFormatConverter().ConvertToString(image.RawFormat).ToLowerInvariant();
                page.Width = image.Width;
                page.Height = image.Height;
                page.DpiX = (int)Math.Round(image.HorizontalResolution);
                page.DpiY = (int)Math.Round(image.VerticalResolution);
                page.Depth = Image.GetPixelFormatSize(image.PixelFormat);
                page.Color = page.Depth > 8 ? 1 : 0;
            }
            page.Image = bytes;
        }

        private static DeskPage pageOf(PdfPage pdfPage)
        {
            DeskPage page = new DeskPage();
            PdfDictionary xobjects = pdfPage.Resources.Elements.GetDictionary("/XObject");
            PdfDictionary image = null;
            foreach (string key in xobjects == null ? new string[0] : xobjects.Elements.Keys)
            {
                PdfDictionary x = xobjects.Elements.GetDictionary(key);
                if (x != null && x.Elements.GetName("/Subtype") == "/Image"
                    && (image == null || x.Elements.GetInteger("/Width") * x.Elements.GetInteger("/Height") > image.Elements.GetInteger("/Width") * image.Elements.GetInteger("/Height")))
                {
                    image = x;
                }
            }
            if (image == null)
            {
                return page;
            }
            int width = image.Elements.GetInteger("/Width");
            int height = image.Elements.GetInteger("/Height");
            if (image.Elements.GetName("/Filter") == "/DCTDecode")
            {
                setImage(page, image.Stream.Value);
            }
            else
            {
                bool gray = image.Elements.GetName("/ColorSpace") == "/DeviceGray";
                if (image.Elements.GetInteger("/BitsPerComponent") != 8 || (!gray && image.Elements.GetName("/ColorSpace") != "/DeviceRGB"))
                {
                    return page;
                }
                byte[] pixels = image.Stream.UnfilteredValue;
                using (Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                using (MemoryStream png = new MemoryStream())
                {
                    int n = gray ? 1 : 3;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            int i = (y * width + x) * n;
                            bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(pixels[i], pixels[i + n / 2], pixels[i + n - 1]));
                        }
                    }
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    setImage(page, png.ToArray());
                }
            }
            page.DpiX = (int)Math.Round(width / pdfPage.Width.Inch);
            page.DpiY = (int)Math.Round(height / pdfPage.Height.Inch);
            return page;
        }

        private static string kindOf(string path)
        {
            string ext = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            return ext == "xbd" || ext == "xct" ? ext : "xdw";
        }

        private static int readSetting(int index, out object setting)
        {
            setting = null;
            string name;
            switch (index)
            {
                case XDW_GI_USERFOLDER: name = "UserFolder"; break;
                case XDW_GI_DWDESK_FILENAME_DELIMITER: name = "FileNameDelimiter"; break;
                case XDW_GI_DWDESK_FILENAME_DIGITS: name = "FileNameDigits"; break;
                case XDW_GI_DWDESK_ROOT: name = "DeskRoot"; break;
                default: return INVALIDARG;
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                setting = key == null ? null : key.GetValue(name);
            }
            return setting == null ? INFO_NOT_FOUND : 0;
        }
    }
}
