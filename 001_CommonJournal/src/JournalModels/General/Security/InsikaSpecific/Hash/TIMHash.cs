/*
 * Keeps a hash as bytes, as Base64 and as hex text, each set independently, and nothing here
 * converts between them.
 */
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Hash
{
    public class TIMHash
    {
        public ByteList AsBytes { get; set; }
        public string AsBase64 { get; set; }
        public string AsHexadecimalString { get; set; }

        /// <summary>
        /// Any one non-empty form makes the hash count as set.
        /// </summary>
        public bool IsSet()
        {
            if (string.IsNullOrEmpty(AsBase64) == false) return true;
            if (string.IsNullOrEmpty(AsHexadecimalString) == false) return true;
            if (AsBytes != null && AsBytes.Count > 0) return true;
            return false;
        }
    }
}
