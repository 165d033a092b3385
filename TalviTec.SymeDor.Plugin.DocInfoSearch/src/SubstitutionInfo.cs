/*
 * Holds five string properties with public getters and setters and no behaviour; the constructor
 * sets each one to an empty string, so a fresh instance has no null property.
 */
namespace TalviTec.SymeDor.Plugin.DocInfoSearch
{
    internal class SubstitutionInfo
    {
        public string orgDocPath { get; set; }

        public string copyFilePath { get; set; }

        public string Result { get; set; }

        public string fileName { get; set; }

        public string lastWrite { get; set; }

        public SubstitutionInfo()
        {
            this.orgDocPath = string.Empty;
            this.copyFilePath = string.Empty;
            this.Result = string.Empty;
            this.fileName = string.Empty;
            this.lastWrite = string.Empty;
        }
    }
}
