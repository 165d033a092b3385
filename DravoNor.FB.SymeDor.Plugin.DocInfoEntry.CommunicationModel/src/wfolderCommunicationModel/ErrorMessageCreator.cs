/*
 * Turns failures from the document web service into log-code strings. The constructor reads a
 * SoapException and builds faultcode as prefix:name from the fault code. It then walks the fault
 * and nested subcode elements in Detail and keeps the value text of the first three subcode levels
 * in three fields. FullErrorCode joins these with spaces, which is the form matched by the keys of
 * GetCommonLogCodeIndex and, with a method name appended, by GetMethodLogCodeIndex; GetLogFullCode
 * joins them with '|'. The static Get...LogCode methods and GetLogCodeByHR build a quoted
 * "method|HEX" pair followed by a code. GetHttpHRESULTIndex picks a position for WebException
 * failures.
 */
using System;
using System.Web.Services.Protocols;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Net;
using DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel
{
    /// <summary>
    /// 	<para>Name : ErrorMessageCreator</para>
    /// 	<para>Tnヲ]P : ]P[WB[bZ[W</para>
    /// 	<para></para>
    /// 	<para>Creation date     : 2013/12/12</para>
    /// </summary>
    /// <remarks>
    /// 	<para>Update history    : yyyy/mm/dd XXXXXXXX</para>
    /// </remarks>
    public class ErrorMessageCreator
    {
        /// <summary>
        /// 	<para>FR[hl</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private string faultcode;

        /// <summary>
        /// 	<para>GV[ヲ(1K)</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private string subcodeLogInfo;

        /// <summary>
        /// 	<para>GV[ヲ(2K)</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private string subsubcodeLogInfo;

        /// <summary>
        /// 	<para>GV[ヲ(3K)</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private string subsubsubcodeLogInfo;

        /// <summary>
        /// 	<para>フGV[ヲ</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private string fullErrorCode;

        /// <summary>
        /// 	<para>ReN^</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        public ErrorMessageCreator(SoapException soapException)
        {
            // V[^
            if (soapException != null)
            {
                // R[hl
                faultcode = GetNamespacePrefix(soapException.Code.Namespace) + ":" + soapException.Code.Name;

                // l
                CreateMessage(soapException);
            }
        }

        /// <summary>
        /// <para>Namespacȅ擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        /// <param name="strNamespace"></param>
        /// <returns></returns>
        public static string GetNamespacePrefix(string strNamespace)
        {
            // Any namespace not listed keeps this empty prefix. In that case the constructor's
            // faultcode starts with a bare colon, for example ":Client".
            string strPrefix = string.Empty;

            // The match is an exact, case-sensitive string comparison, so a trailing slash or a
            // different scheme falls to default. A null namespace also reaches default.
            switch (strNamespace)
            {
                // Example: a code named Client in this namespace gives faultcode "env:Client",
                // which is the first token of many keys in the lookup switches below.
                case "http://schemas.xmlsoap.org/soap/envelope/" :
                    strPrefix = "env";
                    break;
                case "http://www.docvendor.example/2008/03/swpf/fault/subcode" :
                    strPrefix = "swpff";
                    break;
                case "http://www.docvendor.example/2011/03/wfs/dw/fault/subcode" :
                    strPrefix = "dwf";
                    break;
                default:
                    break;
            }

            return strPrefix;
        }


        /// <summary>
        /// 	<para>GV[ǥl</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        public string FullErrorCode()
        {            
            // Each subcode level that was found adds one space and its text. A missing level is
            // skipped, and the levels after it are still appended.
            string subcodeConectLogInfo = string.Empty;
            if (subcodeLogInfo != null)
            {
                // Traced: faultcode "env:Client", subcodeLogInfo "swpff:InvalidOperation" and
                // subsubcodeLogInfo "dwf:NotSupported" give "env:Client swpff:InvalidOperation
                // dwf:NotSupported". That string is the key for which GetCommonLogCodeIndex
                // returns 0.
                subcodeConectLogInfo = subcodeConectLogInfo + " " + subcodeLogInfo;
            }
            if (subsubcodeLogInfo != null)
            {
                subcodeConectLogInfo = subcodeConectLogInfo + " " + subsubcodeLogInfo;
            }
            if (subsubsubcodeLogInfo != null)
            {
                subcodeConectLogInfo = subcodeConectLogInfo + " " + subsubsubcodeLogInfo;
            }

            // If the constructor got null, faultcode is null. Concatenation then treats it as
            // empty, so the result is just the subcode text, or "" when no subcodes were read.
            fullErrorCode = faultcode + subcodeConectLogInfo;

            // The field is overwritten on every call; it only holds the most recent result.
            return fullErrorCode;
        }


        /// <summary>
        /// 	<para>HTTPXe[^X擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        public static int GetHttpHRESULTIndex(WebException webex)
        {
            // A null exception returns 0, which is the same value as a status found at position 0
            // of HTTP_STATUSCODE.
            int httpIndex = 0;

            // V[^`FbN
            if (webex != null)
            {                
                // HTTPXe[^X`FbN
                if (webex.Response != null)
                {
                    // StatusCode.ToString() gives the enum member name, such as "NotFound", not
                    // the number 404, so HTTP_STATUSCODE must hold names in that form. The cast
                    // assumes the response is an HttpWebResponse.
                    httpIndex = GetHttpHRESULTInfo(((HttpWebResponse)webex.Response).StatusCode.ToString());
                }
                else if (webex.Status == WebExceptionStatus.Timeout)
                {
                    // }
                    httpIndex = 24;
                }
                else
                {
                    // ̑
                    httpIndex = 37;
                }
            }

            // Three outcomes are possible: a table position when there is a response, 24 for a
            // timeout with no response, and 37 for any other failure with no response.
            return httpIndex;
        }
        
        
        /// <summary>
        /// <para>HttpLOCode̎擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        /// <param name="strMethodName"></param>
        /// <param name="logCodeIndex"></param>
        /// <returns></returns>
        public static string GetHttpLogCode(string strMethodName, int logCodeIndex)
        {
            // The format provider does not change hexadecimal output; "X2" always yields uppercase
            // digits padded to at least two, so 10 becomes "0A".
            IFormatProvider provider = new CultureInfo("ja-JP");
            
            ///FAULTSTRING + LogCode + SubCode
            string Code = ConstData.LOGCODE_HTTP[logCodeIndex];
                        
            //HRESULT16iŹj
            string HRESULT = DWWFError.HTTP_HRESULT_INFOS[logCodeIndex].ToString("X2", provider);                                  

            //LOGCODE_HTTPتẺo͒lESTէԀ悤ɕԊ҂
            StringBuilder LogCode = new StringBuilder(256);
            // The result has the shape "method|HEX",code. For example, method "login" with HRESULT
            // entry 255 gives "login|FF" in quotes, then a comma and the LOGCODE_HTTP entry. The
            // method name and code are inserted as-is, with no escaping.
            LogCode.Append('"');
            LogCode.Append(strMethodName);//WebAPISessionManager
            LogCode.Append("|");
            LogCode.Append(HRESULT);
            LogCode.Append('"');
            LogCode.Append(",");
            LogCode.Append(Code);
            return LogCode.ToString();
        }

        /// <summary>
        /// <para>hc݂LOCode̎擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        /// <param name="strMethodName"></param>
        /// <param name="logCodeIndex"></param>
        /// <returns></returns>
        public static string GetClientLogCode(string strMethodName, int logCodeIndex)
        {
            ///FAULTSTRING + LogCode + SubCode
            string Code = ConstData.LOGCODE_LONE[logCodeIndex];
            // This is the same format as GetHttpLogCode but reads LOGCODE_LONE and
            // CLIENTERROR_HRESULT_INFOS. logCodeIndex must be a valid position in both arrays, or
            // indexing throws.
            IFormatProvider provider = new CultureInfo("ja-JP");
            //HRESULT16iŹj
            string HRESULT = DWWFError.CLIENTERROR_HRESULT_INFOS[logCodeIndex].ToString("X2", provider);

            //LOGCODE_LONEتẺo͒lESTէԀ悤ɕԊ҂
            StringBuilder LogCode = new StringBuilder(256);
            // The quoted first field keeps the method name and hex value together as one
            // comma-separated field, ahead of the code.
            LogCode.Append('"');
            LogCode.Append(strMethodName);//WebAPISessionManager
            LogCode.Append("|");
            LogCode.Append(HRESULT);
            LogCode.Append('"');
            LogCode.Append(",");
            LogCode.Append(Code);
            return LogCode.ToString();
        }

        /// <summary>
        /// <para>LOG񒆂ɏo͂R[hN</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        protected string GetLogFullCode()
        {
            // This uses the same assembly rules as FullErrorCode, but with '|' in place of spaces
            // and without storing the result. Example:
            // "env:Client|swpff:InvalidOperation|dwf:NotSupported".
            string logConectCode = string.Empty;
            if (subcodeLogInfo != null)
            {
                logConectCode = logConectCode + "|" + subcodeLogInfo;
            }
            if (subsubcodeLogInfo != null)
            {
                logConectCode = logConectCode + "|" + subsubcodeLogInfo;
            }
            if (subsubsubcodeLogInfo != null)
            {
                logConectCode = logConectCode + "|" + subsubsubcodeLogInfo;
            }
            // A null faultcode becomes empty here, so the result can begin with '|'.
            return faultcode + logConectCode;
        }        


        /// <summary>
        /// 	<para>R ̃O̔ԍҔʎq</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        protected static int GetCommonLogCodeIndex(string errorCode, string errMessage)
        {
            // Keys are compared exactly and case-sensitively against the space-separated string
            // from FullErrorCode. A code with extra, fewer or reordered subcodes does not match.
            // -1 signals that no key in this table matched.
            switch(errorCode)
            {
                // This key needs exactly two subcode levels after the fault code; a third level
                // would make the string differ and fall to default.
                case "env:Client swpff:InvalidOperation dwf:NotSupported":
                    // @\i@\̎Ƀ`FbNj
                    return 0;

                // The full authentication chain with dwf:IllegalUser is checked here with no
                // method name. GetMethodLogCodeIndex holds the variants that end in "login".
                case "env:Client swpff:UnauthorizedUser swpff:AuthenticationFailed dwf:IllegalUser":
                    // @F؉^悤ɖȂˁj
                    return 1;

                // Only this case reads errMessage, so a null message throws NullReferenceException
                // only when the code matches this key. The result is 3 if the message contains the
                // resource text and 4 otherwise.
                case "env:Client swpff:InvalidOperation swpff:IllegalOperation dwf:InvalidSession":
                    // 
                    if (errMessage.Contains(WFWebAPICommunicationModel.Properties.resources.FAULTSTRING_LOGCODE_03))
                    {
                        // T[Xf@@"DONT_READ_WFOLDER_TIMEOUT"=true
                        return 3;
                    }
                    else
                    {
                        // T[Xf@@"DONT_READ_WFOLDER_TIMOUT"=false  OR ݒȂ
                        return 4;
                    }

                // The exact match keeps this case apart from the one below: "env:Server
                // swpff:InternalError" alone gives 6, and with " swpff:UnknownFailure" appended it
                // gives 8.
                case "env:Server swpff:InternalError":
                    // 
                    return 6;

                case "env:Server swpff:InternalError swpff:UnknownFailure":
                    // dc
                    return 8;

                // These return values are not consecutive: the table jumps to 83, 95, 96 and 97,
                // which sit among the values that GetMethodLogCodeIndex returns.
                case "env:Server swpff:ServiceTemporarilyUnavailable swpff:ServiceLimit":
                    // ꎞIɗpςsł
                    return 83;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:CabinetCapacityExceeded":
                    // ̊K؉^悤ɖȂKׁj
                    return 95;
                    
                // The InvalidObjectName and TooLongObjectName cases differ only in the last
                // subcode and map to 96 and 97.
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidObjectName":
                    //uObjectNamevvbZ[W
                    return 96;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:TooLongObjectName":
                    //uObjectNamevЂԃbZ[W
                    return 97;

                default:
                    // Any unmatched code, including the empty string, returns -1 rather than a
                    // default index.
                    return -1;
            }
        }

        /// <summary>
        /// 	<para>\bh[`̂̃O̔ԍҔʎq</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        protected static int GetMethodLogCodeIndex(string errorCode, string errMessage)
        {
            // Keys here are a FullErrorCode string followed by one space and a SOAP method name.
            // Traced: "env:Client swpff:InvalidOperation" plus " login" gives "env:Client
            // swpff:InvalidOperation login", which returns 9.
            switch (errorCode)
            {
                // Login authentication faults are told apart by the subcode levels before the
                // method name. Without dwf:InvalidUser the result is 2; with it the result is 5.
                case "env:Client swpff:UnauthorizedUser swpff:AuthenticationFailed login":
                    // @ŔuŃ`FbN
                    return 2;

                case "env:Client swpff:UnauthorizedUser swpff:AuthenticationFailed dwf:InvalidUser login":
                    // @R[h
                    return 5;

                // The same fault code yields different indexes for different methods. For example,
                // "env:Server swpff:InternalError" with getDocumentThumbnail gives 7, while the
                // same code from any unlisted method falls to the default of 6.
                case "env:Server swpff:InternalError getDocumentThumbnail":
                    // T[oIA_ȁj
                    return 7;
                    
                case "env:Client swpff:InvalidOperation login":
                    // @A_ȁj
                    return 9;

                case "env:Client swpff:InvalidOperation swpff:IllegalOperation moveObject":
                    // t@C_NɂȂ݂̏𖳗Cɕt@CԂɍ̂ɂŃ`FbNB
                    return 10;

                case "env:Client swpff:InvalidOperation swpff:IllegalOperation setDocumentLock":
                    // ؍ÍϏw̏`FbN
                    return 11;

                // The PermissionDenied fault maps to 13 from createFolder and to 14 from
                // getDocumentContent; the caller's method name is the only difference.
                case "env:Client swpff:InvalidOperation swpff:IllegalOperation dwf:PermissionDenied createFolder":
                    // ؍K͕s@quL”\Ǘ@
                    return 13;

                case "env:Client swpff:InvalidOperation swpff:IllegalOperation dwf:PermissionDenied getDocumentContent":
                    // ؍K͕s@quLǍ”\Ǘ@
                    return 14;
                    
                case "env:Client swpff:InvalidOperation swpff:IllegalOperation dwf:SearchResultLimitOver searchDocuments":
                    // Œ̍K`FbN
                    return 15;
                
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument createFolder":
                   // ͕sŗp݉
                    return 16;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument setFolderAttributes":
                    // ͕sŃt@CԂɈړ
                    return 17;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument searchDocuments":
                    // ͕ső
                    return 18;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument getObjectList":
                    // ͕sőʗ
                    return 19;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument setDocumentAttributes":
                    // ͕sŃvpeBύX
                    return 20;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument createDocumentWithContent":
                    // Žw̏݁iƂ̓IJj
                    return 21;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidImageType getDocumentThumbnail":
                    // ͕sŃT}l C[WݒԂĂяoꍇ
                    return 22;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidImageType getObjectList":
                    // PCYɂ^Cv傫
                    return 23;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidSearchCondition searchDocuments":
                    // ͕sŗɎw
                    return 24;
                
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidSortOrder searchDocuments":
                    // ͕sŗɎw
                    return 25;
                
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument dwf:InvalidSortOrder getObjectList":
                    // ͕sŗɎw
                    return 26;

                // For the unsupportedDocumentResourceReference chain, each method has its own
                // index, from 27 for getDocumentThumbnail to 32 for deleteDocument.
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference getDocumentThumbnail":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 27;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference getDocumentAttributes":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 28;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference setDocumentAttributes":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 29;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference getDocumentContent":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 30;
                    
                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference createDocumentWithContent":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 31;

                case "env:Client swpff:InvalidOperation swpff:InvalidArgument swpff:unsupportedDocumentResourceReference deleteDocument":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 32;
                
                // These keys begin with "env:Server" even though the next subcode is
                // InvalidOperation, so a Client-coded fault with the same subcodes does not match.
                case "env:Server swpff:InvalidOperation swpff:OutOfBounds searchDocuments":
                    // ͕sŗ擾R[hFYĂȂꍇ
                    return 33;
                    
                case "env:Server swpff:InvalidOperation swpff:OutOfBounds getObjectList":
                    // ͕sőʗ擾R[hFYĂȂꍇ
                    return 34; 

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch getDrawerAttribute":
                    // CheckRepositorẙmF
                    return 35;

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch getFolderAttribute":
                    // CheckFolder̊mF
                    return 36;
                    
                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch setFolderAttributes":
                    // CheckFolderNéqmF
                    return 37;

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch getDrawerPermission":
                    // GetDrawerPermission
                    return 38;

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch deleteFolder":
                    // CheckFolderNéqmF
                    return 39;

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch setDocumentLock":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 40;

                case "env:Client swpff:InvalidOperation swpff:ResourceTypeMismatch getDocumentPreviewImage":
                    // CheckDocumentDownloc_Availableۂ̊mF
                    return 41;
                    
                // The NoSuchResource keys use a single subcode level, so a NoSuchResource fault
                // with a further level matches only the ResourceTypeMismatch keys further down.
                case "env:Server swpff:NoSuchResource login":
                    // RreBɑ݂ȂȂ
                    return 42;
                
                case "env:Server swpff:NoSuchResource createFolder":
                    // t@C_݂Ȃ
                    return 43;
                    
                case "env:Server swpff:NoSuchResource getDrawerAttribute":
                    // Repository݂Ȃ
                    return 44;
                    
                case "env:Server swpff:NoSuchResource getFolderAttribute":
                    // ObChoʂFolder݂Ȃ
                    return 45;
                    
                case "env:Server swpff:NoSuchResource setFolderAttributes":
                    // OpContextw̃t@C_݂Ȃ
                    return 46;

                case "env:Server swpff:NoSuchResource getDrawerPermission":
                    // Repository̎iқKꂽ
                    return 47;

                case "env:Server swpff:NoSuchResource getDocumentThumbnail":
                    // T}l C[WƂĕۻEʃf[^ 񂪑݂Ȃ
                    return 48;

                case "env:Server swpff:NoSuchResource searchDocuments":
                    // scopeIDɎwtH_RepositorẙCɑ݂Ȃ
                    return 49;

                case "env:Server swpff:NoSuchResource deleteFolder":
                    // OpContextw̃t@C_݂Ȃ
                    return 50;

                // The errMessage text picks between two indexes for the same code: 51 when the
                // message contains the resource text and 52 otherwise. errMessage must not be null
                // when this key matches.
                case "env:Server swpff:NoSuchResource moveObject":
                    // ϓOft@C_Lȃ
                    if (errMessage.Contains(WFWebAPICommunicationModel.Properties.resources.FAULTSTRING_LOGCODE_51))
                    {
                        //VT@C_Lȃꍇ
                        return 51;
                    }
                    else
                    {
                        //VT@C_ʃt@C_̃JgXg܂͑OTowFsizfileExists.lmt਑ȏꍇ
                        return 52;
                    }

                case "env:Server swpff:NoSuchResource getObjectList":
                    // objectIDɎwtH_RepositorẙCɑ݂Ȃ
                    return 53;

                case "env:Server swpff:NoSuchResource setDocumentLock":
                    // ؍quL”\ȁ
                    return 54;

                case "env:Server swpff:NoSuchResource getDocumentPreviewImage":
                    // T}l C[WƂĕۻEʃf[^ 񂪑݂Ȃ
                    return 55;

                case "env:Server swpff:NoSuchResource getDocumentAttributes":
                    // ؍KطƂȂ³AISbgȃvpe݂Ȃ
                    return 56;

                case "env:Server swpff:NoSuchResource setDocumentAttributes":
                    // OpContextw y documentIDʒuw͈͊O
                    return 57;

                case "env:Server swpff:NoSuchResource getDocumentContent":
                    // ؍KطƂȂ³AISbgȃvpe݂Ȃ
                    return 58;

                case "env:Server swpff:NoSuchResource createDocumentWithContent":
                    // Žw̐e t@C_[gt@C_NɎ݂Ȃ
                    return 59;

                case "env:Server swpff:NoSuchResource deleteDocument":
                    // OpContextw y documentIDʒuw͈͊O
                    return 60;

                // Here NoSuchResource is followed by ResourceTypeMismatch as a second subcode
                // level. This is a different key from the single-level NoSuchResource cases above.
                case "env:Server swpff:NoSuchResource swpff:ResourceTypeMismatch getDocumentThumbnail":
                    //ۂIDQ
                    return 61;

                case "env:Server swpff:NoSuchResource swpff:ResourceTypeMismatch getDocumentAttributes":
                    //CheckDocumentDownloc_Availableۂ̊mF
                    return 62;

                case "env:Server swpff:NoSuchResource swpff:ResourceTypeMismatch createDocumentWithContent":
                    // Ƃ̐e f@C_̂PQO݂܂͒OɋIDRT
                    return 63;
                
                case "env:Server swpff:NoSuchResource swpff:ResourceTypeMismatch deleteDocument":
                    //CheckDocumentDownloc_Availableۂ̊mF
                    return 64;

                case "env:Server swpff:NotSupported swpff:NoSuchAttribute setDocumentAttributes":
                    // ߖvpeBwԂɑ݂Ȃvpeۑł邱
                    return 65;
                
                case "env:Server swpff:NotSupported swpff:NoSuchAttribute createDocumentWithContent":
                    // ߖvpeBwԂɑ݂Ȃvpeۑł邱
                    return 66;

                // T[Xf@
                case "env:Server swpff:ResourceAlreadyExists dwf:DocumentExists createDocumentWithContent":
                    // 104 xꎞIɎ݂R[h
                    return 67;

                case "env:Server swpff:ResourceAlreadyExists dwf:FolderExists createFolder":
                    // t@C_݂̃R[h
                    return 68;

                case "env:Server swpff:ResourceAlreadyExists dwf:FolderExists setFolderAttributes":
                    // 104 xꎞIɎ݂R[h
                    return 69;
                    
                case "env:Server swpff:ResourceAlreadyExists dwf:ObjectExists moveObject":
                    // t@C_OɓtH_̎qɎw薼t@C_݂Ƃ
                    return 70;

                // Thumbnail and preview requests with the same ImageDataAccessNotSupported chain
                // map to 71 and 72.
                case "env:Server swpff:ResourceIllegalState swpff:ResourceEmpty dwf:ImageDataAccessNotSupported getDocumentThumbnail":
                   //UCoC  OWEB T[Xf@C[W[hȂUCoCl
                    return 71;

                case "env:Server swpff:ResourceIllegalState swpff:ResourceEmpty dwf:ImageDataAccessNotSupported getDocumentPreviewImage":
                   //UCoC  OWEB T[Xf@C[W[hȂUCoCl
                    return 72;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:ContractCapacityExceeded createDocumentWithContent":
                    // ߖvpeBwԂɑ݂Ȃvpeۑł邱
                    return 73;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:ContractCapacityExceeded moveObject":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 74;

                // The capacity faults are split by both the third subcode
                // (ContractCapacityExceeded, TooManyObjectsInFolder, TooManyObjectsInRepository)
                // and the method, covering indexes 73 to 79.
                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:TooManyObjectsInFolder moveObject":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 75;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:TooManyObjectsInFolder createDocumentWithContent":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 76;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:TooManyObjectsInFolder createFolder":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 77;

                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:TooManyObjectsInRepository createFolder":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 78;
                    
                case "env:Server swpff:ResourceLimitExceeded swpff:DeficientSystemResource dwf:TooManyObjectsInRepository createDocumentWithContent":
                    // X[~IO ̗YꍇkHQ̎q1000łݒ肳ꂽꍇ
                    return 79;
                    
                case "env:Server swpff:ResourceLocked swpff:LockedByOtherUser setDocumentAttributes":
                    // @ԂɂëyԂ
                    return 80;

                case "env:Server swpff:ResourceLocked swpff:LockedByOtherUser deleteDocument":
                    // @ԂɂëyԂ
                    return 81;

                case "env:Server swpff:ResourceLocked swpff:LockedByOtherUser setDocumentLock":
                    // @ԂɂëyԂ
                    return 82;

                // The UnauthorizedUser/IllegalOperation/PermissionDenied chain gets one index per
                // method, from 84 to 94. It is a different key from the
                // InvalidOperation/IllegalOperation/PermissionDenied chain handled at 13 and 14.
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied getDrawerAttribute":
                    // {TldʐFؕsوҋ
                    return 84;

                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied getFolderAttribute":
                    // {TldʐFؕsوҋ
                    return 85;

                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied setFolderAttributes":
                    // {TldʐFؕsوҋ
                    return 86;
                    
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied getDocumentThumbnail":
                    // {TldʐFؕsوҋ
                    return 87;
                    
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied deleteFolder":
                    // {TldʐFؕsوҋ
                    return 88;
                    
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied moveObject":
                    // {TldʐFؕsوҋ
                    return 89;
                    
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied setDocumentLock":
                    // {TldʐFؕsوҋ
                    return 90;
                    
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied getDocumentPreviewImage":
                    // {TldʐFؕsوҋ
                    return 91;

                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied setDocumentAttributes":
                    // {TldʐFؕsوҋ
                    return 92;

                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied deleteDocument":
                    // {TldʐFؕsوҋ
                    return 93;
                
                case "env:Client swpff:UnauthorizedUser swpff:IllegalOperation dwf:PermissionDenied getObjectList":
                    // {TldʐFؕsوҋ
                    return 94;

                // This case returns 107, outside the 2 to 100 range the other cases here use.
                case "env:Client swpff:InvalidOperation swpff:IllegalOperation dwf:CannotMoveObjectAcrosentsGuardedPublicDrawer moveObject":
                    // {TldH_[hH_RreBgȂteiORԂɑ݂Ȃj̑mɂt@C_Ԃ܂Łicut(ORn)/paste(nO1jāj͂Ȃ̂ŃG[ƂȂ
                    return 107;
                
                case "env:Server swpff:NoSuchResource swpff:ResourceTypeMismatch moveObject":
                    // This case picks between 98 and 99 based on whether errMessage contains the
                    // resource text. errMessage must not be null when this key matches.
                    if (errMessage.Contains(WFWebAPICommunicationModel.Properties.resources.FAULTSTRING_LOGCODE_99))
                    {
                        //FT[o[f@oŐݒԂĂϓO\[X[g̃t@C_YꍇVƐݒԂȂꍇ
                        return 98;
                    }
                    else
                    {
                        //FT[o[f@oŐݒԂĂGTPtH_ɓꍇ
                        return 99;
                    }

                case "env:Client swpff:UnauthorizedUser swpff:AuthenticationFailed dwf:InvalidClientType login":
                    // GͲݲԂ̃N[Cgݒ
                    return 100;

                // An unmatched key returns 6, not -1. This is the same value the common table
                // gives for "env:Server swpff:InternalError".
                default:
                    return 6;
            }
        }


        /// <summary>
        /// <para>hcݕϊΉƂȂR[h擾</para>
        /// </summary>
        /// <remarks>
        /// 	<para>傫Ȃ͂܂ŁAݒϓG\\voCW̍쐬܂Łj</para>
        /// </remarks>
        private static int GetHttpHRESULTInfo(string statusCode)
        {
            // If no entry matches, the result stays 0, the same as a match at position 0.
            int HttpCodeIndex = 0;
            // A linear scan where the first equal entry wins. Equals is ordinal and
            // case-sensitive, so "notfound" would not match "NotFound".
            for (int i = 0; i < DWWFError.HTTP_STATUSCODE.Length; i++)
            {
                if (DWWFError.HTTP_STATUSCODE[i].Equals(statusCode))
                {
                    HttpCodeIndex = i;
                    break;
                }
            }
            return HttpCodeIndex;
        }

        /// <summary>
        /// 	<para>TtH[XOE</para>
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private void CreateMessage(SoapException soapException)
        {
            // Any exception while reading the detail is swallowed. Whatever subcode fields were
            // set before the failure keep their values, and the rest stay null.
            try
            {
                // detail ̒qmF
                XmlNode detail = soapException.Detail;
                // null`FbN
                if (detail == null)
                {
                    // With no detail element, all three subcode fields stay null. FullErrorCode
                    // then returns only faultcode.
                    return;
                }

                // Only direct children of detail are examined, and only by local name, so the
                // namespace of "fault" is ignored. If there are several fault nodes, the later
                // ones overwrite values the earlier ones set.
                foreach (XmlNode node in detail.ChildNodes)
                {
                    // fault m[hH
                    if (node.LocalName.Equals("fault"))
                    {
                        // Each fault node starts the subcode walk at depth 1.
                        ExtractFault(node); // 񉻂
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
            return;
        }

        /// <summary>
        /// [@[hڍׂo͂
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private void ExtractFault(XmlNode fault)
        {
            // Only direct children named "subcode" are followed; other elements under fault are
            // ignored.
            foreach (XmlNode childNode in fault.ChildNodes)
            {
                // subcode m[hH
                if (childNode.LocalName.Equals("subcode"))
                {
                    // subcode m[hH
                    ExtractSubcode(1, childNode); // 񉻂
                }
            }
        }

        /// <summary>
        /// [@[hڍׂo͂
        /// </summary>
        /// <remarks>
        /// 	<para>Update history</para>
        /// </remarks>
        private void ExtractSubcode(int depth, XmlNode subcode)
        {
            // Each nesting level raises depth by one. Values at depth 4 or deeper are read but
            // stored nowhere. If one level has several value nodes, the last one wins.
            foreach (XmlNode childNode in subcode.ChildNodes)
            {
                // subcode m[hH
                if (childNode.LocalName.Equals("subcode"))
                {
                    // Example: fault/subcode/value "A" with fault/subcode/subcode/value "B" sets
                    // subcodeLogInfo to "A" and subsubcodeLogInfo to "B". subsubsubcodeLogInfo
                    // stays null.
                    ExtractSubcode(depth + 1, childNode); // 񉻂
                }
                // value m[hH
                else if (childNode.LocalName.Equals("value"))
                {
                    if (depth.Equals(1))
                    {
                        // InnerText joins all descendant text, so a value element with markup
                        // inside still gives one flat string.
                        subcodeLogInfo = childNode.InnerText;
                    }
                    if (depth.Equals(2))
                    {
                        subsubcodeLogInfo = childNode.InnerText;
                    }
                    if (depth.Equals(3))
                    {
                        subsubsubcodeLogInfo = childNode.InnerText;
                    }
                }
            }
        }            





        /// <summary>
        /// Builds a log code from the given method name, log code and HRESULT.
        /// </summary>
        /// <param name="strMethodName"></param>
        /// <param name="strLogCode"></param>
        /// <param name="hr"></param>
        /// <returns></returns>
        public static string GetLogCodeByHR(string strMethodName, string strLogCode, int hr)
        {
            // The format provider does not affect the hex digits; "X2" still gives uppercase
            // digits padded to two.
            IFormatProvider provider = new CultureInfo("ja-JP");

            ///FAULTSTRING + LogCode + SubCode
            string Code = strLogCode;

            //HRESULT16iŹj
            string HRESULT = hr.ToString("X2", provider);

            //LOGCODE_LONEتẺo͒lESTէԀ悤ɕԊ҂
            StringBuilder LogCode = new StringBuilder(256);
            // The output shape matches GetHttpLogCode and GetClientLogCode, but the code and
            // HRESULT come from the caller instead of table positions. For example, ("login", "X",
            // 10) gives "login|0A" in quotes, then a comma, then X.
            LogCode.Append('"');
            LogCode.Append(strMethodName);//WebAPISessionManager
            LogCode.Append("|");
            LogCode.Append(HRESULT);
            LogCode.Append('"');
            LogCode.Append(",");
            LogCode.Append(Code);
            return LogCode.ToString();
        }
    }
}
