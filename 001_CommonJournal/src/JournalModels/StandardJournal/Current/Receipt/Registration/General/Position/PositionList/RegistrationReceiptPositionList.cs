/*
 * Keeps a receipt's positions in order and numbers each one as it is added, so PositionNumber is
 * its 1-based place at insertion time. Removing entries through the inherited List methods does
 * not renumber the rest. Queries filter by runtime type, position number, item ID or tax rate, and
 * they return new lists that share the position objects and keep their numbers. Other methods sum
 * amounts, merge tax lists by tax ID and fold PLU lines for the same item into one. It also builds
 * a department report that recurses into cancelled and discounted positions, and tax updates
 * change the rate objects inside the positions in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using DepartmentItem = Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department.Department;
using PluItem = Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu.Plu;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList
{
    [Serializable]
    public class RegistrationReceiptPositionList : List<ARegistrationReceiptPosition>
    {
        /// <summary>
        /// Recomputed on every read; it leaves out subtotal positions, as GetTotalAmount does by
        /// default.
        /// </summary>
        public decimal TotalAmount
        {
            get { return (GetTotalAmount()); }
        }

        public RegistrationReceiptPositionList()
        {

        }

        /// <summary>
        /// The copy holds the same position objects, and each one goes through Add, which renumbers
        /// it. Because the objects are shared, copying a filtered list whose entries carry numbers
        /// 2 and 5 sets them to 1 and 2 in the source as well. A null source gives an empty list.
        /// </summary>
        public RegistrationReceiptPositionList(RegistrationReceiptPositionList pDTO)
        {
            if (pDTO != null)
            {
                foreach (ARegistrationReceiptPosition position in pDTO)
                {
                    Add(position);
                }
            }
        }

        /// <summary>
        /// Null is ignored. With pAssignPositionNumber, the position gets the list count after the
        /// append, so the first entry is 1 and the third is 3. Without it, the position keeps its
        /// number, which is what the filtering methods need.
        /// </summary>
        public void Add(ARegistrationReceiptPosition pPosition, bool pAssignPositionNumber)
        {
            if (pPosition == null)
            {
                return;
            }

            base.Add(pPosition);

            if (pAssignPositionNumber)
            {
                pPosition.PositionNumber = this.Count;
            }
        }

        /// <summary>
        /// Hides List.Add rather than overriding it, so numbering happens only when the call is
        /// made through this type. A call through a List&lt;ARegistrationReceiptPosition&gt; or
        /// IList reference appends without numbering and accepts null.
        /// </summary>
        public new void Add(ARegistrationReceiptPosition pPosition)
        {
            if (pPosition == null)
            {
                return;
            }
            
            base.Add(pPosition);
            pPosition.PositionNumber = this.Count;
        }

        /// <summary>
        /// Also hides the inherited AddRange. Each element goes through Add, so nulls are skipped
        /// and the rest are numbered in order; a null sequence does nothing.
        /// </summary>
        public void AddRange(IEnumerable<ARegistrationReceiptPosition> pPositions)
        {
            if (pPositions == null)
            {
                return;
            }

            foreach (ARegistrationReceiptPosition position in pPositions)
            {
                Add(position);
            }
        }

        /// <summary>
        /// A linear scan that returns the first match in list order, or null. Add(position, false)
        /// does not check numbers for uniqueness, so when a number repeats, the earliest entry
        /// wins.
        /// </summary>
        public ARegistrationReceiptPosition GetByPositionNumber(long pNumber)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position.PositionNumber == pNumber)
                {
                    return position;
                }
            }

            return null;
        }

        /// <summary>
        /// Order-sensitive: the lists need the same count and, at each index, positions that pass
        /// Equals. The call is made through the base position type, so overloads declared on
        /// subclasses, such as PluPosition.Equals(PluPosition, bool), are not used here.
        /// </summary>
        public bool Equals(RegistrationReceiptPositionList pOther)
        {
            if ((pOther == null) || (pOther.Count != this.Count))
            {
                return false;
            }

            for (int i = 0; i < this.Count; i++)
            {
                ARegistrationReceiptPosition localPos = this[i];
                ARegistrationReceiptPosition otherPos = pOther[i];

                if (!localPos.Equals(otherPos))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same Equals as the list comparison and returns at the first match.
        /// </summary>
        public bool ContainsPosition(ARegistrationReceiptPosition pPosition)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position.Equals(pPosition))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds up the Amount of every amount position; non-amount positions add nothing.
        /// SubTotalPosition and its subclass PartialReceiptPosition are skipped unless
        /// pIncludeSubtotalPosition is true, so the subtotal is not added on top of the lines it
        /// sums. Example: lines of 4.00 and 2.50 plus a 6.50 subtotal give 6.50, or 13.00 with the
        /// flag.
        /// </summary>
        public decimal GetTotalAmount(bool pIncludeSubtotalPosition = false)
        {
            decimal totalAmount = new decimal(0);

            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ARegistrationReceiptAmountPosition)
                {
                    if ((position is SubTotalPosition) && (pIncludeSubtotalPosition == false))
                    {
                        continue;
                    }

                    var amountPosition = position as ARegistrationReceiptAmountPosition;
                    totalAmount += amountPosition.Amount;
                }
            }

            return totalAmount;
        }

        /// <summary>
        /// Each rate is copied before it is merged by tax ID, so the returned list can change
        /// without touching the rates inside the positions. The result is the same as
        /// GetAllTaxesByRate.
        /// </summary>
        public TaxrateList GetTaxesByRateCopy()
        {
            TaxrateList taxList = new TaxrateList();

            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ATaxablePosition)
                {
                    var taxablePosition = position as ATaxablePosition;

                    TaxrateList taxrates = taxablePosition.Taxrates;
                    if (taxrates != null)
                    {
                        foreach (RegistrationReceiptTaxRate taxRate in taxrates)
                        {
                            RegistrationReceiptTaxRate taxCopy = new RegistrationReceiptTaxRate(taxRate);

                            taxList.AddOrAggregateByTaxID(taxCopy);
                        }
                    }
                }
            }

            return taxList;
        }

        /// <summary>
        /// Returns null on an empty list instead of throwing.
        /// </summary>
        public ARegistrationReceiptPosition GetLastPosition()
        {
            if (this.Count > 0)
            {
                return this[this.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// Returns a new list of the shared positions, which keep their PositionNumber.
        /// </summary>
        public RegistrationReceiptPositionList GetByTaxRate(decimal pRate)
        {
            RegistrationReceiptPositionList list = new RegistrationReceiptPositionList();

            foreach (ARegistrationReceiptPosition position in this)
            {
                // Positions that are not taxable, or that have no tax list, are skipped.
                if (position is ATaxablePosition)
                {
                    var taxablePos = position as ATaxablePosition;
                    if (taxablePos.Taxrates != null)
                    {
                        if (taxablePos.Taxrates.ContainsRate(pRate))
                        {
                            list.Add(position, false);
                        }
                    }
                }
            }

            return list;
        }

        public bool ContainsPositionNumber(int pNextPositionNumber)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position.PositionNumber == pNextPositionNumber)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first taxable item position whose Item has the given ID. Positions without
        /// an Item are skipped, and null means no match.
        /// </summary>
        public ATaxableItemPosition GetItemPositionByItemID(long pItemID)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ATaxableItemPosition)
                {
                    var itemPos = position as ATaxableItemPosition;

                    if (itemPos.Item != null)
                    {
                        if (itemPos.Item.ID == pItemID)
                        {
                            return itemPos;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Compares exact runtime types, so asking for PluPosition does not find a
        /// PluTakeOutPosition or a CondimentPlu.
        /// </summary>
        public bool ContainsPositionType(Type pType)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position.GetType() == pType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks backwards, so it returns the most recently added position of exactly that type, or
        /// null if there is none.
        /// </summary>
        public ARegistrationReceiptPosition GetLastPositionByType(Type pType)
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                ARegistrationReceiptPosition position = this[i];
                if (position.GetType() == pType)
                {
                    return position;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up each non-null rate's TaxID in pTaxDefinitions and copies only the Rate value
        /// onto the rate object inside the position. IDs without a definition keep their rate.
        /// Copies made earlier by GetAllTaxesByRate are not updated.
        /// </summary>
        public void SetRateByTaxDefinitions(TaxrateList pTaxDefinitions)
        {
            if ((pTaxDefinitions == null) || (pTaxDefinitions.Count == 0))
            {
                //Nothing to do here:
                return;
            }

            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ATaxablePosition)
                {
                    var taxablePos = position as ATaxablePosition;

                    if (taxablePos.Taxrates != null)
                    {
                        TaxrateList taxRates = taxablePos.Taxrates;
                        foreach (RegistrationReceiptTaxRate taxRate in taxRates)
                        {
                            if (taxRate != null)
                            {
                                RegistrationReceiptTaxRate rateFromDefinitions = pTaxDefinitions.GetRateByID(taxRate.TaxID);

                                if (rateFromDefinitions != null)
                                {
                                    taxRate.Rate = rateFromDefinitions.Rate;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the exact-type match, so subclasses are not summed, and matching positions without
        /// an Amount add nothing. Example: two matching lines of 3.00 and 2.00 plus a subclass line
        /// of 1.00 give 5.00.
        /// </summary>
        public decimal GetSumOfPostionsByType(Type pType)
        {
            decimal sum = new decimal(0);

            RegistrationReceiptPositionList positions = GetPositionsByType(pType);

            if (positions != null)
            {
                foreach (ARegistrationReceiptPosition position in positions)
                {
                    if (position is ARegistrationReceiptAmountPosition)
                    {
                        var amountPos = position as ARegistrationReceiptAmountPosition;
                        sum += amountPos.Amount;
                    }
                }
            }

            return sum;
        }

        /// <summary>
        /// Scans every type of every assembly loaded in the current AppDomain at call time. pType
        /// itself is included, because IsAssignableFrom is true for a type and itself, and so are
        /// abstract subtypes. An assembly whose types cannot all be loaded makes GetTypes throw
        /// ReflectionTypeLoadException.
        /// </summary>
        private static List<Type> GetDerivedTypesOf(Type pType)
        {
            List<Type> derivedTypes = (from domainAssembly in AppDomain.CurrentDomain.GetAssemblies()
                from assemblyType in domainAssembly.GetTypes()
                where pType.IsAssignableFrom(assemblyType)
                select assemblyType).ToList();

            return derivedTypes;
        }

        /// <summary>
        /// Matches the exact runtime type. The shared positions keep their PositionNumber.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByConcreteType(Type pType)
        {
            RegistrationReceiptPositionList positions = new RegistrationReceiptPositionList();

            foreach (ARegistrationReceiptPosition position in this)
            {
                // Null entries are skipped.
                if (position != null)
                {
                    if (position.GetType() == pType)
                    {
                        positions.Add(position, false);
                    }
                }
            }

            return positions;
        }

        /// <summary>
        /// Without pWithDerivedTypes this is GetPositionsByConcreteType. With it, exact matches
        /// come first, then the matches for each subtype in the order reflection lists the types,
        /// so the result is grouped by type rather than kept in receipt order.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByType(Type pType, bool pWithDerivedTypes = false)
        {
            if (pWithDerivedTypes == false)
            {
                return (GetPositionsByConcreteType(pType));
            }

            RegistrationReceiptPositionList positions = new RegistrationReceiptPositionList();
            foreach (ARegistrationReceiptPosition concretePos in GetPositionsByConcreteType(pType))
            {
                positions.Add(concretePos, false);
            }

            List<Type> derivedTypes = GetDerivedTypesOf(pType);

            foreach (Type type in derivedTypes)
            {
                RegistrationReceiptPositionList positionsByType = GetPositionsByConcreteType(type);
                foreach (ARegistrationReceiptPosition derivedPos in positionsByType)
                {
                    // Needed because pType itself is in the derived list, so its exact matches
                    // would otherwise be added a second time.
                    if (positions.Contains(derivedPos) == false)
                    {
                        positions.Add(derivedPos, false);
                    }
                }
            }

            return positions;
        }

        /// <summary>
        /// Overwrites the TaxID of every non-null rate in every taxable position with pI, whatever
        /// it held before.
        /// </summary>
        public void SetTaxIDForAll(int pI)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ATaxablePosition)
                {
                    var taxablePosition = position as ATaxablePosition;

                    if (taxablePosition.Taxrates != null)
                    {
                        foreach (RegistrationReceiptTaxRate taxrate in taxablePosition.Taxrates)
                        {
                            if (taxrate != null)
                            {
                                taxrate.TaxID = pI;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as GetTaxesByRateCopy: each rate is cloned, then merged by tax ID into a new
        /// list.
        /// </summary>
        public TaxrateList GetAllTaxesByRate()
        {
            TaxrateList taxList = new TaxrateList();

            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is ATaxablePosition)
                {
                    var taxPos = position as ATaxablePosition;
                    if (taxPos.Taxrates != null)
                    {
                        foreach (RegistrationReceiptTaxRate taxrate in taxPos.Taxrates)
                        {
                            var rateClone = new RegistrationReceiptTaxRate(taxrate);
                            taxList.AddOrAggregateByTaxID(rateClone);
                        }
                    }
                }
            }

            return taxList;
        }

        /// <summary>
        /// Needs both Name and ID to match, so the same ID under a different name counts as a
        /// different item. The is check also matches PLU subclasses.
        /// </summary>
        private PluPosition GetPluPosition(long pID, string pName)
        {
            foreach (ARegistrationReceiptPosition position in this)
            {
                if (position is PluPosition)
                {
                    var pluPosition = position as PluPosition;

                    if (pluPosition.Item != null)
                    {
                        if (pluPosition.Item.Name == pName)
                        {
                            if (pluPosition.Item.ID == pID)
                            {
                                return pluPosition;
                            }
                        }
                    }
                    
                }
            }

            return null;
        }

        public bool PositionNumberIsFromType(Type pType, int pPositionNumber)
        {
            // Finds the first position with that number, then requires its exact runtime type; a
            // missing number gives false.
            var positionByPositionNumber = GetByPositionNumber(pPositionNumber);

            return ((positionByPositionNumber != null) && (positionByPositionNumber.GetType() == pType));
        }

        /// <summary>
        /// The first occurrence of an item is added as a copy, through the copy constructor. Later
        /// ones merge their amount, multiplier and gross tax amounts into that copy. Lines without
        /// an Item are ignored.
        /// </summary>
        public void AddOrAggregate(PluPosition pPluPosition)
        {
            if ((pPluPosition == null) || (pPluPosition.Item == null))
            {
                return;
            }

            // Only PLU positions, subclasses included, are searched, and a match needs the same ID
            // and Name.
            PluPosition existingPluPosition = GetPluPosition(pPluPosition.Item.ID, pPluPosition.Item.Name);

            if (existingPluPosition == null)
            {
                //Create Version of new position and add it to list!
                var addedPosition = new PluPosition(pPluPosition);
                // The copy built above is a plain PluPosition even when the incoming line is a
                // subclass such as PluTakeOutPosition; Add then gives it the next number.
                Add(addedPosition);
            }
            else
            {
                //Aggregate And Stop!
                if (pPluPosition.Taxrates != null)
                {
                    foreach (RegistrationReceiptTaxRate taxRate in pPluPosition.Taxrates)
                    {
                        if (taxRate != null)
                        {
                            // Gross amounts are added per tax ID, and null rate entries are
                            // skipped.
                            existingPluPosition.AddGrossTaxAmountByTaxID(taxRate.GrossAmount, taxRate.TaxID);
                        }
                    }
                }

                // Example: an existing line with Amount 5.00 and Multiplier 2 plus an incoming
                // 2.50 and 1 becomes 7.50 and 3. Cooking messages and side dishes of the incoming
                // line are not merged.
                existingPluPosition.Amount += pPluPosition.Amount;
                existingPluPosition.Multiplier += pPluPosition.Multiplier;
            }
        }

        /// <summary>
        /// Builds a report per department. The branches are tested in order, so PLU subclasses take
        /// the PLU branch. Position types not listed, such as tips and subtotals, add nothing.
        /// </summary>
        public SingleDepartmentReportList GetDepartments()
        {
            SingleDepartmentReportList reports = new SingleDepartmentReportList();

            foreach (ARegistrationReceiptPosition pos in this)
            {
                if (pos is PluPosition)
                {
                    var pluPosition = pos as PluPosition;

                    DepartmentItem department = GetDepartmentFromPluPosition(pluPosition);
                    decimal amount = pluPosition.Amount;
                    decimal count = pluPosition.Multiplier;

                    reports.AddOrAggregate(department, amount, count);
                }
                else if (pos is ACancelPosition)
                {
                    var cancel = pos as ACancelPosition;
                    // Recurses into the cancelled positions and flips the signs, so a cancelled
                    // PLU of 3.00 with count 1 contributes -3.00 and -1.
                    var departmentsMultiplied = cancel.CanceledPositions.GetDepartments();

                    foreach (SingleDepartmentReport report in departmentsMultiplied)
                    {
                        report.Amount *= -1;
                        report.Count *= -1;
                    }

                    reports.AddOrAggregate(departmentsMultiplied);
                }
                else if (pos is ReturnPosition)
                {
                    var retPosition = pos as ReturnPosition;
                    // The return's amount and multiplier are added with the sign they already
                    // carry; no sign is flipped here.
                    var department = GetDepartmentFromPlu(retPosition.Item as PluItem);

                    reports.AddOrAggregate(department, retPosition.Amount, retPosition.Multiplier);
                }
                else if (pos is ChargeDiscountPosition)
                {
                    var disPosition = pos as ChargeDiscountPosition;
                    // Discounts on the whole sum are left out of the report. Other scopes go to
                    // the single department of their affected positions, and more than one
                    // department throws NotImplementedException.
                    if (disPosition.Scope != ChargeDiscountScope.Sum)
                    {
                        SingleDepartmentReportList reportsPer = disPosition.AffectedPositions.GetDepartments();
                        if (reportsPer.Count > 1)
                        {
                            throw new NotImplementedException();
                        }

                        //Assign hole charge/discount to that group!
                        SingleDepartmentReport disReport = reportsPer[0];
                        // Count 0 keeps the discount from changing item counts, while the full
                        // discount amount goes to that department.
                        disReport.Count = 0;
                        disReport.Amount = disPosition.Amount;

                        reports.AddOrAggregate(disReport);
                    }
                }
            }

            return reports;
        }

        private DepartmentItem GetDepartmentFromPluPosition(PluPosition asPluPosition)
        {
            // Only PluItem instances are supported; any other item throws NotImplementedException.
            if (asPluPosition.Item is PluItem)
            {
                return GetDepartmentFromPlu(asPluPosition.Item as PluItem);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private DepartmentItem GetDepartmentFromPlu(PluItem plu)
        {
            // Builds a new Department from the PLU's group ID and name on each call.
            DepartmentItem department = new DepartmentItem(plu.BelongsToGroupID, plu.BelongsToGroupName);
            return (department);
        }
    }
}
