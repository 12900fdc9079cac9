using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Validation.Helper;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Tables.Cashflow
{
    /// <summary>
    /// Defines an Monetary Amount of a receipt
    /// </summary>
    public class CashflowRow : AMDIdeaBaseRow
    {
        /// <summary>
        /// Refernz auf Bondata
        /// </summary>
        public long FkReceiptID { get; set; }

        /// <summary>
        /// Betrag in der Tabellenwährung
        /// </summary>
        public decimal Amount { get; set; }

      
        /// <summary>
        /// Zahlung bei Kassiervorgang, Verbuchung oder Abweichung von Daten aus der TES
        /// </summary>
        public CashflowEntryType CashflowEntryType { get; set; }

        /// <summary>
        /// Typ der Zahlung
        /// </summary>
        public CashFlowType Type { get; set; }

        /// <summary>
        /// Gibt true zurück, wenn es sich bei diesem Zahlungsweg um Bargeld handelt (Zahlung oder Wechselgeld)
        /// </summary>
        public bool IsCash
        {
            get
            {
                return IDEAValidationHelper.IsCashPayment(this.Type);
            }
        }

        private decimal mConversion_factor = 0;

        
        /// <summary>
        /// Conversionfaktor, für die Anzeige in der Hauswährung
        /// </summary>
        public decimal ConversionFactor
        {
            get { return mConversion_factor; }
            set
            {
                // Rounds to two places with the default banker's rounding, so 1.125 becomes 1.12
                // and 1.135 becomes 1.14; a factor of 0.004 is stored as 0.
                value = Math.Round(value, 2);
                mConversion_factor = value;
            }
        }

        public string IndividualName { get; set; }

        public override string ToString()
        {
            return "PK:"+PkID+"FK:"+FkReceiptID + this.Type+" "+this.Amount+" "+CashflowEntryType;
        }

        /// <summary>
        /// Copy constructor: takes date, origin and clerk from the source, but PkID, BelongsToPkID
        /// and Notes of the base row are not copied, so the copy carries no key until a table
        /// assigns one.
        /// </summary>
        public CashflowRow(CashflowRow pOther)
            : this(pOther.DateTime, pOther.DataOrigin, pOther.Clerk)
        {
            this.FkReceiptID = pOther.FkReceiptID;
            this.Amount = pOther.Amount;
            this.CashflowEntryType = pOther.CashflowEntryType;
            this.Type = pOther.Type;
            this.ConversionFactor = pOther.ConversionFactor;
            this.IndividualName = pOther.IndividualName;
        }

        /// <summary>
        /// ConversionFactor starts at 1.0 so amounts read as house currency unless a factor is set
        /// later.
        /// </summary>
        public CashflowRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null)
            : base(pDateTime, pDataOrigin, pClerk)
        {
            this.ConversionFactor = 1.0M;
        }

        /// <summary>
        /// A null pCashflow leaves a row with default type and zero amount; FkReceiptID is never
        /// taken from pCashflow.
        /// </summary>
        public CashflowRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk, CashflowRow pCashflow)
            : this(pDateTime, pDataOrigin, pClerk)
        {
            if (pCashflow != null)
            {
                this.Type = pCashflow.Type;
                this.CashflowEntryType = pCashflow.CashflowEntryType;
                this.Amount = pCashflow.Amount;
                this.IndividualName = pCashflow.IndividualName;
                this.ConversionFactor = pCashflow.ConversionFactor;
            }
        }

        /// <summary>
        /// Parameterless constructor for deserializers; it bypasses the ConversionFactor default,
        /// so the factor stays 0.
        /// </summary>
        public CashflowRow()
            : base(DateTime.MinValue, "",null)
        {
        }

        public void AddValue(decimal pAmount)
        {
            this.Amount += pAmount;
        }

        /// <summary>
        /// Multiplyiert alle Zahlungswerte mit -1
        /// </summary>
        public void ReverseValues()
        {
            // Applying this twice restores the original amount; the conversion factor is left
            // unchanged.
            this.Amount = this.Amount * -1;
        }
    }

    /// <summary>
    /// Listenklasse für Rows von <see cref="CashflowRow"/>
    /// </summary>
    public class CashflowRowList : List<CashflowRow>
    {

        public CashflowRowList()
        {
        }
        /// <summary>
        /// Deep copy: every row is cloned, so changing the new list leaves the rows of pOther
        /// untouched. A null pOther gives an empty list.
        /// </summary>
        public CashflowRowList(CashflowRowList pOther)
        {
            if (pOther != null)
            {
                foreach (CashflowRow row in pOther)
                {
                    CashflowRow newRow = new CashflowRow(row);
                    this.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Setzt für jede <see cref="CashflowRow"/> der Liste den Erfassungswert.
        /// </summary>
        /// <param name="pEntryType"></param>
        public void SetEntryTypeToAll(CashflowEntryType pEntryType)
        {
            foreach (CashflowRow cashflowRow in this)
            {
                if (cashflowRow != null)
                {
                    cashflowRow.CashflowEntryType = pEntryType;
                }
            }
        }

        /// <summary>
        /// Fügt der Liste eine neue Zahlung hinzu, wenn diese noch nicht vorhanden ist, falls vorhanden wird die die vorhandene  Row um den Wert der Zahlung erweitert
        /// </summary>
        /// <param name="pCashflow"></param>
        public  void AddOrAggregate(CashflowRow pCashflow)
        {
            if (pCashflow != null)
            {
                CashflowRow userRow = GetRowByCashflowType_FirstMatch(pCashflow.Type);
                if (userRow != null)
                {
                    userRow.AddValue(pCashflow.Amount);
                }
                else
                {
                    this.Add(new CashflowRow(pCashflow));    
                }
            }
        }

        /// <summary>
        /// Gibt die erste <see cref="CashflowRow"/> des Types zurück, für den Fall das mehrer Zahlungen des gleichen Types vohanden sind.
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        private CashflowRow GetRowByCashflowType_FirstMatch(CashFlowType pType)
        {
            foreach (CashflowRow row in this)
            {
                if (row != null && row.Type == pType)
                {
                    return row;
                }
            }
            return null;
        }

       

        /// <summary>
        /// Gibt true zurück, wenn die Liste einen <see cref="CashflowRow"/> überliegt
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public bool ContainsType(CashFlowType pType)
        {
            return GetRowByCashflowType_FirstMatch(pType) != null;
        }

        /// <summary>
        /// Gibt eine neue Liste zurück, die nur negative <see cref="CashflowRow"/> n enthält.
        /// </summary>
        /// <returns></returns>
        public CashflowRowList GetNegativeValues()
        {
            CashflowRowList negativeValues = new CashflowRowList();

            foreach (CashflowRow row in this)
            {
                if(row!=null && row.Amount<0.0M)
                {
                    negativeValues.Add(row);
                }
            }
            return negativeValues;
        }

        /// <summary>
        /// Gibt den Gesamtwert von Alle <see cref="CashflowRow"/> der Liste zurück.
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalCashflow()
        {
            decimal result = 0;
            foreach (CashflowRow row in this)
            {
                if(row!=null)
                {
                    result = result + row.Amount;    
                }
            }
            return result;
        }

        public CashflowRow GetRowByID(long pRowID)
        {
            foreach (CashflowRow row in this)
            {
                if (row != null && row.PkID == pRowID)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Fügt der Liste neue Werte hinzu, wenn diese noch nicht vorhanden sind, wenn der Wert vorhanden ist, werden die vorhandenen <see cref="CashflowRow"/> um den Wert aggregiert.
        /// </summary>
        /// <param name="pList"></param>
        public void  AddOrAggregate(CashflowRowList pList)
       {
            // Each row of pList goes through the same merge by type, so two rows of one type in
            // pList also collapse into one.
            if(pList!=null)
            {
                foreach (CashflowRow row in pList)
                {
                    this.AddOrAggregate(row);
                }
            }
       }


        /// <summary>
        /// Multiplyiert alle Zahlungswerte mit -1
        /// </summary>
        public void ReverseValues()
        {
            foreach (CashflowRow row in this)
            {
                if(row!=null)
                {
                    row.ReverseValues();
                }
            }
        }
    }
}
