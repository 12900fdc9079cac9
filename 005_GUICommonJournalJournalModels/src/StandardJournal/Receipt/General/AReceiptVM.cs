/*
 * Wraps a receipt model for display and exposes its header, footer, pre- and post-data, security
 * element and debug list as child view models. Each child is built from the model the first time
 * it is read and then cached. Printing and clipboard copy both render the receipt into a new
 * ReceiptPrintWindow bound to this instance and show it so that layout runs. They then send it to
 * the printer or a bitmap and close it. Caption helpers put a mode word, read from the model
 * header, in front of the receipt type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.DebugInformation;
using GUI_Common_Journal.JournalModels.General.Security;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.HeaderFooter;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Printing;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Visual;
using Common_Journal.JournalModels.General.DebugInformation;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.StandardJournal.Current._Finance_;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Footer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General
{
	/// <summary>
	/// Abstrakter ReceiptVM
	/// </summary>
	public abstract class AReceiptVM : VisualConfigurableReceiptVM, IConvertableViewModel<AReceipt>
	{
		private ReceiptFooterVM mReceipt_footer_config;
		private ReceiptHeaderVM mReceipt_header;
		private SolidColorBrush mColor;
		private StandardJournalVM mBelongs_to_journal;
		private RelayCommand mPrint_command;
		private ASecurityElementVM mSecurity_element;
		private ReceiptPostDataInformationsVM mPost_data;
		private ReceiptPreDataInformationsVM mPre_data;
		private DebugInformationListVM mDebug_info;


		/// <summary>
		/// kontruiert den VM des Receipts
		/// </summary>
		/// <param name="pModel">Das Model</param>
		/// <param name="pOwner">Der VM des FENLETIA-Journals</param>
		/// <exception cref="ArgumentNullException">bei null-Parameter</exception>
		protected internal AReceiptVM(AReceipt pModel, StandardJournalVM pOwner)
		{
			// Both arguments are required: the lazy child getters dereference Model, and the
			// journal owner is exposed for bindings.
			if (pModel == null) throw new ArgumentNullException("pModel");
			if (pOwner == null) throw new ArgumentNullException("pOwner");
			BelongsToJournal = pOwner;
			Model = pModel;
		}

		public RelayCommand PrintCommand
		{
			// Created on first access. Its can-execute check always returns true, so bound
			// controls stay enabled.
			get { return mPrint_command ?? (mPrint_command = new RelayCommand(PrintCommandExecute, PrintCommandCanExecute)); }
			set { mPrint_command = value; ThrowPropertyChangedEvent("PrintCommand"); }
		}

		private void PrintCommandExecute(object pObj)
		{
			try
			{
				throw new NotImplementedException();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Printing failed: " + ex.Message);
			}
		}

		/// <summary>
		/// Druckt SOFORT den Beleg aus.
		/// </summary>
		public void SimplePrintReceipt()
		{
			// Reports hide their pre- and post-print data while printing and show it again
			// afterwards.
			if (this is AReportVM)
			{
				PostData.SetInvisible();
				PreData.SetInvisible();
			}

			//BEGIN COPY PLACEHOLDER
			var header_caption_backup = "";
			// The caption is changed only for the length of this print and restored below. A
			// caption "Beleg" prints as "Beleg (Kopie)".
			if (ReceiptHeader != null)
			{
				header_caption_backup = ReceiptHeader.ReceiptCaption;
				ReceiptHeader.ReceiptCaption = ReceiptHeader.ReceiptCaption + " (Kopie)";
			}
			//END COPY PLACEHOLDER

			RenderToRenderedView();
			// The window must be shown before printing so that layout runs and ActualWidth and
			// ActualHeight are set, because the scaling below relies on them.
			RenderedView.Show();
			PrintVisualElement(RenderedView);
			RenderedView.Close();

			//BEGIN REMOVE COPY PLACEHOLDER
			if (ReceiptHeader != null)
			{
				// This runs even when printing fails, because PrintVisualElement catches and logs
				// its own exceptions.
				ReceiptHeader.ReceiptCaption = header_caption_backup;
			}
			//END REMOVE COPY PLACEHOLDER

			if (this is AReportVM)
			{
				PostData.SetVisible(true);
				PreData.SetVisible(true);
			}

		}

		/// <summary>
		/// Kopiert den Beleg in die Zwischenablage
		/// </summary>
		public void Copy2Clipboard()
		{
			// Follows the same show, use and close order as printing, so the element has real
			// layout sizes when it is captured.
			RenderToRenderedView();
			RenderedView.Show();
			CopyUiElementToClipboard(RenderedView);
			RenderedView.Close();
		}

		private static void CopyUiElementToClipboard(FrameworkElement pElement)
		{

			var actualWidth = pElement.ActualWidth;
			var actualHeight = pElement.ActualHeight;

			// The bitmap is 96 DPI with its size rounded to whole pixels. An element of 300.6 x
			// 199.4 gives a 301 x 199 bitmap.
			var bmp = new RenderTargetBitmap((int)Math.Round(actualWidth), (int)Math.Round(actualHeight), 96, 96, PixelFormats.Default);
			var dv = new DrawingVisual();
			using (DrawingContext dc = dv.RenderOpen())
			{
				// Painting the element through a VisualBrush into a new DrawingVisual draws it at
				// the bitmap's origin, whatever offset it has inside its parent.
				var vb = new VisualBrush(pElement);
				dc.DrawRectangle(vb, null, new Rect(new Point(), new Size(actualWidth, actualHeight)));
			}
			bmp.Render(dv);
			Clipboard.SetImage(bmp);
		}

		private void RenderToRenderedView()
		{
			// Each call creates a new window. The window and its inner ReceiptPrintView are both
			// bound to this view model, so they show its current header, footer and data.
			var window = new ReceiptPrintWindow
			 {
				 DataContext = this,
				 ReceiptPrintView =
				 {
					 DataContext = this
				 },
				 WindowStartupLocation = WindowStartupLocation.Manual,
				 ShowInTaskbar = false,
				 SizeToContent = SizeToContent.Manual
			 };
			RenderedView = window;
		}

		/// <summary>
		/// Holds only the window from the most recent render. Callers close it themselves after
		/// use.
		/// </summary>
		private Window RenderedView { get; set; }

		private static void PrintVisualElement(FrameworkElement pElement)
		{
			try
			{
				var dlg1 = new PrintDialog();

				var capabilities = dlg1.PrintQueue.GetPrintCapabilities(dlg1.PrintTicket);
				// When the queue reports no imageable area, nothing is printed.
				if (capabilities.PageImageableArea == null) return;
				var w = capabilities.PageImageableArea.ExtentWidth;
				var h = capabilities.PageImageableArea.ExtentHeight;
				// Each side of the target box is capped at 600. The element is then scaled
				// uniformly to fit that box. For a 700 x 1000 area and a 300 x 900 element, w and
				// h become 600, and scale = min(2, 0.667) = 0.667.
				if (w > 600) w = 600;
				if (h > 600) h = 600;
				var scale = Math.Min(w / pElement.ActualWidth, h / pElement.ActualHeight);
				pElement.LayoutTransform = new ScaleTransform(scale, scale);
				var sz = new Size(capabilities.PageImageableArea.ExtentWidth, capabilities.PageImageableArea.ExtentHeight);
				pElement.Measure(sz);
				// Measure and arrange use the full imageable area at its origin, not the 600 cap.
				// Only the layout transform carries the shrink.
				pElement.Arrange(new Rect(new Point(capabilities.PageImageableArea.OriginWidth, capabilities.PageImageableArea.OriginHeight), sz));
				dlg1.PrintVisual(pElement, "POS-Receipt");
			}
			catch (Exception ex)
			{

				// Printer errors are logged as warnings and not rethrown, so the caller's restore
				// steps still run.
				Log.Warn(ex);
			}
		}

		private static bool PrintCommandCanExecute(object pObj)
		{
			return true;
		}

		public DebugInformationListVM DebugInfo
		{
			get
			{
				if (mDebug_info == null)
				{
					// The list is built from the model's debug information when first read.
					// Replacing Model later through SetValues does not rebuild it.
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
		public ReceiptPostDataInformationsVM PostData
		{
			get
			{
				if (mPost_data == null)
				{
					// PostData and PreData are built from the model on first read and cached in
					// the same way as DebugInfo.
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

		public ASecurityElementVM SecurityElement
		{
			get
			{
				if (mSecurity_element == null)
				{
					if (Model.Security != null)
					{
						mSecurity_element = Model2VMConverter.Convert(Model.Security);
					}
					else
					{
						// When the model has no security data, a hidden placeholder message is
						// used, so bindings still get an object.
						mSecurity_element = new SecurityMessageVM(new SecurityMessage());
						mSecurity_element.SetInvisible();
					}

				}
				return mSecurity_element;
			}
			set
			{
				mSecurity_element = value;
				ThrowPropertyChangedEvent("SecurityElement");
			}
		}

		public SolidColorBrush Color
		{
			get { return mColor ?? (mColor = new SolidColorBrush(Colors.White)); }
			set
			{
				mColor = value; ThrowPropertyChangedEvent("Color");
			}
		}

		public StandardJournalVM BelongsToJournal
		{
			get { return mBelongs_to_journal; }
			set { mBelongs_to_journal = value; ThrowPropertyChangedEvent("BelongsToFenletiaJournal"); }
		}
		public ReceiptHeaderVM ReceiptHeader
		{
			get
			{
				if (mReceipt_header == null)
				{
					if (Model.Header != null)
					{
						// The header view model receives this instance as its owner.
						mReceipt_header = new ReceiptHeaderVM(Model.Header, this);
					}
					else
					{
						// When the model has no header, an empty header is used and collapsed, so
						// caption changes still have a target but nothing is shown.
						mReceipt_header = new ReceiptHeaderVM(new ReceiptHeader(), this) { VMVisibility = Visibility.Collapsed };
					}
				}
				return mReceipt_header;
			}
			set
			{
				mReceipt_header = value;
				ThrowPropertyChangedEvent("ReceiptHeader");
			}
		}
		public ReceiptFooterVM ReceiptFooter
		{
			get
			{
				if (mReceipt_footer_config == null)
				{
					if (Model.Footer == null)
					{
						mReceipt_footer_config = new ReceiptFooterVM(new ReceiptFooter(), this) { VMVisibility = Visibility.Collapsed };
						// kann von Problemen bei der Darstellung von DesignerPanelsVM abgesehen signifikante Laufzeiterhoehungen durch Zeichenoperationen auf unsichtbaren Objekten mit sich bringen.
					}
					else
					{
						mReceipt_footer_config = new ReceiptFooterVM(Model.Footer, this);
					}
				}
				return mReceipt_footer_config;
			}
			set
			{
				mReceipt_footer_config = value;
				ThrowPropertyChangedEvent("ReceiptFooter");
			}
		}


		/// <summary>
		/// Fuegt dem Belegtitel etwas hinzu
		/// </summary>
		/// <param name="pStorniert">Der Storniert-Text</param>
		protected void AddToReceiptCaption(string pStorniert)
		{
			if (ReceiptHeader != null)
			{
				// Appends to the existing caption, for example " storniert" on a canceled receipt,
				// and does not replace it.
				ReceiptHeader.ReceiptCaption += pStorniert;
			}

		}

		/// <summary>
		/// Erstellt eine ReceiptCaption unter Beachtung der Faelle, dass es sich um eine Kopie des Beleges handelt oder dass der Training-Modus aktiv ist.
		/// </summary>
		/// <param name="pReceiptTypeCaption">Die Beschreibung der Belegart - z.b. "PR-Eintrag", "Aenderungsbeleg".</param>
		protected void SetReceiptCaption(string pReceiptTypeCaption, bool pForceCopy = false)
		{
			// Later checks override earlier ones, so only one prefix applies, with priority Void,
			// then Training, then Kopie. A header marked as both a copy and a training receipt
			// gives "Training " + pReceiptTypeCaption.
			var copy = "";
			if (IsCopy() || pForceCopy)
			{
				copy = "Kopie ";
			}

			if (IsTraining())
			{
				copy = "Training ";
			}

			if (VoidModeActive())
			{
				copy = "Void ";
			}


			if (ReceiptHeader != null)
			{
				ReceiptHeader.ReceiptCaption = copy + pReceiptTypeCaption;
			}
		}


		private bool VoidModeActive()
		{
			// These mode checks read the model's header, not the ReceiptHeader view model. A
			// missing model or header counts as false.
			return Model != null && Model.Header != null && Model.Header.VoidModeActive;
		}

		private bool IsTraining()
		{
			return Model != null && Model.Header != null && Model.Header.IsTrainingReceipt;
		}
		private bool IsCopy()
		{
			return Model != null && Model.Header != null && Model.Header.IsCopy;
		}
		#region IConvertableViewmodel<AReceipt>

		/// <summary>
		/// das model
		/// </summary>
		public AReceipt Model
		{
			get;
			set;
		}

		/// <summary>
		/// setzt die werte im model
		/// </summary>
		public void SetValues(AReceipt pModel)
		{
			// Only swaps the reference. Child view models that were already built keep pointing at
			// the old model's parts.
			Model = pModel;
		}

		/// <summary>
		/// liefert den dto
		/// </summary>
		/// <returns>das dto</returns>
		public AReceipt ToDataTransferObject()
		{
			// Returns the held model instance itself, with no copy made.
			return Model;
		}

		#endregion

		#region anzeige optionen

		#region show-notes

		/// <summary>
		/// zeigt die Notizen im Header an
		/// </summary>
		/// <param name="pShowNotes">anzeigen notizen?</param>
		/// <exception cref="NotImplementedException">wirft wen keine notizen im beleg vorhanden sind</exception>
		public void ShowNotes(bool pShowNotes)
		{
			// Header notes must exist before their visibility can be toggled.
			if (ReceiptHeader == null || ReceiptHeader.Notes == null) throw new NotImplementedException();

			if (pShowNotes)
			{
				ReceiptHeader.Notes.SetVisible(true);
			}
			else
			{
				ReceiptHeader.Notes.SetInvisible();
			}
		}

		#endregion

		#region pre-post-printing

		/// <summary>
		/// versteckt pre-printing daten und post-printing daten
		/// </summary>
		public void HidePostPrePrintData()
		{
			// Reading PostData and PreData builds them first if they are not built yet.
			PostData.SetInvisible();
			PreData.SetInvisible();
		}

		/// <summary>
		/// zeigt pre-printing daten
		/// </summary>
		public void ShowPostPrePrintData()
		{
			PostData.SetVisible(true);
			PreData.SetVisible(true);
		}

		#endregion

		#region debug-info

		/// <summary>
		/// setzt die visibility der debug informationen
		/// </summary>
		/// <param name="pPrintDebugInfo">wenn true, werden debug informationenn angezeigt</param>
		public void SetDebugInfoVisibility(bool pPrintDebugInfo)
		{
			// Receipts with positions also show or hide their position numbers together with the
			// debug data.
			if (this is ARegistrationReceiptWithPositionsVM)
			{
				var receiptWithPositions = this as ARegistrationReceiptWithPositionsVM;
				if (receiptWithPositions.Positions != null)
				{
					receiptWithPositions.Positions.ShowPositionNumbers(pPrintDebugInfo);
				}
			}

			if (SecurityElement != null)
			{
				SecurityElement.SetDebugVisibility(pPrintDebugInfo);
			}

			if (DebugInfo != null)
			{
				DebugInfo.SetVisible(pPrintDebugInfo);
			}
		}

		/// <summary>
		/// fügt einen debug-eintrag an
		/// </summary>
		/// <param name="pText">der Text</param>
		/// <param name="pType">der Typ</param>
		public void AddDebugInfo(string pText, DebugType pType)
		{
			if (DebugInfo == null) DebugInfo = new DebugInformationListVM(null);
			// The text and type are wrapped into a model entry and its view model, then appended
			// to the cached debug list.
			var valueToAdd = new DebugInformation { Message = pText, Type = pType };
			DebugInfo.Add(new DebugInformationVM(valueToAdd));
		}
		#endregion
		#endregion
	}
}
