/*
 * Wraps a PDF file loaded through PDFBox so the document-info layer can read and write the custom
 * entries of its Info dictionary, its XMP metadata and its encryption permissions. A caller sets
 * the path, calls OpenDocument, then GetDocumentInfo to load the Info dictionary and cache the
 * catalog's XMP stream, then reads or sets attributes, and finally calls SaveDocument, which
 * writes back to the same path. Saving stamps a modification date kept later than the XMP metadata
 * date, rewrites XMP only after a property was removed, and replaces the second trailer ID.
 * Methods report failure as integer codes, mostly an exception's HResult, instead of throwing.
 */
using System;
using System.Linq;
using System.Text;

using System.IO;

using org.apache.pdfbox.pdmodel;
using org.apache.pdfbox.cos;
using java.util;
using java.text;
using org.apache.pdfbox.pdmodel.common;
using java.security;
using java.io;
using TalviTec.SymeDor.Plugin.DocInfoEntry;
using TalviTec.SymeDor.Plugin.DocInfoSearch.Properties;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Implement of IDocument interface
    /// </summary>
    class PdfDocument : IDocument, IDisposable
    {
        // File Path
        public string FilePath { set; get; }
        //Status
        public int Status { set; get; }
        // PDF Document Reference
        public PDDocument PdfDocHandle;
        // PDF Document Information
        public PDDocumentInformation PdfDocInfo;

        /// <summary>
        /// Trailer dictionary of the loaded file; it is assigned only inside getMdInstance, so
        /// setPdfIdArray depends on makePdfIdArray having run first within SaveDocument.
        /// </summary>
        private COSDictionary trailer = null;

        /// <summary>
        /// SaveDocument returns one of these three distinct codes to say which save step failed:
        /// the modification date, the XMP write or the trailer ID update.
        /// </summary>
        public static int ERROR_SETMODDATE = -1593835519;
        public static int ERROR_SETXMPDATA = -1593835518;
        public static int ERROR_SETTRAILERID = -1593835517;


        // Metadata Object
        private PDMetadata pdMetadata = null;

        /// <summary>
        /// Parsed XMP packet; it stays null when the catalog has no metadata stream or the stream
        /// is empty, and every XMP step is skipped in that case.
        /// </summary>
        private XMPMetadata xmpMetadata = null;
        /// <summary>
        /// Set only when a property was really removed from the XMP packet, so SaveDocument writes
        /// XMP back only after a deletion.
        /// </summary>
        private bool isNeedSaveXMP = false;

        /// <summary>
        /// Starts with empty PDFBox objects so the fields are never null before OpenDocument and
        /// GetDocumentInfo replace them; FilePath stays unset here.
        /// </summary>
        public PdfDocument()
        {
            Status = 0;
            PdfDocHandle = new PDDocument();
            PdfDocInfo = new PDDocumentInformation();

            xmpMetadata = null;
            pdMetadata = null;
        }

        /// <summary>
        /// Same empty start as the parameterless constructor, but keeps the path that OpenDocument
        /// loads from and SaveDocument writes to.
        /// </summary>
        public PdfDocument(string argFilePath)
        {
            Status = 0;
            PdfDocHandle = new PDDocument();
            PdfDocInfo = new PDDocumentInformation();

            this.FilePath = argFilePath;
            xmpMetadata = null;
            pdMetadata = null;
        }

        #region IDisposabled func

        // Destructor
        ~PdfDocument()
        {
            // CloseDocument nulls the handle, so the second close inside Dispose(false) returns -1
            // without touching PDFBox again.
            CloseDocument();
            Dispose(false);
        }

        // Flag - Dispose() has been called
        private bool disposed = false;

        /// <summary>
        /// Dispose the Document object
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag keeps repeated Dispose calls from closing twice.
            if (!this.disposed)
            {
                CloseDocument();

                // Flag - Dispose() has been called
                disposed = true;

                // Prevent finalize from being called
                if (disposing)
                {
                    // Only an explicit Dispose suppresses the finalizer; when called from the
                    // finalizer, disposing is false.
                    GC.SuppressFinalize(this);
                }
            }
        }
        #endregion

        /// <summary>
        /// Dispose object
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                Dispose(true);
            }
        }

        /// <summary>
        /// Open Document
        /// </summary>
        /// <param name="accessType">Access mode</param>
        /// <returns>0-Succeed to open</returns>
        public int OpenDocument(int accessType)
        {
            int rc = 0;
            try
            {                               
                // Replaces the empty document made by the constructor with the loaded file; on
                // failure the handle keeps its previous value and the HResult is returned.
                PdfDocHandle = PDDocument.load(FilePath);
               
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }
            return rc;
        }

        /// <summary>
        /// Close Document
        /// </summary>
        /// <returns>0-Succeed to close</returns>
        public int CloseDocument()
        {
            int rc = 0;
            // -1 marks a document that is already closed, because the finally block below clears
            // the handle after every close attempt.
            if (PdfDocHandle == null)
            {
                return -1;
            }

            try
            {
                PdfDocHandle.close();
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }
            finally
            {
                // Cleared even when close throws, so no later call reuses a handle in an unknown
                // state.
                PdfDocHandle = null;
            }

            return rc;
        }

        /// <summary>
        /// Get Document Information
        /// </summary>
        /// <returns>0-Succeed to get</returns>
        public int GetDocumentInfo()
        {
            int rc = 0;

            try
            {
                // Must run before any attribute call, since those read PdfDocInfo, which is
                // otherwise the empty object made by the constructor.
                PdfDocInfo = PdfDocHandle.getDocumentInformation();

                // The metadata stream and the parsed XMP are cached, so repeated calls load them
                // only once per instance and keep any deletions already made.
                if (pdMetadata == null && PdfDocHandle != null)
                {
                    PDDocumentCatalog cat = PdfDocHandle.getDocumentCatalog();
                    if (cat != null)
                    {
                        pdMetadata = cat.getMetadata();
                    }
                }

                if (xmpMetadata == null)
                {
                    string strMetadataXml = GetMetadataXml();
                    // An empty result means no metadata stream or a read failure; xmpMetadata then
                    // stays null and the XMP steps of saving are skipped.
                    if (!string.IsNullOrEmpty(strMetadataXml))
                    {
                        xmpMetadata = new XMPMetadata();
                        xmpMetadata.LoadXMP(strMetadataXml);
                    }
                }

            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }

        /// <summary>
        /// Get Protection Inforamtion
        ///    Only permission for access
        /// </summary>
        /// <param name="protectType">Protection Type</param>
        /// <param name="permission">Permission when open PDF doc</param>
        /// <returns>int</returns>
        public int GetProtectionInformation(ref int protectType, ref int permission)
        {
            int rc = 0;

            // Unencrypted files report 0 for both values; encrypted ones report protectType -1 and
            // the permission bits from the encryption dictionary.
            protectType = 0;
            permission = 0;
            try
            {
                if (PdfDocHandle.isEncrypted())
                {
                    protectType = -1;
                    permission = PdfDocHandle.getEncryptionDictionary().getPermissions();
                }
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }

        /// <summary>
        /// Save document information for the document
        /// </summary>
        /// <returns>0-Succeeded to save document</returns>
        public int SaveDocument()
        {
            int rc = 0;

            try
            {
                
                // The date is set first, so it is part of the Info dictionary values that
                // getMdInstance later hashes into the new file ID.
                if (SetModificationDate() != 0)
                {
                    return ERROR_SETMODDATE;
                }

                // XMP is written back only after a confirmed deletion; other attribute changes
                // touch the Info dictionary alone.
                if (xmpMetadata != null && isNeedSaveXMP)
                {
                    string strMetadataXml = xmpMetadata.GetXMP();
                    if (!string.IsNullOrEmpty(strMetadataXml))
                    {

                        if (SetMetadataXml(strMetadataXml) != 0)
                        {
                            return ERROR_SETXMPDATA;
                        }
                    }
                }

                COSArray originalIdArray = null;
                if (getPdfIdArray(out originalIdArray) != 0)
                {
                    return ERROR_SETTRAILERID;
                }

                // A file with no ID array is saved without one; only an existing ID is renewed.
                if (originalIdArray != null)
                {
                    COSArray newIdArray = makePdfIdArray(originalIdArray);
                    if (newIdArray == null)
                    {
                        return ERROR_SETTRAILERID;
                    }
                    if (setPdfIdArray(newIdArray) != 0)
                    {
                        return ERROR_SETTRAILERID;
                    }
                }

                // Overwrites the file at the same path that was opened.
                PdfDocHandle.save(FilePath);
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }

        /// <summary>
        /// Set Modification Date
        /// </summary>
        /// <returns></returns>
        private int SetModificationDate()
        {
            int rc = -1;

            try
            {
                // Calendar.getInstance gives the current time in the default time zone.
                Calendar cal = Calendar.getInstance();

                if (cal == null)
                {
                    DevLog.WriteErr(DevLog.ModDocCont, "SetModificationDate Calendar Instance is null.");
                    return -1;
                }

                java.util.Calendar newcal = GetXMPMetadataDateCalendar();
                // Keeps the Info modification date strictly later than the XMP date: when XMP says
                // hh:mm:10 and now is hh:mm:05, the stored date becomes hh:mm:11.
                if (newcal != null && cal.compareTo(newcal) <= 0)
                {
                    newcal.add(Calendar.SECOND, 1);
                    cal = newcal;
                }

                PdfDocInfo.setModificationDate(cal);


                rc = 0;
            }
            catch (Exception e)
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }

        /// <summary>
        /// Get pdf id array
        /// </summary>
        /// <param name="originalId">Original Id Array for PDF</param>
        /// <returns></returns>
        private int getPdfIdArray(out COSArray originalId)
        {
            int rc = 0;

            try
            {
                COSDocument cosDoc = PdfDocHandle.getDocument();
                // Null when the trailer has no ID entry; SaveDocument takes that as nothing to
                // renew.
                originalId = cosDoc.getDocumentID();
            }
            catch (Exception e)
            {
                originalId = null;
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }


        /// <summary>
        /// Get Document Attribute number
        /// </summary>
        /// <returns>Attribute Number</returns>
        public int GetDocumentAttributeNumber()
        {
            int rc = 0;

            try
            {
                // Counts only keys outside the nine standard Info names, which matches the
                // numbering used by GetDocumentAttributeByOrder.
                java.util.Iterator ite = PdfDocInfo.getMetadataKeys().iterator();
                while (ite.hasNext())
                {
                    string strName = (string)ite.next();
                    // Keys are stored as UTF-8 bytes held one per character; re-reading them
                    // restores the text, so a stored two-character Ã© comes back as é before the
                    // comparison.
                    strName = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(strName));
                    if (!isStandardAttributeName(strName))
                    {
                        rc++;
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception the HResult is returned in place of a count.
                rc = e.HResult;
            }

            return rc;
        }
        /// <summary>
        /// Get Document Attribute By Name
        /// </summary>
        /// <param name="attName"> Attribute Name</param>
        /// <param name="attType">Attribute Type</param>
        /// <param name="attVal">Attribute Value</param>
        /// <returns>0-Succeed to get </returns>
        public int GetDocumentAttributeByName(string attName, ref int attType, ref object attVal)
        {
            int rc = 0;
            string strName = attName;
            string strVal = null;

            // Reverse of the read conversion: each UTF-8 byte becomes one Latin-1 character, so é
            // is looked up as the two characters Ã©, the form used when it was stored.
            strName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(System.Text.Encoding.UTF8.GetBytes(strName));
            try
            {
                strVal = PdfDocInfo.getCustomMetadataValue(strName);
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            // Every value comes back as a string, because the Info dictionary stores custom
            // entries as text.
            attType = (int)DIEAttrType.StringValue;
            attVal = strVal;

            return rc;
        }
        /// <summary>
        /// Get Document Attribute By Order
        /// </summary>
        /// <param name="order"> Order</param>
        /// <param name="attName">Attribute Name</param>
        /// <param name="attType">Attribute Type</param>
        /// <param name="attVal">Attribute Value</param>
        /// <returns>0-Succeed to get </returns>
        public int GetDocumentAttributeByOrder(int order, ref string attName, ref int attType, ref object attVal)
        {
            int rc = 0;
            string strName = null;
            string strVal = null;
            try
            {
                java.util.Iterator ite = PdfDocInfo.getMetadataKeys().iterator();

                // Order 1 is the first non-standard key in iteration order; standard keys are
                // skipped and do not advance the count.
                int i = 1; // Order is from 1
                while (ite.hasNext())
                {
                    strName = (string)ite.next();
                    // The value is fetched with the raw stored key before that key is converted to
                    // display text.
                    strVal = PdfDocInfo.getCustomMetadataValue(strName);
                    strName = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(strName));
                    if (!isStandardAttributeName(strName))
                    {
                        if (i == order)
                        {
                            break;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            attName = strName;
            attVal = strVal;
            attType = (int)DIEAttrType.StringValue;

            return rc;
        }

        /// <summary>
        /// Case-sensitive match against the nine standard Info dictionary keys, which are kept out
        /// of the custom attribute count and order.
        /// </summary>
        private bool isStandardAttributeName(string name)
        {
            string[] stdAttrNames = {
                                    "CreationDate",
                                    "ModDate",
                                    "Creator",
                                    "Title",
                                    "Subject",
                                    "Author",
                                    "Keywords",
                                    "Producer",
                                    "Trapped",
                                };
            foreach (string attrName in stdAttrNames)
            {
                if (String.Compare(attrName, name) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Set Document Attribute
        /// </summary>
        /// <param name="attName">Attribute Name</param>
        /// <param name="attType">Attribute Type</param>
        /// <param name="attVal">Attribute Value</param>
        /// <returns></returns>
        public int SetDocumentAttribute(string attName, int attType, object attVal)
        {
            int rc = 0;
            string strName = attName;
            string strVal = null;

            // A null value, or an attType that no case matches, leaves strVal null, and that null
            // is handled as a removal below.
            if (attVal != null)
            {
                switch (attType)
                {
                    case (int)DIEAttrType.DateValue:
                        // The slashes are quoted so they are written literally and not replaced by
                        // the culture's date separator.
                        strVal = ((DateTime)attVal).ToString("yyyy'/'MM'/'dd");
                        break;
                    case (int)DIEAttrType.IntegerValue:
                        strVal = ((int)attVal).ToString();
                        break;
                    case (int)DIEAttrType.StringValue:
                    case (int)DIEAttrType.OtherValue:
                        strVal = (string)attVal;
                        break;
                    case (int)DIEAttrType.BooleanValue:
                        if ((bool)attVal)
                        {
                            strVal = "true";
                        }
                        else
                        {
                            strVal = "false";
                        }
                        break;
                    case (int)DIEAttrType.UnknownValue:
                        strVal = attVal.ToString();
                        break;
                }
            }
            else
            {
                strVal = null;
            }
            // Converted to the one-byte-per-character form that the read methods expect.
            strName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(System.Text.Encoding.UTF8.GetBytes(strName));
            try
            {
                PdfDocInfo.setCustomMetadataValue(strName, strVal);

                // delete xmpdata if need
                if (strVal == null)
                {
                    // The XMP lookup uses the name as the caller passed it, not the Latin-1 form
                    // used for the Info dictionary; a failed XMP removal returns -1 even though
                    // the Info change has been made.
                    if ((xmpMetadata != null) && (DeleteXMPMetaDataProperty(attName) != true))
                    {
                        rc = -1;
                    }
                }

            }
            catch (Exception e)
            {
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));

            }

            return rc;
        }

        /// <summary>
        /// Returns true when there is nothing to remove or when the property is confirmed gone
        /// afterwards; it returns false only if the property is still present after DeleteProperty.
        /// </summary>
        private bool DeleteXMPMetaDataProperty(string keyName)
        {
            if (xmpMetadata == null)
            {
                return true;
            }

            string value = string.Empty;
            if (xmpMetadata.GetProperty(keyName, ref value) == false)
            {
                return true;
            }

            xmpMetadata.DeleteProperty(keyName);

            value = string.Empty;
            // Re-reading the property confirms the deletion before the save flag is raised.
            if (xmpMetadata.GetProperty(keyName, ref value) == false)
            {
                // XMP Property Deleted
                isNeedSaveXMP = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the catalog's metadata stream without its filters and decodes it as UTF-8; any
        /// failure yields an empty string instead of an exception.
        /// </summary>
        private string GetMetadataXml()
        {
            if (pdMetadata == null)
            {
                return string.Empty;
            }

            string strMetadataXml = string.Empty;
            java.io.InputStream iStream = null;
            try
            {
                PDStream pdStream = pdMetadata;

                COSStream stream = pdStream.getStream();
                if (stream != null)
                {
                    byte[] bytes = null;
                    iStream = stream.getUnfilteredStream();
                    if (iStream != null)
                    {
                        // The buffer is sized from the bytes the stream reports as available.
                        bytes = new byte[iStream.available()];

                        iStream.read(bytes);
                    }

                    if (bytes != null)
                    {
                        strMetadataXml = System.Text.Encoding.UTF8.GetString(bytes);
                    }
                }
            }
            catch
            {
                strMetadataXml = string.Empty;
            }
            finally
            {
                if (iStream != null)
                    iStream.close();
            }

            return strMetadataXml;
        }

        /// <summary>
        /// Returns 0 when the catalog has no metadata stream, because there is then nothing to
        /// overwrite; otherwise the stream's content is replaced by the UTF-8 bytes of the XML.
        /// </summary>
        private int SetMetadataXml(string xml)
        {
            if (pdMetadata == null)
            {
                return 0;
            }
            int rc = -1;

            java.io.OutputStream oStream = null;
            try
            {
                oStream = pdMetadata.createOutputStream();
                if (oStream != null)
                {
                    oStream.write(System.Text.Encoding.UTF8.GetBytes(xml));
                    rc = 0;
                }

            }
            catch (Exception)
            {
                rc = -1;
            }
            finally
            {
                if (oStream != null)
                    oStream.close();
            }

            return rc;
        }

        /// <summary>
        /// Builds the new two-element ID: the first element is copied from the original array and
        /// the second is a fresh hash, so the first ID stays the same across saves while the second
        /// changes each time.
        /// </summary>
        private COSArray makePdfIdArray(COSArray originalIdArray)
        {
            COSArray newIdArray = new COSArray();

            try
            {
                COSString fileId;

                MessageDigest messageDigest;

                // Also assigns the trailer field that setPdfIdArray writes to.
                getMdInstance(out messageDigest);

                if (messageDigest == null)
                {
                    DevLog.WriteWarn(DevLog.ModDocCont, Resources.PDFDOCUMENT_OTHER_12);
                    return null;
                }

                byte[] data = new byte[16];

                // An MD5 digest is 16 bytes, which is the size of a UUID.
                data = messageDigest.digest();

                fileId = new COSString(convertMd5ToUuid3(data));

                newIdArray.add((COSString)originalIdArray.get(0));
                newIdArray.add(fileId);
            }
            catch (Exception e)
            {
                newIdArray = null;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return newIdArray;
        }


        /// <summary>
        /// Writes the ID entry into the trailer that getMdInstance cached; the change is saved when
        /// SaveDocument calls save.
        /// </summary>
        private int setPdfIdArray(COSArray newIdArray)
        {
            int rc = 0;

            try
            {
                trailer.setItem(COSName.ID, newIdArray);
            }
            catch (Exception e)
            {                
                newIdArray = null;
                rc = e.HResult;
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return rc;
        }

        private java.util.Calendar GetXMPMetadataDateCalendar()
        {
            if (xmpMetadata == null)
            {
                return null;
            }
            string mdate = string.Empty;
            // Returns null when there is no XMP or no metadata date, and SetModificationDate then
            // simply uses the current time.
            if (xmpMetadata.GetMetadataDate(ref mdate) != true)
            {
                return null;
            }

            return xmpMetadataDateToCalendar(mdate);
        }


        /// <summary>
        /// Hashes, in this order, the current Unix time, the path, the file size on disk and the
        /// string form of every Info dictionary value; the time input makes each call produce a
        /// different ID.
        /// </summary>
        private void getMdInstance(out MessageDigest messageDigest)
        {

            messageDigest = null;

            try
            {

                messageDigest = MessageDigest.getInstance("MD5");
                Encoding enc = Encoding.GetEncoding("ISO-8859-1");

                long timeInMilli = UnixTime.Now();

                string now1 = timeInMilli.ToString("G");
                messageDigest.update(enc.GetBytes(now1));

                messageDigest.update(enc.GetBytes(FilePath));

                // The size is read from the file on disk, not from the document in memory.
                FileInfo fileInfo = new FileInfo(FilePath);

                long temp = fileInfo.Length;

                string fileSize = temp.ToString("G");
                messageDigest.update(enc.GetBytes(fileSize));


                COSDocument cosDoc = getCosDocument();
                if (cosDoc != null)
                {
                    trailer = cosDoc.getTrailer();
                    COSDictionary info = (COSDictionary)trailer.getDictionaryObject(COSName.INFO);
                    if (info != null)
                    {
                        java.util.Collection values = info.getValues();
                        java.util.Iterator it = values.iterator();
                        while (it.hasNext())
                        {
                            Object obj = it.next();
                            if (obj is COSBase)
                            {
                                messageDigest.update(enc.GetBytes(((COSBase)obj).toString()));
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }
        }

        /// <summary>
        /// Applies the UUID version 3 layout in place: the high nibble of byte 6 becomes 3 and the
        /// top two bits of byte 8 become binary 10, so 0xFF in both bytes becomes 0x3F and 0xBF.
        /// </summary>
        private byte[] convertMd5ToUuid3(byte[] hashValue)
        {
            hashValue[6] &= (0x0F);
            hashValue[6] |= (3 << 4);

            hashValue[8] &= (0x3F);
            hashValue[8] |= 0x80;

            return hashValue;
        }

        private COSDocument getCosDocument()
        {
            COSDocument cosDoc = null;
            try
            {
                cosDoc = PdfDocHandle.getDocument();

            }
            catch (Exception e)
            {
                DevLog.WriteWarn(DevLog.ModDocCont, string.Format("HResult={0:x8} {1} {2}", e.HResult, e.Message, e.StackTrace));
            }

            return cosDoc;
        }

        /// <summary>
        /// Returns null for an empty input or when no pattern parses.
        /// </summary>
        private java.util.Calendar xmpMetadataDateToCalendar(string xmpMetadataDate)
        {
            if (string.IsNullOrEmpty(xmpMetadataDate))
            {
                return null;
            }

            // Removing every colon turns a time of HH:mm:ss with an offset of +hh:mm into
            // HHmmss+hhmm, the compact forms that the patterns below expect.
            string dateString = xmpMetadataDate.Replace(":", "");
            // Tried in order from the most detailed to the least detailed, and the first pattern
            // that parses wins, so a full timestamp is matched before the date-only, year-month
            // and year-only forms.
            string[] assumeTypes = { "yyyy-MM-dd'T'HHmmssZ",
                                     "yyyy-MM-dd'T'HHmmss'Z'",
                                     "yyyy-MM-dd'T'HHmmZ",
                                     "yyyy-MM-dd'T'HHmm'Z'",
                                     "yyyy-MM-dd'T'HHmmss.SSSZ",
                                     "yyyy-MM-dd'T'HHmmss.SSS'Z'",
                                     "yyyy-MM-dd'T'HHmmss.SSZ",
                                     "yyyy-MM-dd'T'HHmmss.SS'Z'",
                                     "yyyy-MM-dd'T'HHmmss.SZ",
                                     "yyyy-MM-dd'T'HHmmss.S'Z'",
                                     "yyyy-MM-dd",
                                     "yyyy-MM",
                                     "yyyy"};
            java.util.Calendar cal = null;

            foreach (string assumeType in assumeTypes)
            {
                try
                {
                    // A ParseException from a pattern that does not fit is caught below, and the
                    // next pattern is tried.
                    java.util.Date date = new SimpleDateFormat(assumeType).parse(dateString);
                    if (date != null)
                    {
                        cal = java.util.Calendar.getInstance();
                        cal.setTime(date);
                        break;
                    }
                }
                catch
                {

                }
            }

            return cal;
        }


    }
}
