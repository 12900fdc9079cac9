/*
 * Wraps a ForeignCurrencyInDrawerMeasure and replaces the base caption with the amount in foreign
 * currency, followed by either the currency name or the currency code.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public class ForeignCurrencyInDrawerMeasureVM : ADrawerStateMeasureVM, IConvertableViewModel<ForeignCurrencyInDrawerMeasure>
    {
        #region Constructors

        public ForeignCurrencyInDrawerMeasureVM(ForeignCurrencyInDrawerMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after SetValues because the caption is read from Model.
            SetCaption();
        }

        #endregion

        #region Methods

        private void SetCaption()
        {
            // A null model leaves the caption as an empty string rather than the base's
            // "unbekannte ZA".
            string vCaption = "";
            if (Model != null)
            {
                vCaption += Model.AmountInForeignCurrency.ToString();
                if (Model.ForeignCurrency != null)
                {
                    // The name is shown only when the currency code's integer value is 166; any
                    // other code is appended as the code itself, so an amount of 20 becomes "20 "
                    // followed by the code.
                    if (Model.ForeignCurrency != null && (int)Model.ForeignCurrency.CurrencyCode == 166)
                    {
                        vCaption += " " + Model.ForeignCurrency.Name;
                    }
                    else
                    {
                        vCaption += " " + Model.ForeignCurrency.CurrencyCode;
                    }
                }
            }

            // Calls the inherited SetCaption(string) overload, not this parameterless method.
            SetCaption(vCaption);
        }

        #endregion

        #region Properties

        public ForeignCurrencyInDrawerMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(ForeignCurrencyInDrawerMeasure pModel)
        {
            Model = pModel;
        }

        public ForeignCurrencyInDrawerMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
