/*
 * Records a TIM error as a status word and a message, with ErrorExists stored separately. ToString
 * prints "StatusWord: Message" whether or not ErrorExists is set.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception
{
    public class TimException
    {
        public bool ErrorExists { get; set; }
        public string StatusWord { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            return StatusWord + ": " + Message;
        }
    }
}
