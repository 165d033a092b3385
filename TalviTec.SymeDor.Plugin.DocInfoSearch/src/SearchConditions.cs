/*
 * Holds the search conditions and turns them into XML with XmlSerializer. There are three
 * constructors. The parameterless one is for the serializer, one fills in defaults with a given
 * number of attribute slots, and one builds an independent attribute list from an earlier
 * instance.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch {
	using System.Collections.Generic;
	using System.IO;
	using System.Xml.Serialization;

	public class SearchConditions {
		/// <summary>
		/// These are the two values AllOrAny takes.
		/// </summary>
		public const int MatchAll = 0;
		public const int MatchAny = 1;
		/// <summary>
		/// Because of this attribute, TargetFolder is left out of ToXmlString output, and a
		/// deserialized instance keeps it null.
		/// </summary>
		[XmlIgnore()]
		public string TargetFolder { get; set; }
		public bool SearchSubFolder { get; set; }
		public string SpecifyDocumentType { get; set; }
		public bool NotIncludeDocumentType { get; set; }
		public int AllOrAny { get; set; }
		public List<AttributeInfos> SpecifyAttribute { get; set; }
		public bool SearchSymeDorFile { get; set; }
		public bool SearchPdfFile { get; set; }
		public bool SearchOtherFile { get; set; }
		public bool IgnoreUpperLower { get; set; }
		public bool IgnoreHalfDouble { get; set; }
		public bool IgnoreHiraganaKatakana { get; set; }

		/// <summary>
		/// Leaves every property at its type default: null strings and list, false flags, and
		/// AllOrAny 0, which is MatchAll.
		/// </summary>
		public SearchConditions() {
		}

		/// <summary>
		/// Defaults for a fresh search: subfolders included, SymeDor and PDF files searched,
		/// others not, and all three ignore options on. Creates attributeNum empty attribute slots.
		/// </summary>
		public SearchConditions(int attributeNum) {
			this.TargetFolder = string.Empty;
			this.SearchSubFolder = true;
			this.SpecifyDocumentType = string.Empty;
			this.NotIncludeDocumentType = false;
            // The list is filled to attributeNum entries, not just given that capacity. A negative
            // count makes the List constructor throw.
            this.SpecifyAttribute = new List<AttributeInfos>(attributeNum);
			for (int i = 0; i < attributeNum; i++) {
				this.SpecifyAttribute.Add(new AttributeInfos());
			}
            this.AllOrAny = MatchAll;
            this.SearchSymeDorFile = true;
            this.SearchPdfFile = true;
            this.SearchOtherFile = false;
            this.IgnoreUpperLower = true;
            this.IgnoreHalfDouble = true;
            this.IgnoreHiraganaKatakana = true;
		}

		public SearchConditions(SearchConditions previous) {
			this.TargetFolder = previous.TargetFolder;
			this.SearchSubFolder = previous.SearchSubFolder;
			this.SpecifyDocumentType = previous.SpecifyDocumentType;
			this.NotIncludeDocumentType = previous.NotIncludeDocumentType;
			// A new list is built, so adding or removing entries on one instance does not change
			// the other. A null previous.SpecifyAttribute throws here.
			this.SpecifyAttribute = new List<AttributeInfos>();
			foreach (var attributeValue in previous.SpecifyAttribute) {
				this.SpecifyAttribute.Add(new AttributeInfos(attributeValue));
			}
			this.AllOrAny = previous.AllOrAny;
			this.SearchSymeDorFile = previous.SearchSymeDorFile;
			this.SearchPdfFile = previous.SearchPdfFile;
			this.SearchOtherFile = previous.SearchOtherFile;
			this.IgnoreUpperLower = previous.IgnoreUpperLower;
			this.IgnoreHalfDouble = previous.IgnoreHalfDouble;
			this.IgnoreHiraganaKatakana = previous.IgnoreHiraganaKatakana;
		}

		/// <summary>
		/// A StringWriter reports UTF-16, so the XML declaration names utf-16 rather than the file
		/// encoding used elsewhere.
		/// </summary>
		public string ToXmlString() {
			StringWriter xml = new StringWriter();
			XmlSerializer s = new XmlSerializer(typeof(SearchConditions));
			s.Serialize(xml, this);

			return xml.ToString();
		}
	}
}
