using Common_Journal.Converter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.DSFinVK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK
{
    /// <summary>
    /// Binds the IXNOVIK format to its validator, its searcher and converters for the standard
    /// journal and the DSFinV-K export.
    /// </summary>
    public class IXNOVIK : P1P2BasedModel
    {
        public IXNOVIK()
            : base(FiscalDataModel.IXNOVIK, "1.0.0", new IXNOVIKValidator(), new IXNOVIKSearcher(),
                new JournalConverterList()
                {
                    new IXNOVIKToStandardJournalConverter() ,
                    new IXNOVIK2DSfinVK() ,
                }
                )
        {

        }
    }
}
