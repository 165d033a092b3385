/*
 * Three plain enums: WebApiIF numbers operations from WEBAPI_UNKNOWN = 0 upward in declaration
 * order, so WEBAPI_GETUSERINFO (3) and WEBAPI_GET_USER_INFO (21) are distinct values and inserting
 * a member renumbers those after it. WFPermisssion and DuplicationMode set 0 to 2 explicitly.
 */
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    public enum WebApiIF
    {
        WEBAPI_UNKNOWN = 0,
        WEBAPI_LOGIN,
        WEBAPI_LOGOUT,
        WEBAPI_GETUSERINFO,
        WEBAPI_GETOBJLIST,
        WEBAPI_GETATTR,
        WEBAPI_GETPERMISSION,
        WEBAPI_DOWNLOAD,
        WEBAPI_UPLOAD,
        WEBAPI_CREATEFOLDER,
        WEBAPI_RENAME,
        WEBAPI_MOVE,
        WEBAPI_DELETE,
        WEBAPI_GETHISTORY,
        WEBAPI_SEARCH,
        WEBAPI_LOCK,
        WEBAPI_UNLOCK,
        WEBAPI_SHARE,
        WEBAPI_GET_ADDRESSES,
        WEBAPI_ADD_ADDRESS,
        WEBAPI_DELETE_ADDRESS,
        WEBAPI_GET_USER_INFO,
        WEBAPI_GET_TEMPORARY_DOCUMENT_ID,
        WEBAPI_UPLOAD_RESERVED,
        WEBAPI_GET_EFSMFILEEVIDENCEINFO,
        WEBAPI_SET_EFSMFILEEVIDENCEINFO,
        WEBAPI_GET_EFSMFILEEVIDENCESETTINGINFO
    };

    public enum WFPermisssion
    {
        write = 0,
        readOnly = 1,
        unknown = 2
    };

    public enum DuplicationMode
    {
        overwrite = 0,
        rename = 1,
        error = 2
    };
}
