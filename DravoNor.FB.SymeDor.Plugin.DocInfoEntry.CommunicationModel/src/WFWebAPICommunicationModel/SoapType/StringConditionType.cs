/*
 * One string search condition: an attribute name, the text to compare and a
 * StringConditionOperatorType operator (equals, contains, notEquals), each a plain property.
 * Unset, the name and text are null and the operator is equals, the enum's zero member. Only the
 * enum is marked ComVisible; the class carries no such attribute.
 */
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.SoapType
{
    [ComVisible(true)]
    public enum StringConditionOperatorType
    {
        equals,
        contains,
        notEquals,
    }

    public class StringConditionType
    {
        private string attributeNameField;
        private string valueField;
        private StringConditionOperatorType operationField;

        /// <remarks/>
        public string attributeName
        {
            get
            {
                return this.attributeNameField;
            }
            set
            {
                this.attributeNameField = value;
            }
        }

        /// <remarks/>
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        /// <remarks/>
        public StringConditionOperatorType operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }

}
