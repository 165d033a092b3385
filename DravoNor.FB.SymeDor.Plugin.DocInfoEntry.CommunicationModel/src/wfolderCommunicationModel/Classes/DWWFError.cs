namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// HRESULTs handed to the plug-in for HTTP and client-side errors.
    /// </summary>
    public static class DWWFError
    {
        /// <summary>
        /// Status names looked up by ErrorMessageCreator.GetHttpHRESULTIndex. Index 0 is every
        /// unlisted status, 24 a timeout and 37 a failure with no response; those three are no
        /// status names.
        /// </summary>
        public static readonly string[] HTTP_STATUSCODE = new string[]
        {
            "Other", "BadRequest", "Unauthorized", "PaymentRequired", "Forbidden", "NotFound",
            "MethodNotAllowed", "NotAcceptable", "ProxyAuthenticationRequired", "RequestTimeout",
            "Conflict", "Gone", "LengthRequired", "PreconditionFailed", "RequestEntityTooLarge",
            "RequestUriTooLong", "UnsupportedMediaType", "RequestedRangeNotSatisfiable",
            "ExpectationFailed", "InternalServerError", "NotImplemented", "BadGateway",
            "ServiceUnavailable", "GatewayTimeout", "Timeout", "HttpVersionNotSupported",
            "MultipleChoices", "MovedPermanently", "Redirect", "SeeOther", "NotModified", "UseProxy",
            "TemporaryRedirect", "Continue", "SwitchingProtocols", "NoContent", "PartialContent",
            "ConnectFailure"
        };

        /// <summary>
        /// HRESULT for each entry of HTTP_STATUSCODE.
        /// </summary>
        public static readonly int[] HTTP_HRESULT_INFOS = new int[]
        {
            unchecked((int)0x80082000), // other status
            unchecked((int)0x80082000), // BadRequest
            unchecked((int)0x80082043), // Unauthorized: the token is no longer valid, sign in again
            unchecked((int)0x80082000),
            unchecked((int)0x80082013), // Forbidden: no access
            unchecked((int)0x80070003), // NotFound
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80070041), // ProxyAuthenticationRequired
            unchecked((int)0x800705B4), // RequestTimeout
            unchecked((int)0x80082000), // Conflict
            unchecked((int)0x80070003), // Gone
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000), // InternalServerError
            unchecked((int)0x80082000),
            unchecked((int)0x80070041), // BadGateway
            unchecked((int)0x80082016), // ServiceUnavailable: server busy
            unchecked((int)0x800705B4), // GatewayTimeout
            unchecked((int)0x800705B4), // timeout
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80070041), // UseProxy
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80082000),
            unchecked((int)0x80070041)  // no response: network not reachable
        };

        /// <summary>
        /// HRESULT for each client-side error; the index is shared with ConstData.LOGCODE_LONE.
        /// </summary>
        public static readonly int[] CLIENTERROR_HRESULT_INFOS = new int[]
        {
            unchecked((int)0x80004005), // 0 failure
            unchecked((int)0x80070057), // 1 invalid argument
            unchecked((int)0x8007000E), // 2 out of memory
            unchecked((int)0x800401CD), // 3 invalid object name
            unchecked((int)0x80070052), // 4 temporary file path could not be made
            unchecked((int)0x80070002), // 5 file not found
            unchecked((int)0x80070005), // 6 access denied
            unchecked((int)0x80082002), // 7 no usable cabinet
            unchecked((int)0x80082000), // 8 invalid reply
            unchecked((int)0x800704C7), // 9 cancelled
            unchecked((int)0x800700CE), // 10 path too long
            unchecked((int)0x80070070), // 11 disk full
            unchecked((int)0x80082001), // 12 unexpected folder
            unchecked((int)0x8000FFFF)  // 13 unexpected
        };
    }
}
