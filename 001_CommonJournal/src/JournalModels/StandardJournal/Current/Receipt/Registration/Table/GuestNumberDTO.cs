/*
 * Wraps a guest number. The constructor passes the number unchanged to the ANumberDTO base
 * constructor, and the class adds no members.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table
{
    public class GuestNumberDTO : ANumberDTO
    {
        public GuestNumberDTO(int pNumber) : base(pNumber)
        {
        }
    }
}
