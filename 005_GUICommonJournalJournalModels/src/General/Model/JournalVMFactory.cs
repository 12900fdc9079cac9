using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Model.List;

namespace GUI_Common_Journal.JournalModels
{
    /// <summary>
    /// Builds the view model that shows a journal data model: the journal view model made for its
    /// type (StandardJournalVM, EJAllVM, DSFinVKVM, TaxonomieDataModelVM, BSITarVM, ...). Models
    /// without a view of their own get a NonVisualizationVM, which takes any AJournalDataModel.
    /// </summary>
    public static class JournalVMFactory
    {
        public static AJournalDataModelVM Build(AJournalDataModel pModel)
        {
            return ViewModelByModelType<AJournalDataModelVM>.Build(pModel);
        }

        public static AJournalDataModelListVM Build(CashregisterJournalList pList)
        {
            if (pList == null)
            {
                return null;
            }
            var list = new AJournalDataModelListVM();
            foreach (var journal in pList)
            {
                var vm = Build(journal);
                if (vm != null)
                {
                    list.Add(vm);
                }
            }
            return list;
        }
    }
}
