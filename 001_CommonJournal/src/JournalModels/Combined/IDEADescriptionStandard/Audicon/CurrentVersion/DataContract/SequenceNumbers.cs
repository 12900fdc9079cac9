/*
 * XML-serialized part of DataContract holding both sequence-number flags.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.DataContract
{
    public class SequenceNumbers
    {
        public bool unique { get; set; }
        public bool isRunningNumber { get; set; }
    }
}
