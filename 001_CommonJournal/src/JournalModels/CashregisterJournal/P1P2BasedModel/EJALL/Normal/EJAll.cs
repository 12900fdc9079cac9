/*
 * Defines the EJALL journal model by handing its base class the EJALL fiscal data model, a version
 * string, and the validator, searcher and converters for this format; HeaderInfo holds no state.
 */
using Common_Journal.Converter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.DSFinVK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal
{
    public class EJAll : P1P2BasedModel
    {
        #region Constructor

        /// <summary>
        /// Converters are registered in this order: the standard-journal converter first, then the
        /// DSFinVK one.
        /// </summary>
        public EJAll() : base(FiscalDataModel.EJALL, "1.0.0", new EJAllValidator(), new EjAllSearcher(), new JournalConverterList()
        {
            new EjAll2StandardJournalConverter(),
            new EJALLToDSFinVK()
        })
        {
        }

        #endregion
    }

    public class HeaderInfo
    {
        #region Constructor

        public HeaderInfo()
        {
            
        }

        #endregion
    }
}
