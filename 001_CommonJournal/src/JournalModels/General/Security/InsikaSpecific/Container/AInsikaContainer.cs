/*
 * Base for counter containers that pair a turnover sum with a count and an overflow flag.
 */
using System.ComponentModel;
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container
{
    public abstract class AInsikaContainer
    {
        /// <summary>
        /// DefaultValue only describes the default for serializers and designers. The values start
        /// at 0 and false because those are the type defaults.
        /// </summary>
        [DefaultValue(0)]
        public decimal Turnover { get; set; }
        [DefaultValue(0)]
        public long Counter { get; set; }
        [DefaultValue(false)]
        public bool Overflow { get; set; }

        public override string ToString()
        {
            // Turnover 12.50 with Counter 3 and Overflow prints "12.50 (3) OVERFLOW", with the
            // number formatted in the current culture.
            string str = Turnover + " (" + Counter + ")";
            if (Overflow) str += " OVERFLOW";
            return str;
        }

        public bool AnyValueExists()
        {
            return Turnover != 0 || Counter != 0 || Overflow;
        }
    }
}
