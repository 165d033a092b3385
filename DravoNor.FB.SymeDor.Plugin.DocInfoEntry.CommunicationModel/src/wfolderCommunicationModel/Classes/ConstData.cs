using System.Linq;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Log codes written by the service classes and the node kinds of an object list.
    /// </summary>
    public static class ConstData
    {
        /// <summary>
        /// Debug trace codes, one per traced call (index as used by the callers).
        /// </summary>
        public static readonly string[] LOGCODE_DEBUG = Enumerable.Range(0, 50).Select(i => "DWWF_DEBUG_" + i.ToString("D2")).ToArray();

        /// <summary>
        /// Client-side error codes; the index is shared with DWWFError.CLIENTERROR_HRESULT_INFOS.
        /// </summary>
        public static readonly string[] LOGCODE_LONE = Enumerable.Range(0, 14).Select(i => "DWWF_LONE_" + i.ToString("D2")).ToArray();

        /// <summary>
        /// HTTP error codes; the index is shared with DWWFError.HTTP_STATUSCODE and HTTP_HRESULT_INFOS.
        /// </summary>
        public static readonly string[] LOGCODE_HTTP = Enumerable.Range(0, 38).Select(i => "DWWF_HTTP_" + i.ToString("D2")).ToArray();

        /// <summary>
        /// Kind of a node handed back by GetObjectList (ObjectNode.objectType).
        /// </summary>
        public enum DYNAMIC_STRUCTURE_TYPE
        {
            DEDICATE_CAB = 0,
            PUBLIC_CAB,
            PUBLIC_GROUP_CAB_WITHOUT_FILE,
            PUBLIC_GROUP_CAB_WITH_FILE,
            EFSM_PUBLIC_CAB,
            FOLDER,
            FILE
        }
    }
}
