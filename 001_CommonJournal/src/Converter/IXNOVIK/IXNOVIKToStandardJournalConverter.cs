/*
 * Turns an IXNOVIK journal, a P1P2-based model, into a standard journal. The public Convert takes
 * the source model from the conversion parameter and runs the date-filtered overload. That
 * overload runs Interprete with the filter, sets up progress and calls the static grouping
 * conversion. The grouping conversion splits the records into groups and picks a converter for
 * each group by the record type of the group's key. It then fills in position tax rates from the
 * receipt's tax table, attaches the group header and adds the receipt. Post-processing and
 * metadata run on the finished journal before it is wrapped in the conversion result.
 */
#region Using Directives

using System;
using System.Linq;
using System.Text;
using Common_Journal.Converter.IXNOVIK.Registration;
using Common_Journal.Converter.IXNOVIK.Registration.Table;
using Common_Journal.Converter.IXNOVIK.Report;
using Common_Journal.Converter.IXNOVIK.Unknown;
using Common_Journal.Converter.General;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using StandardJournal = Common_Journal.JournalModels.StandardJournal.Current.StandardJournal;
using Common_Journal.Converter.IXNOVIK.ServiceReceipt;
using Common_Journal.Converter.IXNOVIK.Programming;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Tables.CashTable;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;


#endregion

namespace Common_Journal.Converter.IXNOVIK
{
	/// <summary>
	/// Converter from the IXNOVIK model to the standard journal. The base class receives the target
	/// metadata and the source metadata from the datamodel factory singleton, and it supplies the
	/// progress-reporting methods used by the instance Convert overload.
	/// </summary>
	public class IXNOVIKToStandardJournalConverter : AJournalConverter
	{

		#region ATTRIBUTES

		#endregion

		#region PROPERTIES

		#endregion

		#region CONSTRUCTORS
		/// <summary>
		/// The target is the standard journal model at version "0.9.0". The source is looked up by
		/// the IXNOVIK type with an empty version string.
		/// </summary>
		public IXNOVIKToStandardJournalConverter()
			: base(SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(FiscalDataModel.StandardJournal,
																											 "0.9.0"),
						 SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(FiscalDataModel.IXNOVIK, "")) 
		{

		}
		#endregion

		#region METHODS

		/// <summary>
		/// Entry point of the converter. The source model is read with an as-cast, so a model of
		/// any other type becomes null rather than throwing. The date-filtered overload then turns
		/// that null into an empty journal, so the result always carries a journal.
		/// </summary>
		public override Common_Journal.Converter.ResultParameter.ConversionResult Convert(Common_Journal.Converter.ResultParameter.ConversionParameter pPara)
		{
			// Only a missing parameter object throws here. A null SourceModel or DateFilter is
			// passed on to the date-filtered overload, which returns an empty journal when there
			// is no model.
			if (pPara == null) throw new ArgumentNullException("pPara");
			
			// IXNOVIK
			var ixnovik = pPara.SourceModel as Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.IXNOVIK;
			
			// Convert into Standardjournal 
			var sj = Convert(ixnovik, pPara.DateFilter);

			// Post-processing and metadata only run on a journal that exists. Convert(ixnovik, ...)
			// returns an empty journal rather than null when there are no files.
			if (sj != null)
			{
				sj.DoPostProcessing();
				sj.SetMetadata();
			}
			
			// Return new result
			return new Common_Journal.Converter.ResultParameter.ConversionResult(pPara) { Result = sj };
		}

		/// <summary>
		/// Builds the journal from a model whose records are already available in RecordList. Each
		/// group becomes at most one receipt. Groups of skipped types, groups whose converter
		/// throws and groups whose converter returns null add nothing. The returned journal is
		/// never null and may be empty.
		/// </summary>
		private static StandardJournal Convert(P1P2BasedModel pIxnovik)
		{
			// The date-filtered caller checks for null before calling, so this throw is only
			// reached on a direct call with null.
			if (pIxnovik == null) throw new ArgumentNullException("pIxnovik");
			
			var sj = new StandardJournal();

			// Each group's key is the record whose Classification decides the converter. The group
			// itself holds the records that the chosen converter reads.
			var groups = pIxnovik.RecordList.GroupByHeaderOrCheckSum();

			// If grouping gives no sequence, the loop is skipped and an empty journal is returned.
			if (groups != null)
			{
				foreach (var rg in groups)
				{
					var r = rg.Key;

					// Groups whose key record is null, or whose key has no Classification, are
					// skipped without a header or a receipt.
					if (r != null)
					{
						var c = r.Classification;

						// Checksum groups are filtered out here, so they never reach header
						// conversion or the switch.
						if (c != null && c.RecordType != P1ContentType.CheckSum)
						{
							// The header is built once per group from the key record, with both
							// flags false. It sits outside the try block, so an exception here is
							// not caught per group and ends the whole conversion. Some converters
							// receive this same header object, and it is attached to the receipt
							// after the switch.
							var h = HeaderConverter.Convert(rg.Key, false, false);

							// Left unassigned on purpose. Each case below either assigns it, skips
							// the group with continue, or throws in default, so the compiler can
							// prove it is set before the null check after the switch.
							AReceipt tmp;
							try
							{
								// A continue inside this switch leaves the switch and the try
								// block and moves the foreach on to the next group, so that type
								// produces no receipt. Report converters get a report mode, X or
								// Z, and a counter. X reports here use 1, zone and Z1 reports use
								// Z with 1, and grand-total and Z2 reports use Z with 2.
								switch (c.RecordType)
								{
									// Pay-in, pay-out, loan and pickup receipts all go through one
									// converter class, and each receives the header built above.
									case P1ContentType.PayinPayoutReceipt:
                    tmp = PayinPayoutConverter.ToPayinReceipt(rg, h);
										break;
									
									case P1ContentType.PayoutReceipt:
                    tmp = PayinPayoutConverter.ToPayoutReceipt(rg, h);
										break;
                
                case P1ContentType.LoanReceipt:
                    tmp = PayinPayoutConverter.ToLoanReceipt(rg, h);
                  break;

                case P1ContentType.PickupReceipt:
                    tmp = PayinPayoutConverter.ToPickupReceipt(rg, h);
                  break;

                // Financial X1 report: X mode with counter 1, the pairing used by every X report
                // in this switch.
                case P1ContentType.FinancialX1Report:
                    tmp = FinancialReportConverter.Convert(rg, ReportMode.X, 1);
                  break;
                
                case P1ContentType.AllClerkReport:
                    tmp = AllClerkReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  // Single-clerk and clerk-PLU reports are skipped: no receipt is added for these
                  // groups.
                  case P1ContentType.SingleClerkReport:
                  continue;

                  case P1ContentType.ClerkPluReport:
                  continue;

                  case P1ContentType.PluMaintenance:
                    tmp = PluMaintananceReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.UrgentPluReport:
                  continue;

                  case P1ContentType.AllPluReportX1:
                    tmp = AllPluReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.HourlyReportX1:
                      tmp = HourlyReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.OpenTableReportX1:
                      tmp = OpenTableReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.OpenTableOneClerkReport:
                      tmp = OpenTableReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  // The four EJ report kinds share one converter and pass the record type on, so
                  // the converter can tell the variants apart.
                  case P1ContentType.FullEJReportX1:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.LatestEJREport:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.OldestEJReport:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.DailyEJReport:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  // Grand-total reports use Z mode with counter 2. For example, AllPluGTReport and
                  // AllPluReportZ2 reach the same converter with the same arguments.
                  case P1ContentType.AllClerkGTReport:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  case P1ContentType.AllDepartmentGTReport:
                      tmp = DepartmentReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  case P1ContentType.AllPluGTReport:
                      tmp = AllPluReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  case P1ContentType.AllTrainingClerkGTReport:
                  continue;

                  // Zone reports are converted like Z1 reports, in Z mode with counter 1.
                  case P1ContentType.ZoneClerkReport:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.ZoneDepartmentReport:
                      tmp = DepartmentReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.ZonePluReport:
                      tmp = AllPluReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.PluGroupGTReport:
                  continue;

                  case P1ContentType.MoneyDeclarationReport:
                  continue;

                  case P1ContentType.FinancialZ1Report:
                      tmp = FinancialReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.CombinationReport:
                    tmp = CombinationReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.AllClerkZ1Report:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.SingleClerkReportZ1:
                  continue;

                  case P1ContentType.ClerkPluReportZ1:
                  continue;

                  case P1ContentType.AllDepartmentReportZ1:
                      tmp = DepartmentReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.AllPluReportZ1:
                      tmp = AllPluReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.UrgentPluZ1Report:
                      tmp = UrgentPluReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.PluMaintenanceZ1:
                      continue;

                  case P1ContentType.HourlyReportZ1:
                      tmp = HourlyReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  // The training flag is set on the shared header after conversion. It reaches the
                  // receipt because this header object is assigned to the receipt after the
                  // switch.
                  case P1ContentType.AllTrainingClerkReportZ2:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 2);
                      h.IsTrainingReceipt = true;
                  break;

                  case P1ContentType.AllTrainingClerkReportZ1:
                      // This Z1 training report is converted with counter 1, the same as the
                      // other Z1 reports.
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 1);
                      h.IsTrainingReceipt = true;
                  break;

                  case P1ContentType.AllPluReportZ2:
                      tmp = AllPluReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  case P1ContentType.AllClerkZ2Report:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  // The Z1 EJ variants are converted with ReportMode.X and counter 1, the same
                  // arguments as the X EJ reports. Only the record type passed along differs.
                  case P1ContentType.DailyEJReportZ1:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.LatestEJReportZ1:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.FullEJReportZ1:
                      tmp = EjReportConverter.Convert(rg, ReportMode.X, 1, c.RecordType);
                  break;

                  case P1ContentType.OpenTableReportAllClerksZ1:
                      tmp = OpenTableReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  case P1ContentType.AllDepartmentZ1:
                      tmp = DepartmentReportConverter.Convert(rg, ReportMode.Z, 1);
                  break;

                  // Every programming and setting type goes to the programming converter, which
                  // receives only the group. The header comes from the assignment after the
                  // switch.
                  case P1ContentType.ClerkSystemSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ClerkSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DepartmentGroupSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DepartmentSetting:
                    tmp = ProgrammingReceiptConverter.Convert(rg);
                  break; 

                  case P1ContentType.PluGroupSetting:
                    tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PluSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break; 

                  case P1ContentType.HalfPintSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.LinkPluSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PluClerkReportSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.InStoreMarketingSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.GeneralUnitWeightSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TaxrateSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TaxSystemSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PaymentFunctionSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ForeignCurrencySetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ChargeDiscountSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.NoSaleKeySetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.StoreMessageSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TareKeySetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.AdvertisingMessageSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.EqualPaymentMessageSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.CookingMessageSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.RegisterNumberSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DateTimeFormatSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DateSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TimeSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.BottleReturnSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.CombinationReportSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DrawerSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.KitchenPrinterSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.InvoiceNumberSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.Programm2IXNOVIK:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ProgrammingDump:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ReceiptPrintSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.InvoicePrintSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.OrderReceiptPrintSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.FinancialReportPrintSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ReceiptStyleSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.GeneralSystemSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TrackingSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ReportSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.SystemSetting:
                      tmp = ProgrammingReceiptConverter.Convert(rg);
                  break;

                  // Service types such as RAM allocation, SD maintenance, passcodes, key mappings
                  // and captions all go to the service converter, which receives only the group.
                  case P1ContentType.RAMAllocation:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.SDMaintenance:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.SecurityPasscodeZModeSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.SecurityPasscodePRGModeSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.NumberhandlingSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ConditionClear:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.MemoryInitialize:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  // Sales clear is the one service-style type with its own converter.
                  case P1ContentType.SalesClear:
                      tmp = SalesClearReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.KeyboardMapping:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.DepartmentKeyMapping:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PopUpPluKeyMapping:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PluKeyMappingLevel2:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PluKeyMappingLevel3:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.FunctionKeyMapping:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.PopUpMapping:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ComportSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.ShortCaptionSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.LongCaptionSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.CalculationModePassCodeSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.TrainingModePassCodeSetting:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.LanguageSelection:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.MemoryInitializeWithoutLanguage:
                      tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  // Cancel receipts go through the invoice converter with the flag set to true and
                  // the header. Registration and training receipts pass false.
                  case P1ContentType.CancelReceipt:
                      tmp = InvoiceConverter.Convert(rg, true, h);
                  break;

                  // The table balance-change, change, merge and split converters receive only the
                  // group. Proforma and table invoices also receive the header.
                  case P1ContentType.TableBalanceChangedReceipt:
                      tmp = TableBalanceChangedConverter.Convert(rg);
                  break;

                  case P1ContentType.ProformaInvoice:
                      tmp = TableInvoiceConverter.Convert(rg, h);
                  break;

                  case P1ContentType.TableInvoice:
                      tmp = TableInvoiceConverter.Convert(rg, h);
                  break;

                  case P1ContentType.TableChangeReceipt:
                      tmp = TableChangeConverter.Convert(rg);
                  break;

                  case P1ContentType.TableMergeReceipt:
                      tmp = TableMergeConverter.Convert(rg);
                  break;
                  
                  case P1ContentType.TableSplitReceipt:
                      tmp = TableSplitConverter.Convert(rg);
                  break;

                  case P1ContentType.TableBalanceReceipt:
                  continue;
                  
                  // The no-sale converter takes no input at all. The receipt's header, attached
                  // after the switch, is the only group data it carries.
                  case P1ContentType.NoSaleReceipt:
                    tmp = NoSalesReceiptConverter.Convert();
                  break;

                  case P1ContentType.BottleReturnReceipt:
                  continue;

                  // Receipt copies go through the invoice converter with a null header. The copy
                  // flag is then set on the group header, which is still attached to the receipt
                  // after the switch.
                  case P1ContentType.ReceiptCopy:
                      tmp = InvoiceConverter.Convert(rg, false,null);
                      h.IsCopy = true;
                  break;

                  case P1ContentType.EqualPayment:
                  continue;

                  case P1ContentType.CookingMessage:
                  continue;

                  case P1ContentType.ClerkReportX1:
                    tmp = AllClerkReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.ClerkSignInSignOut:
                     tmp = ClerkSignInSignOutConverter.Convert(rg);
                  break;

                  // Training receipts convert like registration receipts. Only the training flag
                  // on the header marks the difference.
                  case P1ContentType.TrainingReceipt:
                      tmp = InvoiceConverter.Convert(rg, false, h);
                      h.IsTrainingReceipt = true;
                  break;

                  case P1ContentType.TrainingCancelReceipt:
                      tmp = InvoiceConverter.Convert(rg, true, h);
                      h.IsTrainingReceipt = true;
                  break;

                  // All training table variants are skipped, as are training loan, pickup, bottle
                  // return, receipt copy, equal payment and cooking message.
                  case P1ContentType.NewTableBalanceTraining:
                  continue;

                  case P1ContentType.TrainingProforma:
                  continue;

                  case P1ContentType.TrainingTableInvoice:
                  continue;

                  case P1ContentType.TrainingTableChange:
                  continue;

                  case P1ContentType.TrainingTableSplit:
                  continue;

                  case P1ContentType.TrainingTableMerge:
                  continue;

                  case P1ContentType.TrainingTableBlalance:
                  continue;

                  case P1ContentType.TrainingPayin:
                      tmp = PayinPayoutConverter.ToPayinReceipt(rg, h);
                      h.IsTrainingReceipt = true;
                  break;

                  case P1ContentType.TrainingPayout:
                      tmp = PayinPayoutConverter.ToPayoutReceipt(rg, h);
                      h.IsTrainingReceipt = true;
                  break;

                  case P1ContentType.TrainingLoan:
                  continue;

                  case P1ContentType.TrainingPickup:
                  continue;

                  // Training no-sale is converted like a plain no-sale, and then the header is
                  // flagged as training.
                  case P1ContentType.TrainingNoSale:
                      tmp = NoSalesReceiptConverter.Convert();
                      h.IsTrainingReceipt = true;
                  break;
                  
                  case P1ContentType.TrainingBottleReturn:
                  continue;

                  case P1ContentType.TrainingReceiptCopy:
                  continue;

                  case P1ContentType.TrainingEqualPayment:
                  continue;

                  case P1ContentType.TrainingCookingMessage:
                  continue;

                  // Ordinary sales receipts: the invoice converter with the flag set to false and
                  // the header.
                  case P1ContentType.RegistrationReceipt:
                    tmp = InvoiceConverter.Convert(rg, false, h);
                  break;

                  case P1ContentType.AllDepartmentX1:
                    tmp = DepartmentReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.AllTrainingClerkReportX1:
                      tmp = AllClerkReportConverter.Convert(rg, ReportMode.X, 1);
                  break;

                  case P1ContentType.CheckSum:
                    continue;

                  case P1ContentType.ComportCommunication:
                    tmp = ServiceReceiptConverter.Convert(rg);
                  break;

                  case P1ContentType.FinancialZ2Report:
                      tmp = FinancialReportConverter.Convert(rg, ReportMode.Z, 2);
                  break;

                  case P1ContentType.MoneyDeclarationReportX1:
                      tmp = MoneyDeclarationReportConveter.Convert(rg, ReportMode.X, 1);
                  break;

                  // Records classified as Unknown still produce a receipt through the
                  // unknown-receipt converter, so their content is not dropped.
                  case P1ContentType.Unknown:
                    tmp = UnknownReceiptConverter.Convert(rg);
                  break;
															
								default:
									// This throw is caught and logged by the handler below, so an
									// enum value with no case is skipped instead of failing the
									// conversion.
									throw new ArgumentOutOfRangeException();
							}
							}
							catch (Exception e)
							{
								// Any exception from a group converter is logged and drops only
								// that group: the loop moves on to the next group, so one
								// malformed receipt never aborts the whole journal.
								Log.Error(e);
								continue;
							}

							// A converter may return null. Then the group adds nothing, and the
							// header built for it is discarded.
							if (tmp != null)
							{
								// Tax rates are filled in before the header is attached. The order
								// between these two steps does not matter, since the tax step only
								// reads Positions and Taxes.
								SetPositionTaxes(tmp);
								// Overwrites any header the converter set with the group header,
								// including the training and copy flags set inside the switch.
								// This is how those flags reach the receipt.
								tmp.Header = h;
								// Receipts are added in group order, so the journal keeps the
								// order in which the groups come out of the grouping.
								sj.Add(tmp);
							}
						}
					}
				}
			}

			// Returns the journal, which is empty when there were no groups or every group was
			// skipped or failed.
			return sj;
		}

		/// <summary>
		/// Instance overload, because it reports progress through the base class. The model is
		/// interpreted with the date filter before any records are read or grouped.
		/// </summary>
		private StandardJournal Convert(P1P2BasedModel pIXNOVIK, DateFilterDTO pDateFilter)
		{
			var result = new StandardJournal();

			// With no model or no file list, no interpretation or progress reporting happens, and
			// the empty journal created above is returned.
			if (pIXNOVIK != null && pIXNOVIK.Files != null)
			{
				// Interprete runs with the date filter before the records are read, so the record
				// count and the groups below are taken after it has run.
				pIXNOVIK.Interprete(pDateFilter);

				// The record list is used here only for its Count, which sizes the progress range.
				var records = pIXNOVIK.GetAllRecords();

				// Progress is set up with the total record count. It is then reported once at 1
				// before the conversion and ended after it, with no updates per group in between.
				InitMainProcess("Converting IXNOVIK to Standard-journal", records.Count);

				ReportMainProgress(1);
	
				// Convert
				result = Convert(pIXNOVIK);

				// Reached only when the conversion returns normally. An exception from header
				// conversion propagates past this call, so the process is not marked as ended.
				ReportProcessEnded();
			}

			return result;
		}
		/// <summary>
		/// Copies tax rates from the receipt's own tax table into the tax-rate entries of its
		/// positions, matching by TaxID. Example: a position entry with TaxID 2 and Rate 0, on a
		/// receipt whose tax table has ID 2 at Rate 20, ends with Rate 20. If the table has no ID
		/// 2, or lists it at 0, the entry keeps its own rate.
		/// </summary>
		private static void SetPositionTaxes(AReceipt pReceipt)
		{
			// Receipts that are not taxable, such as most report and service receipts, are
			// returned unchanged.
			if (pReceipt is TaxableReceipt)
			{
				var a = pReceipt as TaxableReceipt;

				// A missing position list or tax table means nothing can be matched, so the
				// receipt is left as it is.
				if (a.Positions != null && a.Taxes != null)
				{
					foreach (var p in a.Positions)
					{
						// Positions that carry no tax rates are skipped. Only taxable positions
						// have Taxrates to fill in.
						if (p is ATaxablePosition)
						{
							var b = p as ATaxablePosition;

							if (b.Taxrates != null)
							{
								foreach (var r in b.Taxrates)
								{
									if (r != null)
									{
										var taxID = r.TaxID;

										var tr = a.Taxes.GetRateByID(taxID);

										// Only a found rate above zero overwrites the entry. A
										// missing ID, or a table rate of zero or below, leaves the
										// value the position already had.
										if (tr != null && tr.Rate > 0)
										{
											r.Rate = tr.Rate;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
