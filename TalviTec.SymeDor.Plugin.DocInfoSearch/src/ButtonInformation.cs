namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    /// <summary>
    /// button information
    /// </summary>
    public class ButtonInformation
    {
        /// <summary>
        /// Gets or sets button name
        /// </summary>
        public string ButtonName { get; set; }

        /// <summary>
        /// Gets or sets select document type name
        /// </summary>
        public string SelectDocumentTypeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether registration to folder is enabled or not
        /// </summary>
        public bool RegistToFolder { get; set; }

        /// <summary>
        /// Gets or sets root folder
        /// </summary>
        public string RootFolder { get; set; }

        /// <summary>
        /// Initializes a new instance of the ButtonInformation class.
        /// </summary>
        /// <param name="cloneName">name of created button</param>
        public ButtonInformation(string cloneName)
        {
            // string.Copy throws on a null name; the other fields default to an empty document
            // type, folder registration enabled and an empty root folder.
            this.ButtonName = string.Copy(cloneName);
            this.SelectDocumentTypeName = string.Empty;
            this.RegistToFolder = true;
            this.RootFolder = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the ButtonInformation class.
        /// </summary>
        /// <param name="src">object of ButtonInformation class</param>
        public ButtonInformation(ButtonInformation src)
        {
            // A shallow copy is enough because every field is a string or a bool.
            this.ButtonName = src.ButtonName;
            this.SelectDocumentTypeName = src.SelectDocumentTypeName;
            this.RegistToFolder = src.RegistToFolder;
            this.RootFolder = src.RootFolder;
        }

        /// <summary>
        /// Initializes a new instance of the ButtonInformation class.
        /// </summary>
        public ButtonInformation()
        {
        }
    }
}
