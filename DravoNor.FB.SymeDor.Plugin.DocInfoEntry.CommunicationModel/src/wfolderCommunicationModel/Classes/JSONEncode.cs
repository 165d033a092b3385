/*
 * Turns text into a quoted JSON string literal, and turns the body of such a literal back into
 * text; Encode and Decode are independent and share no state.
 */
using System.Globalization;
using System.Text;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.wfolderCommunicationModel.Classes
{
    /// <summary>
    /// Quotes and escapes a text as a JSON string, and reads the escapes of one back.
    /// </summary>
    public class JSONEncode
    {
        /// <summary>
        /// The text as a quoted JSON string.
        /// </summary>
        public string Encode(string text)
        {
            StringBuilder sb = new StringBuilder("\"");
            // A null text throws here, since it is enumerated directly.
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // Everything else, including non-ASCII characters, is copied
                            // unchanged.
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.Append('"').ToString();
        }

        /// <summary>
        /// The text of a JSON string body (without its quotes), escapes resolved.
        /// </summary>
        public string Decode(string body)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < body.Length; i++)
            {
                char c = body[i];
                // A backslash that is the last character has nothing to escape and is kept as is.
                if (c != '\\' || i + 1 >= body.Length)
                {
                    sb.Append(c);
                    continue;
                }
                char e = body[++i];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        // Reads exactly the next four characters as hex; fewer than four, or
                        // non-hex characters, make Substring or int.Parse throw.
                        sb.Append((char)int.Parse(body.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        // Skips the four digits; the loop's own increment then moves past the last
                        // one.
                        i += 4;
                        break;
                    // Any other escaped character stands for itself, which covers quote, backslash
                    // and slash.
                    default: sb.Append(e); break;
                }
            }
            return sb.ToString();
        }
    }
}
