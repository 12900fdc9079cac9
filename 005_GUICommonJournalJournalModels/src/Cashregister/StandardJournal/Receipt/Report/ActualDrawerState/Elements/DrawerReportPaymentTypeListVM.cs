/*
 * Wraps the payment type list of a drawer report as a bindable list. When SetValues runs from the
 * constructor, it creates one DrawerReportPaymentTypeVM per entry, in model order.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState.Elements
{
    public class DrawerReportPaymentTypeListVM : ListVM<DrawerReportPaymentTypeVM>, IConvertableViewModel<DrawerReportPaymentTypeList>
    {
        public DrawerReportPaymentTypeListVM(DrawerReportPaymentTypeList pModel)
        {
            SetValues(pModel);
        }

        public DrawerReportPaymentTypeList Model { get; set; }
        public void SetValues(DrawerReportPaymentTypeList pModel)
        {
            if (pModel == null)
            {
                // A null model becomes an empty list, which gives a list view model with no items.
                pModel = new DrawerReportPaymentTypeList();
            }
            Model = pModel;

            // Entries are appended without clearing first, so calling SetValues again adds them a
            // second time.
            foreach (DrawerReportPaymentType pt in Model)
            {
                var drawerPaymentType = new DrawerReportPaymentTypeVM(pt);
                Add(drawerPaymentType);
            }
        }
        public DrawerReportPaymentTypeList ToDataTransferObject()
        {
            return Model;
        }
    }
}
