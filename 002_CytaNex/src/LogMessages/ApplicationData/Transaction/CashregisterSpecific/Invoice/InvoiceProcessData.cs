/*
 * Holds one invoice's process type together with its tax sums and payment sums, and merges or
 * compares such records. Tax sums are grouped by tax class or tax ID, and payment sums by payment
 * type and currency; the grouping itself is done by TaxesList and PaymentAmounts. The default
 * constructor starts with empty collections. The copy constructor leaves both collections null
 * when given null, so every Add method first creates a missing collection. GetTotalSum is derived
 * from the taxes alone.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice
{
    public class InvoiceProcessData : CashregisterSpecificWithTotalSum
    {
        public DSFinVKProcessType DSFinVKProcessType { get; set; }        

        public TaxesList Taxes { get; set; }

        public PaymentAmounts PaymentAmounts { get; set; }

        public InvoiceProcessData(InvoiceProcessData pOther) : base(pOther)
        {
            // With a null source, Taxes and PaymentAmounts stay null rather than empty.
            if (pOther == null)
            {
                return;
            }

            DSFinVKProcessType = pOther.DSFinVKProcessType;
            Taxes = new TaxesList(pOther.Taxes);
            PaymentAmounts = new PaymentAmounts(pOther.PaymentAmounts);
        }

        /// <summary>
        /// Passing null to the base constructor gives a blank base part.
        /// </summary>
        public InvoiceProcessData() : base(null)
        {
            Taxes = new TaxesList();
            PaymentAmounts = new PaymentAmounts();
        }

        public void AddTaxSum(decimal pSum, TaxClassification pClass)
        {
            if (Taxes == null)
            {
                Taxes = new TaxesList();
            }
            // Sums with the same class are aggregated into one entry instead of being appended.
            Taxes.AddOrAggregateByClass(pSum, pClass);
        }

        public void AddTaxSum(decimal pValue,int pTaxID)
        {
            if (Taxes == null)
            {
                Taxes = new TaxesList();
            }
            Taxes.AddOrAggregateByID(pValue, pTaxID);
        }

        /// <summary>
        /// A call with two arguments binds to this overload rather than the defaulted one, and it
        /// forwards EUR explicitly.
        /// </summary>
        public void AddPaymentSum(decimal pSum, DSFinVKPaymentType pType)
        {
            AddPaymentSum(pSum, pType, CurrencyCodes.EUR);
        }

        public void AddPaymentSum(decimal pSum, DSFinVKPaymentType pType, CurrencyCodes pCurrency = CurrencyCodes.EUR)
        {
            if (PaymentAmounts == null)
            {
                PaymentAmounts = new PaymentAmounts();
            }
            PaymentAmounts.AddOrAggregateByType(pSum, pType, pCurrency);
        }

        public override string ToString()
        {
            // Concatenating with "" turns a null collection into empty text, so a missing part
            // prints as nothing.
            return ""+Taxes?.ToString()+PaymentAmounts?.ToString();
        }

        public override void Add(AProcessData pData)
        {
            // Data of any other process type is silently ignored.
            InvoiceProcessData lInvoiceProcessData = pData as InvoiceProcessData;
            if (lInvoiceProcessData == null)
            {
                return;
            }

            PaymentAmounts.Add(lInvoiceProcessData.PaymentAmounts);
            Taxes.Add(lInvoiceProcessData.Taxes);
        }

        /// <summary>
        /// The total comes from the tax entries only, not from the payment entries, and is 0 when
        /// Taxes is null.
        /// </summary>
        public decimal GetTotalSum()
        {
            if (Taxes != null)
            {
                return Taxes.GetSum();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the process type and the two collections are compared. A collection that is null on
        /// both sides counts as equal, and null on one side only counts as different.
        /// </summary>
        public bool Equals(InvoiceProcessData pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (DSFinVKProcessType != pOther.DSFinVKProcessType)
            {
                return false;
            }
            if (pOther.Taxes == null)
            {
                if (Taxes != null)
                {
                    return false;
                }
            }
            else
            {
                if (Taxes == null)
                {
                    return false;
                }
                if (!Taxes.Equals(pOther.Taxes))
                {
                    return false;
                }
            }
            if (pOther.PaymentAmounts == null)
            {
                if (PaymentAmounts != null)
                {
                    return false;
                }
            }
            else
            {
                if (PaymentAmounts == null)
                {
                    return false;
                }
                if (!PaymentAmounts.Equals(pOther.PaymentAmounts))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
