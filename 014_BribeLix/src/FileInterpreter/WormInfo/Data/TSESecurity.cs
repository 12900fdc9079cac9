/*
 * Unpacks the security flags into four settable properties, which CheckTSEReady of TSEInfoContent
 * reads.
 */
namespace BribeLix.FileInterpreter.WormInfo.Data
{
    /// <summary>
    /// The security byte 28 of the info file; pBits[i] is bit value 1 &lt;&lt; i.
    /// </summary>
    public class TSESecurity
    {
        public bool InterfaceActive { get; set; }
        public bool SelfTestPassed { get; set; }
        public bool ValidTimeSet { get; set; }
        public bool ExportAllowed { get; set; }

        public TSESecurity(bool[] pBits)
        {
            // pBits needs at least four entries, or IndexOutOfRangeException is thrown; a null
            // array throws NullReferenceException. Entries from index 4 on are ignored.
            InterfaceActive = pBits[0];
            SelfTestPassed = pBits[1];
            ValidTimeSet = pBits[2];
            ExportAllowed = pBits[3];
        }

        public override string ToString()
        {
            return $"InterfaceActive: {InterfaceActive}\nSelfTestPassed: {SelfTestPassed}\n" +
                   $"ValidTimeSet: {ValidTimeSet}\nExportAllowed: {ExportAllowed}\n";
        }
    }
}
