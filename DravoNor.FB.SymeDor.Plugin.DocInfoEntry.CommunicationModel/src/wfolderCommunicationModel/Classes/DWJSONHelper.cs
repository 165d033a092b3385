using System;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Reads the top level of a JSON object into a dictionary. String values are unescaped; a
    /// nested object or array is kept as its JSON text, numbers, true, false and null as their
    /// text. Text that is no JSON object leaves the dictionary as it is.
    /// </summary>
    public class DWJSONHelper
    {
        private string text;
        private int pos;

        /// <summary>
        /// Fills dictionary with the names and values of the object in json and returns it.
        /// </summary>
        public JSONDictionary DeserializeObject(string json, JSONDictionary dictionary, JSONEncode encode)
        {
            text = json ?? string.Empty;
            pos = 0;
            try
            {
                if (Next() != '{')
                {
                    return dictionary;
                }
                pos++;
                while (Next() == '"')
                {
                    string key = encode.Decode(ReadString());
                    if (Next() != ':')
                    {
                        break;
                    }
                    pos++;
                    Next();
                    int start = pos;
                    object value;
                    if (text[pos] == '"')
                    {
                        value = encode.Decode(ReadString());
                    }
                    else
                    {
                        SkipValue();
                        value = text.Substring(start, pos - start).Trim();
                    }
                    dictionary[key] = value;
                    if (Next() != ',')
                    {
                        break;
                    }
                    pos++;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Text cut short: what was read so far stays.
            }
            catch (IndexOutOfRangeException)
            {
            }
            return dictionary;
        }

        /// <summary>
        /// Skips white space and returns the character at the position.
        /// </summary>
        private char Next()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
            return pos < text.Length ? text[pos] : '\0';
        }

        /// <summary>
        /// Reads a quoted string at the position and returns its body, escapes untouched.
        /// </summary>
        private string ReadString()
        {
            int start = ++pos;
            while (text[pos] != '"')
            {
                pos += text[pos] == '\\' ? 2 : 1;
            }
            return text.Substring(start, pos++ - start);
        }

        /// <summary>
        /// Moves past a value that is no string: up to the comma or brace that ends it.
        /// </summary>
        private void SkipValue()
        {
            int depth = 0;
            while (pos < text.Length)
            {
                char c = text[pos];
                if (c == '"')
                {
                    ReadString();
                    continue;
                }
                if (c == '{' || c == '[')
                {
                    depth++;
                }
                else if (c == '}' || c == ']')
                {
                    if (depth == 0)
                    {
                        return;
                    }
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    return;
                }
                pos++;
            }
        }
    }
}
