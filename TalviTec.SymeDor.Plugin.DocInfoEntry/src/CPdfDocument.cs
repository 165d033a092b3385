/*
 * Reads and updates the metadata of one PDF file through PDFBox: the document information
 * dictionary, its custom keys, the XMP metadata stream, page and image facts, encryption
 * permissions and the trailer ID. The expected order is OpenDocument, then GetDocumentInfo (which
 * caches PdfDocInfo, pdMetadata and a parsed xmpMetadata), then any getters or setters, then
 * SaveDocument, and finally CloseDocument or Dispose. SaveDocument writes a modification date that
 * stays later than the XMP metadata date, rewrites the XMP packet only when a property was
 * deleted, and replaces the second trailer ID with a fresh MD5-based value before saving over
 * FilePath. Public methods catch exceptions, log them and return the exception's HResult, with 0
 * meaning success.
 */
using System;
using System.Text;
using java.util;
using java.text;
using java.io;
using java.security;
using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.pdmodel.common;
using org.apache.pdfbox.cos;


namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    partial class CPdfDocument : IDocument, IDisposable
    {
        /// <summary>
        /// Set by OpenDocument and set back to null by CloseDocument; most other members
        /// dereference it without a null check, so they depend on a successful OpenDocument first.
        /// </summary>
        private PDDocument PdfDocHandle;
        /// <summary>
        /// Filled by GetDocumentInfo; GetKeywords, the attribute methods and SetModificationDate
        /// all read it. CloseDocument does not clear it.
        /// </summary>
        private PDDocumentInformation PdfDocInfo;
        /// <summary>
        /// Assigned only inside getMdInstance, which runs during makePdfIdArray; setPdfIdArray uses
        /// it afterwards, so that call order in SaveDocument matters.
        /// </summary>
        private COSDictionary trailer;
        private PDMetadata pdMetadata;
        /// <summary>
        /// Parsed XMP packet, created once by GetDocumentInfo when the metadata stream is not
        /// empty; CloseDocument disposes it and sets it to null.
        /// </summary>
        private XMPMetadata xmpMetadata;
        /// <summary>
        /// Set to true only after DeleteXMPMetaDataProperty confirms that a property is gone.
        /// SaveDocument writes the XMP back only when this flag is set, and CloseDocument resets
        /// it.
        /// </summary>
        private Boolean isNeedSaveXMP;
        /// <summary>
        /// Guards Dispose(bool) so that its body runs at most once.
        /// </summary>
        private bool disposed = false;

        // Status
        private const int success = 0;
        private const int fail    = 1;

        /// <summary>
        /// Path used both to load and to save the document, and also as input to the trailer ID
        /// hash, so it must stay the same between OpenDocument and SaveDocument.
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Both constructors set this to success; no method here changes it afterwards.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Leaves FilePath unset, so it has to be assigned before OpenDocument is called.
        /// </summary>
        public CPdfDocument()
        {
            Status         = success;
            PdfDocHandle   = null;
            PdfDocInfo     = null;
            pdMetadata     = null;
            xmpMetadata    = null;
            isNeedSaveXMP = false;
        }

        public CPdfDocument( string argFilePath)
        {
            Status         = success;
            PdfDocHandle   = null;
            PdfDocInfo     = null;
            FilePath       = argFilePath;
            pdMetadata     = null;
            xmpMetadata    = null;
            isNeedSaveXMP = false;
        }

        /// <summary>
        /// The finalizer closes the document and then runs Dispose(false). Dispose(false) calls
        /// CloseDocument again, which then finds no handle and returns -1 without further effect.
        /// </summary>
        ~CPdfDocument()
        {
            this.CloseDocument();
            this.Dispose(false);
        }

        /// <summary>
        /// Releases the document through CloseDocument the first time only. GC.SuppressFinalize is
        /// called only on the explicit Dispose() path, so a disposed object does not run the
        /// finalizer later.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                this.CloseDocument();

                this.disposed = true;

                // Unmanaged Resources
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// The disposed check here and the one in Dispose(bool) make repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                this.Dispose(true);
            }
        }

        /// <summary>
        /// open a pdf file.
        /// </summary>
        /// <param name="accessType">file openning mode</param>
        /// <returns>0:success.</returns>
        public int OpenDocument( int accessType /* = OpenType.none */ )
        {
            int result = 0;
            try
            {
                PdfDocHandle = PDDocument.load(this.FilePath);
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }

        /// <summary>
        /// Close a document.
        /// </summary>
        /// <returns>0:Success.</returns>
        public int CloseDocument()
        {
            // The XMP cache and the save flag are cleared before the handle check, so calling this
            // without an open document still resets that state and returns -1.
            int result = 0;

            if (xmpMetadata != null)
            {
                xmpMetadata.Dispose();
                xmpMetadata = null;
            }

            if (pdMetadata != null)
            {
                pdMetadata = null;
            }
            this.isNeedSaveXMP = false;

            if (PdfDocHandle == null)
            {
                return -1;
            }

            try
            {
                PdfDocHandle.close();
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            finally
            {
                // The handle is set to null even if close throws, so a later OpenDocument starts
                // clean and a second CloseDocument returns -1.
                PdfDocHandle = null;
            }

            return result;
        }

        /// <summary>
        /// Acquire document information.
        /// </summary>
        /// <returns>0:Success.</returns>
        public int GetDocumentInfo()
        {
            // Must follow a successful OpenDocument. pdMetadata and xmpMetadata are loaded only
            // while they are null, so repeated calls keep the first parsed XMP until CloseDocument
            // clears it. An empty or unreadable metadata stream leaves xmpMetadata null, and later
            // XMP-dependent steps then skip their work.
            int result = 0;
            try
            {
                PdfDocInfo = PdfDocHandle.getDocumentInformation();
                if (pdMetadata == null)
                {
                    if (PdfDocHandle != null)
                    {
                        PDDocumentCatalog docCatalog = PdfDocHandle.getDocumentCatalog();
                        if (docCatalog != null)
                        {
                            pdMetadata = docCatalog.getMetadata();
                        }
                    }
                }

                if (xmpMetadata == null)
                {
                    string metadataXml = this.GetMetadataXml();
                    if (!string.IsNullOrEmpty(metadataXml))
                    {
                        xmpMetadata = new XMPMetadata();
                        xmpMetadata.LoadXMP(metadataXml);
                    }
                }
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }

        /// <summary>
        /// Return keywords.
        /// </summary>
        /// <param name="keywords">keywords</param>
        /// <returns>0:success.</returns>
        public int GetKeywords( ref string keywords)
        {
            // Needs GetDocumentInfo first. If PdfDocInfo is null, the resulting exception is
            // caught, keywords becomes null and the HResult is returned.
            int result = 0;
            try
            {
                 keywords = PdfDocInfo.getKeywords();
            }
            catch ( System.Exception er )
            {
                keywords = null;
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }
        
        /// <summary>
        /// Return the information of the document image.
        /// </summary>
        /// <param name="imgInfo">Resolution, width, height, color depth, type</param>
        /// <returns>0:success,not 0:fail.</returns>
        public int GetDocumentImageInfo(ref ImageInfo imgInfo)
        {
            // Only the first page is measured. The media box size in points is divided by 72 to
            // get inches, then multiplied by 2540 (one inch is 2540 hundredths of a millimetre).
            // For example, a 612 by 792 point page gives 8.5 by 11 inches, stored as 21590 by
            // 27940. If anything fails, the outputs are still written from whatever values were
            // gathered before the failure.
            int result = 0;

            Double paperWidth      = 0;
            Double paperHeight     = 0;
            int pageImageDepth     = 0;
            int pageImageWidth     = 0;
            int pageImageVertRes   = 0;
            int pageImageHorizRes  = 0;
            int pageImageColor     = -1; // -1 : unknown

            try
            {
                // An empty page list makes pageList.get(0) throw; the catch below then returns the
                // HResult, with zero sizes and a Color of -1.
                java.util.List pageList = PdfDocHandle.getDocumentCatalog().getAllPages();

                // to measure the size of only the first page.
                int pageCount = 1;

                for (int i = 0; i < pageCount; i++)
                {
                    PDPage currentPage = (PDPage)pageList.get(i);

                    // Get the paper size of the page.
                    // 72 = 1 inch
                    // 72/2.54 = 28.3464567
                    // 72/25.4 = 2.83464567
                    paperWidth  = currentPage.findMediaBox().getWidth() / 72.0;  // Inch
                    paperHeight = currentPage.findMediaBox().getHeight() / 72.0; // Inch

                    // reset values.
                    pageImageDepth    = 0;
                    pageImageWidth    = 0;
                    pageImageVertRes  = 0;
                    pageImageHorizRes = 0;
                    pageImageColor    = -1;

                    // Get the information of all the image in the page, and acquire a maximum value from these.
                    System.Collections.Generic.List<ImageInfo> infoList = this.getPageImageInfo(currentPage);

                    // Color stays -1 when the page has no images. Otherwise it starts at 0 so that
                    // the OR below can merge each image's color flags.
                    if (infoList.Count > 0)
                    {
                        pageImageColor = 0;
                    }

                    // Depth and the two resolutions take the largest value over all images, while
                    // Color is a bitwise OR. For example, images with Color 1 and 2 give 3.
                    foreach (ImageInfo ii in infoList)
                    {
                        pageImageDepth    = System.Math.Max(pageImageDepth,   ii.Depth);
                        pageImageVertRes  = System.Math.Max(pageImageVertRes, ii.VerticalResolution);
                        pageImageHorizRes = System.Math.Max(pageImageHorizRes, ii.HorizontalResolution);
                        pageImageColor    = pageImageColor | ii.Color;
                    }
                }
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            // The microns of a paper is set up as width, height.
            imgInfo.VerticalResolution     = pageImageVertRes;
            imgInfo.HorizontalResolution   = pageImageHorizRes;
            imgInfo.Width                  = ( int )( paperWidth  * 2540 ); // 2540 is just unit conversion coefficient.
            imgInfo.Height                 = ( int )( paperHeight * 2540 );
            imgInfo.Depth                  = pageImageDepth;
            imgInfo.Color                  = pageImageColor;

            return result;
        }

        /// <summary>
        /// Acquire the protection information of a document.
        /// </summary>
        /// <param name="protectType">0:unprotected,-1:encrypted</param>
        /// <param name="permission">Permission information of which bit was set up</param>
        /// <returns>0:success,not 0:fail.</returns>
        public int GetProtectionInformation(ref int protectType, ref int permission)
        {
            // Opens its own copy of the document and always ends with CloseDocument, so any handle
            // and XMP state from an earlier OpenDocument are gone afterwards and must be reopened.
            // Both outputs are reset to 0 first, so an unencrypted file reports 0 and 0.
            int result = 0;
            protectType = 0;
            permission  = 0;

            // Because PDF does not need to evaluate at open time of a document, you have to open a document first.
            result = this.OpenDocument(OpenType.none);
            if ( result != 0 )
            {
                this.CloseDocument();
                return result;
            }
            try
            {
                if ( PdfDocHandle.isEncrypted() )
                {
                    // The permission only controlled by the password is -1.
                    protectType = -1;
                    // The permission bits come straight from the encryption dictionary; this line
                    // runs only when isEncrypted reports true.
                    permission  = PdfDocHandle.getEncryptionDictionary().getPermissions();
                }
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            this.CloseDocument();

            return result;
        }


        // Entity definition of HRESULT of setting termination
        public static int ERROR_SETMODDATE = unchecked((int)0xA1000001);
        public static int ERROR_SETXMPDATA = unchecked((int)0xA1000002);
        public static int ERROR_SETTRAILERID = unchecked((int)0xA1000003);
        /// <summary>
        /// Update the content of a document.
        /// </summary>
        /// <returns>0:Success.</returns>
        public int SaveDocument()
        {
            // The steps run in order: modification date, then the XMP packet only if a deletion
            // flagged it, then the trailer ID, then save over FilePath. Any failing step returns
            // its error code at once, and exceptions return their HResult. A document with no ID
            // array in its trailer skips the ID step and still saves.
            int result = 0;
            try
            {
                // document information Modification Date.
                if (this.SetModificationDate() != 0)
                {
                    return ERROR_SETMODDATE;
                }

                if ((xmpMetadata != null) && this.isNeedSaveXMP)
                {
                    string savedXmpString = xmpMetadata.GetXMP();
                    // An empty XMP string is not written, and this is not treated as a failure.
                    if ((!string.IsNullOrEmpty(savedXmpString)) && (this.SetMetadataXml(savedXmpString) != 0))
                    {
                        return ERROR_SETXMPDATA;
                    }
                }

                COSArray originalIdArray = null;
                if (this.getPdfIdArray(out originalIdArray) != 0)
                {
                    return ERROR_SETTRAILERID;
                }
                // note:Because IT-Management test sufficiently, Clear processing must not be performed.

                if (originalIdArray != null)
                {
                    COSArray newIdArray = this.makePdfIdArray(originalIdArray);
                    if ( null == newIdArray )
                    {
                        return ERROR_SETTRAILERID;
                    }
                    if ( this.setPdfIdArray(newIdArray) != 0 )
                    {
                        return ERROR_SETTRAILERID;
                    }
                }

                PdfDocHandle.save(FilePath);
            }
            catch (System.Exception er)
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            return result;
        }

        private int SetModificationDate()
        {
            // Starts at -1 so that any exception ends up as a failure; SaveDocument turns a
            // nonzero result into ERROR_SETMODDATE.
            int result = -1;
            try
            {
                Calendar currentDate = java.util.Calendar.getInstance();
                if (currentDate == null)
                {
                    DevLog.WriteErr(DevLog.ModDocCont, "SetModificationDate Calendar Instance is null.");
                    return -1;
                }

                Calendar xmlDate = this.GetXMPMetadataDateCalendar();
                // Keeps the Info modification date strictly later than the XMP metadata date. For
                // example, if the clock reads 10:00:00 and the XMP date is 10:00:05, the value
                // stored is 10:00:06. When the current time is already later, it is used as it is.
                if ((xmlDate != null) && (currentDate.compareTo(xmlDate) <= 0))
                {
                    xmlDate.add(java.util.Calendar.SECOND, 1);
                    currentDate = xmlDate;
                }

                PdfDocInfo.setModificationDate(currentDate);
                result = 0;
            }
            catch (System.Exception er)
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }
             
        /// <summary>
        /// Returns null when there is no XMP packet, no metadata date, or a date that matches none
        /// of the accepted formats; SetModificationDate then just uses the current time.
        /// </summary>
        private Calendar GetXMPMetadataDateCalendar()
        {
            if (this.xmpMetadata == null)
            {
                return null;
            }
            
            string metadataDate = string.Empty;
            if (!this.xmpMetadata.GetMetadataDate(ref metadataDate) )
            {
                return null;
            }

            return xmpMetadataDateToCalendar(metadataDate);
        }

        private Calendar xmpMetadataDateToCalendar(string xmpMetadataDate)
        {
            if (string.IsNullOrEmpty(xmpMetadataDate))
            {
                return null;
            }
            // Removing every colon turns the time and a numeric offset such as +09:00 into HHmmss
            // and +0900, which is the form that the Z pattern of SimpleDateFormat parses.
            string dateString = xmpMetadataDate.Replace(":", "");

            // The patterns are tried in order and the first one that parses wins.
            // SimpleDateFormat.parse(String) only needs the start of the text to match, so the
            // more precise patterns come first; otherwise "yyyy" would accept any string that
            // begins with a year and drop the time.
            string[] dateFormat = { "yyyy-MM-dd'T'HHmmssZ",
                                      "yyyy-MM-dd'T'HHmmss'Z'", 
                                      "yyyy-MM-dd'T'HHmmZ",
                                      "yyyy-MM-dd'T'HHmm'Z'", 
                                      "yyyy-MM-dd'T'HHmmss.SSSZ",
                                      "yyyy-MM-dd'T'HHmmss.SSS'Z'",
                                      "yyyy-MM-dd'T'HHmmss.SSZ",
                                      "yyyy-MM-dd'T'HHmmss.SS'Z'" ,
                                      "yyyy-MM-dd'T'HHmmss.SZ",
                                      "yyyy-MM-dd'T'HHmmss.S'Z'",
                                      "yyyy-MM-dd",
                                      "yyyy-MM",
                                      "yyyy",
                                  };
            
            Calendar result = null;
            foreach (string format in dateFormat)
            {
                try
                {
                    Date tmpCal = new SimpleDateFormat(format).parse(dateString);
                    if (tmpCal != null)
                    {
                        result = java.util.Calendar.getInstance();
                        result.setTime(tmpCal);
                        break;
                    }
                }
                catch
                {
                    // nop.
                }
            }
            return result;
        }

        /// <summary>
        /// A missing ID array comes back as a null originalId with result 0, which tells
        /// SaveDocument to skip the ID update. Only an exception gives a nonzero result.
        /// </summary>
        private int getPdfIdArray(out COSArray originalId)
        {
            int result = 0;
            try
            {
                COSDocument docHandle = PdfDocHandle.getDocument();
                originalId = docHandle.getDocumentID();
            }
            catch (System.Exception er)
            {
                originalId = null;
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }

        /// <summary>
        /// Builds a two-entry ID array: the first entry is copied from the existing ID and the
        /// second is a new 16-byte value. It returns null on any failure, and SaveDocument maps
        /// null to ERROR_SETTRAILERID. Calling getMdInstance here also assigns trailer, which
        /// setPdfIdArray needs.
        /// </summary>
        private COSArray makePdfIdArray(COSArray originalIdArray)
        {
            COSArray newIdarray = new COSArray();

            try
            {
                MessageDigest md;
                this.getMdInstance(out md);
                if (md == null)
                {
                    DevLog.WriteWarn(DevLog.ModDocCont, Properties.Resources.CPDFDOCUMENT_OTHER_12);
                    return null;
                }

                byte[] hashValue = new byte[16];
                hashValue = md.digest();
                // RFCの仕様に基づいて生成されるUUID(名前空間識別子を使用しないver.3)に変換します
                COSString newPdfId = new COSString(this.convertMd5ToUuid3(hashValue));

                // The modified file name is set to the 1st member of a trailer ID array.
                newIdarray.add((COSString)originalIdArray.get(0));
                newIdarray.add(newPdfId);
            }
            catch (System.Exception er)
            {
                newIdarray = null;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return newIdarray;
        }

        /// <summary>
        /// Changes the MD5 digest in place so that it has the UUID version 3 layout: the high
        /// nibble of byte 6 becomes 3 and the top two bits of byte 8 become 10. For example, 0xA7
        /// becomes 0x37 and 0xD5 becomes 0x95. The input must hold at least 9 bytes; an MD5 digest
        /// has 16.
        /// </summary>
        private byte[] convertMd5ToUuid3(byte[] hashValue)
        {
            hashValue[6] &= 0x0f;
            hashValue[6] |= 0x30;
            hashValue[8] &= 0x3f;
            hashValue[8] |= 0x80;

            return hashValue;
        }

        /// <summary>
        /// Writes into the trailer that getMdInstance cached. If trailer is still null, the
        /// exception is caught and its HResult is returned.
        /// </summary>
        private int setPdfIdArray(COSArray newIdArray)
        {
            int result = 0;
            try
            {
                trailer.setItem(COSName.ID, newIdArray);
            }
            catch (System.Exception er)
            {
                newIdArray = null;
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
            return result;
        }

        /// <summary>
        /// Feeds MD5 with these values in order: the text of UnixTime.Now(), the FilePath bytes,
        /// the file length on disk as text, and the ToString of every COSBase value in the Info
        /// dictionary. Characters outside ISO-8859-1 turn into '?' bytes. messageDigest is assigned
        /// before the other steps, so an exception partway through still returns a digest built
        /// from the inputs fed so far.
        /// </summary>
        private void getMdInstance(out MessageDigest messageDigest)
        {
            messageDigest = null;
            try
            {
                messageDigest = MessageDigest.getInstance("MD5");
                Encoding sjisEnc = Encoding.GetEncoding("iso-8859-1");    // Although not only ShiftJIS, in order to maintain it compatible with Acrobat, It is the statement because it is basically with iso-8859-1. 

                // Present date and hour (for decryption -> one_ms_time) [long] -> [character string], and assume that it has converted into [Byte].
                long one_ms_time = UnixTime.Now();
                string one = one_ms_time.ToString("G");
                messageDigest.update(sjisEnc.GetBytes(one));

                // Byte array, and register it as an input using the store filename (STRING!) * as it converted into [Byte].
                messageDigest.update(sjisEnc.GetBytes(this.FilePath));

                // File size (ByteSize) [long] -> [character string], and assume that it has converted into [Byte].
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);
                // This reads the length of the file currently on disk, not the size the document
                // will have after saving.
                long FileSize = fi.Length;
                string strInt64 = FileSize.ToString("G");
                messageDigest.update(sjisEnc.GetBytes(strInt64));

                COSDocument docHandle = this.getCosDocument();
                if (docHandle != null)
                {
                    // Caching the trailer here is what lets setPdfIdArray work later in the same
                    // SaveDocument call.
                    trailer = docHandle.getTrailer();
                    COSDictionary docInfo = (COSDictionary)trailer.getDictionaryObject(COSName.INFO);
                    if (docInfo != null)
                    {
                        java.util.Iterator docInfoValues = docInfo.getValues().iterator();
                        while (docInfoValues.hasNext())
                        {
                            object objValue = docInfoValues.next();
                            if (objValue is COSBase)
                            {
                                messageDigest.update(sjisEnc.GetBytes(objValue.ToString()));
                            }
                        }
                    }
                }
            }
            catch (System.Exception er)
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the handle is missing or the call fails, and
        /// getMdInstance then skips the Info dictionary input.
        /// </summary>
        private COSDocument getCosDocument()
        {
            COSDocument result = null;
            try
            {
                // Because PdfDocHandle.Document. DocumentID; A null error occurs, PdfDocHandle.Document acquires directly and it is made to keep trailer.
                result = PdfDocHandle.getDocument();
            }
            catch ( System.Exception er )
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            return result;
        }


        /// <summary>
        /// Acquires the attribute value of the specified attribute name.
        /// </summary>
        /// <param name="attName">attribute name</param>
        /// <param name="attType">attribute type</param>
        /// <param name="attVal">attribute value</param>
        /// <returns> 0:Success, not 0:Fail.</returns>
        public int GetDocumentAttributeByName( string attName, ref int attType, ref object attVal )
        {
            // Each byte of the UTF-8 form of the name becomes one ISO-8859-1 character before the
            // lookup. For example, "é" (bytes C3 A9) is looked up as "Ã©". This matches how
            // SetDocumentAttribute stores names and is reversed in GetDocumentAttributeByOrder.
            int result = 0;
            string attNameEncode = attName;
            string attValTmp = null;

            // '"' is a required square bracket, and a question mark escape is performed here so that PDFBox may be processed by '?'.
            attNameEncode = Encoding.GetEncoding("iso-8859-1").GetString(Encoding.UTF8.GetBytes(attNameEncode));

            try
            {
                attValTmp = PdfDocInfo.getCustomMetadataValue(attNameEncode);
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            // string is only supported.
            attType = AttributeType.STRING;

            // If attValTmp is NULL, it will be set to attVal, but upper disposition will check return-value of GetDocumentAttributeByName ne 0 and empty processing will be performed.
            attVal = attValTmp;

            return result;
        }

        /// <summary>
        /// Specifies it by order and it acquires attribute value.
        /// </summary>
        /// <param name="order">order</param>
        /// <param name="attName">attribute name</param>
        /// <param name="attType">attribute type</param>
        /// <param name="attVal">attribute value</param>
        /// <returns>0:Success,other;Fail.</returns>
        public int GetDocumentAttributeByOrder(
                                                 int    order,
                                                 ref string attName,
                                                 ref int    attType,
                                                 ref object attVal
                                              )
        {
            // Starts at 1 so that an order past the last key returns 1 and leaves all three
            // outputs untouched. order is a zero-based position in the key iteration; for example,
            // with keys A, B and C, order 1 returns B.
            int result = 1;
            string attNameTmp = string.Empty;
            string attValTmp  = string.Empty;

            try
            {
                java.util.Iterator customMetaKeyIt = PdfDocInfo.getMetadataKeys().iterator();

                int cnt = 0;
                while ( customMetaKeyIt.hasNext() )
                {
                    attNameTmp = ( string )customMetaKeyIt.next();
                    if ( cnt == order )
                    {
                        attValTmp = PdfDocInfo.getCustomMetadataValue(attNameTmp);
                        // "%" Processing of the character is Biri works in .Net strings, and it gets upset, but it is Biri works in conventional processing that could avoid it.
                        attNameTmp = Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-1").GetBytes(attNameTmp));
                        result = 0;
                        break;
                    }
                    cnt++;
                }
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            if ( 0 == result )
            {
                attName = attNameTmp;

                // Because a "attType" side not being set up, it is specified as here.
                attType = AttributeType.STRING;

                // A value equal to this exact two-character literal is returned as an empty
                // string; any other value is returned as it is.
                if ( string.Equals(attValTmp, "þÿ") )
                {
                    attVal = string.Empty;
                }
                else
                {
                    // It is not set up from the first because PdfDocInfo. Since garbled characters are Biri works when you get CustomMetadataValue, it considers it as it is at this time and is made to set up the following Byte arrays.
                    // In this way, calling PdfDocInfo. GetCustomMetadataValue by once using it as StringBuilder and Byte array, it is referred to as garbled [negative is moved], and it sets it after acquiring the original value. (ngencommon needs change)
                    attVal  = attValTmp;
                }
            }

            return result;
        }

        /// <summary>
        /// Set up an attribute.
        /// </summary>
        /// <param name="attName">attribute name</param>
        /// <param name="attType">attribute type</param>
        /// <param name="attVal">attribute value</param>
        /// <returns>0:Success,other;Fail.</returns>
        public int SetDocumentAttribute(
                                          string attName,
                                          int    attType,
                                          object attVal
                                       )
        {
            // Each value is turned into text: INT and DOUBLE use ToString with the current
            // culture, DATE uses yyyy/MM/dd, and BOOL gives "true" or "false". A null value or an
            // unlisted type leaves the text null.
            int result = 0;

            string attNameEncode = attName;
            string attValTmp = null;

            if (attVal != null)
            {
                switch (attType)
                {
                    case AttributeType.INT:
                        attValTmp = ((int)attVal).ToString();
                        break;
                    case AttributeType.STRING:
                    case AttributeType.STRING_CONTENTS:
                        attValTmp = (string)attVal;
                        break;
                    case AttributeType.DATE:
                        attValTmp = ((System.DateTime)attVal).ToString("yyyy'/'MM'/'dd");
                        break;
                    case AttributeType.DOUBLE:
                        attValTmp = attVal.ToString();
                        break;
                    case AttributeType.BOOL:
                        if ((bool)attVal)
                        {
                            attValTmp = "true";
                        }
                        else
                        {
                            attValTmp = "false";
                        }
                        break;
                    default:
                        // nop.
                        break;
                }
            }
            else
            {
                attValTmp = null;
            }

            // Same name encoding as GetDocumentAttributeByName, so that names written here can be
            // read back by either getter.
            attNameEncode = Encoding.GetEncoding("iso-8859-1").GetString(Encoding.UTF8.GetBytes(attNameEncode));

            try
            {
                PdfDocInfo.setCustomMetadataValue(attNameEncode, attValTmp);

                // A null text value also deletes the property of the same name from the XMP
                // packet, using the original name without the encoding. If that deletion cannot be
                // confirmed, the method returns -1.
                if ((attValTmp == null) && (xmpMetadata != null))
                {
                    if (!this.DeleteXMPMetaDataProperty(attName))
                    {
                        result = -1;
                    }
                }
            }
            catch ( System.Exception er )
            {
                result = er.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", er.HResult, er.Message, er.StackTrace));
            }

            return result;
        }

        /// <summary>
        /// Returns true when there is nothing to delete, meaning there is no XMP packet or the
        /// property is absent. After deleting, it reads the property again and sets isNeedSaveXMP
        /// only when the property is really gone; it returns false if the property is still there.
        /// </summary>
        private bool DeleteXMPMetaDataProperty( string keyName )
        {
            if (xmpMetadata == null)
            {
                return true;
            }

            string prop = string.Empty;
            if (!xmpMetadata.GetProperty(keyName, ref prop))
            {
                return true;
            }

            xmpMetadata.DeleteProperty(keyName);

            prop = string.Empty;
            if (!xmpMetadata.GetProperty(keyName, ref prop))
            {
                this.isNeedSaveXMP = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when there is no metadata object or stream, and also on any read
        /// error. GetDocumentInfo treats an empty result as having no XMP. The bytes are decoded as
        /// UTF-8.
        /// </summary>
        private string GetMetadataXml()
        {
            if ( pdMetadata == null )
            {
                return string.Empty;
            }

            string result = string.Empty;
            InputStream xmlInputStream = null;
            try
            {
                COSStream xmlCosStream = pdMetadata.getStream();
                if ( xmlCosStream != null )
                {
                    Byte[] buf = null;
                    xmlInputStream = xmlCosStream.getUnfilteredStream();
                    if ( xmlInputStream != null )
                    {
                        // Reads the whole stream in chunks until its end is reached.
                        ByteArrayOutputStream byteOut = new ByteArrayOutputStream();
                        // The stream is read in 4096-byte chunks until read returns -1, so
                        // metadata of any size is copied completely into byteOut.
                        Byte[] chunk = new Byte[4096];
                        int readLen;
                        while ((readLen = xmlInputStream.read(chunk)) != -1)
                        {
                            byteOut.write(chunk, 0, readLen);
                        }
                        buf = byteOut.toByteArray();
                    }

                    if ( buf != null )
                    {
                        result = System.Text.Encoding.UTF8.GetString(buf);
                    }
                }
            }
            catch
            {
                result = string.Empty;
            }
            finally
            {
                if (xmlInputStream != null)
                {
                    xmlInputStream.close();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when the document has no metadata object, so SaveDocument keeps going without
        /// writing XMP. Returns -1 when no output stream can be created or the write fails, which
        /// SaveDocument reports as ERROR_SETXMPDATA.
        /// </summary>
        private int SetMetadataXml(string xml)
        {
            if (pdMetadata == null)
            {
                return 0;
            }

            int result = -1;
            OutputStream xmlOutputStream = null;
            try
            {
                xmlOutputStream = pdMetadata.createOutputStream();
                if (xmlOutputStream != null)
                {
                    xmlOutputStream.write(Encoding.UTF8.GetBytes(xml));
                    result = 0;
                }
            }
            catch (System.Exception )
            {
                result = -1;
            }
            finally
            {
                // The stream is closed in finally so that the write is completed even when an
                // exception is thrown after the stream was created.
                if ( xmlOutputStream != null )
                {
                    xmlOutputStream.close();
                }
            }
            return result;
        }
    }
}
