/*
 * Holds a receipt's positions in order, numbers them as they are appended, and answers queries
 * over them: totals, tax aggregation, lookups by number, type or item, and a per-department sales
 * breakdown. The one-argument Add and AddRange set each position's PositionNumber to its 1-based
 * place at insertion. Add with false keeps the existing number, and every filtered result uses it
 * because those lists hold the same instances as the source. Type queries mostly compare exact
 * runtime types, so subclasses need pWithDerivedTypes or an is-check. Tax helpers either gather
 * new rate objects into a fresh TaxrateList or change the positions' own rates in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Table;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList
{
    using Department = Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department;
    using Plu = Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu;

    /// <summary>
    /// Because this derives from List, Add or Insert called through a List or IList reference
    /// reaches the base methods, skips the hiding Add below, and leaves PositionNumber untouched.
    /// </summary>
    [Serializable]
    public class RegistrationReceiptPositionList : List<ARegistrationReceiptPosition>
    {
        #region Constructors

        public RegistrationReceiptPositionList()
        {
        }

        /// <summary>
        /// Positions are taken over by reference, not cloned, and each one passes through the
        /// numbering Add. Its PositionNumber therefore becomes its 1-based index here, and that
        /// change also shows through pDTO because the objects are shared. A null pDTO gives an
        /// empty list.
        /// </summary>
        public RegistrationReceiptPositionList(RegistrationReceiptPositionList pDTO)
        {
            if (pDTO != null)
            {
                foreach (var lPosition in pDTO)
                {
                    Add(lPosition);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Recomputed on every read through GetTotalAmount with its default, so subtotal positions
        /// are left out.
        /// </summary>
        public decimal TotalAmount => GetTotalAmount();

        #endregion

        /// <summary>
        /// A null position is ignored. With false the position keeps whatever number it had, so
        /// numbers can repeat or skip.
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
                pPosition.PositionNumber = Count;
            }
        }

        /// <summary>
        /// Hides List.Add so that every direct append numbers the position, overwriting any number
        /// it already carried. A null position is ignored.
        /// </summary>
        public new void Add(ARegistrationReceiptPosition pPosition)
        {
            if (pPosition == null)
            {
                return;
            }

            base.Add(pPosition);
            // After base.Add, Count equals the new position's 1-based index, e.g. a third position
            // added to a list of two becomes #3.
            pPosition.PositionNumber = Count;
        }

        /// <summary>
        /// Sends every element through the numbering Add, so null elements are skipped and the rest
        /// are numbered in sequence. A null sequence does nothing.
        /// </summary>
        public void AddRange(IEnumerable<ARegistrationReceiptPosition> pPositions)
        {
            if (pPositions == null)
            {
                return;
            }

            foreach (var lPosition in pPositions)
            {
                Add(lPosition);
            }
        }

        /// <summary>
        /// Linear scan that returns the first position with a matching number, or null. Numbers can
        /// repeat after unnumbered adds, and in that case the earliest one wins.
        /// </summary>
        public ARegistrationReceiptPosition GetByPositionNumber(long pNumber)
        {
            foreach (var lReceiptPosition in this)
            {
                if (lReceiptPosition.PositionNumber == pNumber)
                {
                    return lReceiptPosition;
                }
            }

            return null;
        }

        /// <summary>
        /// A null pOther or a list of a different length compares unequal.
        /// </summary>
        public bool Equals(RegistrationReceiptPositionList pOther)
        {
            // The comparison goes by index, so the same positions in a different order compare
            // unequal.
            if (pOther == null || pOther.Count != Count)
            {
                return false;
            }

            for (var i = 0; i < Count; i++)
            {
                var lThisPosition = this[i];
                var lOtherPosition = pOther[i];

                // This binds to the base Equals(ARegistrationReceiptPosition), which is not
                // virtual. Even two ReturnPositions are therefore compared by number, text and
                // clerk, not by ReturnPosition's own overload.
                if (!lThisPosition.Equals(lOtherPosition))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same base Equals, so a different instance with equal number, text and clerk
        /// counts as contained, while IsCanceled and DateTime are ignored. A null pPosition is
        /// never found.
        /// </summary>
        public bool ContainsPosition(ARegistrationReceiptPosition pPosition)
        {
            foreach (var lReceiptPosition in this)
            {
                if (lReceiptPosition.Equals(pPosition))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sums Amount over amount positions only; others, such as table changes, add nothing.
        /// Subtotals, including PartialReceiptPosition through the is-check, are skipped unless the
        /// flag is set. Example: Plu 5.00, Plu 3.00 and SubTotal 8.00 give 8.00, or 16.00 with the
        /// flag.
        /// </summary>
        public decimal GetTotalAmount(bool pIncludeSubtotalPosition = false)
        {
            decimal lRet;
            lRet = 0;

            foreach (var lRegistrationReceiptItem in this)
            {
                if (lRegistrationReceiptItem is ARegistrationReceiptAmountPosition)
                {
                    if (!(lRegistrationReceiptItem is SubTotalPosition) || pIncludeSubtotalPosition)
                    {
                        var lItem = lRegistrationReceiptItem as ARegistrationReceiptAmountPosition;
                        lRet += lItem.Amount;
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        ///     Returns a copy of the individual tax rates not the originial ones from the items.
        /// </summary>
        /// <returns></returns>
        public TaxrateList GetTaxesByRateCopy()
        {
            var lRet = new TaxrateList();

            foreach (var lRegistrationReceiptItem in this)
            {
                if (lRegistrationReceiptItem is ATaxablePosition)
                {
                    var lTaxRates = (lRegistrationReceiptItem as ATaxablePosition).Taxrates;

                    if (lTaxRates != null)
                    {
                        foreach (var lRegistrationReceiptTaxRate in lTaxRates)
                        {
                            // Each rate is wrapped in a new RegistrationReceiptTaxRate before
                            // aggregation, so the result receives new objects rather than the
                            // positions' own. Positions without Taxrates contribute nothing.
                            var lAddTaxrate = new RegistrationReceiptTaxRate(lRegistrationReceiptTaxRate);
                            lRet.AddOrAggregateByTaxID(lAddTaxrate);
                        }
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// The last element by index is the most recently appended one. An empty list gives null.
        /// </summary>
        public ARegistrationReceiptPosition GetLastPosition()
        {
            if (Count > 0)
            {
                return this[Count - 1];
            }

            return null;
        }

        /// <summary>
        /// The positions in the result are the same instances and keep their PositionNumber.
        /// </summary>
        public RegistrationReceiptPositionList GetByTaxRate(decimal pRate)
        {
            var lRet = new RegistrationReceiptPositionList();
            foreach (var lRegistrationReceiptItem in this)
            {
                if (lRegistrationReceiptItem is ATaxablePosition)
                {
                    var lTaxable = lRegistrationReceiptItem as ATaxablePosition;
                    // Positions with no rate list never match.
                    if (lTaxable.Taxrates != null && lTaxable.Taxrates.ContainsRate(pRate))
                    {
                        // Numbering is off here because the one-argument Add would rewrite the
                        // source positions' numbers to their index in this subset, since both
                        // lists share the instances.
                        lRet.Add(lRegistrationReceiptItem, false);
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// True if any position carries this number, which matters because unnumbered adds can
        /// leave gaps or repeats.
        /// </summary>
        public bool ContainsPositionNumber(int pNextPositionNumber)
        {
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition.PositionNumber == pNextPositionNumber)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first ATaxableItemPosition whose Item has this ID, skipping positions
        /// without an Item, or null if none matches. Only the ID is compared, while GetPluPosition
        /// also requires the name.
        /// </summary>
        public ATaxableItemPosition GetItemPositionByItemID(long pItemID)
        {
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is ATaxableItemPosition)
                {
                    var lTaxable = lRegistrationReceiptPosition as ATaxableItemPosition;
                    if (lTaxable.Item != null && lTaxable.Item.ID == pItemID)
                    {
                        return lTaxable;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the exact runtime type, so asking for SubTotalPosition does not find a
        /// PartialReceiptPosition, and an abstract type never matches.
        /// </summary>
        public bool ContainsPositionType(Type pType)
        {
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition.GetType() == pType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans from the end, so among several positions of exactly this type the most recently
        /// stored one is returned. Returns null if there is none.
        /// </summary>
        public ARegistrationReceiptPosition GetLastPositionByType(Type pType)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                var lPosition = this[i];
                if (lPosition.GetType() == pType)
                {
                    return lPosition;
                }
            }

            return null;
        }

        /// <summary>
        /// Overwrites the Rate of each existing tax rate in place, taking it from the definition
        /// with the same TaxID. Rates without a matching definition keep their old Rate, and a null
        /// or empty definition list changes nothing.
        /// </summary>
        public void SetRateByTaxDefinitions(TaxrateList pTaxDefinitions)
        {
            if (pTaxDefinitions == null || pTaxDefinitions.Count == 0)
            {
                return;
            }

            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is ATaxablePosition)
                {
                    var lTaxable = lRegistrationReceiptPosition as ATaxablePosition;

                    if (lTaxable.Taxrates != null)
                    {
                        foreach (var lRate in lTaxable.Taxrates)
                        {
                            if (lRate != null)
                            {
                                var lNewRate = pTaxDefinitions.GetRateByID(lRate.TaxID);

                                if (lNewRate != null)
                                {
                                    lRate.Rate = lNewRate.Rate;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls GetPositionsByType without derived types, so only positions of exactly pType are
        /// summed, and only when they are amount positions. Example: TipPositions of 1.50 and 2.00
        /// sum to 3.50, while instances of a subclass of TipPosition would be left out.
        /// </summary>
        public decimal GetSumOfPositionsByType(Type pType)
        {
            decimal lRet;

            lRet = 0;
            var lPositions = GetPositionsByType(pType);

            if (lPositions != null)
            {
                foreach (var lRegistrationReceiptPosition in lPositions)
                {
                    if (lRegistrationReceiptPosition is ARegistrationReceiptAmountPosition)
                    {
                        var lAmountPosition = lRegistrationReceiptPosition as ARegistrationReceiptAmountPosition;
                        lRet += lAmountPosition.Amount;
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// Reflects over every type of every assembly loaded in the current AppDomain on each call.
        /// The result includes pType itself and any abstract subclasses, and types from assemblies
        /// not yet loaded are not found.
        /// </summary>
        private static List<Type> GetDerivedTypesOf(Type pType)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(domainAssembly => domainAssembly.GetTypes(),
                    (domainAssembly, assemblyType) => new {domainAssembly = domainAssembly, assemblyType = assemblyType})
                .Where(a => pType.IsAssignableFrom(a.assemblyType))
                .Select(a => a.assemblyType).ToList();
        }

        /// <summary>
        /// Filters by exact runtime type and skips null entries. The matches keep their
        /// PositionNumber because they are the same instances.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByConcreteType(Type pType)
        {
            var lRet = new RegistrationReceiptPositionList();
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition != null && lRegistrationReceiptPosition.GetType() == pType)
                {
                    lRet.Add(lRegistrationReceiptPosition, false);
                }
            }

            return lRet;
        }

        /// <summary>
        /// The result list keeps the numbers of the positions it collects, and Contains relies on the base
        /// Equals, which is true for any non-null item, so only the first derived match is added.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByType(Type pType, bool pWithDerivedTypes = false)
        {
            if (!pWithDerivedTypes)
            {
                return GetPositionsByConcreteType(pType);
            }

            var lRet = new RegistrationReceiptPositionList();
            foreach (var lConcretePosition in GetPositionsByConcreteType(pType))
            {
                lRet.Add(lConcretePosition, false);
            }

            // GetDerivedTypesOf also returns pType itself, since a type is assignable from itself.
            // The positions from the first pass are therefore met again here, and the Contains
            // check governs whether they are added a second time.
            foreach (var lDerivedType in GetDerivedTypesOf(pType))
            {
                foreach (var lRegistrationReceiptPosition in GetPositionsByConcreteType(lDerivedType))
                {
                    if (!lRet.Contains(lRegistrationReceiptPosition))
                    {
                        lRet.Add(lRegistrationReceiptPosition, false);
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// Overwrites the TaxID of every rate on every taxable position with pI. For example, rates
        /// with IDs 1 and 2 both become pI, so TaxID can no longer tell them apart.
        /// </summary>
        public void SetTaxIDForAll(int pI)
        {
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is ATaxablePosition)
                {
                    var lTaxablePosition = lRegistrationReceiptPosition as ATaxablePosition;

                    if (lTaxablePosition.Taxrates != null)
                    {
                        foreach (var lRate in lTaxablePosition.Taxrates)
                        {
                            if (lRate != null)
                            {
                                lRate.TaxID = pI;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like GetTaxesByRateCopy, this adds new rate objects to a fresh TaxrateList by TaxID, not
        /// the positions' own rates.
        /// </summary>
        public TaxrateList GetAllTaxesByRate()
        {
            var lRet = new TaxrateList();

            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is ATaxablePosition)
                {
                    var lTaxable = lRegistrationReceiptPosition as ATaxablePosition;

                    if (lTaxable.Taxrates != null)
                    {
                        foreach (var lRate in lTaxable.Taxrates)
                        {
                            var lNewRate = new RegistrationReceiptTaxRate(lRate);
                            lRet.AddOrAggregateByTaxID(lNewRate);
                        }
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// Finds the first PluPosition whose Item matches on both ID and Name, so the same ID under
        /// another name counts as a different article.
        /// </summary>
        private PluPosition GetPluPosition(long pID, string pName)
        {
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is PluPosition)
                {
                    var lPluPosition = lRegistrationReceiptPosition as PluPosition;

                    if (lPluPosition.Item != null && lPluPosition.Item.Name == pName && lPluPosition.Item.ID == pID)
                    {
                        return lPluPosition;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up the first position with that number and requires its exact runtime type to be
        /// pType. A missing number gives false.
        /// </summary>
        public bool PositionNumberIsFromType(Type pType, int pPositionNumber)
        {
            var lPosition = GetByPositionNumber(pPositionNumber);
            return lPosition != null && lPosition.GetType() == pType;
        }

        /// <summary>
        /// A new item is cloned and added, which numbers the clone. An existing item gets its taxes
        /// merged, and Amount and Multiplier grow once by the added position's values.
        /// </summary>
        public void AddOrAggregate(PluPosition pPluPosition)
        {
            if (pPluPosition == null || pPluPosition.Item == null)
            {
                return;
            }

            // The lookup by item ID and name decides between adding a new position and merging
            // into an existing one.
            var lRet = GetPluPosition(pPluPosition.Item.ID, pPluPosition.Item.Name);

            if (lRet == null)
            {
                // A copy is stored instead of pPluPosition, and the one-argument Add gives it the
                // next number, e.g. 5 in a list of four.
                var lClonePosition = new PluPosition(pPluPosition);
                Add(lClonePosition);
            }
            else
            {
                // Each non-null rate of the added position is merged into the existing position by
                // TaxID. AddGrossTaxAmountByTaxID creates the existing position's rate list if it
                // has none.
                if (pPluPosition.Taxrates != null)
                {
                    foreach (var lRegistrationReceiptTaxRate in pPluPosition.Taxrates)
                    {
                        if (lRegistrationReceiptTaxRate != null)
                        {
                            lRet.AddGrossTaxAmountByTaxID(lRegistrationReceiptTaxRate.GrossAmount,
                                lRegistrationReceiptTaxRate.TaxID);
                        }
                    }
                }

                // Example: an existing Amount of 4.00 with Multiplier 2, plus an added 2.00 with
                // 1, gives 6.00 and 3. The existing position's number, text and clerk stay as they
                // were.
                lRet.Amount = lRet.Amount + pPluPosition.Amount;
                lRet.Multiplier = lRet.Multiplier + pPluPosition.Multiplier;
            }
        }

        /// <summary>
        /// Builds per-department sales by walking the positions in order and merging each branch's
        /// departments into the result. The checks form an else-if chain, so a Plu subclass never
        /// reaches a later branch. Positions that match no branch, such as table changes, add
        /// nothing.
        /// </summary>
        public SingleDepartmentReportList GetDepartments()
        {
            var lRet = new SingleDepartmentReportList();
            foreach (var lRegistrationReceiptPosition in this)
            {
                if (lRegistrationReceiptPosition is PluPosition)
                {
                    var lPosition = lRegistrationReceiptPosition as PluPosition;
                    // A PluPosition whose Item is null or not a Plu makes this call throw
                    // NotImplementedException, which aborts the whole breakdown.
                    var lDepartment = GetDepartmentFromPluPosition(lPosition);
                    var lAmount = lPosition.Amount;
                    var lMultiplier = lPosition.Multiplier;
                    lRet.AddOrAggregate(lDepartment, lAmount, lMultiplier);
                }
                else if (lRegistrationReceiptPosition is ACancelPosition)
                {
                    var lCancel = lRegistrationReceiptPosition as ACancelPosition;
                    // Recurses into the canceled positions and flips the sign of each department's
                    // amount and count. For example, a canceled entry with Amount 3.00 and Count 1
                    // becomes -3.00 and -1.
                    var lDepartments = lCancel.CanceledPositions.GetDepartments();

                    foreach (var lDepartment in lDepartments)
                    {
                        lDepartment.Amount = lDepartment.Amount * -1;
                        lDepartment.Count = lDepartment.Count * -1;
                    }

                    lRet.AddOrAggregate(lDepartments);
                }
                else if (lRegistrationReceiptPosition is ReturnPosition)
                {
                    var lReturn = lRegistrationReceiptPosition as ReturnPosition;
                    // A returned item that is not a Plu, such as a department, is left out, as a
                    // department sale is.
                    if (lReturn.Item is Plu)
                    {
                        // Returned Plu items are added with the return position's own Amount and
                        // Multiplier, and unlike cancellations no sign is flipped here.
                        var lDepartment = GetDepartmentFromPlu(lReturn.Item as Plu);
                        lRet.AddOrAggregate(lDepartment, lReturn.Amount, lReturn.Multiplier);
                    }
                }
                else if (lRegistrationReceiptPosition is ChargeDiscountPosition)
                {
                    var lChargeDiscount = lRegistrationReceiptPosition as ChargeDiscountPosition;

                    // Charges or discounts on the whole sum are skipped. Other scopes are
                    // attributed to the department of the positions they affect.
                    if (lChargeDiscount.Scope != ChargeDiscountScope.Sum)
                    {
                        var lDiscountDepartments = lChargeDiscount.AffectedPositions.GetDepartments();

                        // Affected positions that span more than one department throw
                        // NotImplementedException.
                        if (lDiscountDepartments.Count > 1)
                        {
                            throw new NotImplementedException();
                        }

                        var lDiscountDepartment = lDiscountDepartments[0];

                        //Just tax, no impact on amount sold per department!
                        lDiscountDepartment.Count = 0;
                        // The amount gathered from the affected positions is replaced by the
                        // charge or discount position's own Amount. With Count 0, the merge adds
                        // that value to the department but adds no items.
                        lDiscountDepartment.Amount = lChargeDiscount.Amount;
                        lRet.AddOrAggregate(lDiscountDepartment);
                    }
                }
            }

            return lRet;
        }

        /// <summary>
        /// Only a Plu item carries a group to map. Any other Item, or a null one, ends in
        /// NotImplementedException.
        /// </summary>
        private Department GetDepartmentFromPluPosition(PluPosition asPluPosition)
        {
            if (asPluPosition.Item is Plu)
            {
                return GetDepartmentFromPlu(asPluPosition.Item as Plu);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds a new Department object on each call from the Plu's group ID and group name.
        /// </summary>
        private Department GetDepartmentFromPlu(Plu plu)
        {
            return new Department(plu.BelongsToGroupID, plu.BelongsToGroupName);
        }
    }
}
