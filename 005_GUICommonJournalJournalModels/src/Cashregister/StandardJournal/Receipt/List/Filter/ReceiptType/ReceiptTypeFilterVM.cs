/*
 * Builds one tick-box element per distinct runtime receipt type in the owning list, and hides
 * receipts whose type is unticked. The constructor walks the owner's receipts once, groups them by
 * exact type and counts them. A change to an element's IsSelected is passed on as a filter change.
 * ApplyFilter later compares the ticks with the receipts that are still visible, so the element
 * list reflects the receipts present when this view model was built.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ReceiptType
{
    /// <summary>
    /// Viewmodel for the <see cref="ReceiptTypeFilter"/>.
    /// </summary>
    public class ReceiptTypeFilterVM : AFilterVM<Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.ReceiptTypeFilter>
    {
        #region Constructors

        /// <summary>
        /// Needs pReceiptListFilterVM and its Owner list to be set, because the receipts are read
        /// right away. An empty list leaves FilterElements empty.
        /// </summary>
        public ReceiptTypeFilterVM(ReceiptListFilterVM pReceiptListFilterVM) : base(new Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.ReceiptTypeFilter())
        {
            Owner = pReceiptListFilterVM;

            foreach (AReceiptVM receipt in Owner.Owner.Items)
            {
                Type receiptType = receipt.GetType();
                
                AddFilterElement(receiptType);
            }
        }
        #endregion

        #region Private API

        /// <summary>
        /// Adds a filter element from a specific type.
        /// </summary>
        /// <param name="pType"></param>
        private void AddFilterElement(Type pType)
        {
            // Grouping is by exact Type. Three receipts of types XVM, XVM and YVM give two
            // elements: X(2) with Count 2 and Y(1) with Count 1.
            if (TypeAlreadyExistsInList(pType))
            {
                GetElementByType(pType).Count++;
            }
            else
            {
                ReceiptTypeFilterElementVM element = new ReceiptTypeFilterElementVM(pType);
                // The handler is attached only when an element is created, so each element gets
                // exactly one handler even when its type is seen again.
                element.PropertyChanged += ElementChanged;
                // A new element starts at Count 0, so this makes it 1 and refreshes its caption to
                // match.
                element.Count++;
                FilterElements.Add(element);
            }
        }

        private void ElementChanged(object pSender, PropertyChangedEventArgs pE)
        {
            // Only tick changes count as a filter change. Count and Caption updates made while
            // counting do not raise it.
            if (pE.PropertyName == nameof(ReceiptTypeFilterElementVM.IsSelected))
            {
                ThrowFilterChanged();
            }
        }

        /// <summary>
        /// Gets the element by type.
        /// </summary>
        /// <param name="pType">Type of the p.</param>
        /// <returns></returns>
        private ReceiptTypeFilterElementVM GetElementByType(Type pType)
        {
            foreach (ReceiptTypeFilterElementVM element in FilterElements)
            {
                // Compares Type objects for equality, so a subclass does not match its base type's
                // element.
                if (element.Type == pType)
                {
                    return element;
                }
            }
            // Null means no element exists yet, and TypeAlreadyExistsInList relies on this.
            return null;
        }

        /// <summary>
        /// Determines if the element type already exists in the list containing the types for the <see cref="ReceiptTypeFilter"/>.
        /// </summary>
        /// <param name="pType"></param>
        /// <returns>True when the type already exists.</returns>
        private bool TypeAlreadyExistsInList(Type pType)
        {
            return GetElementByType(pType) != null;
        }

        /// <summary>
        /// Entry inside the <see cref="FilterElements"/>.
        /// </summary>
        private ObservableCollection<ReceiptTypeFilterElementVM> mFilterElements;
        #endregion
        /// <summary>
        /// Gets or sets the filter elements.
        /// </summary>
        /// <value>
        /// The filter elements.
        /// </value>
        public ObservableCollection<ReceiptTypeFilterElementVM> FilterElements
        {
          get
          {
            if (mFilterElements == null)
            {
              mFilterElements = new ObservableCollection<ReceiptTypeFilterElementVM>();
            }
            return mFilterElements;
          }
          // A collection set here gets no ElementChanged handlers from this class.
          set
          {
            mFilterElements = value;
            ThrowPropertyChangedEvent(nameof(FilterElements));
          }
        }

        private ReceiptListFilterVM Owner { get; set; }

        public override Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.ReceiptTypeFilter ToDataTransferObject()
        {
            // Returns the Model from the constructor or from the last SetValues call as it is.
            return Model;
        }

        public override void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.ReceiptTypeFilter pModel)
        {
            Model = pModel;
        }

        public void ApplyFilter()
        {
            if (FilterActive)
            {
                foreach (AReceiptVM receiptVM in Owner.Owner.GetVisibleItems())
                {

                    foreach (ReceiptTypeFilterElementVM tmp in FilterElements)
                    {
                        // A receipt is collapsed only when an unticked element has exactly its
                        // runtime type. A receipt whose type has no element stays visible.
                        if (!tmp.IsSelected && tmp.Type == receiptVM.GetType())
                        {
                            receiptVM.VMVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }
    }
}
