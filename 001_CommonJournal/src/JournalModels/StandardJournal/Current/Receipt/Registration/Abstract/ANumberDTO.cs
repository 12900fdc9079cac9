/*
 * Abstract holder of one long Value; the int constructor widens its argument and the parameterless
 * one leaves Value at 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract
{
    public abstract class ANumberDTO
    {
        protected ANumberDTO() { }

        protected ANumberDTO(int pNumber)
        {
            Value = pNumber;
        }
        protected ANumberDTO(long pNumber)
        {
            Value = pNumber;
        }

        public long Value { get; set; }
    }
}
