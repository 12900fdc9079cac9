/*
 * Builds a bindable list with one BusinessCaseVM per entry in a business cases collection. A null
 * collection is first replaced with an empty one. GetFullAmount and AnythingSet read the model
 * collection directly rather than the wrapped list. CashstatementVM uses both methods for its
 * summary text and its visibility.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    public class BusinessCasesVM : ListVM<BusinessCaseVM>, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases>
    {
        #region Constructor
        public BusinessCasesVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        #endregion
        #region Interface Overrides
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases pModel)
        {
            if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases();
               
            }

            Model = pModel;
            // Null entries are wrapped as well; each BusinessCaseVM then holds its own new empty
            // case instead of the null.
            foreach (var businessCase in pModel)
            {
                var newVm = new BusinessCaseVM(businessCase);
                Add(newVm);
            }
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases ToDataTransferObject()
        {
            return Model;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Adds GetTotalAmount of every case in Model and skips null cases and cases without
        /// amounts_per_vat_id. For example, cases totalling 10.00 and 5.50 plus one without amounts
        /// give 15.50. An empty collection gives 0.
        /// </summary>
        public decimal GetFullAmount()
        {
            decimal sum = 0;
            foreach (var bc in Model)
            {
                if (bc != null)
                {
                    if (bc.amounts_per_vat_id != null)
                    {
                        sum += bc.GetTotalAmount();
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// True once the collection holds at least one entry, null entries included; the Model null
        /// check matters only if Model was reassigned to null.
        /// </summary>
        public bool AnythingSet()
        {
            return Model != null && Model.Count > 0;
        }

        #endregion
    }
}
