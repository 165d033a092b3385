using System;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel
{
    /// <summary>
    /// Maps property names of the service's replies to WFObjectPropertyName and back.
    /// </summary>
    public static class WFPropertyManager
    {
        /// <summary>
        /// Name of a property as the service spells it.
        /// </summary>
        public static string GetPropertyName(WFObjectPropertyName name)
        {
            return name.ToString();
        }

        /// <summary>
        /// Property for a name; an unknown name gives unkown.
        /// </summary>
        public static WFObjectPropertyName GetPropertyEnumValue(string name)
        {
            WFObjectPropertyName value;
            if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, false, out value) && Enum.IsDefined(typeof(WFObjectPropertyName), value))
            {
                return value;
            }
            return WFObjectPropertyName.unkown;
        }
    }
}
