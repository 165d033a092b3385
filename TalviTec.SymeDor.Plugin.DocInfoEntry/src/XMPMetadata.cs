using System;
using System.Collections.Generic;
using System.Xml;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// The XMP packet of a PDF metadata stream. Custom document information entries are mirrored in
    /// XMP as properties of the PDF extension schema (pdfx), with XML-escaped names; the metadata
    /// date is xmp:MetadataDate. A property may be written as an element or as an attribute of
    /// rdf:Description.
    /// </summary>
    public class XMPMetadata : IDisposable
    {
        private const string NsRdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        private const string NsPdfx = "http://ns.adobe.com/pdfx/1.3/";
        private const string NsXmp = "http://ns.adobe.com/xap/1.0/";

        private XmlDocument xmp;

        /// <summary>
        /// Loads an XMP packet.
        /// </summary>
        /// <param name="xml">XMP packet</param>
        /// <returns>true:loaded, false:not XML</returns>
        public bool LoadXMP(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.LoadXml(xml.TrimStart('\uFEFF').TrimEnd('\0'));
                xmp = doc;
                return true;
            }
            catch (XmlException)
            {
                xmp = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the packet as text, or an empty string when nothing is loaded.
        /// </summary>
        public string GetXMP()
        {
            return xmp == null ? string.Empty : xmp.OuterXml;
        }

        /// <summary>
        /// Gets the value of a custom property.
        /// </summary>
        /// <param name="name">property name</param>
        /// <param name="value">property value</param>
        /// <returns>true:found</returns>
        public bool GetProperty(string name, ref string value)
        {
            return getValue(NsPdfx, name, ref value);
        }

        /// <summary>
        /// Removes every occurrence of a custom property.
        /// </summary>
        /// <param name="name">property name</param>
        /// <returns>true:something was removed</returns>
        public bool DeleteProperty(string name)
        {
            List<XmlNode> found = findProperties(NsPdfx, name);
            foreach (XmlNode node in found)
            {
                XmlAttribute attribute = node as XmlAttribute;
                if (attribute != null)
                {
                    attribute.OwnerElement.Attributes.Remove(attribute);
                }
                else
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            return found.Count > 0;
        }

        /// <summary>
        /// Gets xmp:MetadataDate.
        /// </summary>
        /// <param name="date">date text as written, e.g. 2020-01-02T03:04:05+09:00</param>
        /// <returns>true:found and not empty</returns>
        public bool GetMetadataDate(ref string date)
        {
            string value = null;
            if (!getValue(NsXmp, "MetadataDate", ref value) || string.IsNullOrEmpty(value.Trim()))
            {
                return false;
            }
            date = value.Trim();
            return true;
        }

        public void Dispose()
        {
            xmp = null;
        }

        private bool getValue(string ns, string name, ref string value)
        {
            List<XmlNode> found = findProperties(ns, name);
            if (found.Count == 0)
            {
                return false;
            }
            value = found[0].InnerText;
            return true;
        }

        /// <summary>
        /// The elements and attributes of rdf:Description named name in namespace ns.
        /// </summary>
        private List<XmlNode> findProperties(string ns, string name)
        {
            List<XmlNode> found = new List<XmlNode>();
            if (xmp == null)
            {
                return found;
            }
            foreach (XmlElement description in xmp.GetElementsByTagName("Description", NsRdf))
            {
                foreach (XmlAttribute attribute in description.Attributes)
                {
                    if (attribute.NamespaceURI == ns && XmlConvert.DecodeName(attribute.LocalName) == name)
                    {
                        found.Add(attribute);
                    }
                }
                foreach (XmlNode child in description.ChildNodes)
                {
                    if (child is XmlElement && child.NamespaceURI == ns && XmlConvert.DecodeName(child.LocalName) == name)
                    {
                        found.Add(child);
                    }
                }
            }
            return found;
        }
    }
}
