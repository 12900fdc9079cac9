namespace GUI_Common_Journal.General.Values
{
    using Common;
    using Common_Journal.General.Values;

    public class PercentalValueVM : DecimalValueVM, IConvertableViewModel<PercentalValue>
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pModel"></param>
        public PercentalValueVM(PercentalValue pModel) : base(pModel)
        {
            // Only sets the typed Model; the base Model was already set by the base constructor.
            SetValues(pModel);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        /// <param name="pPrecision"></param>
        /// <param name="pMaxDigits"></param>
        /// <param name="pMaxPrecision"></param>
        public PercentalValueVM(int pValue, int pPrecision, int pMaxDigits, int pMaxPrecision) : base(pValue, pPrecision,
            pMaxDigits, pMaxPrecision)
        {
            var model = new PercentalValue(pValue, pPrecision);
            SetValues(model);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="pValue"></param>
        public PercentalValueVM(decimal pValue) : base(pValue)
        {
            var model = new PercentalValue(pValue);
            SetValues(model);
        }

        /// <summary>
        ///     Provides the Dto
        /// </summary>
        public new PercentalValue Model { get; set; }

        /// <summary>
        ///     Sets the Dto
        /// </summary>
        /// <param name="pModel"></param>
        public new void SetValues(PercentalValue pModel)
        {
            // A null model is replaced by a new default one so ToDataTransferObject has a target.
            if (pModel == null)
            {
                pModel = new PercentalValue();
            }

            // Unlike CurrencyValueVM, the base Model is not updated here, so the two Model
            // properties can point at different instances.
            Model = pModel;
        }

        /// <summary>
        ///     Pushes changed data from ViewModel to the Model.
        /// </summary>
        /// <returns>Model</returns>
        public new PercentalValue ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new PercentalValue();
            }

            // Parsed directly rather than through GetValueAsDecimal; it uses the same culture
            // rules.
            Model.Value = decimal.Parse(ValueAsString);
            return Model;
        }
    }
}
