/*
 * Exports a cash register's configuration to an Excel workbook by filling a copy of a template
 * chosen for the register's model. Export dispatches on the requested format, and only the Excel
 * path produces a file. ExcelExport prepares the output path, opens the template chosen by model
 * and keyboard type, then runs one writer per worksheet against the shared ExcelPackage. Each
 * writer finds its sheet through the tab-number map and writes from row 1 downward with running
 * row and column counters; the table-shaped sheets end with FormatAsTable. Writer failures are
 * logged and skipped, so a partly filled workbook is still saved, while failures outside the
 * writers, such as a missing template or a failed save, abort the export.
 */
namespace DALNETEC_Core.Service
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Media;
	using Common_Journal.General.Enumerals;
	using MiriRex.DTO.Cashregister;
	using MiriRex.DTO.Configuration;
	using MiriRex.DTO.ConfigurationTypes;
	using MiriRex.DTO.Export;
	using MiriRex.Enum.SoftwareSwitches;
	using MiriRex.Helper;
	using DALNETEC_Core.Service.ServiceContract;
	using OfficeOpenXml;
	using OfficeOpenXml.Style;
	using System.Drawing;
	using Color = System.Drawing.Color;
	
	/// <summary>
	/// The only instance field is the read-only tab map; everything else an export needs lives in
	/// locals, the parameter DTO and the ExcelPackage opened for that call.
	/// </summary>
	public class ECRConfigurationExportService : AService, IECRConfigurationExportService
	{
		/// <summary>
		/// Maps each logical sheet to the index used with Workbook.Worksheets, so the numbers must
		/// match the sheet order of every template returned by GetExportTemplate. The entries are
		/// not listed in index order: DepartmentGroups is 2 and Departments is 3.
		/// WriteKeyboardLayout indexes sheet 1 directly and does not read this map, so changing the
		/// KeyboardLayout entry alone does not move that sheet.
		/// </summary>
		private readonly Dictionary<ExcelTab, int> mTabToTabNumberMapping = new Dictionary<ExcelTab, int>
		{
			{ExcelTab.KeyboardLayout, 1},
			{ExcelTab.Departments, 3},
			{ExcelTab.DepartmentGroups, 2},
			{ExcelTab.Plu, 4},
			{ExcelTab.Clerks, 5},
			{ExcelTab.ClerkSystemConfig, 6},
			{ExcelTab.PluPopUpList, 7},
			{ExcelTab.MakroList, 8},
			{ExcelTab.FunctionList, 9},
			{ExcelTab.System, 10},
			{ExcelTab.HeaderFooter, 11},
		};
		
		/// <summary>
		/// Passes the service name to the AService base constructor; no other setup happens here.
		/// </summary>
		public ECRConfigurationExportService() : base("ECRConfigurationExportService")
		{
			
		}
		
		/// <summary>
		/// Creates the result DTO and sets OutputFile only for the Excel format, where it points to
		/// the saved workbook. Exceptions from the Excel path that ExcelExport does not catch, such
		/// as an unsupported model, a missing template or a failed save, reach the caller
		/// unchanged.
		/// </summary>
		public ECRConfigurationExportResultDTO Export(ECRConfigurationExportParameterDTO pParameter)
		{
			ECRConfigurationExportResultDTO tResult = new ECRConfigurationExportResultDTO();
			
			switch (pParameter.Format)
			{
				case ConfigurationExportFormat.Excel:
					tResult.OutputFile = ExcelExport(pParameter);
					break;
				case ConfigurationExportFormat.Json:
					// Json is a known format value without an implementation, so requesting it
					// throws instead of returning an empty result; GetFormats does not offer it.
					throw new NotImplementedException();
				default:
					// Any other enum value, including a cast integer outside the defined members,
					// is rejected here.
					throw new ArgumentOutOfRangeException();
			}
			
			return tResult;
		}
		
		/// <summary>
		/// Returns a new list on each call with exactly one entry, the Excel format, which is the
		/// only format Export can complete.
		/// </summary>
		public List<ConfigurationExportFormatDTO> GetFormats()
		{
			List<ConfigurationExportFormatDTO> tResult = new List<ConfigurationExportFormatDTO>();
			
			ConfigurationExportFormatDTO tExcelFormat = new ConfigurationExportFormatDTO();
			tExcelFormat.AsEnum = ConfigurationExportFormat.Excel;
			tExcelFormat.Description = "Exportiert die Kassenkonfiguration in Excel";
			tExcelFormat.Name = "Excel-Format";
			
			tResult.Add(tExcelFormat);
			return tResult;
		}
		
		/// <summary>
		/// Looks up the worksheet index for a logical tab. ContainsKey guards the indexer, so an
		/// unmapped tab ends in ArgumentOutOfRangeException instead of KeyNotFoundException.
		/// </summary>
		private int TabToTabNumber(ExcelTab pTab)
		{
			if (mTabToTabNumberMapping.ContainsKey(pTab))
			{
				return mTabToTabNumberMapping[pTab];
			}

			throw new ArgumentOutOfRangeException();
		}
		
		/// <summary>
		/// Runs the whole Excel path: output file, template, one writer per sheet, save. All
		/// writers fill the same in-memory package, and each uses its own sheet index. Each writer
		/// call sits in its own try block, so a failing sheet is logged and the remaining sheets
		/// are still filled. The saved workbook can then hold untouched template content or a
		/// half-written listing on the sheet that failed.
		/// </summary>
		private FileInfo ExcelExport(ECRConfigurationExportParameterDTO pParameter)
		{
			// The output file is prepared before the template is resolved. The target directory is
			// therefore created, and a file with the same name deleted, even when the template
			// lookup or the existence check then throws.
			FileInfo tOutputFile = this.PrepareOutputFile(pParameter);
			FileInfo tTemplateFile = this.GetExportTemplate(pParameter.Register.Model);

			// GetExportTemplate only builds a path. This check turns a template missing on disk
			// into an ArgumentException that carries the full path, and it aborts the export
			// before any sheet is written.
			if (!File.Exists(tTemplateFile.FullName))
			{
				throw new ArgumentException("TemplateFile not found:" + tTemplateFile.FullName);
			}
			
			// The package is opened on the template, and the finished workbook is written with
			// SaveAs to the prepared output file, so the template path is only read from.
			ExcelPackage tExportFile = new ExcelPackage(tTemplateFile);
			
			// The keyboard layout is written first. This writer may also load ECR metadata and
			// store it on the register DTO; only this writer uses that metadata.
			try
			{
				WriteKeyboardLayout(pParameter, tExportFile);
			}
			catch (Exception tEx)
			{
				Log.Error("Error while writing keyBoardlayout to ExcelPackage", tEx);
			}
			
			try
			{
				WriteDepartmentsGroups(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing departmentGroups", tEx);
			}
			
			try
			{
				WriteDepartments(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing departments", tEx);
			}
			
			try
			{
				WritePlu(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing Plu", tEx);
			}
			
			try
			{
				WriteClerks(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing Clerks", tEx);
			}
			
			try
			{
				// Clerk system settings go to their own sheet (tab 6), separate from the clerk
				// table written just before.
				WriteClerkSystemConfiguration(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing Clerks", tEx);
			}
			
			try
			{
				// WritePopUpLists catches failures of its three sub-writers itself. An error in
				// one list type is logged there and does not stop the other two list sheets.
				WritePopUpLists(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing PopUpLists", tEx);
			}
			
			try
			{
				WriteSystemConfiguration(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing SystemConfiguration", tEx);
			}
			
			try
			{
				WriteHeaderFooter(pParameter, tExportFile);
			}			
			catch (Exception tEx)
			{
				Log.Error("Error while writing Header / Footer", tEx);
			}
			
			// Only the save step rethrows after logging. Without a written file there is nothing
			// to return, while writer failures above affect only their own sheet.
			try
			{
				tExportFile.SaveAs(tOutputFile);
			}
			catch (Exception tEx)
			{
				Log.Error("Error while writing file", tEx);
				throw;
			}
			
			return tOutputFile;
		}
		
		/// <summary>
		/// Writes a heading in A1 of the ClerkSystemConfig sheet, then five label/value rows (rows
		/// 2 to 6). The settings object is reached through
		/// Register.Configuration.ClerkConfiguration.ClerkSystemSettings after the heading is
		/// already written. If any link in that chain is null, only the heading remains and
		/// ExcelExport logs the exception.
		/// </summary>
		private void WriteClerkSystemConfiguration(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.ClerkSystemConfig);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			// Section headings follow one convention throughout this class: text in column 1, a
			// solid dark gray fill, and the row counter advances in the statement that sets the
			// color.
			tWs.Cells[tRow, tCol].Value = "ClerkSystemSettings";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			ClerkSystemConfigurationDTO tClerkSystemConfigurationDTO = pParameter.Register.Configuration.ClerkConfiguration.ClerkSystemSettings;
				
			// Label/value idiom: tCol++ writes the label in column 1 and moves to column 2, then
			// tRow++ and tCol-- write the value in column 2 and return to column 1 on the next
			// row. Each pair leaves tCol at 1. A row that drops either half would shift every
			// following cell.
			tWs.Cells[tRow, tCol++].Value = "AutoSignOff";
			tWs.Cells[tRow++, tCol--].Value = tClerkSystemConfigurationDTO.AutoSignOff;
			
			tWs.Cells[tRow, tCol++].Value = "ClerkChangeSetting";
			tWs.Cells[tRow++, tCol--].Value = tClerkSystemConfigurationDTO.ClerkChangeSetting;
			
			tWs.Cells[tRow, tCol++].Value = "ClerkEntryType";
			tWs.Cells[tRow++, tCol--].Value = tClerkSystemConfigurationDTO.ClerkEntryType;	
			
			tWs.Cells[tRow, tCol++].Value = "ClerkSystemActivity";
			tWs.Cells[tRow++, tCol--].Value = tClerkSystemConfigurationDTO.ClerkSystemActivity;
			
			tWs.Cells[tRow, tCol++].Value = "LoginEachTransaction";
			tWs.Cells[tRow++, tCol--].Value = tClerkSystemConfigurationDTO.LoginEachTransaction;
		}
		
		/// <summary>
		/// Fills the HeaderFooter sheet with two numbered lists: a Header heading with each header
		/// line as number and text, then a Footer heading with the footer lines numbered from 1
		/// again. Both lists share one row counter, so the footer block starts directly below the
		/// last header line. With two header lines, those lines occupy rows 2 and 3, Footer is row
		/// 4 and the first footer line is row 5. An empty list produces only its heading.
		/// </summary>
		private void WriteHeaderFooter(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.HeaderFooter);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol].Value = "Header";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
			
			int tHeaderLineCounter = 1;
			foreach (string tHeaderLine in pParameter.Register.Configuration.SystemConfiguration.HeaderLines)
			{
				tWs.Cells[tRow, tCol++].Value = tHeaderLineCounter;
				tWs.Cells[tRow++, tCol--].Value = tHeaderLine;
				tHeaderLineCounter++;				
			}
			
			tWs.Cells[tRow, tCol].Value = "Footer";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
			
			// The header counter is reused for the footer lines and reset here, so footer
			// numbering restarts at 1.
			tHeaderLineCounter = 1;
			foreach (string tFooterLine in pParameter.Register.Configuration.SystemConfiguration.FooterLines)
			{
				tWs.Cells[tRow, tCol++].Value = tHeaderLineCounter;
				tWs.Cells[tRow++, tCol--].Value = tFooterLine;
				tHeaderLineCounter++;				
			}
		}
			
		/// <summary>
		/// Writes the whole system configuration as one long two-column listing on the System
		/// sheet, section after section, using the heading and label/value idioms of
		/// WriteClerkSystemConfiguration. All sections share the running tRow, so inserting or
		/// removing a row moves every section below it; no cell position is fixed. Sub-objects such
		/// as TrackingOptions, NumberHandlingSettings or ReceiptPrintOptions are dereferenced
		/// without null checks. A null one stops the sheet at that point, and ExcelExport logs the
		/// exception.
		/// </summary>
		private void WriteSystemConfiguration(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.System);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			ECRSystemConfigurationDTO tSystemConfiguration = pParameter.Register.Configuration.SystemConfiguration;
			
			tWs.Cells[tRow, tCol].Value = "System";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
			
			// Labels are a mix of German text and English property names. They are display text
			// only, and nothing in this class reads them back.
			tWs.Cells[tRow, tCol++].Value = "Journaldruck";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.JournalActivity;
			
			tWs.Cells[tRow, tCol++].Value = "Kuchendrucker";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.KitchenPrinterActivity;

			
			tWs.Cells[tRow, tCol++].Value = "Sprache";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.Language;
			
			tWs.Cells[tRow, tCol++].Value = "Zeilenabstand";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.LineDistanceMode;
			
			tWs.Cells[tRow, tCol++].Value = "Speicheraufteilung";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.MemorySharing;
			
			tWs.Cells[tRow, tCol++].Value = "MultipleReceiptActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.MultipleReceiptActivity;
			
			tWs.Cells[tRow, tCol++].Value = "Kein-Verkauf-Druck";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NoSalePrint;
			
			tWs.Cells[tRow, tCol++].Value = "Lade öffnen bei leerverkauf";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.OpenOnNoSale;
			
			tWs.Cells[tRow, tCol++].Value = "PaymentMediaCounterOnZReportPrint";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.PaymentMediaCounterOnZReportPrint;
			
			tWs.Cells[tRow, tCol++].Value = "PowerSaveMode";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.PowerSaveMode;
			
			tWs.Cells[tRow, tCol++].Value = "PrinterFontSize";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.PrinterFontSize;
			
			tWs.Cells[tRow, tCol++].Value = "RefundTotalOnZReport";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.RefundTotalOnZReport;
			
			tWs.Cells[tRow, tCol++].Value = "Kassennummer";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.RegisterNumber;
			
			tWs.Cells[tRow, tCol++].Value = "TaxAmountSplitPerRatePrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxAmountSplitPerRatePrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TaxCalculationMode";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxCalculationMode;
			
			tWs.Cells[tRow, tCol++].Value = "TaxDetailsPrintPosition";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxDetailsPrintPosition;
			
			tWs.Cells[tRow, tCol++].Value = "TaxSymbolOfRideHandSideOfAmount";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxSymbolOfRideHandSideOfAmount;
			
			tWs.Cells[tRow, tCol++].Value = "TaxableAmountOutOfTaxSplitPerRatePrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxableAmountOutOfTaxSplitPerRatePrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TaxableAmountSplitPerRatePrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TaxableAmountSplitPerRatePrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TimePrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TimePrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TotalTaxAmountPrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TotalTaxAmountPrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TotalTaxableAmountOutOfTaxPrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TotalTaxableAmountOutOfTaxPrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "TotalTaxableAmountPrintActivity";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.TotalTaxableAmountPrintActivity;
			
			tWs.Cells[tRow, tCol++].Value = "VoidTotalOnZReport";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.VoidTotalOnZReport;
			
			tWs.Cells[tRow, tCol++].Value = "WarningBeepFullElectronicJournalAtEnd";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.WarningBeepFullElectronicJournalAtEnd;

			tWs.Cells[tRow, tCol++].Value = "WarningBeepFullElectronicJournalAtStart";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.WarningBeepFullElectronicJournalAtStart;

			tWs.Cells[tRow, tCol++].Value = "XzReportHeaderPrint";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.XzReportHeaderPrint;
			
			tWs.Cells[tRow, tCol++].Value = "ZCounterPrint";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.ZCounterPrint;
			
			tWs.Cells[tRow, tCol++].Value = "ZeroPriceRegistration";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.ZeroPriceRegistration;
			
			tWs.Cells[tRow, tCol++].Value = "ZeroSkipOnZ1Z2Report";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.ZeroSkipOnZ1Z2Report;
			
			tWs.Cells[tRow, tCol].Value = "Z-Kombi-Berichte";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			// Each Z combination setting becomes one row: its combination number in column 1 and
			// the five report fields joined with ", " into one string in column 2. Fields holding
			// 1, 2, 3, 0 and 0 give the text "1, 2, 3, 0, 0".
			foreach (ZReportCombinationSettingDTO tCombi in tSystemConfiguration.ZReportCombinationSetting)
			{
				tWs.Cells[tRow, tCol++].Value = tCombi.CombinationReportNumber;
				tWs.Cells[tRow++, tCol--].Value = tCombi.Report1 + ", " + tCombi.Report2 + ", " + tCombi.Report3 + ", " + tCombi.Report4 + ", " + tCombi.Report5;

			}

			tWs.Cells[tRow, tCol].Value = "Trackingoptions";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			// Tracking options follow as plain label/value rows, all read from the single
			// TrackingOptionsDTO taken here.
			TrackingOptionsDTO tTrackingOptions = tSystemConfiguration.TrackingOptions;

			tWs.Cells[tRow, tCol++].Value = "Exclusive";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.Exclusive;

			tWs.Cells[tRow, tCol++].Value = "GuestNumberCompulsory";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.GuestNumberCompulsory;
			
			tWs.Cells[tRow, tCol++].Value = "InvoiceFormat";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.InvoiceFormat;

			tWs.Cells[tRow, tCol++].Value = "InvoicePrint";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.InvoicePrint;
			
			tWs.Cells[tRow, tCol++].Value = "InvoiceTiming";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.InvoiceTiming;
			
			tWs.Cells[tRow, tCol++].Value = "NbReceiptPrint";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.NbReceiptPrint;
			
			tWs.Cells[tRow, tCol++].Value = "PayChange";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.PayChange;
			
			tWs.Cells[tRow, tCol++].Value = "SecondTableCompulsory";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.SecondTableCompulsory;
			
			tWs.Cells[tRow, tCol++].Value = "TableAutoInc";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.TableAutoInc;
			
			tWs.Cells[tRow, tCol++].Value = "TableNumberCompulsory";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.TableNumberCompulsory;
			
			tWs.Cells[tRow, tCol++].Value = "TableNumberResetAfterZ";
			tWs.Cells[tRow++, tCol--].Value = tTrackingOptions.TableNumberResetAfterZ;
			
			tWs.Cells[tRow, tCol].Value = "Texte";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			// One row per caption, with the caption type in column 1 and its text in column 2. The
			// row count follows the Captions list, so an empty list yields only the Texte heading.
			foreach (ECRCaptionDTO tCaption in tSystemConfiguration.TextConfiguration.Captions)
			{
				tWs.Cells[tRow, tCol++].Value = tCaption.Type;
				tWs.Cells[tRow++, tCol--].Value = tCaption.Caption;
			}
			
			tWs.Cells[tRow, tCol].Value = "Steuerraten";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			// Tax rates are listed as TaxID and RateAsDouble, so column 2 holds the numeric rate
			// as a double and not any formatted text.
			foreach (TaxRateDTO tTaxRate in tSystemConfiguration.TaxRates)
			{
				tWs.Cells[tRow, tCol++].Value = tTaxRate.TaxID;
				tWs.Cells[tRow++, tCol--].Value = tTaxRate.RateAsDouble;
			}
			
			tWs.Cells[tRow, tCol].Value = "InvoicePrintOptions";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
			{// InvoicePrintOptionsDTO
			
				// The surrounding braces only scope this local. The block first writes an extra,
				// unfilled caption row below the dark gray heading, so this section has two title
				// rows before its values.
				InvoicePrintOptionsDTO tInvoicePrintOptions = tSystemConfiguration.InvoicePrintOptions;
				tWs.Cells[tRow++, tCol].Value = "Invoice Print options";

				tWs.Cells[tRow, tCol++].Value = "Bedienername";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.ClerkName;
				
				tWs.Cells[tRow, tCol++].Value = "Datum";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.Date;
				
				tWs.Cells[tRow, tCol++].Value = "Warengruppenname";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.DepartmentGroupName;
				
				tWs.Cells[tRow, tCol++].Value = "DepartmentGroupNameOnProforma";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.DepartmentGroupNameOnProforma;
				
				tWs.Cells[tRow, tCol++].Value = "Unteres Klischee";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.Footer;
				
				tWs.Cells[tRow, tCol++].Value = "Graphisches unteres Klischee";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.GraphicalFooter;
				
				tWs.Cells[tRow, tCol++].Value = "Graphisches oberes Klischee";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.GraphicalHeader;
				
				tWs.Cells[tRow, tCol++].Value = "Gastnummer";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.GuestNumber;
				
				tWs.Cells[tRow, tCol++].Value = "Oberes Klischee";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.Header;
				
				tWs.Cells[tRow, tCol++].Value = "Postenanzahl";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.ItemCount;
				
				tWs.Cells[tRow, tCol++].Value = "Angebot";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.Offert;
				
				tWs.Cells[tRow, tCol++].Value = "Artikelnummer";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.PluNumber;
				
				tWs.Cells[tRow, tCol++].Value = "Bonnummer";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.ReceiptNumber;
				
				tWs.Cells[tRow, tCol++].Value = "Kassennummer";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.RegisterNumber;
				
				tWs.Cells[tRow, tCol++].Value = "Außerhaus Nachricht";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.TakeOutMessage;
				
				tWs.Cells[tRow, tCol++].Value = "Steuerdruck";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.TaxPrint;
				
				tWs.Cells[tRow, tCol++].Value = "Steuerdruckposition";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.TaxPrintPosition;
				
				tWs.Cells[tRow, tCol++].Value = "Steuersysmbol";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.TaxSymbol;
				
				tWs.Cells[tRow, tCol++].Value = "Zeit";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.Time;
				
				tWs.Cells[tRow, tCol++].Value = "Einheitenpreis";
				tWs.Cells[tRow++, tCol--].Value = tInvoicePrintOptions.UnitPrice;
			}
				
			// The ns key settings are read from NsKeySettingDTO, with one row per property.
			tWs.Cells[tRow, tCol].Value = "ns keysettings";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			tWs.Cells[tRow, tCol++].Value = "autom. Bonnummern zähler";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.ConsNumberUpdate;
			
			tWs.Cells[tRow, tCol++].Value = "Drucker";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.Drawer;
			
			tWs.Cells[tRow, tCol++].Value = "speicherung elektr. journal";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.EjStore;
			
			tWs.Cells[tRow, tCol++].Value = "NonAdressNumberAllow";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.NonAdressNumberAllow;
			
			tWs.Cells[tRow, tCol++].Value = "nsKey";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.NsKey;
			
			tWs.Cells[tRow, tCol++].Value = "Bon";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NsKeySettingDTO.Receipt;
			
			// This value is read from the system configuration itself, not from NsKeySettingDTO,
			// but it is listed under the ns keysettings heading.
			tWs.Cells[tRow, tCol++].Value = "SubtotalWhenSubtotalPressed";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.SubtotalWhenSubtotalPressed;
			
			tWs.Cells[tRow, tCol].Value = "numberhandling";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			tWs.Cells[tRow, tCol++].Value = "Trennzeichen";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.AmountDevisionSymbol;
			
			tWs.Cells[tRow, tCol++].Value = "Währungszeichen";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.CurrencySymbol;
			
			tWs.Cells[tRow, tCol++].Value = "Dez. Punkt Position";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.DecimalPointPosition;
			
			tWs.Cells[tRow, tCol++].Value = "Dez. Punkt Symbol";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.DecimalPointSymbol;
			
			tWs.Cells[tRow, tCol++].Value = "Europäischer Rundungseffekt";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.EuropeanRoundingEffect;

			tWs.Cells[tRow, tCol++].Value = "FractionRoundingMode";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.FractionRoundingMode;
			
			tWs.Cells[tRow, tCol++].Value = "Multiplikationssymbol";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.MultiplicationSymbol;
			
			tWs.Cells[tRow, tCol++].Value = "Einheitenpreissymbol";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.NumberHandlingSettings.UnitPriceSymbol;

			tWs.Cells[tRow, tCol].Value = "Orderbon";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

			tWs.Cells[tRow, tCol++].Value = "Bonnummer";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.OrderReceiptPrintOptions.ConsNumber;
			
			tWs.Cells[tRow, tCol++].Value = "Klischee oben";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.OrderReceiptPrintOptions.HeaderPrint;
			
			tWs.Cells[tRow, tCol++].Value = "Artikeltrenner";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.OrderReceiptPrintOptions.PluSeperator;
			
			tWs.Cells[tRow, tCol++].Value = "Preis je einheit";
			tWs.Cells[tRow++, tCol--].Value = tSystemConfiguration.OrderReceiptPrintOptions.UnitPrice;
			
			// Payment media settings use three columns instead of two: the media type in column 1,
			// the setting name in column 2 and its value in column 3.
			tWs.Cells[tRow, tCol].Value = "Bezahlarten";
			tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
			{
				List<PaymentMediaKeySettingDTO> tPaymentMediaKeySettings = tSystemConfiguration.PaymentMediaKeySettings;
				foreach (PaymentMediaKeySettingDTO tPaymentMediaKeySetting in tPaymentMediaKeySettings)
				{
					// For each setting, tCol++ twice moves from column 1 to 3 while writing type
					// and label; tRow++ with tCol-- writes the value and steps back to 2, and the
					// trailing tCol-- returns to 1. Each payment medium writes ten rows, each
					// repeating the type, so two media produce twenty rows.
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "AmtTendRequire";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.AmtTendRequire;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "Drucker";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.Drawer;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "HALO";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.Halo;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "LALO";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.Lalo;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "Name";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.Name;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "NonAddNumberRequire";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.NonAddNumberRequire;
					tCol--;
					
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "OverTender";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.OverTender;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "PaymentTransfer";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.PaymentTransfer;
					tCol--;
					
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "ShortTender";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.ShortTender;
					tCol--;
	
					tWs.Cells[tRow, tCol++].Value = tPaymentMediaKeySetting.Type;
					tWs.Cells[tRow, tCol++].Value = "SubtotalRequire";
					tWs.Cells[tRow++, tCol--].Value = tPaymentMediaKeySetting.SubtotalRequire;
					tCol--;
				}

				// Although indented inside the payment block, the remaining sections continue on
				// the same sheet at the current row and column 1; the nested braces only limit
				// variable scope.
				tWs.Cells[tRow, tCol].Value = "Bondruckoptionen";
				tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
				tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
				{ // ReceiptPrintOptions

					// Receipt print options repeat several labels of the invoice block above, such
					// as Bedienername, Datum and Kassennummer, so identical labels appear more
					// than once in column 1. Only the section heading above tells them apart.
					ReceiptPrintOptionsDTO tReceiptPrintOptions = tSystemConfiguration.ReceiptPrintOptions;
					tWs.Cells[tRow, tCol++].Value = "Bedienername";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.ClerkName;

					tWs.Cells[tRow, tCol++].Value = "Datum";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.Date;

					tWs.Cells[tRow, tCol++].Value = "Departmentgruppe";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.DepartmentGroupName;

					tWs.Cells[tRow, tCol++].Value = "Extra Rechnung";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.ExtraInvoice;
					
					tWs.Cells[tRow, tCol++].Value = "Footer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.Footer;
					
					tWs.Cells[tRow, tCol++].Value = "Gr. Footer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.GraphicalFooter;
					
					tWs.Cells[tRow, tCol++].Value = "Gr. Header";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.GraphicalHeader;
					
					tWs.Cells[tRow, tCol++].Value = "Header";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.Header;
					
					tWs.Cells[tRow, tCol++].Value = "Header auf Ticket";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.HeaderOnTicket;
					
					tWs.Cells[tRow, tCol++].Value = "Artikelanzahl";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.ItemCount;

					tWs.Cells[tRow, tCol++].Value = "Offert";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.Offert;

					tWs.Cells[tRow, tCol++].Value = "Artikelnummer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.PluNumber;
					
					tWs.Cells[tRow, tCol++].Value = "Artikelpreis";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.PluPrice;
					
					tWs.Cells[tRow, tCol++].Value = "Bonnummer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.ReceiptNumber;
					
					tWs.Cells[tRow, tCol++].Value = "Kassennummer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.RegisterNumber;
					
					tWs.Cells[tRow, tCol++].Value = "Tisch nummer auf Ticket";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.TableNumberOnTicket;
					
					tWs.Cells[tRow, tCol++].Value = "TakeOutMessage";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.TakeOutMessage;
					
					tWs.Cells[tRow, tCol++].Value = "TaxPrint";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.TaxPrint;
					
					tWs.Cells[tRow, tCol++].Value = "TaxPrintPosition";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.TaxPrintPosition;
					
					tWs.Cells[tRow, tCol++].Value = "TaxSymbol";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.TaxSymbol;
					
					tWs.Cells[tRow, tCol++].Value = "Zeit";
					tWs.Cells[tRow++, tCol--].Value = tReceiptPrintOptions.Time;
				}
				
				tWs.Cells[tRow, tCol].Value = "Bonstil-Optionen";
				tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
				tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
				{
					ReceiptStyleOptionsDTO tReceiptStyleOptions = tSystemConfiguration.ReceiptStyleOptions;
					
					tWs.Cells[tRow, tCol++].Value = "AllVoid";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.AllVoid;
					
					tWs.Cells[tRow, tCol++].Value = "ChangeAmount";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.ChangeAmount;
					
					tWs.Cells[tRow, tCol++].Value = "Gastnummer";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.GuestNumber;
					
					tWs.Cells[tRow, tCol++].Value = "Invoice";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.Invoice;
					
					tWs.Cells[tRow, tCol++].Value = "InvoicePrint";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.InvoicePrint;
					
					tWs.Cells[tRow, tCol++].Value = "NewBalance";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.NewBalance;
					
					tWs.Cells[tRow, tCol++].Value = "OldBalance";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.OldBalance;
					
					tWs.Cells[tRow, tCol++].Value = "OrderReceipt";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.OrderReceipt;
					
					tWs.Cells[tRow, tCol++].Value = "PayMedia";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.PayMedia;
					
					tWs.Cells[tRow, tCol++].Value = "Proforma";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.Proforma;
					
					tWs.Cells[tRow, tCol++].Value = "Receipt";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.Receipt;
					
					tWs.Cells[tRow, tCol++].Value = "SalesTotal";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.SalesTotal;
					
					tWs.Cells[tRow, tCol++].Value = "TableChange";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.TableChange;
					
					tWs.Cells[tRow, tCol++].Value = "TableGather";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.TableGather;
					
					tWs.Cells[tRow, tCol++].Value = "TableInvoice";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.TableInvoice;
					
					tWs.Cells[tRow, tCol++].Value = "TableNumber";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.TableNumber;
					
					tWs.Cells[tRow, tCol++].Value = "TableSeperate";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.TableSeperate;
					
					tWs.Cells[tRow, tCol++].Value = "Ticket";
					tWs.Cells[tRow++, tCol--].Value = tReceiptStyleOptions.Ticket;
				}
				
				tWs.Cells[tRow, tCol].Value = "Berichtsoptionen";
				tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
				tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
				{
					// AllClerkGranTotalOutput and AllClerkGrandTotalOutput are exported as
					// separate rows because the DTO exposes both properties.
					ReportOptionsDTO tReportOptions = tSystemConfiguration.ReportOptions;
					
					tWs.Cells[tRow, tCol++].Value = "AllClerkGranTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllClerkGranTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllClerkOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllClerkOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllClerkGrandTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllClerkGrandTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllDepartmentGranTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllDepartmentGranTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllDepartmentOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllDepartmentOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllPluGranTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllPluGranTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllPluOuput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllPluOuput;
					
					tWs.Cells[tRow, tCol++].Value = "AllTrainingClerkGranTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllTrainingClerkGranTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "AllTrainingClerkOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.AllTrainingClerkOutput;
					
					tWs.Cells[tRow, tCol++].Value = "ClerkSelfInvoice";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.ClerkSelfInvoice;
					
					tWs.Cells[tRow, tCol++].Value = "ElectronicJournalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.ElectronicJournalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "FinancialGranTotalOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.FinancialGranTotalOutput;
					
					tWs.Cells[tRow, tCol++].Value = "FinancialOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.FinancialOutput;
					
					tWs.Cells[tRow, tCol++].Value = "FinancialReportBOnTable";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.FinancialReportBOnTable;
					
					tWs.Cells[tRow, tCol++].Value = "HourlyOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.HourlyOutput;
					
					tWs.Cells[tRow, tCol++].Value = "OpenTableOutput";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.OpenTableOutput;
					
					tWs.Cells[tRow, tCol++].Value = "PrintStyle";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.PrintStyle;
					
					tWs.Cells[tRow, tCol++].Value = "UrgentPlu";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.UrgentPlu;
					
					tWs.Cells[tRow, tCol++].Value = "ZeroSkip";
					tWs.Cells[tRow++, tCol--].Value = tReportOptions.ZeroSkip;
				}
				
				tWs.Cells[tRow, tCol].Value = "Sicherheitseinstellungen";
				tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
				tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
				{
					SystemSecurityOptionsDTO tSystemSecurityOptions = tSystemConfiguration.SystemSecurityOptions;

					tWs.Cells[tRow, tCol++].Value = "CalculationModePassword";
					tWs.Cells[tRow++, tCol--].Value = tSystemSecurityOptions.CalculationModePassword;
					
					tWs.Cells[tRow, tCol++].Value = "ProgrammModePassword";
					tWs.Cells[tRow++, tCol--].Value = tSystemSecurityOptions.ProgrammModePassword;
					
					tWs.Cells[tRow, tCol++].Value = "TrainingModePassword";
					tWs.Cells[tRow++, tCol--].Value = tSystemSecurityOptions.TrainingModePassword;
					
					tWs.Cells[tRow, tCol++].Value = "ZModePassword";
					tWs.Cells[tRow++, tCol--].Value = tSystemSecurityOptions.ZModePassword;
				}
				
				tWs.Cells[tRow, tCol].Value = "Tara";
				tWs.Cells[tRow, tCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
				tWs.Cells[tRow++, tCol].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
				{
					// Tare keys get a running number from 1 in column 1 and their weight in column
					// 2. The number is the position in the list, not an identifier from the DTO.
					List<TareKeySettingDTO> tTareKeySettings = tSystemConfiguration.TareKeySettings;

					int tTaraCounter = 1;
					foreach (TareKeySettingDTO tTareKeySetting in tTareKeySettings)
					{
						tWs.Cells[tRow, tCol++].Value = tTaraCounter;
						tWs.Cells[tRow++, tCol--].Value = tTareKeySetting.Weight;
						tTaraCounter++;
					}
				}
			}
		}

		/// <summary>
		/// Groups the three list sheets (PLU pop-up lists, macros, function pop-up lists) and gives
		/// each its own try block, so a failure in one is logged and the other two sheets are still
		/// written.
		/// </summary>
		private void WritePopUpLists(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			try
			{
				WritePopUpPluLists(pParameter, pPackage);
			}
			catch (Exception tEx)
			{
				Log.Error("Error while writing PopUpPluLists", tEx);
			}
			
			try
			{
				WriteMacroLists(pParameter, pPackage);
			}
			catch (Exception tEx)
			{
				Log.Error("Error while writing MacroLists", tEx);
			}
			
			try
			{
				WriteFunctionLists(pParameter, pPackage);	
			}
			catch (Exception tEx)
			{
				Log.Error("Error while writing PopUpPluLists", tEx);
			}
		}
		
		/// <summary>
		/// Writes one row per PLU of every pop-up list: list number, 1-based position within the
		/// list, PLU id and name, below a header row. Lists without PLUs are skipped. The row
		/// counter runs across lists while the item number restarts for each list. For example,
		/// list 1 with two PLUs fills rows 2 and 3 as items 1 and 2, and a following list 2 with
		/// one PLU fills row 4 as item 1. This sheet gets no table formatting.
		/// </summary>
		private void WritePopUpPluLists(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.PluPopUpList);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			// The header row is always written, even when no list produces a data row.
			tWs.Cells[tRow, tCol++].Value = "List#";
			tWs.Cells[tRow, tCol++].Value = "Item#";
			tWs.Cells[tRow, tCol++].Value = "Plu#";
			tWs.Cells[tRow, tCol++].Value = "Plu Name";
			
			tRow++;
			foreach (PopUpPluListDTO tPopUpList in pParameter.Register.Configuration.PopUpAndMacroListConfiguration.PopUpPluLists)
			{
				// Null and empty PLU collections are treated alike and produce no rows, not even a
				// placeholder for the list.
				if (tPopUpList.Plus == null || tPopUpList.Plus.Count < 1)
				{
					continue;
				}

				int tItemNumber = 1;
				foreach (PluDTO tPlu in tPopUpList.Plus)
				{
					// The column is reset for each row because the previous row leaves tCol past
					// the last column.
					tCol = 1;
					tWs.Cells[tRow, tCol++].Value = tPopUpList.ListNumber;
					tWs.Cells[tRow, tCol++].Value = tItemNumber;
					tWs.Cells[tRow, tCol++].Value = tPlu.PluID;
					tWs.Cells[tRow, tCol++].Value = tPlu.Name;

					tItemNumber++;
					tRow++;
				}
			}
		}

		/// <summary>
		/// Uses the same layout as WritePopUpPluLists, with three columns: list number, position
		/// within the list and function name from the function pop-up lists. Null or empty function
		/// lists are skipped.
		/// </summary>
		private void WriteFunctionLists(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.FunctionList);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			

			tWs.Cells[tRow, tCol++].Value = "List#";
			tWs.Cells[tRow, tCol++].Value = "Item#";
			tWs.Cells[tRow, tCol++].Value = "FunktionsName";
			
			tRow++;
			foreach (PopUpFunctionListDTO tPopUpList in pParameter.Register.Configuration.PopUpAndMacroListConfiguration.PopUpFunctionLists)
			{
				if (tPopUpList.Functions == null || tPopUpList.Functions.Count < 1)
				{
					continue;
				}

				int tItemNumber = 1;
				foreach (FunctionDTO tFunction in tPopUpList.Functions)
				{
					tCol = 1;
					tWs.Cells[tRow, tCol++].Value = tPopUpList.ListNumber;
					tWs.Cells[tRow, tCol++].Value = tItemNumber;
					tWs.Cells[tRow, tCol++].Value = tFunction.FunctionName;
					tItemNumber++;
					tRow++;
				}
			}
		}
		
		/// <summary>
		/// Writes macros to the MakroList sheet in the same three-column layout as the function
		/// lists. Each macro counts as one list identified by its ListNumber, and its functions are
		/// numbered from 1.
		/// </summary>
		private void WriteMacroLists(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.MakroList);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol++].Value = "List#";
			tWs.Cells[tRow, tCol++].Value = "Item#";
			tWs.Cells[tRow, tCol++].Value = "FunktionsName";
			
			tRow++;
			foreach (MacroDTO tMacroList in pParameter.Register.Configuration.PopUpAndMacroListConfiguration.Macros)
			{
				if (tMacroList.Functions == null || tMacroList.Functions.Count < 1)
				{
					continue;
				}

				int tItemNumber = 1;
				foreach (FunctionDTO tFunction in tMacroList.Functions)
				{
					tCol = 1;
					tWs.Cells[tRow, tCol++].Value = tMacroList.ListNumber;
					tWs.Cells[tRow, tCol++].Value = tItemNumber;
					tWs.Cells[tRow, tCol++].Value = tFunction.FunctionName;
					tItemNumber++;
					tRow++;
				}
			}
		}

		/// <summary>
		/// Writes the clerk table: a 19-column header row, one row per clerk in the same column
		/// order, then FormatAsTable over the filled area. Header and value order must stay in step
		/// because columns match only by position; the Passwort column receives the clerk's Pin
		/// property.
		/// </summary>
		private void WriteClerks(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.Clerks);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol++].Value = "#";
			tWs.Cells[tRow, tCol++].Value = "Name";
			tWs.Cells[tRow, tCol++].Value = "Passwort";
			tWs.Cells[tRow, tCol++].Value = "Typ 1";
			tWs.Cells[tRow, tCol++].Value = "Typ 2";
			tWs.Cells[tRow, tCol++].Value = "Condition Clear";
			tWs.Cells[tRow, tCol++].Value = "Halo";
			tWs.Cells[tRow, tCol++].Value = "Lalo";
			tWs.Cells[tRow, tCol++].Value = "Negativeintrag";
			tWs.Cells[tRow, tCol++].Value = "Negativ Total";
			tWs.Cells[tRow, tCol++].Value = "Rabatt (%1)";
			tWs.Cells[tRow, tCol++].Value = "Rabatt (%2)";
			tWs.Cells[tRow, tCol++].Value = "Rabatt (Fest 1)";
			tWs.Cells[tRow, tCol++].Value = "Rabatt (Fest 2)";
			tWs.Cells[tRow, tCol++].Value = "Auszahlung";
			tWs.Cells[tRow, tCol++].Value = "Provisionssatz";
			tWs.Cells[tRow, tCol++].Value = "Rücknahmen";
			tWs.Cells[tRow, tCol++].Value = "Storno";
			// The last header cell is written without tCol++, so tCol ends at 19, the last column,
			// and the data loop ends the same way. That is why FormatAsTable below gets tCol
			// unchanged, unlike the PLU and department writers.
			tWs.Cells[tRow++, tCol].Value = "Alle Storno";
			
			foreach (ClerkDTO	 tClerk in pParameter.Register.Configuration.ClerkConfiguration.Clerks)
			{
				tCol = 1;
				tWs.Cells[tRow, tCol++].Value = tClerk.ClerkID;
				tWs.Cells[tRow, tCol++].Value = tClerk.Name;
				tWs.Cells[tRow, tCol++].Value = tClerk.Pin;
				tWs.Cells[tRow, tCol++].Value = tClerk.ClerkType;
				tWs.Cells[tRow, tCol++].Value = tClerk.ClerkType2;
				tWs.Cells[tRow, tCol++].Value = tClerk.ConditionClear;
				tWs.Cells[tRow, tCol++].Value = tClerk.Halo;
				tWs.Cells[tRow, tCol++].Value = tClerk.Lalo;
				tWs.Cells[tRow, tCol++].Value = tClerk.NegativeEntry;
				tWs.Cells[tRow, tCol++].Value = tClerk.NegativeTotal;
				tWs.Cells[tRow, tCol++].Value = tClerk.PercentOne;
				tWs.Cells[tRow, tCol++].Value = tClerk.PercentTwo;
				tWs.Cells[tRow, tCol++].Value = tClerk.PlusMinusOne;
				tWs.Cells[tRow, tCol++].Value = tClerk.PlusMinusTwo;
				tWs.Cells[tRow, tCol++].Value = tClerk.Po;
				tWs.Cells[tRow, tCol++].Value = tClerk.Rate;
				tWs.Cells[tRow, tCol++].Value = tClerk.Return;
				tWs.Cells[tRow, tCol++].Value = tClerk.Void;
				tWs.Cells[tRow, tCol].Value = tClerk.AllVoid;
				tRow++;
			}
			// After the loop, tRow is one past the last data row, so tRow - 1 is the last row to
			// format. With no clerks it is 1, and only the header is formatted.
			FormatAsTable(tCol, tRow = tRow-1, tWs); // Formatiert als Tabelle
		}
		
		/// <summary>
		/// Writes the PLU table with 27 columns, one row per PLU from PLUConfiguration.Plus, then
		/// formats it. Header order and value order must stay in step because the columns match
		/// only by position.
		/// </summary>
		private void WritePlu(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.Plu);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol++].Value = "#";
			tWs.Cells[tRow, tCol++].Value = "WGR#";
			tWs.Cells[tRow, tCol++].Value = "Name";
			tWs.Cells[tRow, tCol++].Value = "Preis 1";
			tWs.Cells[tRow, tCol++].Value = "Preis 2";
			tWs.Cells[tRow, tCol++].Value = "Preis 3";
			tWs.Cells[tRow, tCol++].Value = "Lalo";
			tWs.Cells[tRow, tCol++].Value = "Halo";
			tWs.Cells[tRow, tCol++].Value = "Positiv / Negativ";
			tWs.Cells[tRow, tCol++].Value = "Waage";
			tWs.Cells[tRow, tCol++].Value = "Steuersatz";
			tWs.Cells[tRow, tCol++].Value = "Steuersatz außer Haus";
			tWs.Cells[tRow, tCol++].Value = "Tarapflicht";
			tWs.Cells[tRow, tCol++].Value = "Tara-Tischnummer";
			tWs.Cells[tRow, tCol++].Value = "Gewichtseinheit";
			tWs.Cells[tRow, tCol++].Value = "Kochanweisung 1";
			tWs.Cells[tRow, tCol++].Value = "Kochanweisung 2";
			tWs.Cells[tRow, tCol++].Value = "Plutyp";
			tWs.Cells[tRow, tCol++].Value = "Bestellbon";
			tWs.Cells[tRow, tCol++].Value = "Bestellanzahl";
			tWs.Cells[tRow, tCol++].Value = "Offen / Festpreis";
			tWs.Cells[tRow, tCol++].Value = "Link Plu 1";
			tWs.Cells[tRow, tCol++].Value = "Link Plu 2";
			tWs.Cells[tRow, tCol++].Value = "Link Plu 3";
			tWs.Cells[tRow, tCol++].Value = "Bedienerbericht";
			tWs.Cells[tRow, tCol++].Value = "Ausgabeort";
			// This last header cell also increments tCol, leaving it at 28, one past the last
			// column. The data rows end the same way, so FormatAsTable below receives tCol - 1 =
			// 27.
			tWs.Cells[tRow++, tCol++].Value = "Beilage";
			
			foreach (PluDTO tPlu in pParameter.Register.Configuration.PLUConfiguration.Plus)
			{
				tCol = 1;
				tWs.Cells[tRow, tCol++].Value = tPlu.PluID;
				tWs.Cells[tRow, tCol++].Value = tPlu.DepartmentID;
				tWs.Cells[tRow, tCol++].Value = tPlu.Name;
				tWs.Cells[tRow, tCol++].Value = tPlu.Price;
				tWs.Cells[tRow, tCol++].Value = tPlu.Price2;
				tWs.Cells[tRow, tCol++].Value = tPlu.Price3;
				tWs.Cells[tRow, tCol++].Value = tPlu.Lalo;
				tWs.Cells[tRow, tCol++].Value = tPlu.Halo;
				tWs.Cells[tRow, tCol++].Value = tPlu.PositiveNegative;
				tWs.Cells[tRow, tCol++].Value = tPlu.Scale;
				tWs.Cells[tRow, tCol++].Value = tPlu.TaxRate;
				tWs.Cells[tRow, tCol++].Value = tPlu.TakeOutTax;
				tWs.Cells[tRow, tCol++].Value = tPlu.Tare2Compulsory;
				tWs.Cells[tRow, tCol++].Value = tPlu.TareTableNumber;
				tWs.Cells[tRow, tCol++].Value = tPlu.UnitWeight;
				tWs.Cells[tRow, tCol++].Value = tPlu.PreparationOneGroupID;
				tWs.Cells[tRow, tCol++].Value = tPlu.PreparationTwoGroupID;
				tWs.Cells[tRow, tCol++].Value = tPlu.PLUType;
				tWs.Cells[tRow, tCol++].Value = tPlu.OrderRec;
				tWs.Cells[tRow, tCol++].Value = tPlu.OrderCount;
				tWs.Cells[tRow, tCol++].Value = tPlu.OpenPreset;
				tWs.Cells[tRow, tCol++].Value = tPlu.LinkPluNumber1;
				tWs.Cells[tRow, tCol++].Value = tPlu.LinkPluNumber2;
				tWs.Cells[tRow, tCol++].Value = tPlu.LinkPluNumber3;
				tWs.Cells[tRow, tCol++].Value = tPlu.IsClerkReportPlu;
				tWs.Cells[tRow, tCol++].Value = tPlu.BonOutputLocation;
				tWs.Cells[tRow, tCol++].Value = tPlu.CondimentGroupID;
				tRow++;
			}
			FormatAsTable(tCol = tCol - 1, tRow = tRow - 1, tWs); // Formatiert als Tabelle
		}
		
		/// <summary>
		/// Writes the department table with ten columns and formats it as a table. The last column
		/// is labeled Umsatzneutral and filled from the Hash property.
		/// </summary>
		private void WriteDepartments(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.Departments);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol++].Value = "#";
			tWs.Cells[tRow, tCol++].Value = "Name";
			tWs.Cells[tRow, tCol++].Value = "Preis";
			tWs.Cells[tRow, tCol++].Value = "Lalo";
			tWs.Cells[tRow, tCol++].Value = "Halo";
			tWs.Cells[tRow, tCol++].Value = "Normal / Single";
			tWs.Cells[tRow, tCol++].Value = "Positiv / Negativ";
			tWs.Cells[tRow, tCol++].Value = "Steuersatz";
			tWs.Cells[tRow, tCol++].Value = "Steuersatz außer Haus";
			tWs.Cells[tRow++, tCol++].Value = "Umsatzneutral";

			foreach (DepartmentDTO tDepartment in pParameter.Register.Configuration.DepartmentConfiguration.Departments)
			{
				tCol = 1;
				tWs.Cells[tRow, tCol++].Value = tDepartment.DepartmentID;
				tWs.Cells[tRow, tCol++].Value = tDepartment.Name;
				tWs.Cells[tRow, tCol++].Value = tDepartment.Price;
				tWs.Cells[tRow, tCol++].Value = tDepartment.Lalo;
				tWs.Cells[tRow, tCol++].Value = tDepartment.Halo;
				tWs.Cells[tRow, tCol++].Value = tDepartment.NormalSingle;
				tWs.Cells[tRow, tCol++].Value = tDepartment.PositiveNegative;
				tWs.Cells[tRow, tCol++].Value = tDepartment.Taxrate;
				tWs.Cells[tRow, tCol++].Value = tDepartment.TakeOutTaxrate;
				// The final cell advances both counters, so after each department tRow points to
				// the next free row and tCol is 11.
				tWs.Cells[tRow++, tCol++].Value = tDepartment.Hash;
			}
			// With three departments the data rows are 2 to 4, tRow ends at 5 and tCol at 11, so
			// the formatted range is rows 1 to 4 and columns 1 to 10 (A1:J4).
			FormatAsTable(tCol = tCol - 1, tRow = tRow - 1, tWs); // Formatiert als Tabelle
		}
		
		/// <summary>
		/// Writes department groups as number, name and output location; the register model decides
		/// which output location property is used.
		/// </summary>
		private void WriteDepartmentsGroups(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pPackage)
		{
			int tTab = TabToTabNumber(ExcelTab.DepartmentGroups);
			ExcelWorksheet tWs = pPackage.Workbook.Worksheets[tTab];

			int tRow = 1;
			int tCol = 1;
			
			tWs.Cells[tRow, tCol++].Value = "#";
			tWs.Cells[tRow, tCol++].Value = "Name";
			tWs.Cells[tRow++, tCol++].Value = "Ausgabeort";

			foreach (DepartmentGroupDTO tDepartmentGroup in pParameter.Register.Configuration.DepartmentConfiguration.DepartmentGroups)
			{
				tCol = 1;
				tWs.Cells[tRow, tCol++].Value = tDepartmentGroup.GroupID;
				tWs.Cells[tRow, tCol++].Value = tDepartmentGroup.Name;
				
				// ECR1280 registers keep their output location in a separate property,
				// OutputLocation1280, and every other model uses OutputLocation. The cell position
				// is the same in both cases.
				if (pParameter.Register.Model.AsEnum == ECRModel.ECR1280)
				{
					tWs.Cells[tRow, tCol++].Value = tDepartmentGroup.OutputLocation1280;
				}
				else
				{
					tWs.Cells[tRow, tCol++].Value = tDepartmentGroup.OutputLocation;
				}
				
				tRow++;
			}
			
			// tCol is 4 after the header and after every row, so tCol - 1 = 3 covers the three
			// columns, and tRow - 1 is the last written row.
			FormatAsTable(tCol = tCol - 1, tRow = tRow - 1, tWs); // Formatiert als Tabelle
		}
		
		/// <summary>
		/// Formats rows 1 to pRow and columns 1 to pCol: a bold, solid light gray header in row 1
		/// and thin borders on every side of every cell in the range. Both arguments are inclusive
		/// last indices, so callers pass the last used row and column, not the next free ones.
		/// Passing the next free values would frame an extra empty row or column.
		/// </summary>
		private static void FormatAsTable(int pCol, int pRow, ExcelWorksheet pWorkSheet)
		{
			pWorkSheet.Cells[1, 1, 1, pCol].Style.Font.Bold = true;
			pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.BackgroundColor.SetColor(Color.LightGray);
			pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Top.Style = ExcelBorderStyle.Thin;
			pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
			pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Left.Style = ExcelBorderStyle.Thin;
			pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Right.Style = ExcelBorderStyle.Thin;
			pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
			pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.BackgroundColor.SetColor(Color.LightGray);

		}

		/// <summary>
		/// Builds the full output path and creates the ConfigurationExports folder below the
		/// register's FilesystemPath inside the server data directory if needed. An existing file
		/// of the same name is removed, so the returned FileInfo points to a file that does not
		/// exist yet.
		/// </summary>
		private FileInfo PrepareOutputFile(ECRConfigurationExportParameterDTO pParameter)
		{
			// The base directory comes from application configuration. The parts are joined with
			// backslashes, so the result is a Windows-style path.
			string tOutputPath = AppConfigHelper.ReadDirectory(DirectoryType.DalnetecServerDataDir);
			tOutputPath += "\\" + pParameter.Register.FilesystemPath + @"\ConfigurationExports";

			// The file name starts with DateTime.Now in the current culture's default format, with
			// ':' and '/' replaced by '_', so a time part such as 14:07:09 becomes 14_07_09. Other
			// separators, such as dots or spaces, stay in the name. The resolution is one second,
			// so two exports of the same register within one second share a name, and the later
			// one replaces the earlier file.
			string tFileName = DateTime.Now.ToString().Replace(":", "_").Replace("/", "_") + "_ECRConfig_" + pParameter.Register.Name + ".xlsx";
			string tOutputFile = tOutputPath + "\\" + tFileName;


			// Directory.CreateDirectory also creates any missing parent folders, such as the
			// register's own folder.
			if (!Directory.Exists(tOutputPath))
			{
				Directory.CreateDirectory(tOutputPath);
			}

			// WICHTIG: Falls File bereits vorhanden, löschen und neu anlegen
			// ExcelPackage.Save() funktioniert nur, falls File noch nicht vorhanden.
			if (File.Exists(tOutputFile))
			{
				File.Delete(tOutputFile);
			}
			
			return new FileInfo(tOutputFile);
		}
		
		/// <summary>
		/// Writes the keyboard sheet: a title cell in A2, then one cell per key of the layout at a
		/// position taken from the key coordinates. GetKeyboardKeyStyleInformation supplies each
		/// key's caption and colors. Keys at reserved positions from the ECR metadata are skipped.
		/// </summary>
		private void WriteKeyboardLayout(ECRConfigurationExportParameterDTO pParameter, ExcelPackage pAckage)
		{
			// Metadata is loaded on demand from CashRegisterService and stored back on the
			// register DTO. The caller's object keeps it afterwards, and a later export reuses it
			// without another lookup.
			if (pParameter.Register.ECRMetaData == null)
			{
				pParameter.Register.ECRMetaData = ServiceFactory.Instance.CashRegisterService.GetECRMetadata(pParameter.Register);
			}

			// The title combines the register name with today's date in the current culture's
			// short date format.
			string tMetaData = "Keyboardlayout " + pParameter.Register.Name + " (" + DateTime.Now.ToShortDateString() + ")";
			
			// The sheet is taken by index 1 directly. This equals the KeyboardLayout entry of the
			// tab map, which this method does not read.
			ExcelWorksheet tWs = pAckage.Workbook.Worksheets[1];
			tWs.Cells[2, 1].Value = tMetaData;
			
			tWs.Cells[2, 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
			tWs.Cells[2, 1].Style.Fill.BackgroundColor.SetColor(Color.LightGray);

			// Each key has its own try block. Any exception while handling one key, including one
			// from the reserved-key check, is logged with its message and the loop moves on, so a
			// layout can be exported with some keys missing.
			foreach (KeyboardKeyDTO tKey in pParameter.Register.Configuration.LayoutConfiguration.Keydefinitions)
			{
				try
				{
					if (KeyBoardKeyIsReserved(tKey, pParameter.Register.ECRMetaData.Keyboard))
					{
						continue;
					}
					KeyboardKeyExcelStyleInformation tKeyStyleInformation = this.GetKeyboardKeyStyleInformation(tKey, pParameter.Register.Configuration.DepartmentConfiguration.Departments);

					// Key coordinates map straight to cells, with rows shifted down by 5 to leave
					// room for the title area above. A key at CoordX 3, CoordY 2 lands in row 7,
					// column 3 (C7); columns are not shifted.
					int tRow = tKey.CoordY + 5;
					int tCol = tKey.CoordX;

					tWs.Cells[tRow, tCol].Value = tKeyStyleInformation.Caption;
					tWs.Cells[tRow, tCol].Style.Font.Size = 8;

					tWs.Cells[tRow, tCol].Style.VerticalAlignment = ExcelVerticalAlignment.Center;
					tWs.Cells[tRow, tCol].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

					tWs.Cells[tRow, tCol].Style.Fill.PatternType = tKeyStyleInformation.ExcelFillStyle;
					tWs.Cells[tRow, tCol].Style.Fill.BackgroundColor.SetColor(tKeyStyleInformation.BackgroundColor);
				}
				catch (Exception ex)
				{
					Log.Error("Key could not be written: " + ex.Message);
				}

			}
		}

		/// <summary>
		/// Turns a URI into a FileInfo using only its PathAndQuery, with every '/' replaced by the
		/// platform directory separator. Scheme and host are dropped, and a query string stays part
		/// of the name. On Windows a path /schemas/a.xsd with query ?v=1 becomes
		/// \schemas\a.xsd?v=1.
		/// </summary>
		public static FileInfo ToFileFromUri(Uri url) 
		{
			string path = url.PathAndQuery.Replace('/', Path.DirectorySeparatorChar);
			FileInfo SchemaFile = new FileInfo(path);
			return SchemaFile;
		}
		
		/// <summary>
		/// Chooses the template workbook for the register model. ECR1880 and SE1880 share the same
		/// two templates and choose between them by keyboard type. Undefined models, and 1880
		/// keyboards other than Flat or Hub, throw NotImplementedException; unknown models throw
		/// ArgumentOutOfRangeException. ExcelExport catches neither.
		/// </summary>
		private FileInfo GetExportTemplate(ECRModelDTO pModel)
		{
			string tFilePath;
			
			switch (pModel.AsEnum)
			{
				case ECRModel.Undefined:
					throw new NotImplementedException();
				case ECRModel.ECR120:
					tFilePath = @"Service\ExportTemplates\Config_ECR-120.xlsx";
					break;
				case ECRModel.ECR1880:
					// Each break sits inside its matching if. C# forbids falling through to the
					// next case, so the throw after the if/else ends the case when neither
					// keyboard type matches.
					if (pModel.KeyboardType.KeyType == Common_Journal.General.Enumerals.KeyboardType.Flat)
					{
						tFilePath = @"Service\ExportTemplates\Config_ECR-1880Flat.xlsx";
						break;
					} 
					else if (pModel.KeyboardType.KeyType == Common_Journal.General.Enumerals.KeyboardType.Hub)
					{
						tFilePath = @"Service\ExportTemplates\Config_ECR-1880Hub.xlsx";
						break;
					}
					
					throw new NotImplementedException();
				case ECRModel.ECR1280:
					tFilePath = @"Service\ExportTemplates\Config_ECR-1280.xlsx";
					break;
					
				case ECRModel.SE1880:
					if (pModel.KeyboardType.KeyType == Common_Journal.General.Enumerals.KeyboardType.Flat)
					{
						tFilePath = @"Service\ExportTemplates\Config_ECR-1880Flat.xlsx";
						break;
					} 
					else if (pModel.KeyboardType.KeyType == Common_Journal.General.Enumerals.KeyboardType.Hub)
					{
						tFilePath = @"Service\ExportTemplates\Config_ECR-1880Hub.xlsx";
						break;
					}
					
					throw new NotImplementedException();
				default:
					throw new ArgumentOutOfRangeException();
			}
			
			// The paths are relative, so FileInfo resolves them against the process's current
			// directory at call time. The export therefore depends on the working directory
			// containing Service\ExportTemplates.
			return new FileInfo(tFilePath);
		}
		
		/// <summary>
		/// A key counts as reserved when any reserved key in the layout metadata has the same
		/// CoordX and CoordY; captions and functions are not compared. An empty reserved list
		/// reserves nothing.
		/// </summary>
		private bool KeyBoardKeyIsReserved(KeyboardKeyDTO pKeyboardKeyDTO, KeyboardLayoutMetadataDTO pKeyboard)
		{
			foreach (KeyboardKeyDTO pReservedKey in pKeyboard.ReservedKeys)
			{
				if(pKeyboardKeyDTO.CoordX == pReservedKey.CoordX && pKeyboardKeyDTO.CoordY == pReservedKey.CoordY)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Derives caption, background color and fill style for one key cell. The key type is
		/// checked in order. A key with a PLU uses that PLU's department color; otherwise a key
		/// with a department uses the department's own color; otherwise it is treated as a function
		/// key, with its metadata color or light slate gray. Every non-null key gets a solid fill
		/// and its own caption.
		/// </summary>
		private KeyboardKeyExcelStyleInformation GetKeyboardKeyStyleInformation(KeyboardKeyDTO pKeyboardKeyDTO, IEnumerable<DepartmentDTO> pDepartments)
		{
			KeyboardKeyExcelStyleInformation tResult = new KeyboardKeyExcelStyleInformation();
			
			// A null key yields a result with default property values only: no caption, the
			// default color and the enum's default fill style.
			if (pKeyboardKeyDTO == null)
			{
				return tResult;
			}

			if (pKeyboardKeyDTO.Plu != null)
			{
				tResult.Caption = pKeyboardKeyDTO.Caption;

				try
				{
					// The color comes from the department list passed in, matched by the PLU's
					// DepartmentID, not from the PLU object itself.
					SolidColorBrush tColorBrush = this.GetColorOfDepartment(pKeyboardKeyDTO.Plu, pDepartments);
					if (tColorBrush != null)
					{
						tResult.BackgroundColor = ConvertHelper.ConvertColor(tColorBrush.Color);
					}
				}
				catch (Exception)
				{
					// GetColorOfDepartment throws when no department matches. Light slate gray is
					// then used for this key only, and the export goes on.
					tResult.BackgroundColor = Color.LightSlateGray;
				}

				tResult.ExcelFillStyle = ExcelFillStyle.Solid;
			}
			else if (pKeyboardKeyDTO.Department != null)
			{
				// Department keys use DepartmentColor unchanged; the transparent-or-black-to-white
				// substitution in GetColorOfDepartment does not apply on this path.
				tResult.Caption = pKeyboardKeyDTO.Caption;
				tResult.BackgroundColor = ConvertHelper.ConvertColor(pKeyboardKeyDTO.Department.DepartmentColor);
				tResult.ExcelFillStyle = ExcelFillStyle.Solid;
			}
			else
			{
				tResult.Caption = pKeyboardKeyDTO.Caption;
				// All three links are checked, so a function with no metadata or no color falls
				// back to light slate gray instead of throwing.
				if (pKeyboardKeyDTO.Function != null && pKeyboardKeyDTO.Function.FunctionMetadata != null && pKeyboardKeyDTO.Function.FunctionMetadata.Color != null)
				{
					tResult.BackgroundColor = ConvertHelper.ConvertColor(pKeyboardKeyDTO.Function.FunctionMetadata.Color.Color);
				}
				else
				{
					tResult.BackgroundColor = ConvertHelper.ConvertColor(System.Windows.Media.Colors.LightSlateGray);
				}

				tResult.ExcelFillStyle = ExcelFillStyle.Solid;
			}

			return tResult;
		}
		
		/// <summary>
		/// Finds the first department whose DepartmentID matches the PLU's and wraps its color in a
		/// new brush. A missing department raises an exception, which the caller turns into a
		/// fallback color.
		/// </summary>
		private SolidColorBrush GetColorOfDepartment(PluDTO pPlu, IEnumerable<DepartmentDTO> pDepartments)
		{
			foreach (DepartmentDTO t in pDepartments)
			{
				if (pPlu.DepartmentID == t.DepartmentID)
				{

					// Transparent and black department colors are replaced by white, so PLU keys
					// in such departments get white cells.
					if (t.DepartmentColor == Colors.Transparent || t.DepartmentColor == Colors.Black)
					{
					   return new SolidColorBrush(Colors.White);
					}

					return new SolidColorBrush(t.DepartmentColor);
				}
			}

			throw new Exception("Department not found");
		}
		
		/// <summary>
		/// Holds the three values that WriteKeyboardLayout applies to one key's cell; a new
		/// instance is created for each key and stays inside this class.
		/// </summary>
		private class KeyboardKeyExcelStyleInformation
		{
			public string Caption
			{
				get;
				set;
			}
			
			public Color BackgroundColor
			{
				get;
				set;
			}
			
			public ExcelFillStyle ExcelFillStyle
			{
				get;
				set;
			}
		}

	}	
}
