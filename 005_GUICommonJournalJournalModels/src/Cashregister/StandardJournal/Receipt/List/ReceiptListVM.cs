/*
 * Presents a journal's receipt list as a paged view model. It wraps a ReceiptList model and builds
 * receipt view models through ReceiptFactory only for the current page. It also exposes lazily
 * built aggregates of payments, PLU positions and taxes, range strings, and commands for printing,
 * copying and filtering. The constructor stores the owning journal, installs the model and paging,
 * hooks selection changes and selects the first item; a selection change toggles a reference box
 * for reports and table invoices that contain receipts. InitViewModel rebuilds a page from start
 * and end indices, and ToDataTransferObject writes the page's converted receipts back into the
 * same model. Aggregates, commands, the worker and the filter are created on first read and then
 * kept.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Z;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.EnumSelection;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Common.ReceiptPrint;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment.Element.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.NoSale;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.FinancialReport;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.ClerkChange;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice;


using System.Collections.Generic;

using AReceipt = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.AReceipt;
using ReceiptList = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList;
using ReceiptTypeEnum = Common_Journal.JournalModels.General.ReceiptTypeEnum;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List
{
    /// <summary>
    /// This class is the representnit for a list of receipts as a view model.
    /// </summary>
    public sealed class ReceiptListVM : PagedListVM<AReceiptVM>, IConvertableViewModel<ReceiptList>
    {           
        /// <summary>
        /// Recomputed on every read from the base list's items; this class raises no change
        /// notification for it.
        /// </summary>
        public bool AnyItemsExist => AnyItemsExists();
        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="ReceiptListVM"/>
        /// </summary>
        public ReceiptListVM()
            :base()
        {
        }


        /// <summary>
        /// Creates a new instance of <see cref="ReceiptListVM"/>
        /// </summary>
        /// <param name="pModel">Liste, mit Belegen die Angezeigt werden sollen</param>
        /// <param name="pJournalVM">Das Stanradkassenjournal, welches die Anzeige der Belege anstößt.</param>
        public ReceiptListVM(ReceiptList pModel, StandardJournalVM pJournalVM)
            :this()
        {
            // Owner is set before SetValues because AddReceipt drops every receipt while Owner is
            // null, so any page built during paging setup would otherwise stay empty.
            Owner = pJournalVM;

            SetValues(pModel);

            // The handler is attached before SelectFirstItem, so the initial selection can already
            // set the reference box visibility.
            this.SelectedItemChanged += new SelectedItemChangedEvent(this.SelectedItemChangedHandler);

            // Wähle den ersten Eintrag.            
            this.SelectFirstItem();
        }

        /// <summary>
        /// Shows the reference group box only while the selected item references other receipts,
        /// and collapses it otherwise, so the box follows each selection change.
        /// </summary>
        private void SelectedItemChangedHandler(object pPsender, SelectedItemChangedEventArgs pPargs)
        {
            if (this.SelectedItemHasReferencingReceipts())
                this.SelectedReceiptReferenceVisibility = Visibility.Visible;
            else
                this.SelectedReceiptReferenceVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns true when the selection is a report or table invoice whose ContainingReceipts
        /// exists and has at least one item. A null selection and any other receipt type give
        /// false. A report without contained receipts falls through to the invoice test, fails it,
        /// and so also ends with false.
        /// </summary>
        private bool SelectedItemHasReferencingReceipts()
        {
            var selectedItem = this.SelectedItem;

            if (selectedItem == null)            
                return false;
            

            if (selectedItem is AReportVM)
            {
                var vm = selectedItem as AReportVM;
                if (vm.ContainingReceipts != null)
                {
                    if (vm.ContainingReceipts.AnyItemsExist == true)
                        return true;
                }
            }

            if(selectedItem is TableInvoiceVM)
            {
                var invoice = selectedItem as TableInvoiceVM;
                return (invoice.ContainingReceipts != null) && (invoice.ContainingReceipts.AnyItemsExist);
            }

            return false;
        }
        #endregion

        #region Member
        private ReceiptListFilterVM mReceiptListFilter = null;
        private RelayCommand mApplyFilteringSortingPagingCommand = null;
        /// <summary>
        /// Created on first read of SortingWorker, which is also where its completion handler is
        /// attached.
        /// </summary>
        private BackgroundWorker mSortingWorker = null;        
        private RelayCommand mPrintSelectedReceipt = null;
        private RelayCommand mPrintAllReceiptsCommand = null;
        private RelayCommand mPrintTaxableReceiptsCommand = null;        
        private string mDateRegionAsString = null;
        private string mReceiptNumberRegionAsString = null;
        /// <summary>
        /// Starts collapsed and is changed by SelectedItemChangedHandler or through the public
        /// setter.
        /// </summary>
        private Visibility mSelectedReceiptReferenceVisibility = Visibility.Collapsed;
        private RelayCommand mCopySelectedReceiptToClipboardCommand = null;
        private TaxrateListVM mContainingTaxes = null;
        private PaymentElementListVM mPaymentTypes = null;
        private EnumSelectionVM<OrderType> mOrderSelection = null;
        private ReceiptPositionListVM mPluPositions = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets wether the note on receipt is visible.
        /// </summary>
        public bool ShowNotes { get; set; }
        
        /// <summary>
        /// Gets or sets the owning <see cref="StandardJournalVM"/>
        /// </summary>
        public StandardJournalVM Owner { get; set; }
        

        /// <summary>
        /// Gets containing payment types of the journal.
        /// </summary>
        public PaymentElementListVM PaymentTypes
        {
            get
            {
                // Built on first read from the model's payments aggregated with false as argument.
                // If the aggregate or its Elements is null, nothing is cached and null is
                // returned, so the next read tries again. A built list stays in place even after
                // SetValues installs another model; assigning null through the setter forces a
                // rebuild.
                if (mPaymentTypes == null)
                {
                    var lPayment = this.Model.GetAggregatedPaymentByCashflowType(false);

                    if (lPayment != null && lPayment.Elements != null)
                    {
                        mPaymentTypes = new PaymentElementListVM(lPayment.Elements, null);                      
                    }
                }
                return mPaymentTypes;
            }

            set
            {
                mPaymentTypes = value;
                ThrowPropertyChangedEvent("PaymentTypes");
            }
        }


        /// <summary>
        /// Gets containing plu positions of the overall journal.
        /// </summary>
        public ReceiptPositionListVM PluPositions
        {
            get
            {
                // Built once from the model's PLU positions aggregated over its receipts, whatever
                // that call returns, and kept until the setter replaces it.
                if (this.mPluPositions == null)
                    this.mPluPositions = new ReceiptPositionListVM(this.Model.GetAggregatedPluListByReceipts(), null);
                
                return this.mPluPositions;
            }

            set
            {
                this.mPluPositions = value;
                ThrowPropertyChangedEvent("PluPositions");
            }
        }


        /// <summary>
        /// Gets containing taxes of the overall journal.
        /// </summary>
        public TaxrateListVM ContainingTaxes
        {
            get
            {
                // Taxes are aggregated once with false for both arguments and cached; setting null
                // through the setter makes the next read aggregate them again.
                if (mContainingTaxes == null)
                    mContainingTaxes = new TaxrateListVM(this.Model.GetAggregatedTaxesByReceipts(false, false));

                return mContainingTaxes;
            }

            set
            {
                mContainingTaxes = value;
                ThrowPropertyChangedEvent("ContainingTaxes");
            }
        }


        /// <summary>
        /// Gets or sets the string representation of the date region for the journal list.
        /// </summary>
        public string DateRegionAsString
        {
            get
            {
                // The text is rebuilt whenever the cache is null or empty, so assigning an empty
                // string through the setter makes the next read recompute it from the model.
                if (String.IsNullOrEmpty(this.mDateRegionAsString))
                {
                    this.mDateRegionAsString = "";

                    if (this.Model != null)
                    {
                        // The range is from GetLowestDate to GetHighestDate in the default
                        // DateTime format of the current culture.
                        this.mDateRegionAsString += this.Model.GetLowestDate().ToString() + "-";
                        this.mDateRegionAsString += this.Model.GetHighestDate().ToString();
                    }
                    else
                    {
                        // Without a model the range is the fixed word Unbekannt, and it is cached
                        // like a real range.
                        this.mDateRegionAsString += "Unbekannt";
                    }                    
                }
                return this.mDateRegionAsString;
            }

            set
            {
                this.mDateRegionAsString = value;
                ThrowPropertyChangedEvent("DateRegionAsString");
            }
        }


        /// <summary>
        /// Day, month and year are written without leading zeros and joined by dots, followed by a
        /// space and the culture's short time; day 5 of month 3 begins as 5.3. and is followed by
        /// the year.
        /// </summary>
        private static string DateToString(DateTime pDateFrom)
        {
            return (pDateFrom.Day.ToString() + "." +
                    pDateFrom.Month.ToString() + "." +
                    pDateFrom.Year.ToString() + " " +
                    pDateFrom.ToShortTimeString()
                );
        }


        /// <summary>
        /// Gets or sets the visibility of the group box that shows reference information.
        /// </summary>
        public Visibility SelectedReceiptReferenceVisibility
        {
            get { return this.mSelectedReceiptReferenceVisibility; }
            set 
            { 
                this.mSelectedReceiptReferenceVisibility = value;
                ThrowPropertyChangedEvent("SelectedReceiptReferenceVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the string representation of the lowes and highes receiptnumber.
        /// </summary>
        public string ReceiptNumberRegionAsString
        {
            get 
            {
                // Rebuilt only while the cached text is null or empty, just like
                // DateRegionAsString.
                if (String.IsNullOrEmpty(this.mReceiptNumberRegionAsString))
                {
                    
                    if (this.Model != null)
                    {
                        this.mReceiptNumberRegionAsString = "";
                        this.mReceiptNumberRegionAsString += this.Model.ReceiptNumberFrom.ToString() + "-";
                        this.mReceiptNumberRegionAsString += this.Model.ReceiptNumberUntil.ToString();
                        // With ReceiptNumberFrom 5, ReceiptNumberUntil 12 and 8 receipts, the text
                        // becomes 5-12(8). The count is taken from the whole model, not from the
                        // current page.
                        var lCount = ((List<AReceipt>)this.Model).Count;
                        this.mReceiptNumberRegionAsString += "(" + lCount.ToString() + ")";
                    }
                    else
                    {
                        // Without a model the text is the fixed word unbekannt.
                        this.mReceiptNumberRegionAsString = "unbekannt";
                    }
                }
                return this.mReceiptNumberRegionAsString;
            }
            set 
            {
                this.mReceiptNumberRegionAsString = value;
                ThrowPropertyChangedEvent("ReceiptNumberRegionAsString");
            }
        }
        
        #endregion

        #region Command

        /// <summary>
        /// Gets an command which starts the filtering, sorting and paging of the receipts.
        /// </summary>
        public RelayCommand ApplyFilteringSortingPagingCommand
        {
            get
            {
                if (this.mApplyFilteringSortingPagingCommand == null)
                {
                    // Created once; its CanExecute handler always returns true.
                    this.mApplyFilteringSortingPagingCommand = new RelayCommand(ApplyFilteringSortingPagingCommandExecute, ApplyFilteringSortingPagingCommandCanExecute);
                }
                return mApplyFilteringSortingPagingCommand;
            }
        }

        private static bool ApplyFilteringSortingPagingCommandCanExecute(Object pObj)
        {
            return true;
        }

        private void ApplyFilteringSortingPagingCommandExecute(Object pObj)
        {
            // Starts the shared worker with this list as its argument. BackgroundWorker refuses a
            // second start while a run is still busy. The outcome arrives in SortingCompleted.
            this.SortingWorker.RunWorkerAsync(this);
        }
        #endregion

        #region Filtering Settings

        /// <summary>
        /// Gets or sets the filter of this <see cref="ReceiptListVM"/>
        /// </summary>
        public ReceiptListFilterVM Filter
        {
            get 
            {
                if (mReceiptListFilter == null)
                {
                    // Created on first read with this list passed to it, and kept until the setter
                    // replaces it.
                    mReceiptListFilter = new ReceiptListFilterVM(this);
                }

                return mReceiptListFilter; 
            }
            set 
            {
                mReceiptListFilter = value;
                this.ThrowPropertyChangedEvent("FilterSettingsSettings");
            }
        }
#endregion

        #region Sorting Settings

        /// <summary>
        /// Gets the backgroudn wroker at witch the sorting task is performed at.
        /// </summary>
        public BackgroundWorker SortingWorker
        {
            get
            {
                if (this.mSortingWorker == null)
                {
                    // Handlers are attached once, when the worker is created, so repeated reads
                    // share one worker and one set of handlers.
                    this.mSortingWorker = new BackgroundWorker();
                    this.mSortingWorker.DoWork += new DoWorkEventHandler(SortingDoWork);
                    this.mSortingWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SortingCompleted);
                }

                return this.mSortingWorker;
            }
        }
        

        private static void SortingDoWork(Object pSender, DoWorkEventArgs pE)
        {
        }

        private void SortingCompleted(Object pSender, RunWorkerCompletedEventArgs pE)
        {
            // Only a ReceiptListVM result is used, and its Items collection replaces this list's
            // Items as a whole. A null result or any other type leaves the page unchanged.
            ReceiptListVM lReceipts = pE.Result as ReceiptListVM;

            if (lReceipts != null) 
            {
                this.Items = lReceipts.Items;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds an <see cref="AReceiptVM"/> to the internal receipt list.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <param name="pSelect"></param>
        public void Add(AReceiptVM pReceipt, bool pSelect = false) 
        {
            // Adds the receipt through AddReceipt. With pSelect true, the receipt then becomes the
            // selected item.
            this.AddReceipt(pReceipt);

            if (pSelect == true) 
            {
                this.SelectedItem = pReceipt;
            }
        }


        /// <summary>
        /// Adds the given <see cref="AReceiptVM"/> to an internen receipt list.
        /// </summary>
        /// <param name="pReceipt">The <see cref="AReceiptVM"/> to add.</param>
        private void AddReceipt(AReceiptVM pReceipt)
        {
            // Null receipts are ignored, and so is every receipt while no owning journal is set.
            if (this.Owner == null || pReceipt == null)            
                return;

            this.Items.Add(pReceipt);
        }

        /// <summary>
        /// Performes the filtering and sorting of the internen receipt collection.
        /// </summary>
        public void DoFilteringAndOtherStuff()
        {
            // The work is handed to the filter, which the Filter getter creates on this call if it
            // does not exist yet.
            Filter.ApplyFilter();
        }

        /// <summary>
        /// Sets all <see cref="AReceiptVM"/>s visibility to <see cref="Visibility.Visible"/>
        /// </summary>
        public void SetAllVisible()
        {
            // Only the receipts on the current page are touched; pages built later get their
            // visibility from InitViewModel and the factory.
            if (Items != null)
            {
                foreach (var lReceipt in Items)
                {
                    lReceipt.VMVisibility = Visibility.Visible;
                }
            }
        }
        #endregion

        #region IConvertableModel

        /// <summary>
        /// Gets ot sets the underlying model.
        /// </summary>
        public ReceiptList Model { get; set; }


        /// <summary>
        /// Sets the values of this <see cref="ReceiptListVM"/>
        /// </summary>
        /// <param name="pModel">The <see cref="ReceiptList"/> to use.</param>
        public void SetValues(ReceiptList pModel)
        {
            // A null model is replaced by an empty ReceiptList, so afterwards Model is set and
            // later casts and counts work on zero receipts.
            if (pModel == null)
                pModel = new ReceiptList();
            
            this.Model = pModel;
            // Paging is set up only after Model is assigned, because GetTotalItemCount and
            // InitViewModel, which the paging overrides provide, read Model.
            InitPaging(100);
        }


        /// <summary>
        /// Converts this instance to a <see cref="ReceiptList"/>
        /// </summary>
        /// <returns></returns>
        public ReceiptList ToDataTransferObject()
        {
            if (this.Model == null)            
                this.Model = new ReceiptList();
            
            // The model is read and written through its List<AReceipt> view, so the writes below
            // change the model object itself.
            var lModelList = (List<AReceipt>)this.Model;

            if (Items != null)
            {
                var lConverted = new List<AReceipt>();

                foreach (var lReceipt in Items)
                {
                    AReceipt lReceiptModel = null;

                    // The type tests run in this order and the first match converts. Only no-sale,
                    // direct registration, clerk change and financial report receipts are
                    // supported. Any other page item ends the whole conversion with
                    // NotImplementedException before any model entry is replaced.
                    if (lReceipt is NoSaleReceiptVM)
                        lReceiptModel = ((NoSaleReceiptVM)lReceipt).ToDataTransferObject();

                    else if (lReceipt is DirectRegistrationReceiptVM)
                        lReceiptModel = ((DirectRegistrationReceiptVM)lReceipt).ToDataTransferObject();

                    else if (lReceipt is ClerkChangeReceiptVM)
                        lReceiptModel = ((ClerkChangeReceiptVM)lReceipt).ToDataTransferObject();

                    else if (lReceipt is FinancialReportVM)
                        lReceiptModel = ((FinancialReportVM)lReceipt).ToDataTransferObject();

                    else
                        throw new NotImplementedException("Receipt conversion not implemented for: " + lReceipt.GetType().Name);

                    // Adding one entry per page item keeps lConverted index-aligned with Items for
                    // the write-back loop below.
                    lConverted.Add(lReceiptModel);
                }

                // Only the receipts of the current page are replaced; receipts on other pages stay.
                for (int i = 0; i < Items.Count; i++)
                {
                    // The old model of each page item is located with IndexOf. When it is found,
                    // the converted receipt takes its slot and the model order is kept; otherwise
                    // the converted receipt is appended at the end.
                    int lIndex = lModelList.IndexOf(Items[i].Model);

                    if (lIndex >= 0)
                        lModelList[lIndex] = lConverted[i];
                    else
                        lModelList.Add(lConverted[i]);
                }
            }
            return this.Model;
        }
#endregion

        #region Print Commands

        public RelayCommand PrintRegistrationReceiptsCommand
        {
            get
            {
                // Created once. Its CanExecute checks only the current page for registration
                // receipts, while executing it prints every registration receipt in the whole
                // model.
                if (this.mPrintTaxableReceiptsCommand == null)
                    this.mPrintTaxableReceiptsCommand = new RelayCommand(PrintRegistrationReceiptsCommandExecute, PrintRegistrationReceiptsCommandCanExecute);

                return mPrintTaxableReceiptsCommand;
                
            }
        }

        private void PrintRegistrationReceiptsCommandExecute(object pObj)
        {
            PrintReceiptsByType(ReceiptTypeEnum.ReceiptMainType.Registration);
        }


        public RelayCommand CopySelectedReceiptToClipboardCommand
        {
            get
            {
                // Created once; it is enabled only while at least one item is selected.
                if (mCopySelectedReceiptToClipboardCommand == null)
                    mCopySelectedReceiptToClipboardCommand = new RelayCommand(CopySelectedReceiptToClipboardCommandExecute, CopySelectedReceiptToClipboardCommandCanExecute);

                return mCopySelectedReceiptToClipboardCommand;
            }
        }

        private void CopySelectedReceiptToClipboardCommandExecute(object pObj)
        {
            // Copies each non-null selected item in the order SelectedItems yields them; with no
            // selection nothing happens.
            if (this.SelectedItems != null)
            {
                foreach (var lItem in this.SelectedItems)
                {
                    if (lItem != null)
                    {
                        lItem.Copy2Clipboard();
                    }
                }
            }
        }

        private bool CopySelectedReceiptToClipboardCommandCanExecute(object pObj)
        {
            return this.AnyItemSelected;
        }

        private void PrintReceiptsByType(ReceiptTypeEnum.ReceiptMainType pType)
        {
            // A null list from the type query means nothing is printed.
            var lList = this.GetReceiptsByType(pType);
            if(lList != null)
                this.PrintList(lList);
        }

        private void PrintList(ReceiptList pReceipts)
        {
            if (pReceipts != null)
            {
                foreach (var lModel in (List<AReceipt>)pReceipts)
                {
                    // A fresh view model is built from each model with the owning journal,
                    // independent of the current page, so receipts on other pages print as well;
                    // models the factory returns null for are skipped.
                    var lVm = ReceiptFactory.BuildReceipt(lModel, this.Owner);

                    if (lVm != null)
                    {
                        lVm.SimplePrintReceipt();
                    }
                }
            }
        }

        private void PrintAll()
        {
            // Prints every receipt in the model, not only the receipts on the current page.
            PrintList(Model);
        }

        private ReceiptList GetReceiptsByType(ReceiptTypeEnum.ReceiptMainType pType)
        {
            // Starts from an empty list, so a missing model gives an empty list rather than null.
            // The model query itself may still return null, which PrintReceiptsByType checks for.
            var lList = new ReceiptList();

            if (this.Model != null)            
                lList = this.Model.GetReceiptsByMainTypeEnum(pType);
                        
            return lList;
        }

        private bool PrintRegistrationReceiptsCommandCanExecute(object pObj)
        {
            return this.ContainingReceiptsByType(ReceiptTypeEnum.ReceiptMainType.Registration);
        }

        private bool ContainingReceiptsByType(ReceiptTypeEnum.ReceiptMainType pType)
        {
            // Scans only the current page and returns true at the first item whose model has the
            // requested main type; an empty page or a page with no match gives false.
            if (Items != null)
            {
                foreach (var lItem in Items)
                {
                    if (lItem != null)
                    {                                       
                        if(lItem.Model != null && lItem.Model.ReceiptMainType == pType)
                            return true;
                    }
                }
            }
            return false;
        }

        public RelayCommand PrintAllReceiptsCommand
        {
            get
            {
                if (this.mPrintAllReceiptsCommand == null)
                    this.mPrintAllReceiptsCommand = new RelayCommand(PrintAllReceiptsCommandExecute, PrintAllReceiptsCommandCanExecute);

                return mPrintAllReceiptsCommand;
            }
        }

        private void PrintAllReceiptsCommandExecute(Object pObj)
        {
            PrintAll();
        }

        private bool PrintAllReceiptsCommandCanExecute(object pObj)
        {
            // Enabled as soon as the current page holds an item, although PrintAll prints the
            // whole model.
            return Items != null && Items.Count > 0;
        }
        public RelayCommand PrintSelectedReceiptCommand
        {
            get
            {
                if (this.mPrintSelectedReceipt == null)
                    this.mPrintSelectedReceipt = new RelayCommand(PrintSelectedReceiptExecute, PrintSelectedReceiptCanExecute);

                return mPrintSelectedReceipt;
            }
        }
        #endregion

        #region Order Settings

        public EnumSelectionVM<OrderType> OrderSelection
        {
            get 
            {
                // Created on first read with NewestFirst preselected and the change handler
                // attached. A selection assigned through the setter gets no handler from this
                // class.
                if (this.mOrderSelection == null)
                {
                    this.mOrderSelection = new EnumSelectionVM<OrderType>();
                    this.mOrderSelection.SelectItem(OrderType.NewestFirst, false);
                    this.mOrderSelection.SelectedItemChanged += new ListVM<OrderType>.SelectedItemChangedEvent(OrderSelectionChangedHandler);                    
                }

                return mOrderSelection; 
            }
            set 
            {
                this.mOrderSelection = value;
                ThrowPropertyChangedEvent("OrderSelection");
            }
        }

        private void OrderSelectionChangedHandler(object pPsender, ListVM<OrderType>.SelectedItemChangedEventArgs pPargs) 
        {
           
        }


        /// <summary>
        /// Defines order types which can be used to sort the receipts.
        /// </summary>
        public enum OrderType 
        {
            OldestFirst,
            NewestFirst
        }
#endregion

        #region Methods

        private void PrintSelectedReceiptExecute(object pObj)
        {
            // Prints each non-null selected item from its existing view model, whereas PrintList
            // builds new view models from the models.
            if (SelectedItems != null)
            {
                foreach (var lItem in SelectedItems)
                {
                    if (lItem != null)
                    {
                        lItem.SimplePrintReceipt();
                    }
                }
            }
        }

        private bool PrintSelectedReceiptCanExecute(object pObj)
        {
            return AnyItemSelected;
        }

        protected override int GetTotalItemCount()
        {
            // The paging total is the receipt count of the whole model, or 0 when there is no
            // model.
            if (this.Model != null)
            {
                return ((List<AReceipt>)Model).Count;
            }

            return 0;
        }

        protected override void InitViewModel(int pStartIndex,int pEndIndex)
        {
            // The page is rebuilt from scratch: Items is created if it is missing and then
            // cleared, so receipts from the previous page do not remain.
            if (Items == null)
            {
                Items = new ObservableCollection<AReceiptVM>();
            }

            Items.Clear();

            
            if (Model != null && ((List<AReceipt>)Model).Count >0)
            {
                int lStopIndex = pEndIndex;

                // Both indices are inclusive, so 0 and 99 build 100 view models. pEndIndex must be
                // below the model count, because the list indexer throws otherwise.
                for(int i = pStartIndex; i <= lStopIndex; i++)
                {
                    var lModel = ((List<AReceipt>)Model)[i];

                    if (lModel != null)
                    {
                        // Null models, and models the factory returns null for, are skipped. Each
                        // built receipt gets the list's ShowNotes flag and is added unselected;
                        // AddReceipt drops it when Owner is null.
                        var lViewModel = ReceiptFactory.BuildReceipt(lModel, this.Owner);
                        if (lViewModel != null)
                        {
                            lViewModel.ShowNotes(this.ShowNotes);
                            Add(lViewModel, false);
                        }
                    }
                }
            }

            // Debug visibility follows the owning journal's setting and is applied only when an
            // owner exists.
            if(Owner != null)
                this.ShowDebugInfo(Owner.ShowDebugInformation);
        }

        public void SetNotesVisibility(bool pVisible)
        {
            // Only the headers on the current page change, and items without a header are skipped.
            // ShowNotes is not updated, so a page rebuilt later uses that flag instead.
            if (Items != null)
            {
                foreach(var lItem in Items)
                {
                    if(lItem != null && lItem.ReceiptHeader != null)
                    {
                        lItem.ReceiptHeader.SetNotesVisibility(pVisible);
                    }
                }
            }
        }
        #endregion

        #region Receipt Identification

        /// <summary>
        /// Jumps to the specified receipt and opens it.
        /// </summary>
        /// <param name="pReference">The <see cref="ReceiptReference"/> that describes the receipt to show.</param>
        public void SelectReceiptIdentifier(ReceiptReference pReference)
        {
            // A null reference is rejected. Otherwise the first model receipt with the same
            // receipt number and the same date and time down to the minute is selected; when none
            // matches, nothing changes.
            if (pReference == null)
                throw new ArgumentNullException("pReference");

            if (Model != null)
            {
                foreach (var lCurReceipt in (List<AReceipt>)Model)
                {
                    if (lCurReceipt != null)
                    {
                        if (lCurReceipt.Header != null && lCurReceipt.Header.ReceiptNumber == pReference.ReceiptNumber)
                        {
                            if (DatesEqual(lCurReceipt.Header.DateTime, pReference.ReceiptDate))
                            {
                                SelectItemByModel(lCurReceipt);
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void SelectItemByModel(AReceipt pReceipt)
        {
            // Moves paging to the page that holds the receipt's index in the model, then looks for
            // its view model only among that page's items. If none is found there, the selection
            // becomes null.
            if (this.Model == null)            
                return;
            
            int lIndexInModel = ((List<AReceipt>)this.Model).IndexOf(pReceipt);
            SetPageByIndex(lIndexInModel);
            
            var lReceipt = this.GetVMByModel(pReceipt);
            this.SelectedItem = lReceipt;
        }

        private AReceiptVM GetVMByModel(AReceipt pReceipt)
        {
            if (Items != null)
            {
                foreach (var lCurReceipt in Items)
                {
                    // Matched by reference to the model object, not by receipt number.
                    if (lCurReceipt.Model == pReceipt)
                        return lCurReceipt;
                }
            }
            return null;
        }

        private static bool DatesEqual(DateTime pDateA, DateTime pDateB)
        {
            // Compares year, month, day, hour and minute and ignores seconds and anything finer,
            // so 10:15:03 and 10:15:59 on the same day count as equal.
            if (  pDateB.Year == pDateA.Year 
               && pDateB.Month == pDateA.Month
               && pDateB.Day == pDateA.Day
               && pDateA.Hour == pDateB.Hour
               && pDateA.Minute == pDateB.Minute)
            {
                return true;
            }
            return false;
        }

        private AReceipt GetReceiptByID(Int64 pReceiptID)
        {
            // Returns the first model receipt whose header number equals pReceiptID, without
            // looking at the date; returns null when none matches or there is no model.
            if (Model != null)
            {
                foreach (var lCurReceipt in (List<AReceipt>)Model)
                {
                    if (lCurReceipt != null)
                    {
                        if (lCurReceipt.Header != null && lCurReceipt.Header.ReceiptNumber == pReceiptID)
                        {
                            return lCurReceipt;
                        }
                    }
                }
            }
            return null;
        }


        #endregion

        #region Show Debug Info

        public void ShowDebugInfo(bool b)
        {
            // Items must not be null here; InitViewModel creates Items before it calls this
            // method. Every page item gets the same debug visibility flag.
            foreach (var lReceipt in this.Items)
                lReceipt.SetDebugInfoVisibility(b);
        }
        #endregion
        
    }
}
