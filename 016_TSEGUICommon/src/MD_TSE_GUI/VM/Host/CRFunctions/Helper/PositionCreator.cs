/*
 * Builds sample receipt positions and derived positions for the cash register view models. A
 * static pool of three fixed positions is created on the first CreateRandomPosition call, and each
 * later call cycles through it. The discount and cancel helpers take existing positions and build
 * new positions from them through the PositionVM constructor that accepts a position, then call
 * ReverseAllValues on the result. The pool and the counter are static, so every caller shares one
 * cycle.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Helper
{
    public static class PositionCreator
    {
        /// <summary>
        /// Stays null until the first CreateRandomPosition call runs Init, and is never rebuilt
        /// after that.
        /// </summary>
        static PositionListVM PositionPool { get; set; }

        /// <summary>
        /// Increased before it is used as an index, so the first call takes index 1 rather than 0.
        /// </summary>
        static int CreationCount { get; set; }

        public static PositionVM CreateRandomPosition()
        {
            if (PositionPool == null)
            {
                Init();
            }
            // Init sets the pool, but this check still returns null if the pool or its Items list
            // is missing.
            if (PositionPool == null || PositionPool.Items == null)
            {
                return null;
            }

            CreationCount++;
            // This picks items in turn rather than at random. With three items, counts 1, 2, 3 and
            // 4 give indexes 1, 2, 0 and 1, which are Beer, Coffee, Cola and Beer.
            return new PositionVM(PositionPool.Items[CreationCount % PositionPool.Items.Count]);
        }

        /// <summary>
        /// Returns null when pPosition is null. Otherwise the copy's Quantity is negated after
        /// ReverseAllValues has run, and its unit price is replaced by pDiscountAmount.
        /// </summary>
        public static PositionVM CreateChargeDiscountByPosition(PositionVM pPosition, decimal pDiscountAmount)
        {
            PositionVM discountPosition = null;

            if (pPosition != null)
            {
                discountPosition = new PositionVM(pPosition);
                discountPosition.ReverseAllValues();

                discountPosition.Quantity = discountPosition.Quantity * (-1);
                discountPosition.PositionText = "Discount " + discountPosition.PositionText;
                discountPosition.PricePerUnit = pDiscountAmount;

                // Every tax entry gets the full discount amount as its Value. This overwrites
                // whatever ReverseAllValues left there.
                foreach (var tax in discountPosition.Taxes.Items)
                {
                    tax.Value = pDiscountAmount;
                }
            }
            return discountPosition;
        }

        /// <summary>
        /// Each sample has quantity 1 and a single tax entry whose Value equals its price. Cola is
        /// 2.5 and Beer is 1.5, both at 19% with tax ID 1. Coffee is 3.5 at 7% with tax ID 2.
        /// </summary>
        private static void Init()
        {
            var Pos1 = new PositionVM()
            {
                Quantity = 1,
                PositionText = "Cola",
                PricePerUnit = 2.5m,
                Taxes = new TaxrateListVM()
            };
            Pos1.Taxes.Add(new TaxrateVM()
            {
                Rate = 19m,
                Value = 2.5m,
                TaxID = 1
            });
            var Pos2 = new PositionVM()
            {
                Quantity = 1,
                PositionText = "Beer",
                PricePerUnit = 1.5m,
                Taxes = new TaxrateListVM()
            };
            Pos2.Taxes.Add(new TaxrateVM()
            {
                Rate = 19m,
                Value = 1.5m,
                TaxID = 1
            });
            var Pos3 = new PositionVM()
            {
                Quantity = 1,
                PositionText = "Coffee",
                PricePerUnit = 3.5m,
                Taxes = new TaxrateListVM()
            };
            Pos3.Taxes.Add(new TaxrateVM()
            {
                Rate = 7m,
                Value = 3.5m,
                TaxID = 2
            });

            PositionPool = new PositionListVM();
            // The pool holds positions built from the locals, not the locals themselves.
            PositionPool.Add(new PositionVM(Pos1));
            PositionPool.Add(new PositionVM(Pos2));
            PositionPool.Add(new PositionVM(Pos3));
        }

        /// <summary>
        /// There is no null check, so positionToCancel must be non-null. Only the text prefix is
        /// added on top of ReverseAllValues.
        /// </summary>
        public static PositionVM CreatePositionCancel(PositionVM positionToCancel)
        {
            var createdPosition = new PositionVM(positionToCancel);
            createdPosition.ReverseAllValues();

            createdPosition.PositionText = "Cancel " + createdPosition.PositionText;
            return createdPosition;
        }

        /// <summary>
        /// Gathers the tax lists of every position into one new position. That position has no
        /// price of its own.
        /// </summary>
        public static PositionVM CreateCancelPosition(PositionListVM pPositionsToCancel)
        {
            var createdPosition = new PositionVM()
            {
                PositionText = "ReceiptCancel",
                Taxes = new TaxrateListVM()
            };

            foreach (var position in pPositionsToCancel.Items)
            {
                createdPosition.Taxes.Add(position.Taxes);
            }

            // Quantity is set after ReverseAllValues, so the result always has quantity 1 whatever
            // the reversal did.
            createdPosition.ReverseAllValues();
            createdPosition.Quantity = 1;
            return createdPosition;
        }
    }
}
