/*
 * One TIM module, identified by version, id string and number, item profile and certificate;
 * listed in Security.tim_modules.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM
{
    public class TimModule
    {
        public string tim_version { get; set; }
        public string tim_tp_id { get; set; }
        public long tim_tp_id_no { get; set; }
        public int item_profile { get; set; }
        public string certificate { get; set; }
    }
}
