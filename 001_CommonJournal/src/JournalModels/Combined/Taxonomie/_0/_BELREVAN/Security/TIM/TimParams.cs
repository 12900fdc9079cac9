/*
 * Holds TIM parameters: a version, a TP id as both string and number, an item profile and a
 * certificate string.
 */
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimParams
    {
        public string tim_version { get; set; }

        public string tim_tp_id { get; set; }

        public long tim_tp_id_no { get; set; }
        public int item_profile { get; set; }
        public string certificate { get; set; }
    }
}
