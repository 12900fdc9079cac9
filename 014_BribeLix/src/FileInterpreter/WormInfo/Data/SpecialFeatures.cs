using System.Linq;

namespace BribeLix.FileInterpreter.WormInfo.Data
{
    /// <summary>
    /// The feature byte 31 of the info file; pBits[i] is bit value 1 &lt;&lt; i.
    /// </summary>
    public class SpecialFeatures
    {
        private readonly bool[] mBits;

        public SpecialFeatures(bool[] pBits)
        {
            mBits = pBits;
        }

        public override string ToString()
        {
            return "Features: " + string.Join(",", mBits.Select((b, i) => b ? i.ToString() : null).Where(s => s != null));
        }
    }
}
