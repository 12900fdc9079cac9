/*
 * Collects the tax amounts of an invoice as a list of TaxAmount entries and merges them by tax
 * classification or by tax ID, keeping one running gross amount per key. When a whole list is
 * merged by classification, each entry whose classification is Unknown first gets one looked up
 * from its tax ID through TaxratesByClassification. SetByOther is the copying path: the copy
 * constructor and RemoveByClass both rebuild the list through it with new entry objects. The sum,
 * the zero check, equality and the text output all walk the entries in list order.
 */
using System.Collections.Generic;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes
{
    public class TaxesList: List<TaxAmount>
    {
        /// <summary>
        /// Delegates to SetByOther, so the new list holds its own entry objects and not those of
        /// pTaxes.
        /// </summary>
        public TaxesList(TaxesList pTaxes)
        {
            SetByOther(pTaxes);            
        }

        private void SetByOther(TaxesList pTaxes)
        {
            // Clearing first lets RemoveByClass reuse this method to replace the current contents.
            // Each copy takes its classification and tax ID through the constructor and its gross
            // amount and rate through setters; null entries stay null.
            Clear();
            if (pTaxes != null)
            {
                foreach (TaxAmount lTaxAmount in pTaxes)
                {
                    Add(lTaxAmount == null ? null : new TaxAmount(lTaxAmount.TaxClassification, lTaxAmount.TaxID)
                    {
                        GrossAmount = lTaxAmount.GrossAmount,
                        Rate = lTaxAmount.Rate
                    });
                }
            }
        }

        public TaxesList()
        {
             
        }   
        
        /// <summary>
        /// Returns the first entry with the class, or null. AddOrAggregateByClass takes null as the
        /// signal to add a new entry.
        /// </summary>
        private TaxAmount GetTaxByClass(TaxClassification pClass)
        {       
            foreach(TaxAmount lTaxAmount in this)
            {
                if(lTaxAmount.TaxClassification == pClass)
                {
                    return lTaxAmount;
                }
            }

            return null;
        }

        /// <summary>
        /// Does the same first-match search, keyed by tax ID. AddOrAggregateByID relies on it.
        /// </summary>
        public TaxAmount GetTaxByID(int pTaxID)
        {            
            foreach (TaxAmount lTaxAmount in this)
            {
                if (lTaxAmount.TaxID == pTaxID)
                {
                    return lTaxAmount;
                }
            }

            return null;
        }        

        public decimal GetSum()
        {
            // Sums the gross amounts of all entries. An empty list gives 0.
            decimal lResult = 0;
            foreach(TaxAmount lTaxAmount in this)
            {
                lResult = lResult + lTaxAmount.GrossAmount;
            }
            return lResult;
        }

        /// <summary>
        /// Compares by position, so lists with the same entries in a different order are not equal.
        /// A null entry equals only a null entry, and other pairs are compared by TaxAmount.Equals.
        /// </summary>
        public bool Equals(TaxesList pOther)
        {
            if(pOther==null)
            {
                return false;
            }

            if (Count != pOther.Count)
            {
                return false;
            }

            for (int i = 0; i < Count; i++)
            {
                TaxAmount lAmount1 = this[i];
                TaxAmount lAmount2 = pOther[i];
                if (lAmount1 == null)
                {
                    if (lAmount2 != null)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!lAmount1.Equals(lAmount2))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override string ToString()
        {
            // Each entry is preceded by a space. An empty list gives "Empty".
            string lResultString = "";
            if (Count >0)
            {
                foreach (TaxAmount lTaxAmount in this)
                {
                    lResultString = lResultString + " " + lTaxAmount;
                }
            }
            else
            {
                lResultString = lResultString + "Empty";
            }
            
            return lResultString;
        }

        /// <summary>
        /// Merges another list into this one by classification and skips a null list and null
        /// entries.
        /// </summary>
        public void AddOrAggregateByClass(TaxesList pAmount)
        {
            if (pAmount != null)
            {
                foreach (TaxAmount lTaxAmount in pAmount)
                {
                    if (lTaxAmount != null)
                    {
                        //Prüfen, ob der in der Summe gelieferte TaxRate der Standard MwdSt. ({brutto-summe, 1), Ermäßigt (brutto-summe 2), Durchschnitt andere (brutto-summe, 3), Durchschnitte Landwirtschaft (brutto-summe, 4)} entspricht
                        if(lTaxAmount.TaxClassification == TaxClassification.Unknown)
                        {
                            // Writes the looked-up classification back into the entry of the
                            // passed list, so the caller's list is changed as a side effect.
                            lTaxAmount.TaxClassification = TaxratesByClassification.GetClassificationByID(lTaxAmount.TaxID);
                        }
                        //Vorgeschriebene Steuersätze summieren:
                        AddOrAggregateByClass(lTaxAmount.GrossAmount, lTaxAmount.TaxClassification);
                    }
                }
            }
        }

        /// <summary>
        /// Example: adding 19.00 and then 7.50 for the same class leaves one entry with gross
        /// 26.50. A new entry carries only the class and gross amount, so its tax ID and rate keep
        /// their defaults.
        /// </summary>
        public void AddOrAggregateByClass(decimal pAmount, TaxClassification pClass)
        {
            TaxAmount lTaxRate = GetTaxByClass(pClass);
            if (lTaxRate == null)
            {
                Add(new TaxAmount
                {
                    GrossAmount = pAmount,
                    TaxClassification = pClass
                });
            }
            else
            {
                lTaxRate.GrossAmount = lTaxRate.GrossAmount + pAmount;
            }
        }

        public void RemoveByClass(TaxClassification pClassToBeRemoved)
        {
            // Builds a filtered list and copies it back through SetByOther. After a removal, every
            // remaining entry is a new object, so references held elsewhere no longer point into
            // this list.
            TaxesList lTaxesList = new TaxesList();

            foreach (TaxAmount lTaxAmount in this)
            {
                if(lTaxAmount.TaxClassification != pClassToBeRemoved)
                {
                    lTaxesList.Add(lTaxAmount);
                }
            }

            SetByOther(lTaxesList);            
        }

        /// <summary>
        /// Appends without aggregating, so the same class can appear more than once.
        /// </summary>
        public void Add(TaxClassification pTaxClass, decimal pAmount)
        {
            TaxAmount lAdd = new TaxAmount
            {
                TaxClassification = pTaxClass,
                GrossAmount = pAmount
            };
            Add(lAdd);
        }
        
        /// <summary>
        /// Keys on tax ID rather than classification. A new entry gets only its tax ID and gross
        /// amount, which leaves its classification at the default.
        /// </summary>
        public void AddOrAggregateByID(decimal pValue, int pTaxID)
        {
            TaxAmount lTax = GetTaxByID(pTaxID);
            if (lTax!= null)
            {
                lTax.GrossAmount = lTax.GrossAmount + pValue;
            }
            else
            {
                TaxAmount lAdd = new TaxAmount
                {
                    GrossAmount = pValue,
                    TaxID = pTaxID,
                };
                Add(lAdd);
            }
        }

        /// <summary>
        /// Appends the same entry references without merging. A null argument is ignored.
        /// </summary>
        public void Add(TaxesList pTaxesToAdd)
        {
            if (pTaxesToAdd == null)
            {
                return;
            }
            AddRange(pTaxesToAdd);
        }

        public bool IsAllZero()
        {
            // Returns false at the first non-zero gross amount. An empty list counts as all zero.
            foreach(TaxAmount lTaxAmount in this)
            {
                if (lTaxAmount.GrossAmount != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
