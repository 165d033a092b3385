/*
 * Holds a document's page count and text properties, starting from zero and empty strings.
 */
using System;

namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// Description of DocuAttribute.
    /// </summary>
    public class DocumentAttribute
    {
        public int pages { get; set; }
        public string title { get; set; }
        public string subject { get; set; }
        public string author { get; set; }
        public string keyword { get; set; }
        public string comment { get; set; }
        public DocumentAttribute()
        {
		    this.pages = 0;
		    this.title = String.Empty;
		    this.subject = String.Empty;
		    this.author = String.Empty;
		    this.keyword = String.Empty;
		    this.comment = String.Empty;
        }
        /// <summary>
        /// Resets the passed instance, not this one, to the constructor's defaults. It only changes
        /// fields and never reassigns the reference, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public void InitSpeciallyInfo( ref DocumentAttribute specialInfo )
        {
		    specialInfo.pages = 0;
		    specialInfo.title = String.Empty;
		    specialInfo.subject = String.Empty;
		    specialInfo.author = String.Empty;
		    specialInfo.keyword = String.Empty;
		    specialInfo.comment = String.Empty;
        }
    }
}
