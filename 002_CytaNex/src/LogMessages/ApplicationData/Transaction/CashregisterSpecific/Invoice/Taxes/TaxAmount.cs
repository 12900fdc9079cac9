/*
 * Records one gross tax sum with its class, numeric ID and rate. Equality is by value over all
 * four fields.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes
{
    public class TaxAmount
    {
        public decimal GrossAmount { get; set; }

        public TaxClassification TaxClassification { get; set; }

        public int TaxID {get; set; }

        public decimal Rate { get; set; }        

        public TaxAmount()
        {
        }

        /// <summary>
        /// GrossAmount and Rate stay 0 here; this form is used for the fixed class/ID table.
        /// </summary>
        public TaxAmount(TaxClassification pClass, int pTaxID)
        {
            TaxClassification = pClass;
            TaxID = pTaxID;
        }

        public override string ToString()
        {
            // Rate is not printed, although Equals compares it. Each entry ends in a newline, so a
            // list's text has one line per entry.
            return "" + "GrossAmount: " + GrossAmount.ToString("G29") + " " + "Class: " + TaxClassification.ToString() + " " + "ClassID: " + TaxID + "\n";            
        }        
        
        public bool Equals(TaxAmount pOther)
        {
            if (pOther==null)
            {
                return false;
            }

            if(GrossAmount!= pOther.GrossAmount)
            {
                return false;
            }

            if(TaxID != pOther.TaxID)
            {
                return false;
            }
            // object.Equals treats two nulls as equal and otherwise defers to the first value's
            // Equals.
            if(!object.Equals(TaxClassification, pOther.TaxClassification))
            {
                return false;
            }
            if(Rate != pOther.Rate)
            {
                return false;
            }
            return true;
        }
    }
}
