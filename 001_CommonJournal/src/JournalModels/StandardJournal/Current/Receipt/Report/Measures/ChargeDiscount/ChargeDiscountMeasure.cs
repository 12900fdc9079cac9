using Common_Journal.JournalModels.StandardJournal.Current.General;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount
{
    /// <summary>
    /// Modeliiert die Tabelle 0c. Die Aufteilung der Discounts und Charges nach Nettorabatten bzw. neben
    /// Mehrwertsteuern ist nicht abgebildet.
    /// </summary>
    #region using

    #endregion

    [System.Serializable]
    public class ChargeDiscountMeasure : AMeasureWithCounter
    {
        /// <summary>
        /// FunctionID defaults to 0, which TotalChargeDiscountMesaure always uses.
        /// </summary>
        public ChargeDiscountMeasure(int pCount, decimal pAmount, int pFunctionID = 0)
            : base(pCount, pAmount)
        {
            FunctionID = pFunctionID;
        }

        public ChargeDiscountMeasure()
        {
        }

        /// <summary>
        /// Der Enum handler wurde seperat geschrieben, weil der als string persistiert werden soll.
        /// </summary>
        public ChargeDiscountScope Scope { get; set; }
        /// <summary>
        /// Set only through the constructor argument; it is 0 when the parameterless constructor is
        /// used.
        /// </summary>
        public int FunctionID { get; set; }

        /// <summary>
        /// Separate from the inherited Value; how it is read depends on ValueType.
        /// </summary>
        public decimal ChargeDiscountValue { get; set; }

        /// <summary>
        /// Ist das als Absoluter Betrag oder als Prozentwert relativ zum BON-Betrag zugeordnet?
        /// Der Enum handler wurde seperat geschrieben, weil der als string persistiert werden soll.
        /// </summary>
        public ChargeDiscountValueType ValueType { get; set; }
    }
}
