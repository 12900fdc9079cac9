/*
 * Wraps a report counter number for display and hides it when the value is zero. Each constructor
 * collapses VMVisibility for a zero input after the NumberVM base constructor has run. This holds
 * whether the value arrives as a decimal, a double or a ReportCounter.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General
{
    public class ReportNumberVM : NumberVM, IConvertableViewModel<ReportCounter>
    {
        #region Constructors
        public ReportNumberVM(decimal pDto, string pCaption, bool pHideZeroValue = false) :
            base(pDto, pCaption, pHideZeroValue)
        {
            if (pDto == System.Decimal.Zero)
            {
                VMVisibility = Visibility.Collapsed;
            }
        }

        public ReportNumberVM(decimal pTotal)
            : base(pTotal)
        {
            if (pTotal == System.Decimal.Zero)
            {
                VMVisibility = Visibility.Collapsed;
            }
        }

        public ReportNumberVM(decimal pNumber, bool pCaption)
            : base(pNumber, pCaption)
        {

            if (pNumber == System.Decimal.Zero)
            {
                VMVisibility = Visibility.Collapsed;
            }
        }

        public ReportNumberVM(double pNumber, bool pCaption)
            : base(pNumber, pCaption)
        {

            // The double overload compares with 0, so a value of 0.0 is hidden too.
            if (pNumber == 0)
            {
                VMVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Value is cast to decimal for the base class. Model is set here to pModel.
        /// </summary>
        public ReportNumberVM(ReportCounter pModel) : base((decimal)pModel.Value, "", false)
        {
            // pModel must not be null, because its Value is read for the base call before this
            // body runs. It is passed with an empty caption and with pHideZeroValue set to false.
            Model = pModel;
            if (pModel.Value == 0)
            {
                VMVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Public Methods
        public ReportCounter Model { get; set; }
        public void SetValues(ReportCounter pModel)
        {
            // Checks the Value already held from construction, not pModel's value, before storing
            // pModel. A zero Value collapses the view.
            if (Value == System.Decimal.Zero)
            {
                VMVisibility = Visibility.Collapsed;
            }

            Model = pModel;
        }
        public ReportCounter ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
