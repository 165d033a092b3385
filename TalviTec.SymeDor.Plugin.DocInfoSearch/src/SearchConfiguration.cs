/*
 * Groups the search conditions, the display and output column settings, and the output character
 * code. It loads and saves them as XML through CustomXmlSerializer.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch {
	using System.Collections.Generic;

	public class SearchConfiguration {
		/// <summary>
		/// These are the two values OutputCharacterCode takes.
		/// </summary>
		public const int UTF8 = 0;
		public const int ShiftJIS = 1;
		public SearchConditions Conditions;
		public ColumnSetting DisplaySetting;
		public ColumnSetting OutputSetting;
		public int OutputCharacterCode { get; set; }

		public SearchConfiguration() {
			this.Conditions = new SearchConditions(5);
			this.DisplaySetting = new ColumnSetting(0);
			this.OutputSetting = new ColumnSetting(1);
			this.OutputCharacterCode = UTF8;
		}

		/// <summary>
		/// Replaces the caller's reference rather than filling this instance. A null load falls
		/// back to defaults. SpecifyAttribute is then padded to at least five entries: a file with
		/// 2 entries gets 3 appended, while one with 7 keeps all 7.
		/// </summary>
		public void Read(ref SearchConfiguration searchConfig, string filePath) {

			searchConfig = new CustomXmlSerializer().Read<SearchConfiguration>(filePath);
			if (searchConfig == null) {
				searchConfig = new SearchConfiguration();
			}
            if (searchConfig.Conditions.SpecifyAttribute == null) {
                searchConfig.Conditions.SpecifyAttribute = new List<AttributeInfos>(5);
                for (int i = 0; i < 5; i++) {
                    searchConfig.Conditions.SpecifyAttribute.Add(new AttributeInfos());
                }
            }
            else {
                int length = searchConfig.Conditions.SpecifyAttribute.Count;
                for (int i = 0; i < 5 - length; i++) {
                    searchConfig.Conditions.SpecifyAttribute.Add(new AttributeInfos());
                }
            }
		}

        public void Write(string filePath) {
			new CustomXmlSerializer().Write<SearchConfiguration>(filePath, this);
		}
	}
}
