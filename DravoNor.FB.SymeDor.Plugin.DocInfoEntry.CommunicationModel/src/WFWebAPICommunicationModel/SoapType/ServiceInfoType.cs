/*
 * Holds three long values named as limits on searched count, folder object count and content size;
 * each is a plain property over its own field, so an unset limit reads as 0 and nothing rejects
 * negative values.
 */
namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.SoapType
{
    public class ServiceInfoType
    {
        private long limitSearchedCountField;

        /// <remarks/>
        public long limitSearchedCount
        {
            get
            {
                return this.limitSearchedCountField;
            }
            set
            {
                this.limitSearchedCountField = value;
            }
        }

        private long limitFolderObjectCountField;

        /// <remarks/>
        public long limitFolderObjectCount
        {
            get
            {
                return this.limitFolderObjectCountField;
            }
            set
            {
                this.limitFolderObjectCountField = value;
            }
        }

        private long limitContentSizeField;

        /// <remarks/>
        public long limitContentSize
        {
            get
            {
                return this.limitContentSizeField;
            }
            set
            {
                this.limitContentSizeField = value;
            }
        }
    }

}
