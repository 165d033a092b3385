/*
 * Holds one on/off flag per result column and is read and written with XmlSerializer. The int
 * constructor builds a preset for a function type: a base set of columns is always on, and the
 * optional columns are all off for Display or all on for any other value. The parameterless
 * constructor is used for deserialization, where only the public settable flags are read back from
 * XML.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    using System.Xml.Serialization;

    public class ColumnSetting
    {
        /// <summary>
        /// Passed to the int constructor; any value other than Display, including Output, gives the
        /// all-columns preset.
        /// </summary>
        public const int Display = 0;
        public const int Output = 1;

        /// <summary>
        /// Skipped by XmlSerializer and privately set, so it is never stored in a file; both
        /// constructors set it true, which keeps the file-name column on in every case.
        /// </summary>
        [XmlIgnore]
        public bool FileName { get; private set; }

        public bool DocumentType{ get; set; }

        public bool AttributeInfo{ get; set; }

        public bool FileSize{ get; set; }

        public bool FileType{ get; set; }

        public bool LastUpdateDate{ get; set; }

        public bool CreationDate{ get; set; }

        public bool LastAccessDate{ get; set; }

        public bool Pages{ get; set; }

        public bool Title{ get; set; }

        public bool Subtitle{ get; set; }

        public bool Author{ get; set; }

        public bool Keyword{ get; set; }

        public bool Comment{ get; set; }

        [XmlIgnore]
        public bool FilePath { get; private set; }

        public bool FolderPath { get; set; }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="functionType">機能種別</param>
        public ColumnSetting(int functionType)
        {
            this.FileName = true;
            this.DocumentType = true;
            this.AttributeInfo = true;
            this.FileSize = true;
            this.FileType = true;
            this.LastUpdateDate = true;
            this.FilePath = true;

            // Only this exact value takes the first branch; every other number enables all nine
            // optional columns.
            if (functionType == Display)
            {
                //設定が選択されていない場合
                this.CreationDate = false;
                this.LastAccessDate = false;
                this.Pages = false;
                this.Title = false;
                this.Subtitle = false;
                this.Author = false;
                this.Keyword = false;
                this.Comment = false;
                this.FolderPath = false;
            }
            else
            {
                //設定が選択されている場合
                this.CreationDate = true;
                this.LastAccessDate = true;
                this.Pages = true;
                this.Title = true;
                this.Subtitle = true;
                this.Author = true;
                this.Keyword = true;
                this.Comment = true;
                this.FolderPath = true;
            }
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ColumnSetting()
        {
            // Only the two XmlIgnore'd flags are set here; every other flag stays false until
            // XmlSerializer assigns it from the file.
            this.FileName = true;
            this.FilePath = true;
        }
    }
}
