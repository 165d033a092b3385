/*
 * One date search condition: an attribute name, a date and a DateConditionOperatorType operator,
 * each a plain property. A new instance holds a null name, DateTime.MinValue and the operator
 * just, the enum's zero member.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace DravoNor.FB.SymeDor.Plugin.DocInfoEntry.WFWebAPICommunicationModel.SoapType
{
    [ComVisible(true)]
    public enum DateConditionOperatorType
    {
        just,
        before,
        beforeInclude,
        after,
        afterInclude,
    }

    public class DateConditionType
    {
        private string attributeNameField;
        private System.DateTime valueField;
        private DateConditionOperatorType operationField;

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
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime value
        {
            // XmlSerializer writes this property as xs:date because of the DataType setting, so
            // only the date part is serialized and any time of day is dropped.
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
        public DateConditionOperatorType operation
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
