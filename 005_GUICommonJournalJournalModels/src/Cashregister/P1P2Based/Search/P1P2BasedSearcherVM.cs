/*
 * Searcher for P1P2-based journals. The base class asks GetParameter for a search parameter built
 * from a string, and that string is turned into a P1P2BasedSearchParameter through the Parameter
 * view model. Parameter is created on first use with this searcher as its owner, so repeated
 * searches reuse and update one instance.
 */
using GUI_Common_Journal.JournalModels.General.Search;
using Common_Journal.JournalModels.General.Searcher.Para;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Search.Para;

namespace GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.Search
{
    public class P1P2BasedSearcherVM : AJournalModelSearcherVM
    {
        private P1P2BasedModelSearchParameterVM mParameter;

        #region [...ctor...]

        public P1P2BasedSearcherVM(P1P2BasedJournalModelVM pJournal) : base(pJournal)
        {
            
        }

        public P1P2BasedModelSearchParameterVM Parameter
        {
            get
            {
                if (mParameter == null)
                {
                    // Passes this searcher as the owner of the new parameter view model.
                    mParameter = new P1P2BasedModelSearchParameterVM(this);
                }
                return mParameter;
            }
            set
            {
                mParameter = value;
            }
        }
        #endregion

        protected override AJournalModelSearchParameter GetParameter(string pToString)
        {
            // The string is applied to Parameter before the conversion, so the returned object
            // reflects it.
            Parameter.SetSearchByFromString(pToString);
            return Parameter.ToDataTransferObject();
        }

    }
}
