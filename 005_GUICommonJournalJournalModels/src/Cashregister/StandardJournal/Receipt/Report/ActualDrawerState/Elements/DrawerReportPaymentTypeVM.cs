/*
 * Turns one payment type entry of a drawer report into display strings. These are the entry's name
 * with its type in brackets, and the counted and expected amounts as currency text. A visibility
 * value hides the expected amount for a row where both amounts are zero.
 */
using GUI_Common_Journal.Common;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState.Elements
{
    public class DrawerReportPaymentTypeVM : ABaseVM, IConvertableViewModel<DrawerReportPaymentType>
    {
        private Visibility mExpectedValueVisibility;

        public DrawerReportPaymentTypeVM(DrawerReportPaymentType pModel)
        {
            SetValues(pModel);
        }
        public string TypeAsString { get; set; }

        public string ExpectedValue { get; set; }

        public string CountedValue { get; set; }

        public Visibility ExpectedValueVisibility
        {
            get
            {
                return mExpectedValueVisibility;
            }
            set
            {
                mExpectedValueVisibility = value;

                ThrowPropertyChangedEvent("ExpectedValueVisibility");
            }
        }
        public DrawerReportPaymentType Model { get; set; }
        public void SetValues(DrawerReportPaymentType pModel)
        {
            if (pModel == null)
            {
                pModel = new DrawerReportPaymentType();
            }

            Model = pModel;

            // For example, the name "Card" with type value X gives "Card (X)". A null name adds
            // nothing to the concatenation, which leaves " (X)".
            TypeAsString = Model.IndividualPaymentTypeName + " (" + Model.PaymentType.ToString() + ")";

            CountedValue = Model.Counted.ToString("C");

            // Only a row where both amounts are zero hides the expected value. Any other row keeps
            // the default Visible; for example expected 0 with counted 5 stays shown.
            // ExpectedValue is filled in either case.
            if (Model.Expected == System.Decimal.Zero && Model.Counted == System.Decimal.Zero)
            {
                ExpectedValueVisibility = Visibility.Collapsed;
            }

            ExpectedValue = Model.Expected.ToString("C");
        }
        public DrawerReportPaymentType ToDataTransferObject()
        {
            return Model;
        }
    }
}
