/*
 * Creates and duplicates process-data objects by kind. GetByProcessDataType returns a fresh
 * instance for a process type. Copy picks the copy constructor that matches the runtime type of
 * its argument and returns null for null.
 */
using System;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific
{
    public static class ProcessDataFactory
    {
        public static AProcessData GetByProcessDataType(AoProcessDataType pType)
        {
            switch (pType)
            {
                // Kassenbeleg maps to InvoiceProcessData, Bestellung to ProcessDataOrderReceipt,
                // and SonstigerVorgang to ProcessDataMiscReceipt.
                case AoProcessDataType.Kassenbeleg:
                    return new InvoiceProcessData();

                case AoProcessDataType.Bestellung:
                    return new ProcessDataOrderReceipt();

                case AoProcessDataType.SonstigerVorgang:
                    return new ProcessDataMiscReceipt();

                default:
                    // Any other value, Unknown included, falls back to PlainProcessData.
                    return new PlainProcessData();
            }
        }

        /// <summary>
        /// The type tests run in order, so an object that is more than one of these types is copied
        /// as the first one listed. An object of none of the four types throws.
        /// </summary>
        public static AProcessData Copy(AProcessData pOther)
        {
            if (pOther == null)
            {
                return null;
            }

            if (pOther is InvoiceProcessData)
            {
                return new InvoiceProcessData(pOther as InvoiceProcessData);
            }

            if (pOther is ProcessDataOrderReceipt)
            {
                return new ProcessDataOrderReceipt(pOther as ProcessDataOrderReceipt);
            }

            if (pOther is ProcessDataMiscReceipt)
            {
                return new ProcessDataMiscReceipt(pOther as ProcessDataMiscReceipt);
            }

            if (pOther is PlainProcessData)
            {
                return new PlainProcessData(pOther as PlainProcessData);
            }

            throw new NotImplementedException();
        }
    }
}
