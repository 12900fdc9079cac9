using System;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ReceiptType
{
    /// <summary>
    /// One selectable entry per receipt class, along with how many receipts of that class were
    /// counted.
    /// </summary>
    public class ReceiptTypeFilterElementVM : ABaseVM
    {
        #region Constructors

        public ReceiptTypeFilterElementVM(Type pType)
        {
            Type = pType;
            // Starts ticked, so receipts of every type are shown until the user unticks one.
            IsSelected = true;
            // Type must be assigned before this call, because the caption reads Type.Name. Count
            // is still 0 here, so the first caption ends in "(0)".
            SetCaption();
        }

        #endregion

        /// <summary>
        /// Indicates if receipts of this type are shown. (Ticked)
        /// </summary>
        private bool mIsSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ReceiptTypeFilterElementVM"/> is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return mIsSelected;
            }
            set
            {
                mIsSelected = value;
                ThrowPropertyChangedEvent(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Sets the <see cref="Caption"/>.s
        /// </summary>
        private void SetCaption()
        {
            // Every "VM" in the class name is removed, not only a trailing one. For example,
            // ArticleSaleVM with Count 3 gives "ArticleSale(3)".
            Caption = Type.Name.Replace("VM", "") + "(" + Count + ")";
        }

        /// <summary>
        /// Backingfield for <see cref="Count"/>.
        /// </summary>
        private int mCount;

        /// <summary>
        /// Gets or sets the amount of receipts with this type inside the collection of receipts.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            get
            {
                return mCount;
            }
            set
            {
                mCount = value;
                // The caption is rebuilt before Count is reported, so it always matches the new
                // count.
                SetCaption();
                ThrowPropertyChangedEvent(nameof(Count));
            }
        }

        /// <summary>
        /// Backingfield for <see cref="Caption"/>.
        /// </summary>
        private string mCaption;

        /// <summary>
        /// Gets or sets the type of the receipt.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public Type Type { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption
        {
            get
            {
                return mCaption;
            }
            set
            {
                mCaption = value;
                ThrowPropertyChangedEvent(nameof(Caption));
            }
        }
    }
}
