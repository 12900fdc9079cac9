/*
 * Wraps a receipt model as an abstract view model tied to its owning journal, and renders it to a
 * printer or the clipboard. The child view models for debug info, pre- and post-print data,
 * security element, header and footer are each built lazily on first read from the matching part
 * of Model. When the header, footer or security part is missing, a hidden placeholder is used, so
 * those getters return an object unless a setter stores null. Printing and copying both call
 * RenderToRenderedView first, because it creates the window that RenderedView holds; then they
 * show that window, use it and close it. The caption helpers derive a prefix from the copy,
 * training and void flags of the model header.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.DebugInformation;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.Views;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.HeaderFooter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.PreAndPostData;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Printing;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Visual;
using GUI_Common_Journal.JournalModels.General.DebugInformation;
using GUI_Common_Journal.JournalModels.General.Security;
using log4net.Util;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General
{
    public abstract class AReceiptVM : VisualConfigurableReceiptVM,
        IConvertableViewModel<AReceipt>
    {
        #region constructors

        /// <summary>
        /// Both arguments are required. The journal is stored before the model, and every other
        /// member reads Model later, through the lazy getters.
        /// </summary>
        protected internal AReceiptVM(AReceipt pModel, StandardJournalVM pOwner)
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }
            if (pOwner == null)
            {
                throw new ArgumentNullException("pOwner");
            }
            BelongsToJournal = pOwner;
            Model = pModel;
        }

        #endregion

        #region properties 
        private RelayCommand mPrint_command;

        /// <summary>
        /// Built on first read. Assigning a new command raises a change notification so that bound
        /// buttons pick it up.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                return mPrint_command ?? (mPrint_command = new RelayCommand(PrintCommandExecute, PrintCommandCanExecute));
            }
            set
            {
                mPrint_command = value; 
                ThrowPropertyChangedEvent("PrintCommand");
            }
        }

        private void PrintCommandExecute(object pObj)
        {
            try
            {
                throw new NotImplementedException();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Printing failed: " + exc.Message);
            }
        }
        
        /// <summary>
        /// Prints the receipt once, with " (Kopie)" appended to the caption for the length of the
        /// print. For reports, the pre- and post-print data are hidden first and shown again
        /// afterwards, so they end up visible even if they were hidden before the call. The caption
        /// is saved and restored around rendering, so the bound header shows its normal text again
        /// afterwards. Print errors are caught and logged inside PrintVisualElement, so the restore
        /// steps still run after a failed print.
        /// </summary>
        public void SimplePrintReceipt()
        {

            if (this is AReportVM)
            {
                PostData.SetInvisible();
                PreData.SetInvisible();
            }

            var oldcaption = "";
            if (ReceiptHeader != null)
            {
                oldcaption = ReceiptHeader.ReceiptCaption;
                ReceiptHeader.ReceiptCaption = ReceiptHeader.ReceiptCaption + " (Kopie)";
            }

            // The window must be shown so that layout runs and gives the view a real ActualWidth
            // and ActualHeight, which PrintVisualElement divides by.
            RenderToRenderedView();
            RenderedView.Show();
            PrintVisualElement(RenderedView);
            RenderedView.Close();

            if (ReceiptHeader != null)
            {
                ReceiptHeader.ReceiptCaption = oldcaption;
            }

            if (this is AReportVM)
            {
                PostData.SetVisible(true);
                PreData.SetVisible(true);
            }
        }

        /// <summary>
        /// Uses the same render, show, use and close sequence as SimplePrintReceipt, but without
        /// changing the caption or the visibility of any part.
        /// </summary>
        public void Copy2Clipboard()
        {
            RenderToRenderedView();
            RenderedView.Show();
            CopyUiElementToClipboard(RenderedView);
            RenderedView.Close();
        }

        /// <summary>
        /// Draws the laid-out element into a 96 DPI bitmap at its actual size, rounded to whole
        /// pixels. For example, 300.4 x 812.6 becomes 300 x 813 pixels. It then puts that bitmap on
        /// the clipboard.
        /// </summary>
        private static void CopyUiElementToClipboard(FrameworkElement pElement)
        {
            double actualHeight = pElement.ActualHeight, actualWidth = pElement.ActualWidth;
            var renderTargetBitmap = new RenderTargetBitmap((int)Math.Round(actualWidth), (int)Math.Round(actualHeight), 96d, 96d, PixelFormats.Default);
            var drawingVisual = new DrawingVisual();
            // The element is painted through a VisualBrush into a rectangle at the origin, so its
            // offset inside its parent window does not shift the image. Disposing the drawing
            // context commits the drawing before Render reads it.
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                var visualBrush = new VisualBrush(pElement);
                drawingContext.DrawRectangle(visualBrush, null, new Rect(new Point(), new Size(actualWidth, actualHeight)));
            }
            renderTargetBitmap.Render(drawingVisual);
            Clipboard.SetImage(renderTargetBitmap);
        }

        /// <summary>
        /// A new window is created on every call, and both the window and its embedded receipt view
        /// are bound to this view model. Manual placement and ShowInTaskbar = false keep the
        /// temporary window out of the way while it is briefly shown.
        /// </summary>
        private void RenderToRenderedView()
        {
            var receiptPrintWindow = new ReceiptPrintWindow
            {
                DataContext = this, ReceiptPrintView = {DataContext = this}, WindowStartupLocation = WindowStartupLocation.Manual, ShowInTaskbar = false, SizeToContent = SizeToContent.Manual
            };

            RenderedView = receiptPrintWindow;
        }

        private Window RenderedView { get; set; }


        /// <summary>
        /// The dialog is never opened, so the default print queue and ticket are used. Both
        /// imageable extents are capped at 600 units (WPF units of 1/96 inch, so 6.25 inches). The
        /// element is then scaled uniformly so that it fits both capped extents. For example, with
        /// an imageable area of 793 x 1122 and an element of 300 x 900, the capped extents are 600
        /// x 600, and the scale is min(2.0, 0.667) = 0.667, giving 200 x 600. Any exception is
        /// logged as a warning instead of being shown to the user.
        /// </summary>
        private static void PrintVisualElement(FrameworkElement pElement)
        {
            try
            {
                var printDialog = new PrintDialog();
                var printCapabilities = printDialog.PrintQueue.GetPrintCapabilities(printDialog.PrintTicket);

                // With no imageable area, nothing is printed and the method returns without any
                // message.
                if (printCapabilities.PageImageableArea == null)
                {
                    return;
                }

                double extentWidth = printCapabilities.PageImageableArea.ExtentWidth;
                double extentHeight = printCapabilities.PageImageableArea.ExtentHeight;
                if (extentWidth > 600.0)
                {
                    extentWidth = 600.0;
                }
                if (extentHeight > 600.0)
                {
                    extentHeight = 600.0;
                }
                double num = Math.Min(extentWidth / pElement.ActualWidth, extentHeight / pElement.ActualHeight);
                pElement.LayoutTransform = new ScaleTransform(num, num);

                // Measure and arrange use the full, uncapped imageable area at its page origin.
                // Only the scale factor uses the capped values.
                var size = new Size(printCapabilities.PageImageableArea.ExtentWidth, printCapabilities.PageImageableArea.ExtentHeight);
                pElement.Measure(size);
                pElement.Arrange(new Rect(new Point(printCapabilities.PageImageableArea.OriginWidth, printCapabilities.PageImageableArea.OriginHeight), size));
                printDialog.PrintVisual(pElement, "POS-Receipt");
            }
            catch (Exception exc)
            {
                Log.Warn(exc);
            }
        }

        private static bool PrintCommandCanExecute(object pObj)
        {
            return true;
        }

        /// <summary>
        /// Each of the lazily created child view models below is built once from the Model that is
        /// current at first read. Replacing Model later through SetValues does not rebuild a child
        /// that has already been created.
        /// </summary>
        private DebugInformationListVM mDebug_info;

        /// <summary>
        /// this contains status messages of the data flow for debugging
        /// </summary>
        public DebugInformationListVM DebugInfo
        {
            get
            {
                if (mDebug_info == null)
                {
                    mDebug_info = new DebugInformationListVM(Model.DebugInformation);
                }

                return mDebug_info;
            }
            set
            {
                mDebug_info = value;
                ThrowPropertyChangedEvent("DebugInfo");
            }
        }

        private ReceiptPostDataInformationsVM mPost_data;

        /// <summary>
        /// Infomations, which are show after the receipt was printed on the bottom
        /// </summary>
        public ReceiptPostDataInformationsVM PostData
        {
            get
            {
                if (mPost_data == null)
                {
                    mPost_data = new ReceiptPostDataInformationsVM(Model.PostDataInformation);
                }

                return mPost_data;
            }
            set
            {
                mPost_data = value;
                ThrowPropertyChangedEvent("PostData");
            }
        }

        private ReceiptPreDataInformationsVM mPre_data;

        /// <summary>
        /// Informations, which are shown before the caption of the receipt
        /// </summary>
        public ReceiptPreDataInformationsVM PreData
        {
            get
            {
                if (mPre_data == null)
                {
                    mPre_data = new ReceiptPreDataInformationsVM(Model.PreDataInformation);
                }
                return mPre_data;
            }
            set
            {
                mPre_data = value;
                ThrowPropertyChangedEvent("PreData");
            }
        }

        /// <summary>
        /// this element contains the data for the security element
        /// </summary>
        public ASecurityElementVM SecurityElement
        {
            // A null Model or null Security both lead to an empty security message that is set
            // invisible. That way, bindings and SetDebugInfoVisibility always have an element to
            // work with.
            get
            {
                if (mSecurity_element == null)
                {
                    if (Model != null && Model.Security != null)
                    {
                        mSecurity_element = Model2VMConverter.Convert(Model.Security);
                    }
                    else
                    {
                        mSecurity_element = new SecurityMessageVM(new Common_Journal.JournalModels.General.Security.SecurityMessage());
                        mSecurity_element.SetInvisible();
                    }
                }
                return mSecurity_element;
            }
            set { mSecurity_element = value; ThrowPropertyChangedEvent("SecurityElement"); }
        }

        private ASecurityElementVM mSecurity_element;
        private ReceiptHeaderVM mReceipt_header;

        /// <summary>
        /// This is the viewmodel of the receipt header
        /// </summary>
        public ReceiptHeaderVM ReceiptHeader
        {
            // When the model has no header, an empty header model is wrapped and collapsed.
            // Caption changes made through the helpers then go to this invisible header.
            get
            {
                if (mReceipt_header == null)
                {
                    if (Model.Header != null)
                    {
                        mReceipt_header = new ReceiptHeaderVM(Model.Header, this);
                    }
                    else
                    {
                        mReceipt_header = new ReceiptHeaderVM(new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader(), this)
                        {
                            VMVisibility = Visibility.Collapsed
                        };
                    }
                }
                return mReceipt_header;
            }
            set { mReceipt_header = value; ThrowPropertyChangedEvent("ReceiptHeader"); }
        }

        private ReceiptFooterVM mReceipt_footer_config;

        /// <summary>
        /// This is the viewmodel of the receipt footer
        /// </summary>
        public ReceiptFooterVM ReceiptFooter
        {
            // Mirrors the header getter. A missing footer model becomes an empty footer wrapped in
            // a collapsed view model.
            get
            {
                if (mReceipt_footer_config == null)
                {
                    if (Model.Footer == null)
                    {
                        mReceipt_footer_config = new ReceiptFooterVM(new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Footer.ReceiptFooter(), this)
                        {
                            VMVisibility = Visibility.Collapsed
                        };
                    }
                    else
                    {
                        mReceipt_footer_config = new ReceiptFooterVM(Model.Footer, this);
                    }
                }
                return mReceipt_footer_config;
            }
            set { mReceipt_footer_config = value; ThrowPropertyChangedEvent("ReceiptFooter"); }
        }

        private SolidColorBrush mColor;

        /// <summary>
        /// Color of the background of the receipt
        /// </summary>
        public SolidColorBrush Color
        {
            // Defaults to a white brush on first read, unless a brush was assigned before that.
            get { return mColor ?? (mColor = new SolidColorBrush(Colors.White)); }
            set
            {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }

        private StandardJournalVM mBelongs_to_journal;

        /// <summary>
        /// the Journal that the receipt belongs to
        /// </summary>
        public StandardJournalVM BelongsToJournal
        {
            get { return mBelongs_to_journal; }
            set
            {
                mBelongs_to_journal = value;
                ThrowPropertyChangedEvent("BelongsToJournal");

            }
        }

        /// <summary>
        /// changes the caption of the receipt
        /// </summary>
        /// <param name="pStorniert"></param>
        protected void AddToReceiptCaption(string pStorniert)
        {
            // Appends the text directly to the current caption, with no separator and no check for
            // an existing suffix. Calling it twice appends the text twice.
            if (ReceiptHeader != null)
            {
                ReceiptHeader.ReceiptCaption += pStorniert;
            }
        }

        /// <summary>
        /// sets the caption of the receipt
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="pForceCopy"></param>
        protected void SetReceiptCaption(string caption, bool pForceCopy = false)
        {
            // Only one prefix is kept, and the later checks overwrite the earlier ones, so void
            // wins over training and training wins over copy. For example, a copied training
            // receipt with caption "Receipt" becomes "Training Receipt". The non-short-circuit |
            // still evaluates IsCopy() when pForceCopy is true, which only reads header flags.
            string tmp = "";
            if (this.IsCopy() | pForceCopy)
            {
                tmp = "Kopie ";
            }
            if (this.IsTraining())
            {
                tmp = "Training ";
            }
            if (this.VoidModeActive())
            {
                tmp = "Void ";
            }
            if (ReceiptHeader != null)
            {
                ReceiptHeader.ReceiptCaption = tmp + caption;
            }
        }

        /// <summary>
        /// This method and the two below return false when Model or its Header is null, so a
        /// receipt without a header gets no prefix.
        /// </summary>
        private bool VoidModeActive()
        {
            return Model != null && Model.Header != null && Model.Header.VoidModeActive;
        }

        private bool IsTraining()
        {
            return (Model != null && Model.Header != null && Model.Header.IsTrainingReceipt);
        }

        private bool IsCopy()
        {
            return (Model != null && Model.Header != null && Model.Header.IsCopy);
        }

        #endregion

        #region methode

        public AReceipt Model { get; set; }

        /// <summary>
        /// Only the reference is swapped. Child view models that were already built stay bound to
        /// the previous model's parts.
        /// </summary>
        public void SetValues(AReceipt pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the same model instance this view model edits, not a copy made here.
        /// </summary>
        public AReceipt ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Shows or hides the visibility of the notes
        /// </summary>
        /// <param name="pShowNotes"></param>
        public void ShowNotes(bool pShowNotes)
        {
            if (ReceiptHeader == null || ReceiptHeader.Notes == null)
            {
                throw new NotImplementedException(); //that may happen because we have generic journals
            }

            if (pShowNotes)
            {
                ReceiptHeader.Notes.SetVisible(true);
            }
            else
            {
                ReceiptHeader.Notes.SetInvisible();
            }
        }

        /// <summary>
        /// hide all post and pre print data (print informations on the top or bottom)
        /// </summary>
        public void HidePostPrePrintData()
        {
            // Unlike SimplePrintReceipt, this applies to every receipt type, not only reports.
            PostData.SetInvisible();
            PreData.SetInvisible();
        }

        /// <summary>
        /// shows all post and pre print data (print informations on the top or bottom)
        /// </summary>
        public void ShowPostPrePrintData()
        {
            PostData.SetVisible(true);
            PreData.SetVisible(true);
        }

        /// <summary>
        /// sets the visibility for debug (hashtur) informations
        /// </summary>
        /// <param name="pPrintDebugInfo"></param>
        public void SetDebugInfoVisibility(bool pPrintDebugInfo)
        {
            // Only receipts with positions have position numbers to toggle. Other receipt types
            // skip that step and still update the security element and the debug list.
            if (this is ARegistrationReceiptWithPositionsVM)
            {
                var tmp = this as ARegistrationReceiptWithPositionsVM;
                if (tmp != null && tmp.Positions != null)
                {
                    tmp.Positions.ShowPositionNumbers(pPrintDebugInfo);
                }
            }

            if (SecurityElement != null)
                SecurityElement.SetDebugVisibility( pPrintDebugInfo);

            if (DebugInfo != null)
                DebugInfo.SetVisible(pPrintDebugInfo);
        }

        /// <summary>
        /// adds a debug info 
        /// </summary>
        /// <param name="pText"></param>
        /// <param name="pType"></param>
        public void AddDebugInfo(string pText, DebugType pType)
        {
            if (DebugInfo == null)
            {
                DebugInfo = new DebugInformationListVM(null);
            }

            // Each call creates a new debug entry and adds it to the debug view model list. The
            // list is created from Model.DebugInformation on first access.
            var model = new DebugInformation() {Message = pText, Type = pType};
            DebugInfo.Add(new DebugInformationVM(model));
        }

        #endregion
    }
}
