/*
 * COM-visible holder of two flags, readable and writable, each a plain property over a private
 * field; a new instance has both false until set, and nothing ties one flag to the other.
 */
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.SoapType
{
    [ComVisible(true)]
    public class AccessAuthorityType
    {
        private bool readableField;

        /// <remarks/>
        public bool readable
        {
            get
            {
                return this.readableField;
            }
            set
            {
                this.readableField = value;
            }
        }

        private bool writableField;

        /// <remarks/>
        public bool writable
        {
            get
            {
                return this.writableField;
            }
            set
            {
                this.writableField = value;
            }
        }
    }

}
