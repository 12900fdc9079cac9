/*
 * Records one payment sum together with its payment type and currency, and gives value equality
 * over all three.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment
{
    public class PaymentAmount
    {
        public decimal Amount { get; set; }

        public DSFinVKPaymentType PaymentType { get; set; }
        
        public CurrencyCodes CurrencyCode { get; set; }

        public override string ToString()
        {
            string lAsText = "";
            // G29 drops trailing zeros, so 12.50m prints as "12.5".
            lAsText = lAsText + "Amount: " + Amount.ToString("G29") + " " + "Type: " + PaymentType.ToString() + " " + "Cur. : " + CurrencyCode.ToString();
            return lAsText;
        }

        public bool AmountExists()
        {
            // Any non-zero amount counts, including a negative one.
            return Amount != 0;
        }

        public bool Equals(PaymentAmount pOther)
        {
            if(pOther == null)
            {
                return false;
            }

            // Decimals compare by value, so 1.0m equals 1.00m here.
            if(Amount!=pOther.Amount)
            {
                return false;
            }

            if(PaymentType != pOther.PaymentType)
            {
                return false;
            }

            if(CurrencyCode != pOther.CurrencyCode)
            {
                return false;
            }
            return true;
        }
    }
}
