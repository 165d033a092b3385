using System;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// A type to hold the result of the prepared execution of document update｡
    /// </summary>
    public class PreviewEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the return value of the document update API｡
        /// </summary>
        public UInt64 Result { get; set; }

        /// <summary>
        /// Gets or sets the number of files currently being displayed.
        /// </summary>
        public Int32 FileIndex { get; set; }

        /// <summary>
        /// Gets or sets the path of the file being displayed.
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// Initialize for class PreviewEventArgs.
        /// </summary>
        public PreviewEventArgs()
        {
            // With no arguments the defaults are a result of 0, the first file index and an empty
            // path, never null.
            Result = (UInt64)0;
            FileIndex = 0;
            FilePath = string.Empty;
        }

        /// <summary>
        /// To set up event parameters｡
        /// </summary>
        /// <param name="result">Set the return value of the SymeDor update API acquired on the preview control (DU_PVC_UpdateDocument)｡</param>
        /// <param name="fileIndex">Set the number of files used by the preview control, currently being displayed｡</param>
        /// <param name="filePath">Set the file path used by the preview control, currently being displayed｡</param>
        public PreviewEventArgs(UInt64 result, Int32 fileIndex, String filePath)
        {
            // The path is stored exactly as it was passed in, so a null path stays null.
            Result = result;
            FileIndex = fileIndex;
            FilePath = filePath;
        }
    }
}
