// Stand-in for the SymeDor Desk document files (.xdw, .xbd, .xct): a plain text format of this
// stand-in's own, not the desk's. One UTF-8 file, fields separated by tabs, one record a line:
//   SYMEDOR-DESK-DOCUMENT <tab> 1 <tab> <kind: xdw, xbd or xct>
//   protect <tab> <protection type, 0 = none> <tab> <permission, -1 = none>
//   attr <tab> <type> <tab> <name> <tab> <value>
//   page <tab> <image format> <tab> <width px> <tab> <height px> <tab> <dpi x> <tab> <dpi y>
//        <tab> <depth> <tab> <color 0/1> <tab> <image bytes, base64> <tab> <page text>
// Attribute types: 0 integer, 1 string, 2 date (yyyy-MM-dd), 3 bool (true/false), 4 untyped text,
// 5 list text. Names, values and page text escape \, tab, CR and LF with a backslash.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace DravoNor.FB.SymeDor.Toolkit
{
    /// <summary>One document attribute: name, type and typed value.</summary>
    internal class DeskAttribute
    {
        public string Name;
        public int Type;
        public object Value;
    }

    /// <summary>One page: its image (may be empty) and its text layer.</summary>
    internal class DeskPage
    {
        public string ImageFormat = "";
        public byte[] Image = new byte[0];
        public int Width, Height, DpiX, DpiY, Depth, Color;
        public string Text = "";
    }

    /// <summary>A document held in memory, read from and written to the stand-in's file format.</summary>
    internal class DeskDocument
    {
        private const string Magic = "SYMEDOR-DESK-DOCUMENT";

        public string Kind = "xdw";
        public int ProtectType;
        public int Permission = -1;
        public readonly List<DeskAttribute> Attributes = new List<DeskAttribute>();
        public readonly List<DeskPage> Pages = new List<DeskPage>();

        /// <summary>Reads a document; throws FormatException when the file is not one.</summary>
        public static DeskDocument Load(string path)
        {
            string[] lines = File.ReadAllText(path, Encoding.UTF8).Split('\n');
            string[] head = lines[0].Split('\t');
            if (head.Length < 3 || head[0] != Magic || head[1] != "1")
            {
                throw new FormatException(path);
            }
            DeskDocument doc = new DeskDocument { Kind = head[2] };
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                {
                    continue;
                }
                string[] f = lines[i].Split('\t');
                switch (f[0])
                {
                    case "protect":
                        doc.ProtectType = Int(f[1]);
                        doc.Permission = Int(f[2]);
                        break;
                    case "attr":
                        int type = Int(f[1]);
                        doc.Attributes.Add(new DeskAttribute { Type = type, Name = Unescape(f[2]), Value = ParseValue(type, Unescape(f[3])) });
                        break;
                    case "page":
                        doc.Pages.Add(new DeskPage
                        {
                            ImageFormat = f[1], Width = Int(f[2]), Height = Int(f[3]), DpiX = Int(f[4]), DpiY = Int(f[5]),
                            Depth = Int(f[6]), Color = Int(f[7]), Image = Convert.FromBase64String(f[8]), Text = Unescape(f[9])
                        });
                        break;
                    default:
                        throw new FormatException(lines[i]);
                }
            }
            return doc;
        }

        /// <summary>Writes the document to a temporary file beside the target, then moves it in place.</summary>
        public void Save(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Magic).Append("\t1\t").Append(Kind).Append('\n');
            sb.AppendFormat(CultureInfo.InvariantCulture, "protect\t{0}\t{1}\n", ProtectType, Permission);
            foreach (DeskAttribute a in Attributes)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "attr\t{0}\t{1}\t{2}\n", a.Type, Escape(a.Name), Escape(FormatValue(a.Type, a.Value)));
            }
            foreach (DeskPage p in Pages)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "page\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\n",
                    p.ImageFormat, p.Width, p.Height, p.DpiX, p.DpiY, p.Depth, p.Color, Convert.ToBase64String(p.Image), Escape(p.Text));
            }
            string temp = path + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temp, path);
        }

        public DeskAttribute Find(string name)
        {
            return Attributes.Find(a => a.Name == name);
        }

        /// <summary>Converts a value to the attribute type; throws when it does not convert.</summary>
        public static object ToType(int type, object value)
        {
            switch (type)
            {
                case 0: return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case 2: return Convert.ToDateTime(value, CultureInfo.InvariantCulture).Date;
                case 3: return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                case 1:
                case 4:
                case 5: return Convert.ToString(value, CultureInfo.InvariantCulture);
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        private static object ParseValue(int type, string text)
        {
            return type == 2 ? DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture) : ToType(type, text);
        }

        private static string FormatValue(int type, object value)
        {
            if (type == 2)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return type == 3 ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static int Int(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
            }
            return sb.ToString();
        }
    }
}
