using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;
using System.Linq;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ReceiptNumber
{
    /// <summary>
    /// ViewModel for the <see cref="ReceiptNumberFilterDTO"/>.
    /// </summary>
    public class ReceiptNumberFilterVM : AFilterVM<ReceiptNumberFilterDTO>
    {
        #region Public API

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        public long Min
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        public long Max
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by the constructor that takes an owner. After the parameterless constructor it
        /// stays null.
        /// </summary>
        private ReceiptListFilterVM Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Default CTOR only for the basic initialization.
        /// </summary>
        public ReceiptNumberFilterVM() : base(new ReceiptNumberFilterDTO())
        {
        }

        public ReceiptNumberFilterVM(ReceiptListFilterVM pOwner) : this()
        {
            Owner = pOwner;
            // Min and Max must be set before From and Until, because both setters check against
            // them. From and Until then start out covering the full range.
            Min = GetMinReceiptNumber(pOwner.Owner);
            Max = GetMaxReceiptNumber(pOwner.Owner);
            From = Min;
            Until = Max;
        }

        private static long GetMinReceiptNumber(ReceiptListVM pModel)
        {
            General.AReceiptVM receiptVM = pModel.Items.OrderBy(pX => pX.Model.Header.ReceiptNumber).FirstOrDefault();

            // An empty receipt list gives 0. Min and Max are then both 0, and so are From and
            // Until.
            return (receiptVM == null) ? 0 : receiptVM.Model.Header.ReceiptNumber;
        }

        private static long GetMaxReceiptNumber(ReceiptListVM pModel)
        {
            General.AReceiptVM receiptVM = pModel.Items.OrderByDescending(pX => pX.Model.Header.ReceiptNumber).FirstOrDefault();

            return (receiptVM == null) ? 0 : receiptVM.Model.Header.ReceiptNumber;
        }

        /// <summary>
        /// Backingfield for <see cref="From"/>.
        /// </summary>
        private long mFrom;

        /// <summary>
        /// Gets or sets from.
        /// </summary>
        /// <value>
        /// From.
        /// </value>
        public long From
        {
            get
            {
                return mFrom;
            }
            set
            {
                // A value outside Min to Max is moved to the nearest bound.
                // For example, with Min 100 and Max 250, 50 becomes 100 and 300 becomes 250.
                if (value < Min)
                {
                    value = Min;
                }
                else if (value > Max)
                {
                    value = Max;
                }
                mFrom = value;
                ThrowPropertyChangedEvent(nameof(From));
            }
        }

        /// <summary>
        /// Backingfield for <see cref="Until"/>
        /// </summary>
        private long mUntil;

        /// <summary>
        /// Gets or sets until.
        /// </summary>
        /// <value>
        /// Until.
        /// </value>
        public long Until
        {
            get
            {
                return mUntil;
            }
            set
            {
                // Only the upper bound is checked here. A value below Min is kept as it is.
                if (value > Max)
                {
                    value = Max;
                }
                mUntil = value;
                ThrowPropertyChangedEvent(nameof(Until));
            }
        }
        #region ConversionMethods
        /// <summary>
        /// Converts the current values of the ViewModel to it's DataTransferObject-equivalent.
        /// </summary>
        /// <returns>A new Instance of <see cref="ReceiptNumberFilterDTO"/> with the values of <see cref="From"/> and <see cref="Until"/>.</returns>
        #pragma warning disable S1133
        public override ReceiptNumberFilterDTO ToDataTransferObject()
        {
            Model.IsActive = FilterActive;
            Model.ReceiptNumberFrom = From;
            Model.ReceiptNumberTo = Until;

            return Model;
        }

        /// <summary>
        /// Not needed in this viewmodel. It has to be implemented because it is abstract in the base class.
        /// </summary>
        /// <param name="pModel"></param>
        #pragma warning restore S1133
        #pragma warning disable S1172
        #pragma warning disable S3246
        #pragma warning disable S4586
        public override void SetValues(ReceiptNumberFilterDTO pModel)
        {
        }
        #pragma warning restore S4586
        #pragma warning restore S3246
        #pragma warning restore S1172
        #endregion

        #endregion

        public void ApplyFilter()
        {
            if (FilterActive)
            {
                foreach (General.AReceiptVM receipt in Owner.Owner.GetVisibleItems())
                {
                    long fromReceiptNumber = From;
                    long untilReceiptNumber = Until;

                    // Both bounds are inclusive. With From 120 and Until 180, receipt 180 stays
                    // visible and 181 is hidden. If From is greater than Until, every visible
                    // receipt is hidden.
                    if (receipt.Model.Header.ReceiptNumber > untilReceiptNumber || receipt.Model.Header.ReceiptNumber < fromReceiptNumber)
                    {
                        receipt.VMVisibility = Visibility.Collapsed;
                    }
                }
            }
        }
    }
}
