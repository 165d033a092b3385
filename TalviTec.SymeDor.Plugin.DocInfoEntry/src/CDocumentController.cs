/*
 * Tracks the documents a user is working on: for each one it keeps an original handle, a copy
 * handle, a preview path, a preview result code and a type code, in five lists that share the same
 * index. SetOriginalDocuments fills these lists from file paths, choosing the handle class by
 * extension and checking protection. For PDFs it can start a background task that copies each
 * eligible file into the preview folder, then reports each result through a private event;
 * OnCreatePreview writes that result into the lists and passes it on through StorePreviewEvent.
 * The image, property and keyword methods each pick an entry by target and index, then open it,
 * call GetDocumentInfo, do their work and close it, and return a packed UInt64 status built by
 * CResultDC. SetTempForlderPath must store existing folders before ApplyOcr or PDF previews can
 * succeed, and CancelCreateXdwFromPdf stops the background task before the lists are cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TalviTec.SymeDor.Plugin.DocInfoEntry.Common;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Data being shared DocumentController (Source of applying OCR)
    /// Original / Copy / Preview
    /// </summary>
    public class CDocumentController
    {
        /// <summary>document taget : org</summary>
        public const int DOC_TARGET_ORG = 0;
        /// <summary>document taget : copy</summary>
        public const int DOC_TARGET_COPY = 1;
        /// <summary>document type : xdw</summary>
        public const int DOC_TYPE_XDW = 0;
        /// <summary>document type : xbd</summary>
        public const int DOC_TYPE_XBD = 1;
        /// <summary>document type : xct</summary>
        public const int DOC_TYPE_XCT = 2;
        /// <summary>document type : pdf</summary>
        public const int DOC_TYPE_PDF = 3;
        /// <summary>document type : unknown</summary>
        public const int DOC_TYPE_UNKNOWN = 4;
        /// <summary>open access type : readonly</summary>
        public const int DOC_ACCESSTYPE_READONLY = 0;
        /// <summary>open access type : update</summary>
        public const int DOC_ACCESSTYPE_UPDATE = 1;
        /// <summary>convert result : no error</summary>
        private const Int32 noError = 0;

        /// <summary>error code : copy document not set</summary>
        private const byte DOC_ERR_NOT_SETDOC = 1;
        /// <summary>error code : document file path not set</summary>
        private const byte DOC_ERR_DOCUMENT_FILEPATH = 3;
        /// <summary>error code : temporary folder not set</summary>
        private const byte DOC_ERR_NOTSETOCRTEMPFP = 3;
        /// <summary>error code : open document</summary>
        private const byte DOC_ERR_OPEN_DOCUMENT = 17;
        /// <summary>error code : read document property</summary>
        private const byte DOC_ERR_READDOCPROP = 18;
        /// <summary>error code : write document property</summary>
        private const byte DOC_ERR_WRITEDOCPROP = 19;
        /// <summary>error code : document API</summary>
        private const byte DOC_ERR_XDW_API = 20;
        /// <summary>error code : create document from pdf</summary>
        private const byte DOC_ERR_CREATEPREVIEW = 21;
        /// <summary>error code : document cannot be read</summary>
        private const byte DOC_ERR_NO_READ_XDWAPI = 22;
        /// <summary>error code : set modification date</summary>
        private const byte DOC_ERR_SETMODDATE = 23;
        /// <summary>error code : set xmp data</summary>
        private const byte DOC_ERR_SETXMPDATA = 24;
        /// <summary>error code : save document</summary>
        private const byte DOC_ERR_SAVEDOCUMENT = 25;
        /// <summary>error code : protected document</summary>
        private const byte DOC_ERR_PDFPROTECTION = 26;
        /// <summary>error code : set trailer id</summary>
        private const byte DOC_ERR_SETTRAILERID = 27;
        /// <summary>error code : container cannot be read</summary>
        private const byte DOC_ERR_NO_READ_XWDAPI_XCT = 28;

        /// <summary>temporary forlder (OCR)</summary>
        private string TempForlderOCR { get; set; }
        /// <summary>temporary forlder (Preview)</summary>
        private string TempForlderPreview { get; set; }

        /// <summary>original file path</summary>
        protected List<IDocument> OrgDocument;
        /// <summary>copy file path</summary>
        protected List<IDocument> CopyDocument;
        /// <summary>preview file path</summary>
        public List<string> PreviewFilePath;
        /// <summary>preview result</summary>
        public List<UInt64> PreviewResultCode;
        /// <summary>document type list </summary>
        public List<int> DocumentType;

        /// <summary>
        /// Holds the running background preview task so that CancelCreateXdwFromPdf can wait for it
        /// and dispose it; it is null before the first run and after each cancellation.
        /// </summary>
        private Task CreateXdwFromPdfTask = null;
        /// <summary>
        /// Source of the token given to the background task; CreateXdwFromPdfAsync creates it only
        /// when none exists, and CancelCreateXdwFromPdf disposes it and sets it back to null.
        /// </summary>
        CancellationTokenSource cancelTokenSource = null;

        /// <summary>
        /// Signature of the private notification raised once for each PDF the background task
        /// handles.
        /// </summary>
        private delegate void CreatePreviewHandler(object sender, PreviewEventArgs e);
        /// <summary>
        /// The constructor subscribes OnCreatePreview here, and the background task raises this
        /// event on its thread-pool thread.
        /// </summary>
        private event CreatePreviewHandler CreatePreviewEvent;

        /// <summary>
        /// Signature of the public notification that OnCreatePreview forwards after the preview
        /// lists are updated, so subscribers run on the background task's thread.
        /// </summary>
        public delegate void StorePreviewHandler(object sender, PreviewEventArgs e);
        /// <summary>preview event handler</summary>
        public event StorePreviewHandler StorePreviewEvent;
        #region pubilc


        /// <summary>
        /// constructor
        /// </summary>
        public CDocumentController()
        {
            // list Reserved for document number
            OrgDocument = new List<IDocument>();
            // The five lists are parallel: index i in each one refers to the same registered
            // document, and each completed pass of the SetOriginalDocuments loop appends to all
            // five together.
            CopyDocument = new List<IDocument>();
            PreviewFilePath = new List<string>();
            PreviewResultCode = new List<UInt64>();
            DocumentType = new List<int>();

            // While these stay null, ApplyOcr fails and the background task gives each PDF an
            // error code instead of a preview, until SetTempForlderPath stores an existing
            // directory.
            TempForlderOCR = null;
            TempForlderPreview = null;

            // With this subscription in place, every preview result raised by the background task
            // reaches PreviewFilePath and PreviewResultCode before StorePreviewEvent subscribers
            // see it.
            CreatePreviewEvent += new CreatePreviewHandler(OnCreatePreview);

            DevLog.WriteInfo(DevLog.ModDocCont, "");
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~CDocumentController()
        {
        }

        /// <summary>
        /// temporary forlder set
        /// </summary>
        /// <param name="previewPath">preview forlder( absolute path)</param>
        /// <param name="ocrPath">OCR  forlder( absolute path)</param>
        /// <returns>status </returns>
        public UInt64 SetTempForlderPath(string previewPath, string ocrPath)
        {
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format(
                "Prev={0} Ocr={1}", previewPath, ocrPath));
            const int apiResult = 0;

            // Each folder is stored on its own when it exists. For example, an existing preview
            // folder and a missing OCR folder still update TempForlderPreview, keep the previous
            // OCR value and return an error.
            if (System.IO.Directory.Exists(previewPath))
            {
                TempForlderPreview = previewPath;
            }
            if (System.IO.Directory.Exists(ocrPath))
            {
                TempForlderOCR = ocrPath;
            }
            // The status reports failure when either folder is missing, even if the other one was
            // just stored; the message carries both paths for the log.
            if (!System.IO.Directory.Exists(previewPath) ||
                !System.IO.Directory.Exists(ocrPath))
            {
                return CResultDC.Create(
                   CResultDC.SEVERITY_ERROR,
                   CResultDC.FACILITY_COMMON,
                   apiResult,
                   String.Format("Prev={0} ocr={1}", previewPath, ocrPath));
            }

            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));
            // Success is encoded as severity 0, facility 0 and API result 0; the other methods in
            // this class return the same value on success.
            return CResultDC.Create(noError, noError, apiResult);
        }

        /// <summary>
        /// to set original document 
        /// the top document treat as default preview file
        /// </summary>
        /// <param name="orgFiles">document path list</param>
        /// <param name="bIsNotDisplayDoc">if isDisplay = true => do not create preview</param>
        /// <returns>status</returns>
        /// <param name="clear">default true : every time call this function ,
        ///  the data in argument Documents will be cleared by default </param>
        public UInt64 SetOriginalDocuments(List<string> orgFiles, bool bIsNotDisplayDoc, bool clear = true)
        {
            DevLog.WriteInfo(DevLog.ModDocCont, "Start");
            const int apiResult = 0;
            if (clear)
            {
                // The background task reads these lists by index. It is cancelled and waited for
                // before the lists are emptied, so that it cannot index into lists that are
                // shrinking.
                CancelCreateXdwFromPdf();
                //Reserved for clear list document numbers
                OrgDocument.Clear();
                CopyDocument.Clear();
                PreviewFilePath.Clear();
                PreviewResultCode.Clear();
                DocumentType.Clear();
            }


            // Each path in orgFiles adds one entry, in order, so list index i matches orgFiles[i]
            // when the lists were cleared first. With clear set to false, the new entries follow
            // the existing ones.
            foreach (string path in orgFiles)
            {
                IDocument orgDoc, cpDoc;
                string prePath = null;
                UInt64 preRes = 0;
                int document_type = 0;

                // The type is taken from the file extension only; the file content is not
                // inspected here.
                document_type = AnalyzeDocumentType(path);
                switch (document_type)
                {
                    // XDW and XBD originals serve as their own preview, so prePath is the original
                    // path and no background work is needed. The copy handle has the same class
                    // but a null path until SetCopyDocument sets one.
                    case DOC_TYPE_XDW:
                    case DOC_TYPE_XBD:
                        orgDoc = new CXdwDocument();
                        orgDoc.FilePath = path;

                        cpDoc = new CXdwDocument();
                        cpDoc.FilePath = null;
                        prePath = orgDoc.FilePath;
                        preRes = 0;
                        break;
                    // XCT entries get the same treatment as XDW ones, but use the XctDocument
                    // class for both handles.
                    case DOC_TYPE_XCT:
                        orgDoc = new XctDocument();
                        orgDoc.FilePath = path;

                        cpDoc = new XctDocument();
                        cpDoc.FilePath = null;
                        prePath = orgDoc.FilePath;
                        preRes = 0;
                        break;
                    // A PDF starts with a null preview path, which the background task fills in
                    // later; until then GetPreviewDocument reports a null path with a success
                    // status.
                    case DOC_TYPE_PDF:
                        orgDoc = new CPdfDocument();
                        orgDoc.FilePath = path;

                        cpDoc = new CPdfDocument();
                        cpDoc.FilePath = null;
                        prePath = null;
                        preRes = 0;
                        break;
                    // An unknown extension ends the call at once. Entries already added for
                    // earlier paths stay in the lists, later paths are not processed, and no
                    // background preview task starts.
                    default:
                        return CResultDC.Create(
                            CResultDC.SEVERITY_ERROR,
                            CResultDC.FACILITY_COMMON,
                            apiResult,
                            "");
                }

                int resOperation = 0;
                int resPermission = 0;
                // The call fills the operation and permission flags; a negative return means the
                // document could not be read at all.
                int resApi = orgDoc.GetProtectionInformation(ref resOperation, ref resPermission);
                if (resApi < 0)
                {
                    // On a read failure the preview path becomes an empty string and an error code
                    // is stored. GetPreviewDocument then returns that code, and the background
                    // task, which only handles entries whose code is 0, skips the file.
                    resOperation = -1;
                    resPermission = -1;
                    prePath = "";
                    DevLog.WriteErr(DevLog.ModDocCont, String.Format("resultApi={0}", resApi));
                    // Unreadable XCT containers get their own error code; every other type uses
                    // DOC_ERR_NO_READ_XDWAPI.
                    if (document_type == DOC_TYPE_XCT)
                    {
                        preRes = CResultDC.Create(
                            orgDoc,
                            DOC_ERR_NO_READ_XWDAPI_XCT,
                            resApi);
                    }
                    else
                    {
                        preRes = CResultDC.Create(
                            orgDoc,
                            DOC_ERR_NO_READ_XDWAPI,
                            resApi);
                    }
                }
                else if (resOperation != 0)
                {
                    // A non-zero protection type marks a secured document. Its preview is blocked
                    // the same way, with an empty path and an error code that carries
                    // DOC_ERR_PDFPROTECTION.
                    DevLog.WriteInfo(DevLog.ModDocCont,
                        String.Format("Secured Document protectType={0:x8} permission={1:x8}", resOperation, resPermission));
                    prePath = "";
                    preRes = CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        DOC_ERR_PDFPROTECTION,
                        resApi);
                }

                // The entry is added even when the protection check failed, so list positions stay
                // aligned with the order of orgFiles.
                OrgDocument.Add(orgDoc);
                CopyDocument.Add(cpDoc);
                PreviewFilePath.Add(prePath);
                PreviewResultCode.Add(preRes);
                DocumentType.Add(document_type);
            }

            // When previews are wanted, this starts the fire-and-forget background task and
            // returns before that task ends. Right after this call, PDF preview paths may still be
            // null.
            if (!bIsNotDisplayDoc)
            {
                CreateXdwFromPdfAsync();
            }
            DevLog.WriteInfo(DevLog.ModDocCont, "End");
            return CResultDC.Create(noError, noError, apiResult);
        }

        /// <summary>
        /// Is Document Type
        /// filepath extension
        ///  .xdw -> 0
        ///  .xbd -> 1
        ///  .xct -> 2
        ///  .pdf -> 3
        ///  => etc. 4
        /// <param name="path">filepath</param>
        /// <returns>document type</returns>
        /// </summary>
        private int AnalyzeDocumentType(string path)
        {
            // Path.GetExtension includes the leading dot, and each comparison ignores case, so
            // "Scan.PDF" gives DOC_TYPE_PDF. A path without an extension gives an empty string and
            // falls through to DOC_TYPE_UNKNOWN.
            string ext = Path.GetExtension(path);
            if (string.Compare(".xdw", ext, true) == 0)
            {
                return DOC_TYPE_XDW;
            }
            else if (string.Compare(".xbd", ext, true) == 0)
            {
                return DOC_TYPE_XBD;
            }
            else if (string.Compare(".xct", ext, true) == 0)
            {
                return DOC_TYPE_XCT;
            }
            else if (string.Compare(".pdf", ext, true) == 0)
            {
                return DOC_TYPE_PDF;
            }
            else
            {
                return DOC_TYPE_UNKNOWN;
            }
        }

        /// <summary>
        /// Get preview file path 
        /// </summary>
        /// <param name="index">preview document index (0 - 2)</param>
        /// <param name="prevPath">preview path</param>
        /// <returns>status</returns>
        public ulong GetPreviewDocument(int index, ref string prevPath)
        {
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("Start index={0}", index));

            const int apiResult = 0;
            // The index must be 0 or more. Only the upper end is compared with the list count, and
            // a negative value reaches the list indexer, which throws ArgumentOutOfRangeException.
            if (PreviewFilePath.Count <= index)
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    apiResult,
                    String.Format("count={0} index={1}", PreviewFilePath.Count, index));
            }
            // There are three outcomes. A real path returns success with that path. An empty
            // string means the protection check or the preview copy failed, and the stored error
            // code is returned. A null path means no preview exists yet; prevPath is set to null
            // and success is returned, so callers must check the path as well as the status.
            if (PreviewFilePath[index] != null)
            {
                prevPath = PreviewFilePath[index];
                if (prevPath == string.Empty)
                {
                    DevLog.WriteInfo(DevLog.ModDocCont,
                        String.Format("End prevPath={0} PreviewResultCode[{1}]={2:x16}",
                            prevPath, index, PreviewResultCode[index]));
                    return PreviewResultCode[index];
                }
            }
            else
            {
                prevPath = null;
            }
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End prevPath={0}", prevPath));
            return CResultDC.Create(noError, noError, apiResult);
        }

        /// <summary>
        /// Register the passed preview file path as the copy file path 
        /// </summary>
        /// <remarks>Register the passed preview file path as the copy file path of the index position. </remarks>
        /// <param name="index">copy document index (0 - 2)</param>
        /// <param name="filePath">preview path</param>
        /// <returns>status</returns>
        public UInt64 SetCopyDocument(int index, string filePath)
        {
            DevLog.WriteInfo(DevLog.ModDocCont,
                String.Format("Start index={0} prevPath={1}", index, filePath));
            const int apiResult = 0;

            // Only an entry that already exists can receive a copy path, and the index refers to
            // the same document as in SetOriginalDocuments.
            if (CopyDocument.Count <= index)
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    apiResult,
                    String.Format("count={0} index={1}", PreviewFilePath.Count, index));
            }

            if (CopyDocument[index] != null)
            {
                // Only the path is stored; the file is neither opened nor checked. A wrong path
                // shows up later, when a COPY-target operation opens it.
                CopyDocument[index].FilePath = filePath;
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR, 
                    DOC_ERR_NOT_SETDOC, 
                    apiResult);
            }

            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));
            return CResultDC.Create(noError, noError, apiResult);
        }


        /// <summary>
        /// Get image information of document
        /// </summary>
        /// <param name="target">ORG or COPY file</param>
        /// <param name="index">document index (0 - 2)</param>
        /// <param name="imgInfo">image information</param>
        /// <returns>status</returns>
        public UInt64 GetImageInfo(int target, int index, ref ImageInfo imgInfo)
        {
            
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("Start target={0} index={1}", target, index));
            const int apiResult = 0;
            int result;

            IDocument doc;
            // The target chooses which parallel list supplies the handle for this index; any value
            // other than the two target constants is rejected.
            if (target == DOC_TARGET_ORG)
            {
                if (OrgDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = OrgDocument[index];
            }
            else if (target == DOC_TARGET_COPY)
            {
                if (CopyDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = CopyDocument[index];
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON, 
                    apiResult,
                    String.Format("target={0}", target));
            }

            // A copy entry has a null path until SetCopyDocument runs, so COPY requests fail here
            // with DOC_ERR_DOCUMENT_FILEPATH before anything is opened.
            if (string.IsNullOrEmpty(doc.FilePath))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,                     
                    DOC_ERR_DOCUMENT_FILEPATH, 
                    apiResult);
            }

            // The file is opened read-only. Each failure from here on closes the document before
            // returning, so no handle stays open, and all three steps report DOC_ERR_OPEN_DOCUMENT
            // with the API's negative code.
            result = doc.OpenDocument(DOC_ACCESSTYPE_READONLY);
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_OPEN_DOCUMENT, result);
            }
            // Document information is loaded before the image query; every operation in this class
            // uses this open-then-GetDocumentInfo order.
            result = doc.GetDocumentInfo();
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_OPEN_DOCUMENT, result);
            }
            result = doc.GetDocumentImageInfo(ref imgInfo);
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_OPEN_DOCUMENT, result);
            }

            // The API part of the final status comes from CloseDocument, so a failed close still
            // shows up in the returned code.
            result = doc.CloseDocument();
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));

            return CResultDC.Create(doc, noError, result);

        }

        /// <summary>
        /// Get document property
        /// </summary>
        /// <param name="target">ORG or COPY file</param>
        /// <param name="index">document index (0 - 2)</param>
        /// <param name="propSets">document properties</param>
        /// <returns>status</returns>
        public UInt64 GetPropertySets(int target, int index, ref List<PropertyInfo> propSets)
        {
 
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("Start target={0} index={1}", target, index));
            const int apiResult = 0;
            int result;

            IDocument doc;
            if (target == DOC_TARGET_ORG)
            {
                if (OrgDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = OrgDocument[index];
            }
            else if (target == DOC_TARGET_COPY)
            {
                if (CopyDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = CopyDocument[index];
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR, 
                    CResultDC.FACILITY_COMMON, 
                    apiResult,
                    String.Format("target={0}", target));
            }

            if (string.IsNullOrEmpty(doc.FilePath))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR, 
                    DOC_ERR_DOCUMENT_FILEPATH, 
                    apiResult);
            }

            // Reading properties needs only read-only access; failures in this method are reported
            // as DOC_ERR_READDOCPROP.
            result = doc.OpenDocument(DOC_ACCESSTYPE_READONLY);
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_READDOCPROP, result);
            }
            result = doc.GetDocumentInfo();
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_READDOCPROP, result);
            }

            // Reset here so that from now on result reflects only the attribute lookups, not
            // GetDocumentInfo.
            result = 0;
            // Each PropertyInfo in the caller's list is filled in place by name, and the list
            // object itself is not replaced.
            foreach (PropertyInfo propSet in propSets)
            {
                string propName = propSet.PropName;

                int propType = 0;
                object propValue = null;
                int ret = 0;

                ret = doc.GetDocumentAttributeByName(propName, ref propType, ref propValue);
                if (ret == 0)
                {
                    propSet.PropType = propType;
                    propSet.PropValue = propValue;
                }
                else
                {
                    // On failure PropValue becomes null and PropType keeps its old value. The
                    // variable keeps the last non-zero return, so returns of -2 then 0 make the
                    // call fail with -2, while returns of -2 then 5 leave 5 and the call succeeds.
                    propSet.PropValue = null;
                    result = ret;
                }
            }

            // Only a negative remaining value counts as failure; a positive one passes through to
            // the close step.
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_READDOCPROP, result);
            }

            result = doc.CloseDocument();
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));

            return CResultDC.Create(doc, noError, result);

        }

        /// <summary>
        /// Set document property
        /// </summary>
        /// <param name="target">ORG or COPY file</param>
        /// <param name="index">document index (0 - 2)</param>
        /// <param name="propSets">document properties</param>
        /// <returns>status</returns>
        public UInt64 SetPropertySets(int target, int index, List<PropertyInfo> propSets)
        {
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("Start target={0} index={1}", target, index));
            const int apiResult = 0;
            int result = 0;

            IDocument doc;
            if (target == DOC_TARGET_ORG)
            {
                if (OrgDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = OrgDocument[index];
            }
            else if (target == DOC_TARGET_COPY)
            {
                if (CopyDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        apiResult,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                doc = CopyDocument[index];
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    apiResult,
                    String.Format("target={0}", target));
            }

            if (string.IsNullOrEmpty(doc.FilePath))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    DOC_ERR_DOCUMENT_FILEPATH,
                    apiResult);
            }

            // Update access is needed because the attributes are written and saved below; failures
            // are reported as DOC_ERR_WRITEDOCPROP.
            result = doc.OpenDocument(DOC_ACCESSTYPE_UPDATE);
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_WRITEDOCPROP, result);
            }
            result = doc.GetDocumentInfo();
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_WRITEDOCPROP, result);
            }
            // Return values are combined with bitwise OR. A negative int has its sign bit set, so
            // any negative return keeps the total negative: 0 | -3 gives -3, and -3 | 4 still
            // gives -3. Only positive returns leave the total non-negative.
            foreach (PropertyInfo propSet in propSets)
            {
                int ret = 0;
                ret = doc.SetDocumentAttribute(
                    propSet.PropName, propSet.PropType, propSet.PropValue);
                result = result | ret;
            }
            if (result < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc, DOC_ERR_WRITEDOCPROP, result);
            }

            // The save happens only after all attributes were set. Save failures are matched
            // against the CPdfDocument error constants for every document type, and any other
            // negative value maps to DOC_ERR_SAVEDOCUMENT.
            result = doc.SaveDocument();
            if (result < 0)
            {
                doc.CloseDocument();
                if (result == CPdfDocument.ERROR_SETMODDATE)
                {
                    return CResultDC.Create(doc, DOC_ERR_SETMODDATE, result);
                }
                else if (result == CPdfDocument.ERROR_SETXMPDATA)
                {
                    return CResultDC.Create(doc, DOC_ERR_SETXMPDATA, result);
                }
                else if (result == CPdfDocument.ERROR_SETTRAILERID)
                {
                    return CResultDC.Create(doc, DOC_ERR_SETTRAILERID, result);
                }
                else
                {
                    return CResultDC.Create(doc, DOC_ERR_SAVEDOCUMENT, result);
                }
            }
            // On success the API part of the status comes from CloseDocument's return.
            result = doc.CloseDocument();
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));

            return CResultDC.Create(doc, noError, result);
        }


        /// <summary>
        /// Apply OCR to image file
        /// </summary>
        /// <param name="bmpFile">image file path</param>
        /// <param name="ocrSetting">OCR setting</param>
        /// <param name="str">result string</param>
        /// <returns>status</returns>
        public ulong ApplyOcr(string bmpFile, OCRSetting ocrSetting, ref string str)
        {
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("Start bmpFile={0}", bmpFile));
            int apiResult = 0;
            string outStr = null;

            // These two early returns happen before str is cleared, so in these cases the caller's
            // string keeps whatever it held before.
            if (!File.Exists(bmpFile))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    apiResult,
                    String.Format("bmp={0}", bmpFile));
            }

            // OCR needs a working folder for its intermediate document; this is reported with the
            // DOC_ERR_NOTSETOCRTEMPFP code.
            if (string.IsNullOrEmpty(TempForlderOCR))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    DOC_ERR_NOTSETOCRTEMPFP,
                    apiResult);
            }
            CXdwDocument doc = new CXdwDocument();
            // Path.GetRandomFileName gives a name such as "k3j2ls0q.abc"; its extension is removed
            // and ".xdw" is added, so each call works on its own file inside the OCR folder.
            String xdwPath = Path.Combine(
                        Path.GetFullPath(TempForlderOCR),
                        Path.GetFileNameWithoutExtension(Path.GetRandomFileName())) + ".xdw";
            // Cleared here so that a failure in any later step leaves the caller with null, not a
            // stale result.
            str = null;

            // The image becomes a new document at xdwPath. The object gets that path only after
            // creation succeeds, and is then opened with update access because ApplyOcr changes
            // it.
            apiResult = doc.CreateXdwFromImageFile(bmpFile, xdwPath);
            if (apiResult < 0)
            {
                return CResultDC.Create(
                    doc,
                    DOC_ERR_XDW_API,
                    apiResult);
            }

            doc.FilePath = xdwPath;
            apiResult = doc.OpenDocument(DOC_ACCESSTYPE_UPDATE);
            if (apiResult < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc,
                    DOC_ERR_XDW_API,
                    apiResult);
            }

            apiResult = doc.GetDocumentInfo();
            if (apiResult < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc,
                    DOC_ERR_XDW_API,
                    apiResult);
            }

            apiResult = doc.ApplyOcr(ocrSetting);
            if (apiResult < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc,
                    DOC_ERR_XDW_API,
                    apiResult);
            }

            // Only page 1 is read, since the document was built from a single image file.
            apiResult = doc.GetPageTextToMemory(1, ref outStr);
            if (apiResult < 0)
            {
                doc.CloseDocument();
                return CResultDC.Create(
                    doc,
                    DOC_ERR_XDW_API,
                    apiResult);
            }
            str = outStr;

            // The document is closed without SaveDocument, and the intermediate file is then
            // deleted, so a successful call leaves nothing in the OCR folder.
            apiResult = doc.CloseDocument();
            // will  not save

            if (File.Exists(doc.FilePath))
            {
                FileCtrl.DeleteFile(doc.FilePath);
            }
            doc = null;                                                                            
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End xdwPath={0}", xdwPath));
            // The API part of the returned status is the result of CloseDocument.
            return CResultDC.Create(doc, noError, apiResult);
        }

        /// <summary>
        /// Create preview image asynchronously
        /// </summary>
        private async void CreateXdwFromPdfAsync()
        {
            DevLog.WriteInfo(DevLog.ModDocCont, "Start");
            // A source is created only when none exists. CancelCreateXdwFromPdf disposes it and
            // sets it to null, so the first run after a cancel gets a fresh, uncancelled source,
            // while an uncancelled source from an earlier run is reused.
            if (cancelTokenSource == null)
            {
                cancelTokenSource = new CancellationTokenSource();
            }
            CancellationToken token = cancelTokenSource.Token;
            // The token is passed to Task.Run, so a cancel that arrives before the task starts
            // leaves it in the Canceled state; the token is also checked inside the loop.
            CreateXdwFromPdfTask = Task.Run(() =>
            {
                for (int i = 0; i < OrgDocument.Count; i++)
                {
                    // Checked once for each document, so cancellation takes effect between files
                    // and not during a copy.
                    token.ThrowIfCancellationRequested();
                    // Only PDFs whose protection check passed, with a stored code of 0, are
                    // handled; a PDF that already holds an error code never gets a preview.
                    if (DocumentType[i] == DOC_TYPE_PDF &&
                        PreviewResultCode[i] == 0)
                    {
                        PreviewEventArgs e = new PreviewEventArgs();
                        UInt64 ResultCode = 0;
                        string PDFsrcPath = null;
                        // Starts as an empty string, so the cleanup check at the end can only
                        // match when a temporary copy was made and used as the source.
                        string PDFTapPath = "";
                        string PDFdstPath = null;

                        // Without a preview folder, the entry gets an error code and a null path,
                        // and no file is touched.
                        if (string.IsNullOrEmpty(TempForlderPreview))
                        {
                            ResultCode = CResultDC.Create(
                                CResultDC.SEVERITY_ERROR,
                                DOC_ERR_NOTSETOCRTEMPFP, 0);
                        }
                        else
                        {
                            PDFsrcPath = OrgDocument[i].FilePath;

                            CultureInfo culture = CultureInfo.CurrentCulture;		
							// The path is sent through the current ANSI code page and back.
							// Characters that code page cannot represent are replaced, so the
							// result differs from the original. The Unicode round trip returns the
							// path unchanged.
							String srcPathByANSI = Encoding.GetEncoding(culture.TextInfo.ANSICodePage).GetString(
									Encoding.GetEncoding(culture.TextInfo.ANSICodePage).GetBytes(PDFsrcPath));
							String srcPathByUnicode = Encoding.Unicode.GetString(
									Encoding.Unicode.GetBytes(PDFsrcPath));  
							
							// When the two strings differ, the file is first copied to a random
							// name in the preview folder, and that copy becomes the source if the
							// copy returns 0; otherwise the original path is kept.
							if (string.Compare(srcPathByANSI, srcPathByUnicode) != 0)
							{
									PDFTapPath = Path.Combine(
										Path.GetFullPath(TempForlderPreview),
										Path.GetFileNameWithoutExtension(Path.GetRandomFileName())) + ".pdf";

								if (FileCtrl.CopyFile(PDFsrcPath, PDFTapPath, true) == 0)
								{
									PDFsrcPath = PDFTapPath;
								}
							}
							
                            // The preview itself is a second copy under a separate random name
                            // with a .pdf extension.
                            PDFdstPath = Path.Combine(
                                    Path.GetFullPath(TempForlderPreview),
                                    Path.GetFileNameWithoutExtension(Path.GetRandomFileName())) + ".pdf";

                            ResultCode = FileCtrl.CopyFile(PDFsrcPath, PDFdstPath, false);
                            // On a failed copy the path becomes an empty string, so
                            // GetPreviewDocument later returns the error code stored with it.
                            if (CResultCommon.IsErr(ResultCode))
                            {
                                PDFdstPath = String.Empty;
                            }
							
							// The intermediate copy is deleted only when it was actually used as
							// the source; the preview copy stays for the caller.
							if(PDFsrcPath == PDFTapPath && File.Exists(PDFTapPath))
							{
								FileCtrl.DeleteFile(PDFTapPath);
							}
                        }

                        // FileIndex ties the result back to position i in the parallel lists,
                        // where OnCreatePreview writes it.
                        e.Result = ResultCode;
                        e.FileIndex = i;
                        e.FilePath = PDFdstPath;
                        if (CreatePreviewEvent != null)
                        {
                            // Raised synchronously on the background thread, so the lists are
                            // updated, and StorePreviewEvent subscribers have returned, before the
                            // loop moves on to the next document.
                            CreatePreviewEvent(this, e);  // Event activation. 
                        }
                    }
                }
            }
            , token);

            // Awaiting lets this async void method see the task end. The
            // OperationCanceledException from a cancel, or any exception from the loop, is caught
            // and logged here, so none escapes the method.
            try
            {
                await CreateXdwFromPdfTask;
            }
            catch (Exception ex)
            {
                // Ignore OperationCanceledException because of Cancellation (block at ThrowIfCancellationRequested)
                DevLog.WriteInfo(DevLog.ModDocCont, ex.ToString());
            }
            DevLog.WriteInfo(DevLog.ModDocCont, "End");
        }

        /// <summary>
        /// Create preview image
        /// </summary>
        public ulong CreateXdwFromPdf(string input, string output)
        {
            // Converts an image PDF at input into a document at output, using a CXdwDocument
            // created only for this call.
            DevLog.WriteInfo(DevLog.ModDocCont,
                String.Format("Start input={0} output={1}", input, output));
            const int apiResult = 0;
            //------------------------------
            // main process
            //------------------------------
            ulong ResultCode = apiResult;
            CXdwDocument Document = new CXdwDocument();
            // A negative return is reported as DOC_ERR_CREATEPREVIEW with fatal severity.
            int iRet = Document.CreateXdwFromImagePdfFile(input, output);
            if (iRet < 0)
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_FATAL,
                    DOC_ERR_CREATEPREVIEW,
                    iRet);
            }            
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));
            // On success this returns a plain 0 rather than a code built by CResultDC.
            return ResultCode;
        }

        /// <summary>
        /// CreateXdwFromPdf: Cancel thread
        /// </summary>
        public UInt64 CancelCreateXdwFromPdf()
        {
            const int apiResult = 0;
			DevLog.WriteInfo(DevLog.ModDocCont, "Start");
            try
            {
                // Cancel(true) asks the token to throw on the first exception from a registered
                // callback; the running loop notices the cancel at its next per-document check.
                if (cancelTokenSource != null)
                {
                    cancelTokenSource.Cancel(true);
                }
                if (CreateXdwFromPdfTask != null)
                {
					DevLog.WriteInfo(DevLog.ModDocCont, "Wait");
                    // Blocks the caller until the task stops. A cancelled or faulted task makes
                    // Wait throw AggregateException, which is caught below. Because the loop
                    // checks the token only between documents, the wait can last as long as one
                    // file copy.
                    CreateXdwFromPdfTask.Wait();
                }
            }
            catch (AggregateException)
            {
                // ignore error as we are cancelling
                DevLog.WriteInfo(DevLog.ModDocCont, String.Format("TaskStatus:{0}", CreateXdwFromPdfTask.Status));
            }
            finally
            {
                // need to dispose of CancellationTokenSource or else will result in deadlock
                if (cancelTokenSource != null)
                {
                    // Setting both fields to null lets a later SetOriginalDocuments start a new
                    // task with a new source, and a second call to this method then does nothing
                    // but log.
                    cancelTokenSource.Dispose();
                    cancelTokenSource = null;
                }
                if (CreateXdwFromPdfTask != null)
                {
                    CreateXdwFromPdfTask.Dispose();
                    CreateXdwFromPdfTask = null;
                }
            }
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));
            return CResultDC.Create(noError, noError, apiResult);
        }

        /// <summary>
        /// Receive a preview path which was created.
        /// </summary>
        /// <param name="ar">PreviewEventArgs</param>
        private void OnCreatePreview(object sender, PreviewEventArgs ar)
        {
            // Called on the background thread for each handled PDF, with FileIndex giving the list
            // position to update.
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("On Result={0:x16} FileIndex={1} FilePath={2}",
                ar.Result, ar.FileIndex, ar.FilePath));
            bool isErr = CResultCommon.IsErr(ar.Result);

            // The path and code are stored together: a null path comes with the missing-folder
            // error, and an empty path comes with the copy error code.
            PreviewFilePath[ar.FileIndex] = ar.FilePath;
            PreviewResultCode[ar.FileIndex] = ar.Result;

            //----------------------------
            // store resource to instance
            //----------------------------
            if (StorePreviewEvent != null)
            {
                // The same event arguments are passed on to outside subscribers.
                StorePreviewEvent(this, ar);   // Event activation. 
            }
        }

        /// <summary>
        /// DataFinalize
        /// </summary>
        public ulong DocContFinalize()
        {
            DevLog.WriteInfo(DevLog.ModDocCont, "Start");
            int iResult = 0;

            // The result of XdwFinalize becomes the API part of the returned status; the
            // background task is then cancelled and waited for.
            iResult = CXdwDocument.XdwFinalize();

            CancelCreateXdwFromPdf();
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));
            return CResultDC.Create(noError, noError, iResult);
        }
        #region ExtenedMetadata
        /// <summary>
        /// Get Extensible Metadata
        /// </summary>
        ///<param name="target">please parameter DOC_TARGET_ORG Or DOC_TARGET_COPY </param>
        ///<param name="index">the document index</param>
        ///<param name="keywordList">Metadata definition</param>
        ///<param name="documentTypeName">Document Type</param>
        ///<param name="documentTypeValue">Document Type Value</param>
        ///<returns>status</returns>
        public ulong GetKeywordList(int target, int index, ref List<PropertyInfo> keywordList, string documentTypeName, ref string documentTypeValue)
        {
            int result = 0;
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format(
                "Start target={0} index={1}", target, index));
            IDocument document;
            if (target == DOC_TARGET_ORG)
            {
                if (OrgDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        result,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                document = OrgDocument[index];
            }
            else if (target == DOC_TARGET_COPY)
            {
                if (CopyDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        result,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                document = CopyDocument[index];
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    result,
                    String.Format("target={0}", target));
            }
            if (string.IsNullOrEmpty(document.FilePath))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    DOC_ERR_DOCUMENT_FILEPATH,
                    result);
            }
            // The document is opened with update access, and open failures are reported as
            // DOC_ERR_WRITEDOCPROP, although this method only reads keywords.
            result = document.OpenDocument(DOC_ACCESSTYPE_UPDATE);
            if (result < 0)
            {
                document.CloseDocument();
                return CResultDC.Create(
                    document, DOC_ERR_WRITEDOCPROP, result);
            }
            result = document.GetDocumentInfo();
            if (result < 0)
            {
                document.CloseDocument();
                return CResultDC.Create(
                    document, DOC_ERR_WRITEDOCPROP, result);
            }

            string keywords = string.Empty;
            // If reading the keywords fails, keywordList and documentTypeValue are left as they
            // were, and result is then overwritten by CloseDocument, so the call can still report
            // success.
            result = document.GetKeywords(ref keywords);
            if (result == 0)
            {
                setKeywordList(keywords, ref keywordList, documentTypeName, ref documentTypeValue);
            }

            result = document.CloseDocument();
            DevLog.WriteInfo(DevLog.ModDocCont, String.Format("End"));

            return CResultDC.Create(document, noError, result);
        }
        #endregion

        /// <summary>
        /// Builds the attribute list in steps: select the stored handle, open it read-only and load
        /// its information, collect every attribute, let the type-specific attribute class pick out
        /// the type name and properties, then close. On success it returns a plain 0.
        /// </summary>
        public ulong FetchDocumentAttribute(int target,
                                            int index,
                                            ref string documentTypeName,
                                            ref List<PropertyInfo> propertyList)
        {
            int    resDoc = 0;
            ulong  resFunc = 0;
            DevLog.WriteInfo(DevLog.ModDocCont,
                String.Format("Start target={0} index={1}", target, index));

            // This new object only gives the ref argument a value. setDocument replaces it with
            // the stored handle, and the method returns before using it if the selection fails.
            IDocument document = new CXdwDocument();
            resFunc = setDocument(target, index, ref resDoc, ref document);
            if (resFunc != 0)
            {
                return resFunc;
            }

            resFunc = openDocument(ref resDoc, document, DOC_ACCESSTYPE_READONLY);
            if (resFunc != 0)
            {
                return resFunc;
            }

            // openDocument left the document open, so this failure path closes it before
            // returning.
            resFunc = takeOutProperties(index, document, ref documentTypeName, ref propertyList);
            if (resFunc != 0)
            {
                document.CloseDocument();
                return resFunc;
            }

            // openDocument closes the document itself when it fails, so the path above and this
            // call are the only places here that close it.
            resFunc = closeDocument(ref resDoc, document);
            if (resFunc != 0)
            {
                return resFunc;
            }

            return 0;
        }

        /// <summary>
        /// to set KeywordList
        /// </summary>
        /// <param name="keywords">keyword string</param>
        /// <param name="keywordList">Keyword List</param>
        private void setKeywordList(string keywords, ref List<PropertyInfo> keywordList, string documentTypeName, ref string documentTypeValue)
        {
            // The list is cleared first, so every early return leaves it empty; documentTypeValue
            // is assigned only when a matching name is found.
            keywordList.Clear();
            if (string.IsNullOrEmpty(keywords))
            {
                DevLog.WriteInfo(DevLog.ModDocCont, Properties.Resources.CDOCUMENTCONTROLLER_OTHER_37);
                return;
            }
            // The expected format is a count, then that many triples of key, name and value, all
            // separated by commas. For example, "2,k1,Type,Invoice,k2,Title,Q3" with
            // documentTypeName "Type" sets documentTypeValue to "Invoice" and adds one entry with
            // name "Title", key "k2" and value "Q3". A comma inside a value shifts the fields and
            // fails the count check.
            List<string> splitManage = keywords.Split(',').ToList<string>();
            if (splitManage.Count <= 0)
            {
                return;
            }
            int Num = 0;
            try
            {
                // int.Parse accepts surrounding whitespace and a sign; text such as "x" throws,
                // which is logged, and the method returns with the list empty.
                Num = int.Parse(splitManage[0]);
            }
            catch 
            {
                DevLog.WriteInfo(DevLog.ModDocCont, Properties.Resources.CDOCUMENTCONTROLLER_OTHER_38);
                return;
            }
            // The count must be between 1 and 9; a count of 12, for example, is logged and
            // rejected.
            if (Num < 1 || Num > 9)
            {
                DevLog.WriteInfo(DevLog.ModDocCont,Properties.Resources.CDOCUMENTCONTROLLER_OTHER_39);
                return;
            }
            //The first one(, for the number(number) plus, shall be processed) 
            splitManage.RemoveAt(0);
            // Exactly three fields per entry must remain. "2,a,b,c" leaves 3 fields where 6 are
            // needed, so it is logged and ignored.
            if (splitManage.Count != Num * 3)
            {
                DevLog.WriteInfo(DevLog.ModDocCont,Properties.Resources.CDOCUMENTCONTROLLER_OTHER_40);
                return;
            }

            bool bTrue = true;
            for (int i = 0; i < Num; i++)
            {
                int jj = i * 3;
                string key = splitManage[jj];
                string name = splitManage[(jj + 1)];
                string val = splitManage[(jj + 2)];
                try
                {
                    // string.Compare without options is culture-sensitive and case-sensitive, so
                    // "type" does not match a documentTypeName of "Type".
                    if(string.Compare(name, documentTypeName) == 0)
                    {
                        // Only the first triple with the document type name sets the value; later
                        // triples with the same name are dropped and not added to the list.
                        if (bTrue)
                        {//when more than one, only the first one processed
                            bTrue = false;
                            documentTypeValue = val;
                        }
                    }
                    else
                    {
                        // The constructor takes name, key, value, which is a different order from
                        // the key, name, value order of the string.
                        keywordList.Add(new PdfKeywordPropertyInfo(name, key, val));
                    }
                }
                catch (Exception e)
                {
                    DevLog.WriteInfo(DevLog.ModDocCont,e.Message);
                }

            }
        }

        /// <summary>
        /// Shared selection step: it checks the target and the index range, swaps the stored handle
        /// into the document argument, and rejects an empty path. The result argument is only read,
        /// as the API part of any error code, and 0 means the document is ready to open.
        /// </summary>
        private ulong setDocument(int target, int index, ref int result, ref IDocument document)
        {
            if (target == DOC_TARGET_ORG)
            {
                if (OrgDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        result,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                document = OrgDocument[index];
            }
            else if (target == DOC_TARGET_COPY)
            {
                if (CopyDocument.Count <= index)
                {
                    return CResultDC.Create(
                        CResultDC.SEVERITY_ERROR,
                        CResultDC.FACILITY_COMMON,
                        result,
                        String.Format("count={0} index={1}", PreviewFilePath.Count, index));
                }
                document = CopyDocument[index];
            }
            else
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    CResultDC.FACILITY_COMMON,
                    result,
                    String.Format("target={0}", target));
            }

            if (string.IsNullOrEmpty(document.FilePath))
            {
                return CResultDC.Create(
                    CResultDC.SEVERITY_ERROR,
                    DOC_ERR_DOCUMENT_FILEPATH,
                    result);
            }

            return 0;
        }

        /// <summary>
        /// Opens the document with the given access and loads its information, closing it again on
        /// either failure. Errors are reported as DOC_ERR_WRITEDOCPROP for any access type, and the
        /// raw API return goes back to the caller through result.
        /// </summary>
        private ulong openDocument(ref int result, IDocument document, int accessType)
        {
            result = document.OpenDocument(accessType);
            if (result < 0)
            {
                document.CloseDocument();
                return CResultDC.Create(
                    document, DOC_ERR_WRITEDOCPROP, result);
            }

            result = document.GetDocumentInfo();
            if (result < 0)
            {
                document.CloseDocument();
                return CResultDC.Create(
                    document, DOC_ERR_WRITEDOCPROP, result);
            }

            return 0;
        }


        /// <summary>
        /// Only a negative return from CloseDocument is treated as an error; zero and positive
        /// values give 0.
        /// </summary>
        private ulong closeDocument(ref int result , IDocument document)
        {
            result = document.CloseDocument();
            if (result < 0)
            {
                return CResultDC.Create(document, DOC_ERR_WRITEDOCPROP, result);
            }

            return 0;
        }

        /// <summary>
        /// The type comes from DocumentType at the same index for either target, since the lists
        /// are aligned. XDW, XBD and XCT all use XdwDocumentAttribute, and an unknown type fails
        /// with an API part of 0.
        /// </summary>
        private ulong takeOutProperties(int index, IDocument document, ref string documentTypeName, ref List<PropertyInfo> propertyList)
        {
            bool bRes = true;
            if (DocumentType[index] == DOC_TYPE_UNKNOWN)
            {
                bRes = false;
            }
            else if (DocumentType[index] == DOC_TYPE_PDF)
            {
                PdfDocumentAttribute attribute = new PdfDocumentAttribute();
                getAllDocumentAttributes(document, attribute.DocumentAttributes);

                bRes = attribute.PickOut(ref documentTypeName, ref propertyList);
            }
            else
            {
                XdwDocumentAttribute attribute = new XdwDocumentAttribute();
                getAllDocumentAttributes(document, attribute.DocumentAttributes);

                bRes = attribute.PickOut(ref documentTypeName, ref propertyList);
            }

            if (!bRes)
            {
                return CResultDC.Create(
                    document, DOC_ERR_WRITEDOCPROP, 0);
            }

            return 0;
        }

        /// <summary>
        /// Reads attributes by position 0, 1, 2 and so on until the first non-zero return, adding
        /// each one to the given list without clearing it. For example, three attributes at
        /// positions 0 to 2 and a non-zero return at 3 give three entries from four calls.
        /// </summary>
        private void getAllDocumentAttributes(IDocument document, List<PropertyInfo> propertyList)
        {
            int res = 0;
            int order = 0;
            // get all doc property whose order from 0 to the last
            while (res == 0)
            {
                string aName = string.Empty;
                int aType = 0;
                // This starting value is only a placeholder; the call replaces it whenever it
                // returns 0.
                object aValue = new object();
                res = document.GetDocumentAttributeByOrder(order, ref aName, ref aType, ref aValue);
                if (res == 0)
                {
                    PropertyInfo prop = new PropertyInfo();
                    prop.PropName = aName;
                    prop.PropType = aType;
                    prop.PropValue = aValue;

                    propertyList.Add(prop);
                }

                ++order;
            }
        }
        #endregion
    }
}
