/*
 * Turns a business-case collection into a list of BusinessCaseVM items and offers summaries over
 * it. SetValues wraps each model entry, GetFullAmount sums directly from the underlying model
 * rather than from the wrapped items, and AnythingSet reports whether the model has any entries.
 * The cash statement view model uses both results for its summary text and its visibility check.
 */
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    public class BusinessCasesVM : ListVM<BusinessCaseVM>, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases>
    {
        #region Constructors

        public BusinessCasesVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases pModel)
        {
            // Null input becomes an empty collection, so Model is non-null after construction and
            // the loop below runs zero times.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases();

            Model = pModel;

            // Each entry is appended in enumeration order; the list is not cleared first.
            foreach (BusinessCase lBusinessCase in pModel)
            {
                BusinessCaseVM lBusinessCaseVm = new BusinessCaseVM(lBusinessCase);
                Add(lBusinessCaseVm);
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Sums GetTotalAmount over every case that is non-null and has per-VAT amounts. For
        /// example, cases totalling 10.50 and 4.50 plus one with null amounts give 15.00, and an
        /// empty model gives 0.
        /// </summary>
        public decimal GetFullAmount()
        {
            decimal fullAmount = 0;
            foreach (var lBusinessCase in Model)
            {
                if (lBusinessCase != null && lBusinessCase.amounts_per_vat_id != null)
                {
                    fullAmount += lBusinessCase.GetTotalAmount();
                }
            }
            return fullAmount;
        }

        /// <summary>
        /// True only when the model exists and holds at least one entry, even if that entry is
        /// null.
        /// </summary>
        public bool AnythingSet()
        {
            if (Model != null && Model.Count > 0)
                return true;

            return false;
        }

        #endregion
    }
}
