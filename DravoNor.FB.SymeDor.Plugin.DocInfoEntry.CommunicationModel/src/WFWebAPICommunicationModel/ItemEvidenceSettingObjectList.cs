using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    /// <summary>
    /// Reply of the evidence settings request: {"evidenceInformationSettings":[..]}.
    /// </summary>
    [DataContract]
    public class ItemEvidenceSettingObjectList
    {
        [DataMember]
        public List<ItemEvidenceSettingObjectInfo> evidenceInformationSettings;
    }

    /// <summary>
    /// One evidence field: ID, Japanese and English display names and value type.
    /// </summary>
    [DataContract]
    public class ItemEvidenceSettingObjectInfo
    {
        [DataMember]
        public string id;

        [DataMember]
        public string displayNameJa;

        [DataMember]
        public string displayNameEn;

        [DataMember]
        public string type;
    }
}
