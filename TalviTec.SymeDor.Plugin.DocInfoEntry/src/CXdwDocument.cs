using DravoNor.FB.SymeDor.Toolkit;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// SymeDor document (xdw, xbd) read and written through the desk toolkit.
    /// Results are 0 on success and the toolkit's negative error code on failure.
    /// </summary>
    public class CXdwDocument : IDocument
    {
        /// <summary>OCR engine passed to the toolkit</summary>
        private const int ocrEngine = 1;

        /// <summary>open access type : readonly (CDocumentController.DOC_ACCESSTYPE_READONLY)</summary>
        private const int accessTypeReadonly = 0;
        /// <summary>open access type : update (accessTypeUpdate)</summary>
        private const int accessTypeUpdate = 1;

        /// <summary>Status : closed</summary>
        private const int statusClosed = 0;
        /// <summary>Status : open</summary>
        private const int statusOpen = 1;

        /// <summary>document handle (null while closed)</summary>
        private Xdwapi.XDW_DOCUMENT_HANDLE handle;

        /// <summary>document structure information (GetDocumentInfo)</summary>
        private Xdwapi.XDW_DOCUMENT_INFO docInfo = new Xdwapi.XDW_DOCUMENT_INFO();

        public string FilePath { get; set; }
        public int Status { get; set; }

        public CXdwDocument()
        {
            Status = statusClosed;
        }

        /// <summary>
        /// Open the document; DOC_ACCESSTYPE_UPDATE opens it for writing, any other type read only.
        /// </summary>
        public int OpenDocument(int accessType)
        {
            if (handle != null)
            {
                return XdwapiWrapper.Error.INVALID_OPERATION;
            }
            Xdwapi.XDW_DOCUMENT_HANDLE newHandle = new Xdwapi.XDW_DOCUMENT_HANDLE();
            Xdwapi.XDW_OPEN_MODE_EX mode = new Xdwapi.XDW_OPEN_MODE_EX();
            mode.Option = (accessType == accessTypeUpdate) ? Xdwapi.XDW_OPEN_UPDATE : Xdwapi.XDW_OPEN_READONLY;
            int result = Xdwapi.XDW_OpenDocumentHandle(FilePath, ref newHandle, mode);
            if (result == 0)
            {
                handle = newHandle;
                Status = statusOpen;
            }
            return result;
        }

        /// <summary>
        /// Close the document; changes not saved are dropped.
        /// </summary>
        public int CloseDocument()
        {
            if (handle == null)
            {
                return XdwapiWrapper.Error.INVALID_OPERATION;
            }
            int result = Xdwapi.XDW_CloseDocumentHandle(handle);
            handle = null;
            Status = statusClosed;
            return result;
        }

        public int GetDocumentInfo()
        {
            return Xdwapi.XDW_GetDocumentInformation(handle, docInfo);
        }

        /// <summary>
        /// Keywords are the document property "%Keywords".
        /// </summary>
        public int GetKeywords(ref string keywords)
        {
            int attType = 0;
            object attVal = null;
            int result = Xdwapi.XDW_GetDocumentAttributeByName(handle, "%Keywords", ref attType, ref attVal);
            if (result == 0)
            {
                keywords = attVal.ToString();
            }
            return result;
        }

        /// <summary>
        /// Image information of the first page (size in pixels).
        /// </summary>
        public int GetDocumentImageInfo(ref ImageInfo imgInfo)
        {
            Xdwapi.XDW_PAGE_INFO pageInfo = new Xdwapi.XDW_PAGE_INFO();
            int result = Xdwapi.XDW_GetPageInformation(handle, 1, pageInfo);
            if (result == 0)
            {
                imgInfo.HorizontalResolution = pageInfo.HorizontalResolution;
                imgInfo.VerticalResolution = pageInfo.VerticalResolution;
                imgInfo.Depth = pageInfo.Depth;
                imgInfo.Width = pageInfo.Width;
                imgInfo.Height = pageInfo.Height;
                imgInfo.Color = pageInfo.Color;
            }
            return result;
        }

        /// <summary>
        /// Protection type (0: not protected) and permission. A closed document is opened read
        /// only for this and closed again.
        /// </summary>
        public int GetProtectionInformation(ref int protectType, ref int permission)
        {
            bool opened = (handle == null);
            if (opened)
            {
                int openResult = OpenDocument(accessTypeReadonly);
                if (openResult != 0)
                {
                    return openResult;
                }
            }
            int result = Xdwapi.XDW_GetProtectionInformation(handle, ref protectType, ref permission);
            if (opened)
            {
                CloseDocument();
            }
            return result;
        }

        public int SaveDocument()
        {
            return Xdwapi.XDW_SaveDocument(handle);
        }

        public int GetDocumentAttributeByName(string attName, ref int attType, ref object attVal)
        {
            return Xdwapi.XDW_GetDocumentAttributeByName(handle, attName, ref attType, ref attVal);
        }

        /// <summary>
        /// Attribute by order, 0 for the first (the toolkit counts from 1).
        /// </summary>
        public int GetDocumentAttributeByOrder(int order, ref string attName, ref int attType, ref object attVal)
        {
            return Xdwapi.XDW_GetDocumentAttributeByOrder(handle, order + 1, ref attName, ref attType, ref attVal);
        }

        public int SetDocumentAttribute(string attName, int attType, object attVal)
        {
            return Xdwapi.XDW_SetDocumentAttribute(handle, attName, attType, attVal);
        }

        /// <summary>
        /// Create a document with one image page from an image file.
        /// </summary>
        public int CreateXdwFromImageFile(string imageFilePath, string xdwFilePath)
        {
            return Xdwapi.XDW_CreateXdwFromImageFile(imageFilePath, xdwFilePath);
        }

        /// <summary>
        /// Create a document from an image PDF, one image page for each PDF page.
        /// </summary>
        public int CreateXdwFromImagePdfFile(string pdfFilePath, string xdwFilePath)
        {
            return Xdwapi.XDW_CreateXdwFromImagePdfFile(pdfFilePath, xdwFilePath);
        }

        /// <summary>
        /// OCR of the first page; the text is kept on the page (read it with GetPageTextToMemory).
        /// </summary>
        public int ApplyOcr(OCRSetting ocrSetting)
        {
            Xdwapi.XDW_OCR_OPTION_V9 option = new Xdwapi.XDW_OCR_OPTION_V9();
            option.NoiseReduction = ocrSetting.BIsNoiseReduce ? ocrSetting.NoiseReduction : 0;
            option.Priority = ocrSetting.Priority;
            option.Language = ocrSetting.OCRDetailSetting.Language;
            option.InsertSpaceCharacter = ocrSetting.OCRDetailSetting.InsertSpaceCharacter;
            option.Form = ocrSetting.OCRDetailSetting.Form;
            option.Column = ocrSetting.OCRDetailSetting.Column;
            option.AutoDeskew = ocrSetting.OCRDetailSetting.AutoDeskew;
            option.EngineLevel = ocrSetting.OCRDetailSetting.EngineLevel;
            option.HalfSizeChar = ocrSetting.OCRDetailSetting.HalfSizeChar;
            return XdwapiWrapper.XDW_ApplyOcr(handle, 1, ocrEngine, option);
        }

        /// <summary>
        /// Text of a page (1 for the first).
        /// </summary>
        public int GetPageTextToMemory(int page, ref string text)
        {
            return Xdwapi.XDW_GetPageTextToMemory(handle, page, ref text);
        }

        /// <summary>
        /// Release the toolkit: every document handle still open is closed.
        /// </summary>
        public static int XdwFinalize()
        {
            return Xdwapi.XDW_Finalize();
        }
    }
}
