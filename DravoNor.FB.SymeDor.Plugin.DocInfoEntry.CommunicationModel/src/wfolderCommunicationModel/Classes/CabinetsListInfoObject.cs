using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Reply of the cabinet list request: {"items":[{"cabinetId":..,"cabinetName":..},..]}.
    /// </summary>
    [DataContract]
    public class CabinetsListInfoObject
    {
        [DataMember]
        public List<CabinetInfoObject> items;
    }

    /// <summary>
    /// One cabinet of the list.
    /// </summary>
    [DataContract]
    public class CabinetInfoObject
    {
        [DataMember]
        public string cabinetId;

        [DataMember]
        public string cabinetName;
    }
}
