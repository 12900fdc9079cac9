/*
 * Represents a TSE data producer with no members of its own beyond the base manufacturer and
 * version.
 */
namespace Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer
{
    public class TSEInfo : ADataProducerInfo
    {
        public TSEInfo(string pManufacturer, string pVersion) : base(pManufacturer, pVersion)
        {
        }
    }
}
