using System.Collections.Generic;
using System.Linq;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// One JSON object: names and values in the order added. ToString gives compact JSON; a value
    /// that is a JSONDictionary becomes a nested object, anything else a string (null stays null).
    /// </summary>
    public class JSONDictionary : Dictionary<string, object>
    {
        private readonly List<string> order = new List<string>();

        /// <summary>
        /// Adds a name and its value.
        /// </summary>
        public new void Add(string key, object value)
        {
            base.Add(key, value);
            order.Add(key);
        }

        public override string ToString()
        {
            JSONEncode encode = new JSONEncode();
            return "{" + string.Join(",", order.Where(ContainsKey).Select(k => encode.Encode(k) + ":" + ValueText(this[k], encode))) + "}";
        }

        private static string ValueText(object value, JSONEncode encode)
        {
            if (value == null)
            {
                return "null";
            }
            return value is JSONDictionary ? value.ToString() : encode.Encode(value.ToString());
        }
    }

    /// <summary>
    /// The items of a listing reply, one dictionary per item.
    /// </summary>
    public class JSONCollection : List<Dictionary<string, object>>
    {
    }
}
