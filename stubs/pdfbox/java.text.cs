// Stand-in for java.text.SimpleDateFormat of the Java runtime compiled for .NET: parse only, for the
// pattern letters y M d H m s S and Z (RFC 822 offset) and quoted literals. As in Java, parsing is
// lenient, reads from the start of the text and ignores what follows the pattern, abutting numeric
// fields take their pattern width, and a time without a zone is in the local time zone.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace java.text
{
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }

    public class SimpleDateFormat
    {
        private readonly Regex regex;
        private readonly List<char> fields = new List<char>();

        public SimpleDateFormat(string pattern)
        {
            StringBuilder sb = new StringBuilder("^");
            int i = 0;
            while (i < pattern.Length)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    int end = pattern.IndexOf('\'', i + 1);
                    sb.Append(Regex.Escape(pattern.Substring(i + 1, end - i - 1)));
                    i = end + 1;
                }
                else if ("yMdHmsSZ".IndexOf(c) >= 0)
                {
                    int n = 1;
                    while (i + n < pattern.Length && pattern[i + n] == c)
                    {
                        n++;
                    }
                    i += n;
                    bool abutting = i < pattern.Length && "yMdHmsS".IndexOf(pattern[i]) >= 0;
                    sb.Append(c == 'Z' ? "([+-]\\d{4})" : abutting ? "(\\d{" + n + "})" : "(\\d+)");
                    fields.Add(c);
                }
                else if (char.IsLetter(c))
                {
                    throw new ArgumentException("Unsupported pattern letter " + c);
                }
                else
                {
                    sb.Append(Regex.Escape(c.ToString()));
                    i++;
                }
            }
            regex = new Regex(sb.ToString(), RegexOptions.CultureInvariant);
        }

        public java.util.Date parse(string source)
        {
            Match m = regex.Match(source);
            if (!m.Success)
            {
                throw new ParseException("Unparseable date: \"" + source + "\"");
            }
            int[] v = { 1970, 1, 1, 0, 0, 0, 0 };
            TimeSpan? offset = null;
            for (int f = 0; f < fields.Count; f++)
            {
                string g = m.Groups[f + 1].Value;
                if (fields[f] == 'Z')
                {
                    int z = int.Parse(g.Substring(1));
                    offset = new TimeSpan(z / 100, z % 100, 0);
                    if (g[0] == '-')
                    {
                        offset = offset.Value.Negate();
                    }
                }
                else
                {
                    v["yMdHmsS".IndexOf(fields[f])] = int.Parse(g);
                }
            }
            // Lenient: out-of-range values roll over into the next larger field.
            DateTime t = new DateTime(v[0], 1, 1).AddMonths(v[1] - 1).AddDays(v[2] - 1)
                .AddHours(v[3]).AddMinutes(v[4]).AddSeconds(v[5]).AddMilliseconds(v[6]);
            DateTime utc = offset.HasValue
                ? DateTime.SpecifyKind(t - offset.Value, DateTimeKind.Utc)
                : DateTime.SpecifyKind(t, DateTimeKind.Local).ToUniversalTime();
            return new java.util.Date((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
        }
    }
}
