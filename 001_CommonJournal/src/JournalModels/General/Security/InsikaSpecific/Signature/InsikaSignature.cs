/*
 * Stores an Insika signature as hex text, together with a validation link.
 */
using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature
{
    public class InsikaSignature
    {
        public string SignatureAsHexadecimalString { get; set; }
        public string ValidationLink { get; set; }

        /// <summary>
        /// Only the hex signature decides IsSet, so a lone ValidationLink does not count.
        /// </summary>
        public bool IsSet()
        {
            return string.IsNullOrEmpty(SignatureAsHexadecimalString) == false;
        }

        /// <summary>
        /// Converts the hex text on each call rather than keeping a Base64 copy.
        /// </summary>
        public string ToBase64String()
        {
            return ConvertHelper.HexadecimalStringToBase64String(SignatureAsHexadecimalString);
        }
    }
}
