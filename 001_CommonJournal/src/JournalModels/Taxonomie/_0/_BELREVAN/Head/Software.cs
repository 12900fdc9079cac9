/*
 * Holds a software brand and version, both "not set" until assigned. ToString formats them for
 * display and substitutes placeholder text when either is null or empty.
 */
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    public class Software
    {
        public Software() {
            this.brand = "not set";
            this.version = "not set";
        }

        public string brand { get; set; }
        public string version { get; set; }

        public override string ToString() {
            var toStringResult = "";

            // With brand "X" and version "1.2" the result is "X 1.2", because the brand part
            // carries its own trailing space.
            if (!string.IsNullOrEmpty(this.brand)) {
                toStringResult += this.brand + " ";
            } else {
                toStringResult += "Unkown brand";
            }

            if (!string.IsNullOrEmpty(this.version)) {
                toStringResult += this.version;
            } else {
                toStringResult += ", unknown version";
            }
            return toStringResult;
        }
    }
}
