using System;
using System.Linq;

namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// One typed keyword property, built from a type code, a name and a value string; both the type
    /// and the value are checked when the object is created.
    /// </summary>
    class PdfKeywordPropertyInfo : PropertyInfo
    {
        /// <summary>
        /// Minimum number of the acquisition target element in this element group.
        /// </summary>
        public const int FXQR_ELEMENT_MIN_NUM = 1;
        /// <summary>
        /// Maximum number of the acquisition target element in this element group.
        /// </summary>
        public const int FXQR_ELEMENT_MAX_NUM = 9;
        /// <summary>
        /// Number of elements in this element group.
        /// </summary>
        public const int FXQR_MEMBER_NUM = 3;

        /// <summary>
        /// Position of the FXQRType element in this element group.
        /// </summary>
        public const int FXQR_TYPE_POS = 0;
        /// <summary>
        /// Position of the FXQRName element in this element group.
        /// </summary>
        public const int FXQR_NAME_POS = 1;
        /// <summary>
        /// Position of the FXQRValue element in this element group.
        /// </summary>
        public const int FXQR_VALUE_POS = 2;

        private const string fxqrTypeInt = "i";
        private const string fxqrTypeText = "s";
        private const string fxqrTypeDate = "d";
        private const string fxqrTypeBool = "b";

        /// <summary>
        /// Dates must be exactly eight digits, year then month then day, so "20240131" is read as
        /// 31 January 2024 and "2024-01-31" is rejected.
        /// </summary>
        private readonly string fxqrDateFormat = "yyyyMMdd";
        private readonly string fxqrTypeFormatErrorMessage = Properties.Resources.FXQRTYPEFORMATERRORMESSAGE;
        private readonly string fxqrIntParseErrorMessage = Properties.Resources.FXQRINTPARSEERRORMESSAGE;
        private readonly string fxqrDateTimeParseErrorMessage = Properties.Resources.FXQRDATETIMEPARSEERRORMESSAGE;
        private readonly string fxqrBoolFormatErrorMessage = Properties.Resources.FXQRBOOLFORMATERRORMESSAGE;
        private readonly string fxqrBoolCodeErrorMessage = Properties.Resources.FXQRBOOLCODEERRORMESSAGE;
        private readonly string fxqrTypeErrorMessage = Properties.Resources.FXQRTYPEERRORMESSAGE;

        /// <summary>
        /// Initializes an instance of PdfKeywordPropertyInfo class.
        /// </summary>
        /// <param name="propertyName">Property name to set.</param>
        /// <param name="propertyType">Property type to set.</param>
        /// <param name="propertyValue">Property value to set.</param>
        /// <seealso cref="PropertyInfo"/>
        public PdfKeywordPropertyInfo(string propertyName, string propertyType, string propertyValue)
        {
            PropName = propertyName;
            // The type must be converted before the value, because the value is converted
            // according to the type.
            PropType = getFXQRPdfType(propertyType);
            // An unknown type code has already thrown by this point, so this line only runs with
            // one of the four known types.
            PropValue = getFXQRPdfValue(PropType, propertyValue);
        }


        /// <summary>
        /// Convert the string of FXType to index value.
        /// </summary>
        /// <param name="propertyType">Property type to set.</param>
        /// <returns>Property type to set.(int)</returns>
        private int getFXQRPdfType(string propertyType)
        {
            // This default is never returned, because every other code throws before reaching the
            // return.
            int ret = (int)PdfProperty.PROP_NONE;

            // Matching is exact and case-sensitive, so "I" or " i" is rejected as an unknown type.
            switch (propertyType)
            {
                case fxqrTypeInt:
                    ret = (int)PdfProperty.PROP_INT;
                    break;
                case fxqrTypeText:
                    ret = (int)PdfProperty.PROP_STRING;
                    break;
                case fxqrTypeDate:
                    ret = (int)PdfProperty.PROP_DATE;
                    break;
                case fxqrTypeBool:
                    ret = (int)PdfProperty.PROP_BOOL;
                    break;
                default:
                    // Notify the error since there is an out of range value.
                    throwFXQRFormatException(fxqrTypeFormatErrorMessage);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Convert value of FXQRValue to specified type value
        /// </summary>
        /// <param name="propertyType">Property type value of the converted object.</param>
        /// <param name="propertyValue">Property value of the target of conversion.</param>
        /// <returns>Converted object.</returns>
        /// <exception cref="System.ArgumentException">
        /// If the conversion fails, receives an error message as the argument of "System.ArgumentException" class generated by converting the string.
        /// </exception>
        /// <seealso cref="System.ArgumentException"/>
        /// <seealso cref="PdfProperty"/>
        private object getFXQRPdfValue(int propertyType, string propertyValue)
        {
            // A null result can only be returned for a string type whose input value was itself
            // null.
            object ret = null;

            // The type codes accepted here must stay the same as the ones produced by the type
            // conversion, or a valid type would throw here.
            switch (propertyType)
            {
                case (int)PdfProperty.PROP_INT:
                    ret = getFXQRInt(propertyValue);
                    break;
                case (int)PdfProperty.PROP_STRING:
                    ret = getFXQRText(propertyValue);
                    break;
                case (int)PdfProperty.PROP_DATE:
                    ret = getFXQRDataTimeValue(propertyValue);
                    break;
                case (int)PdfProperty.PROP_BOOL:
                    ret = getFXQRBoolValue(propertyValue);
                    break;
                default:
                    // Notify the error since there is an out of range value.
                    throwFXQRFormatException(fxqrTypeErrorMessage);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get int value from the string value of FXQRValue
        /// </summary>
        /// <param name="propertyValue">Property value of the target of conversion.</param>
        /// <returns>Converted object.</returns>
        /// <exception cref="System.ArgumentException">
        /// If the conversion fails, receives an error message as the argument of "System.ArgumentException" class generated by converting the string.
        /// </exception>
        /// <seealso cref="System.ArgumentException"/>
        private int getFXQRInt(string propertyValue)
        {
            int ret;

            // TryParse rejects empty, null, non-numeric and out-of-range input, so a value outside
            // the 32-bit range such as "2147483648" causes an error instead of wrapping around.
            if (!Int32.TryParse(propertyValue, out ret))
            {
                // notify the error if an exception occurred in the conversion
                throwFXQRFormatException(fxqrIntParseErrorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Get string value from the string value of FXQRValue
        /// </summary>
        /// <param name="propertyValue">Property value of the target of conversion.</param>
        /// <returns>Converted object.</returns>
        private string getFXQRText(string propertyValue)
        {
            // The text is not changed, so an empty or null value is stored exactly as it was
            // given.
            return propertyValue;
        }

        /// <summary>
        /// Get DateTime value from the string value of FXQRValue
        /// </summary>
        /// <param name="propertyValue">Property value of the target of conversion.</param>
        /// <returns>Converted object.</returns>
        /// <exception cref="System.ArgumentException">
        /// If the conversion fails, receives an error message as the argument of "System.ArgumentException" class generated by converting the string.
        /// </exception>
        /// <seealso cref="System.ArgumentException"/>
        private DateTime getFXQRDataTimeValue(string propertyValue)
        {
            DateTime ret;

            // The parse uses the invariant culture, so the Gregorian calendar is always applied
            // whatever the current culture is.
            if (!DateTime.TryParseExact(propertyValue, fxqrDateFormat, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out ret))
            {
                // notify the error if an exception occurred in the conversion
                throwFXQRFormatException(fxqrDateTimeParseErrorMessage);
            }

            return ret;
        }

        /// <summary>
        /// Get bool value from the string value of FXQRValue
        /// </summary>
        /// <param name="propertyValue">Property value of the target of conversion.</param>
        /// <returns>Converted object.</returns>
        /// <exception cref="System.ArgumentException">
        /// If the conversion fails, receives an error message as the argument of "System.ArgumentException" class generated by converting the string.
        /// </exception>
        /// <seealso cref="System.ArgumentException"/>
        private bool getFXQRBoolValue(string propertyValue)
        {
            int numericValue;

            // A boolean value must be the integer 0 or 1; words such as "true" fail to parse and
            // throw here.
            if (!Int32.TryParse(propertyValue, out numericValue))
            {
                // notify the error if an exception occurred in the conversion
                throwFXQRFormatException(fxqrBoolFormatErrorMessage);
            }

            // If the parse failed, the throw above means this code is never reached with an
            // unparsed value.
            bool ret = false;

            switch (numericValue)
            {
                case 0:
                    // false
                    ret = false;
                    break;
                case 1:
                    // true
                    ret = true;
                    break;
                // Integers other than 0 and 1, such as 2 or -1, are rejected with their own
                // message.
                default:
                    // notify the error if there is a value outside of allowed value
                    throwFXQRFormatException(fxqrBoolCodeErrorMessage);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Throw FXQRException.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// Generate and throw an exception of type "System.ArgumentException".
        /// </exception>
        /// <seealso cref="System.ArgumentException"/>
        private void throwFXQRFormatException(string message)
        {
            // Every conversion error is raised as an ArgumentException that carries the resource
            // message, so callers only need to catch that one type.
            throw new ArgumentException(message);
        }
    }
}
