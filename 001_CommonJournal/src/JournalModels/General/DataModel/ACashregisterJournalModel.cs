/*
 * Adds to the journal data model a list of the security data models linked to a cash register
 * journal; CashregisterJournalList.AddSecurityModelReference fills it for each journal in a list.
 */
using Common_Journal.Converter;
using Common_Journal.General.Enumerals;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.General.DataModel
{
    public abstract class ACashregisterJournalModel : AJournalDataModel
    {
        public SecurityDataModelList AvailableSecurity { get; set; }

        protected ACashregisterJournalModel(FiscalDataModel pModelName, string pSchemeVersion, AValidator pValidator,
            AJournalModelSearcher pSearcher, AJournalAnalyzer pAnalyzer, JournalConverterList pConverter) : base(pModelName, pSchemeVersion, pValidator, pSearcher, pAnalyzer, pConverter)
        {
            //nop
        }

        /// <summary>
        /// The list is created on first use, so AvailableSecurity stays null until a reference is
        /// added; duplicates are not checked.
        /// </summary>
        public void AddSecurityDataReference(ASecurityDataModel pModel)
        {
            if (AvailableSecurity == null)
            {
                AvailableSecurity = new SecurityDataModelList();
            }
            AvailableSecurity.Add(pModel);
        }
    }
}
