/*
 * Exports a cash register configuration to an Excel workbook. It loads a model-specific .xlsx
 * template with EPPlus, fills one worksheet per configuration area, and saves the result as a new
 * file under the register's root directory. Convert is the only public entry: it validates the
 * parameter, builds the output path, picks the template from the register model, then passes the
 * same ExcelPackage to each Write method in turn. Writers find their worksheet by a fixed position
 * from TabToTabNumberMapping, so the template's sheet order and that mapping must agree. Each
 * writer runs inside its own catch, so a failing section leaves its sheet partly or wholly
 * unfilled while the export and the save still go ahead. Many writers drop columns, rows or whole
 * sections when the model is the ECR120, so sheet layouts differ per model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Common_Journal.General;
using log4net;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.DTO.Export;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Helper;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Color = System.Drawing.Color;
using ECRModel = Common_Journal.General.Enumerals.ECRModel;
using KeyboardKeyType = Common_Journal.General.Enumerals.KeyboardKeyType;


namespace DALNETEC_Core.Service.Configuration.Export
{
    public static class Config2ExcelConverter
    {
        /// <summary>
        /// log4net logger named after this class. It is used only when a single keyboard key cannot
        /// be written, so failures in any other section leave no log entry.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Positions of the template's worksheets, passed straight to Worksheets[...] by the
        /// writers. The numbers do not follow declaration order: department groups sit on sheet 2
        /// and departments on sheet 3. Moving a sheet in a template, or inserting one before these,
        /// puts writers on the wrong sheet, so a template change needs a matching change here. The
        /// keyboard layout's position 1 is also hardcoded in WriteKeyboardLayout.
        /// </summary>
        private static readonly Dictionary<ExcelTab, int> TabToTabNumberMapping = new Dictionary<ExcelTab, int>()
        {
            {ExcelTab.KeyboardLayout,1},
            {ExcelTab.Departments,3},
            {ExcelTab.DepartmentGroups,2},
            {ExcelTab.Plu,4},
            {ExcelTab.Clerks,5},
            {ExcelTab.ClerkSystemConfig,6},
            {ExcelTab.PluPopUpList,7},
            {ExcelTab.MakroList,8},
            {ExcelTab.FunctionList,9},
            {ExcelTab.System,10},
            {ExcelTab.HeaderFooter,11}
        };

        /// <summary>
        /// Looks up a tab's sheet position. Any ExcelTab value that is absent from the mapping
        /// throws ArgumentOutOfRangeException. Every caller runs inside a catch in Convert or
        /// WritePopUpLists, so such a tab ends up as a skipped section rather than a failed export.
        /// </summary>
        private static int TabToTabNumber(ExcelTab pTab)
        {
            if (TabToTabNumberMapping != null && TabToTabNumberMapping.ContainsKey(pTab))
            {
                return TabToTabNumberMapping[pTab];
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns the FileInfo of the saved workbook. Failures in PrepareOutputFile,
        /// GetExportTemplate, the template existence check and SaveAs reach the caller. Errors
        /// inside the section writers are swallowed, so a returned file may have empty or partly
        /// filled sheets.
        /// </summary>
        public static FileInfo Convert(ConfigurationExportParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException(nameof(pParameter));
            }

            // ConfigurationToExport and Register are both read by every writer. Checking them here
            // turns a missing one into an ArgumentException before any directory is created or
            // older file deleted.
            if (pParameter.ConfigurationToExport == null)
            {
                throw new ArgumentException();
            }

            if (pParameter.Register == null)
            {
                throw new ArgumentException();
            }


            // Wohin exportieren? 
            var targetFile = PrepareOutputFile(pParameter);
            // Welches Layout nehmen? 
            var templateFile = GetExportTemplate(pParameter.Register.CashregisterModel);
            // The template path is relative, so it resolves against the process's current
            // directory. When the file is absent the export stops here, after PrepareOutputFile
            // may already have created the target directory and deleted an existing file at the
            // target path.
            if (File.Exists(templateFile.FullName) == false)
            {
                throw new ArgumentException("TemplateFile not found:" + templateFile.FullName);
            }

            // Die Exportvorlage laden. 
            var pkg = new ExcelPackage(templateFile);

            // Tastaturlayout schreiben
            try
            {
                // The package was opened from the template, so any cell, style or sheet that no
                // writer touches keeps the template's content. Each section runs in its own try
                // block: an exception from one writer, such as a null configuration part, ends
                // only that sheet's filling. Every call targets a different sheet, so reordering
                // the calls does not change the result.
                WriteKeyboardLayout(pParameter, pkg);
            }
            catch (Exception e)
            {
                // Leider gibt es das Tastenlayout nicht, oder die Daten sind nicht sauber.
                // ignored
            }


            // Gruppen schreiben. 
            try
            {
                // Department groups go to sheet 2. For the ECR120, or when the group list is
                // missing, that sheet gets only a placeholder text.
                WriteDepartmentsGroups(pParameter, pkg);
            }
            catch (Exception)
            {
                // ignored
            }


            // Artikelgruppen schreiben.
            try
            {
                // Departments go to sheet 3. A null department list returns without writing
                // anything, so the sheet stays as the template has it.
                WriteDepartments(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }

            // Die Artikel schreiben
            try
            {
                // PLUs go to sheet 4. A null PLU list writes 'Keine Artikel' instead of a table,
                // while a missing PLUConfiguration throws and is dropped here.
                WritePlu(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }

            // Clerks
            try
            {
                // Clerks go to sheet 5. A missing ClerkConfiguration throws before the first cell
                // is written, so the sheet stays unchanged.
                WriteClerks(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }

            // ClerkSystemConfiguration
            try
            {
                // Clerk system settings go to sheet 6. Missing clerk configuration or settings
                // give a shaded placeholder cell rather than an exception.
                WriteClerkSystemConfiguration(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }


            //PopUpListConfiguration - pParameter.ConfigurationToExport.PopUpAndMacroListConfiguration
            try
            {
                // Pop-up PLU, macro and function lists fill sheets 7 to 9 through WritePopUpLists,
                // which catches errors per list.
                WritePopUpLists(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }


            // SystemConfiguration
            try
            {
                // The system settings on sheet 10 form the longest section. An exception part way
                // keeps all rows written before it.
                WriteSystemConfiguration(pParameter, pkg);
            }
            catch (Exception e)
            {
            }


            // HeaderFooter.
            try
            {
                // Receipt header and footer lines go to sheet 11.
                WriteHeaderFooter(pParameter, pkg);
            }
            catch (Exception e)
            {
                // ignored
            }


            try
            {
                // SaveAs writes the filled package to the prepared target path and leaves the
                // template file on disk unchanged. A failure here, such as a target that cannot be
                // written, is rethrown unchanged to the caller, unlike the section errors above.
                pkg.SaveAs(targetFile);
            }
            catch (Exception)
            {
                throw;
            }

            // The caller gets the new workbook's path even when some sections were skipped;
            // nothing here reports which ones.
            return targetFile;
        }

        /// <summary>
        /// Writes the clerk system settings as a two-row table starting at A1: names in row 1 with
        /// a dark gray fill, values in row 2. Models other than the ECR120 get six columns:
        /// AutoSignOff, ClerkChangeSetting, ClerkEntryType, then the three shared ones. The ECR120
        /// gets only the three shared ones, in A to C. The header walk and the value walk are
        /// guarded by the same model checks in the same order, so each value lands under its own
        /// name.
        /// </summary>
        private static void WriteClerkSystemConfiguration(ConfigurationExportParameter pParameter,
            ExcelPackage pPackage)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }


            if (pPackage == null)
            {
                throw new ArgumentNullException();
            }

            // Workbook or sheet collection missing means the template could not be read as
            // expected; the section aborts with an ArgumentException that Convert discards.
            if (pPackage.Workbook == null || pPackage.Workbook.Worksheets == null)
            {
                throw new ArgumentException();
            }

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            // The model comes from Metadata.AsEnum. Unknown is rejected, so an unidentified
            // register gets neither the ECR120 layout nor the full one.
            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }

            // The sheet position comes from the shared mapping; a null worksheet stops the section
            // before any cell is written.
            var wsClerkSystemConfig = pPackage.Workbook.Worksheets[TabToTabNumber(ExcelTab.ClerkSystemConfig)];
            if (wsClerkSystemConfig == null)
            {
                throw new ArgumentException();
            }


            int row = 1;
            int col = 1;

            // Local alias for the ECR120, the only model the checks below treat differently.
            const ECRModel ecr120Flat = ECRModel.ECR120;
            // A missing configuration, clerk configuration or settings object is not treated as an
            // error. A1 gets the dark gray text 'Keine Einstellungen' and nothing else is written.
            if (pParameter.ConfigurationToExport == null ||
                pParameter.ConfigurationToExport.ClerkConfiguration == null ||
                pParameter.ConfigurationToExport.ClerkConfiguration.ClerkSystemSettings == null)
            {
                wsClerkSystemConfig.Cells[row, col].Value = "Keine Einstellungen";
                wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                wsClerkSystemConfig.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                return;
            }

            ClerkSystemConfiguration clerkSystemConfig =
                pParameter.ConfigurationToExport.ClerkConfiguration.ClerkSystemSettings;
            // The three blocks below add a header only for models other than the ECR120. col
            // advances only when a header is written, so on the ECR120 the remaining headers shift
            // left and start in column A.
            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col].Value = "AutoSignOff";
                wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            }


            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col].Value = "ClerkChangeSetting";
                wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            }

            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col].Value = "ClerkEntryType";
                wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            }


            // These three headers are written for every model: in columns D to F for most models,
            // and in A to C for the ECR120.
            wsClerkSystemConfig.Cells[row, col].Value = "ClerkSystemActivity";
            wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);


            wsClerkSystemConfig.Cells[row, col].Value = "LoginEachTransaction";
            wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);


            // The header reads PasswordCompulsory, while the value written under it comes from
            // SecurityCodeCompulsory.
            wsClerkSystemConfig.Cells[row, col].Value = "PasswordCompulsory";
            wsClerkSystemConfig.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            wsClerkSystemConfig.Cells[row, col++].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);


            // Row 2 holds the values. col is reset so the value walk repeats the header walk
            // column for column.
            row++;
            col = 1;

            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.AutoSignOff;
            }

            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.ClerkChangeSetting;
            }

            if (cashregister != ecr120Flat)
            {
                wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.ClerkEntryType;
            }

            wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.ClerkSystemActivity;
            wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.LoginEachTransaction;
            wsClerkSystemConfig.Cells[row, col++].Value = clerkSystemConfig.SecurityCodeCompulsory;
        }

        /// <summary>
        /// Writes the receipt header and footer lines as a vertical list. A shaded 'Header' label
        /// goes in column A, then one row per line with its 1-based number in A and the text in B,
        /// then a shaded 'Footer' label and the footer lines the same way. Nothing is validated: a
        /// null SystemConfiguration or line list throws, and Convert swallows that after whatever
        /// rows were already written. Example: two header lines and one footer line give A1 Header,
        /// rows 2 and 3 for the lines, A4 Footer and row 5 for the footer line.
        /// </summary>
        private static void WriteHeaderFooter(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            var tabnum = TabToTabNumber(ExcelTab.HeaderFooter);
            var ws = pPackage.Workbook.Worksheets[tabnum];
            List<string> headerlines =
                pParameter.ConfigurationToExport.SystemConfiguration.HeaderLines;
            List<string> footerlines =
                pParameter.ConfigurationToExport.SystemConfiguration.FooterLines;

            int row = 1;
            int col = 1;

            ws.Cells[row, col].Value = "Header";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);


            int i = 1;
            foreach (string line in headerlines)
            {
                ws.Cells[row, col++].Value = i;
                // col++ on the line before moved to column B for the text. col-- here moves back
                // to A while row++ starts the next line, so after each pass col is 1 again.
                ws.Cells[row++, col--].Value = line;
                i++;
            }


            ws.Cells[row, col].Value = "Footer";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);


            // Numbering restarts at 1 for the footer. The footer block begins directly below the
            // last header line, with no blank row between them.
            i = 1;
            foreach (string line in footerlines)
            {
                ws.Cells[row, col++].Value = i;
                ws.Cells[row++, col--].Value = line;
                i++;
            }
        }

        /// <summary>
        /// Writes the system configuration as one long two-column list on the System sheet: setting
        /// name in column A, value in column B, grouped under dark gray section rows. Every pair
        /// uses the col++ then row++, col-- pattern, so each setting advances row by one and leaves
        /// col at 1. The ECR120 skips several single settings and whole sections, so the same
        /// setting sits on different rows per model; anything reading this sheet has to find
        /// settings by name, not by fixed cell. A null sub-object throws part way and keeps the
        /// rows already written.
        /// </summary>
        private static void WriteSystemConfiguration(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }


            var tabnum = TabToTabNumber(ExcelTab.System);
            var ws = pPackage.Workbook.Worksheets[tabnum];

            int row = 1;
            int col = 1;

            // SystemConfiguration is not checked. If it is null, the first value access throws,
            // leaving only the 'System' label and the first setting name on the sheet.
            CashregisterSystemConfiguration systemconfig = pParameter.ConfigurationToExport.SystemConfiguration;

            ws.Cells[row, col].Value = "System";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

            // Example of the pair pattern: starting at row 2, col 1, the name goes to A2 and col
            // becomes 2. The value then goes to B2, row becomes 3 and col returns to 1.
            ws.Cells[row, col++].Value = "Journaldruck";
            ws.Cells[row++, col--].Value = systemconfig.JournalActivity;


            // The kitchen printer setting is left out for the ECR120, so every later row sits one
            // higher on that model.
            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Kuchendrucker";
                ws.Cells[row++, col--].Value = systemconfig.KitchenPrinterActivity;
            }

            ws.Cells[row, col++].Value = "Sprache";
            ws.Cells[row++, col--].Value = systemconfig.Language;

            ws.Cells[row, col++].Value = "Zeilenabstand";
            ws.Cells[row++, col--].Value = systemconfig.LineDistanceMode;

            ws.Cells[row, col++].Value = "Speicheraufteilung";
            ws.Cells[row++, col--].Value = systemconfig.MemorySharing;

            ws.Cells[row, col++].Value = "MultipleReceiptActivity";
            ws.Cells[row++, col--].Value = systemconfig.MultipleReceiptActivity;

            ws.Cells[row, col++].Value = "Kein-Verkauf-Druck";
            ws.Cells[row++, col--].Value = systemconfig.NoSalePrint;

            ws.Cells[row, col++].Value = "Lade öffnen bei leerverkauf";
            ws.Cells[row++, col--].Value = systemconfig.OpenOnNoSale;

            ws.Cells[row, col++].Value = "PaymentMediaCounterOnZReportPrint";
            ws.Cells[row++, col--].Value = systemconfig.PaymentMediaCounterOnZReportPrint;

            ws.Cells[row, col++].Value = "PowerSaveMode";
            ws.Cells[row++, col--].Value = systemconfig.PowerSaveMode;

            ws.Cells[row, col++].Value = "PrinterFontSize";
            ws.Cells[row++, col--].Value = systemconfig.PrinterFontSize;

            ws.Cells[row, col++].Value = "RefundTotalOnZReport";
            ws.Cells[row++, col--].Value = systemconfig.RefundTotalOnZReport;

            ws.Cells[row, col++].Value = "Kassennummer";
            ws.Cells[row++, col--].Value = systemconfig.RegisterNumber;

            ws.Cells[row, col++].Value = "TaxAmountSplitPerRatePrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TaxAmountSplitPerRatePrintActivity;

            ws.Cells[row, col++].Value = "TaxCalculationMode";
            ws.Cells[row++, col--].Value = systemconfig.TaxCalculationMode;

            ws.Cells[row, col++].Value = "TaxDetailsPrintPosition";
            ws.Cells[row++, col--].Value = systemconfig.TaxDetailsPrintPosition;

            ws.Cells[row, col++].Value = "TaxSymbolOfRideHandSideOfAmount";
            ws.Cells[row++, col--].Value = systemconfig.TaxSymbolOfRideHandSideOfAmount;

            ws.Cells[row, col++].Value = "TaxableAmountOutOfTaxSplitPerRatePrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TaxableAmountOutOfTaxSplitPerRatePrintActivity;

            ws.Cells[row, col++].Value = "TaxableAmountSplitPerRatePrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TaxableAmountSplitPerRatePrintActivity;

            ws.Cells[row, col++].Value = "TimePrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TimePrintActivity;

            ws.Cells[row, col++].Value = "TotalTaxAmountPrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TotalTaxAmountPrintActivity;

            ws.Cells[row, col++].Value = "TotalTaxableAmountOutOfTaxPrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TotalTaxableAmountOutOfTaxPrintActivity;

            ws.Cells[row, col++].Value = "TotalTaxableAmountPrintActivity";
            ws.Cells[row++, col--].Value = systemconfig.TotalTaxableAmountPrintActivity;

            ws.Cells[row, col++].Value = "VoidTotalOnZReport";
            ws.Cells[row++, col--].Value = systemconfig.VoidTotalOnZReport;

            ws.Cells[row, col++].Value = "WarningBeepFullElectronicJournalAtEnd";
            ws.Cells[row++, col--].Value = systemconfig.WarningBeepFullElectronicJournalAtEnd;

            ws.Cells[row, col++].Value = "WarningBeepFullElectronicJournalAtStart";
            ws.Cells[row++, col--].Value = systemconfig.WarningBeepFullElectronicJournalAtStart;

            ws.Cells[row, col++].Value = "XzReportHeaderPrint";
            ws.Cells[row++, col--].Value = systemconfig.XzReportHeaderPrint;

            ws.Cells[row, col++].Value = "ZCounterPrint";
            ws.Cells[row++, col--].Value = systemconfig.ZCounterPrint;

            ws.Cells[row, col++].Value = "ZeroPriceRegistration";
            ws.Cells[row++, col--].Value = systemconfig.ZeroPriceRegistration;

            ws.Cells[row, col++].Value = "ZeroSkipOnZ1Z2Report";
            ws.Cells[row++, col--].Value = systemconfig.ZeroSkipOnZ1Z2Report;


            // The Z combination report, tracking option and text sections appear only for
            // non-ECR120 models. Each is introduced by its own shaded label row.
            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col].Value = "Z-Kombi-Berichte";
                ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

                foreach (ZReportCombinationSettingDTO zsetting in systemconfig.ZReportCombinationSetting)
                {
                    ws.Cells[row, col++].Value = zsetting.CombinationReportNumber;
                    // The five report fields are joined with ', ' into one text cell, so the sheet
                    // holds a single string per combination rather than five separate values.
                    ws.Cells[row++, col--].Value =
                        zsetting.Report1 + ", " +
                        zsetting.Report2 + ", " +
                        zsetting.Report3 + ", " +
                        zsetting.Report4 + ", " +
                        zsetting.Report5;
                }
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col].Value = "Trackingoptions";
                ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                // TrackingOptions is used without a null check. A null value stops the section
                // right after the 'Trackingoptions' label.
                TrackingOptionsDTO trackingOptions = systemconfig.TrackingOptions;

                ws.Cells[row, col++].Value = "Exclusive";
                ws.Cells[row++, col--].Value = trackingOptions.Exclusive;

                ws.Cells[row, col++].Value = "GuestNumberCompulsory";
                ws.Cells[row++, col--].Value = trackingOptions.GuestNumberCompulsory;

                ws.Cells[row, col++].Value = "InvoiceFormat";
                ws.Cells[row++, col--].Value = trackingOptions.InvoiceFormat;

                ws.Cells[row, col++].Value = "InvoicePrint";
                ws.Cells[row++, col--].Value = trackingOptions.InvoicePrint;

                ws.Cells[row, col++].Value = "InvoiceTiming";
                ws.Cells[row++, col--].Value = trackingOptions.InvoiceTiming;

                ws.Cells[row, col++].Value = "NbReceiptPrint";
                ws.Cells[row++, col--].Value = trackingOptions.NbReceiptPrint;

                ws.Cells[row, col++].Value = "PayChange";
                ws.Cells[row++, col--].Value = trackingOptions.PayChange;

                ws.Cells[row, col++].Value = "SecondTableCompulsory";
                ws.Cells[row++, col--].Value = trackingOptions.SecondTableCompulsory;

                ws.Cells[row, col++].Value = "TableAutoInc";
                ws.Cells[row++, col--].Value = trackingOptions.TableAutoInc;

                ws.Cells[row, col++].Value = "TableNumberCompulsory";
                ws.Cells[row++, col--].Value = trackingOptions.TableNumberCompulsory;

                ws.Cells[row, col++].Value = "TableNumberResetAfterZ";
                ws.Cells[row++, col--].Value = trackingOptions.TableNumberResetAfterZ;
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col].Value = "Texte";
                ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                // Each caption becomes one row with its type in A and its text in B. A null
                // TextConfiguration or Captions list throws at this loop.
                foreach (ECRCaptionDTO caption in systemconfig.TextConfiguration.Captions)
                {
                    ws.Cells[row, col++].Value = caption.Type;
                    ws.Cells[row++, col--].Value = caption.Caption;
                }
            }


            ws.Cells[row, col].Value = "Steuerraten";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            // Tax rates are listed for every model, with the tax ID in A and the rate in B, one
            // row per configured rate.
            foreach (TaxRate taxRate in systemconfig.TaxConfiguration.TaxRates)
            {
                ws.Cells[row, col++].Value = taxRate.TaxID;
                ws.Cells[row++, col--].Value = taxRate.Rate;
            }


            ws.Cells[row, col].Value = "InvoicePrintOptions";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            InvoicePrintOptionsDTO InvoicePrintOptions = systemconfig.InvoicePrintOptions;

            // An extra unshaded label row follows the shaded one, so the invoice options section
            // has two title rows before its first setting.
            ws.Cells[row++, col].Value = "Invoice Print options";


            ws.Cells[row, col++].Value = "Bedienername";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.ClerkName;

            ws.Cells[row, col++].Value = "Datum";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.Date;

            ws.Cells[row, col++].Value = "Warengruppenname";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.DepartmentGroupName;

            ws.Cells[row, col++].Value = "DepartmentGroupNameOnProforma";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.DepartmentGroupNameOnProforma;

            ws.Cells[row, col++].Value = "Unteres Klischee";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.Footer;

            ws.Cells[row, col++].Value = "Graphisches unteres Klischee";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.GraphicalFooter;

            ws.Cells[row, col++].Value = "Graphisches oberes Klischee";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.GraphicalHeader;

            ws.Cells[row, col++].Value = "Gastnummer";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.GuestNumber;

            ws.Cells[row, col++].Value = "Oberes Klischee";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.Header;

            ws.Cells[row, col++].Value = "Postenanzahl";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.ItemCount;

            ws.Cells[row, col++].Value = "Angebot";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.Offert;

            ws.Cells[row, col++].Value = "Artikelnummer";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.PluNumber;

            ws.Cells[row, col++].Value = "Bonnummer";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.ReceiptNumber;

            ws.Cells[row, col++].Value = "Kassennummer";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.RegisterNumber;


            // Inside the invoice options only the take-out message depends on the model; it is
            // omitted for the ECR120.
            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Außerhaus Nachricht";
                ws.Cells[row++, col--].Value = InvoicePrintOptions.TakeOutMessage;
            }

            ws.Cells[row, col++].Value = "Steuerdruck";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.TaxPrint;

            ws.Cells[row, col++].Value = "Steuerdruckposition";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.TaxPrintPosition;

            ws.Cells[row, col++].Value = "Steuersysmbol";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.TaxSymbol;

            ws.Cells[row, col++].Value = "Zeit";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.Time;

            ws.Cells[row, col++].Value = "Einheitenpreis";
            ws.Cells[row++, col--].Value = InvoicePrintOptions.UnitPrice;


            ws.Cells[row, col].Value = "ns keysettings";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

            ws.Cells[row, col++].Value = "autom. Bonnummern zähler";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.ConsNumberUpdate;

            ws.Cells[row, col++].Value = "Drucker";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.Drawer;

            ws.Cells[row, col++].Value = "speicherung elektr. journal";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.EjStore;

            ws.Cells[row, col++].Value = "NonAdressNumberAllow";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.NonAdressNumberAllow;

            ws.Cells[row, col++].Value = "nsKey";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.NsKey;

            ws.Cells[row, col++].Value = "Bon";
            ws.Cells[row++, col--].Value = systemconfig.NsKeySettingDTO.Receipt;

            // This row sits in the ns key section but reads SubtotalWhenSubtotalPressed from the
            // system configuration itself, not from NsKeySettingDTO.
            ws.Cells[row, col++].Value = "SubtotalWhenSubtotalPressed";
            ws.Cells[row++, col--].Value = systemconfig.SubtotalWhenSubtotalPressed;


            ws.Cells[row, col].Value = "numberhandling";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

            // Number handling settings are written for every model; a null NumberHandlingSettings
            // throws at the first value after the shaded label.
            ws.Cells[row, col++].Value = "Trennzeichen";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.AmountDevisionSymbol;

            ws.Cells[row, col++].Value = "Währungszeichen";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.CurrencySymbol;

            ws.Cells[row, col++].Value = "Dez. Punkt Position";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.DecimalPointPosition;

            ws.Cells[row, col++].Value = "Dez. Punkt Symbol";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.DecimalPointSymbol;

            ws.Cells[row, col++].Value = "Europäischer Rundungseffekt";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.EuropeanRoundingEffect;

            ws.Cells[row, col++].Value = "FractionRoundingMode";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.FractionRoundingMode;

            ws.Cells[row, col++].Value = "Multiplikationssymbol";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.MultiplicationSymbol;

            ws.Cells[row, col++].Value = "Einheitenpreissymbol";
            ws.Cells[row++, col--].Value = systemconfig.NumberHandlingSettings.UnitPriceSymbol;


            // Order receipt print options exist only for non-ECR120 models. They read
            // OrderReceiptPrintOptions without a null check.
            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col].Value = "Orderbon";
                ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

                ws.Cells[row, col++].Value = "Bonnummer";
                ws.Cells[row++, col--].Value = systemconfig.OrderReceiptPrintOptions.ConsNumber;

                ws.Cells[row, col++].Value = "Klischee oben";
                ws.Cells[row++, col--].Value = systemconfig.OrderReceiptPrintOptions.HeaderPrint;

                ws.Cells[row, col++].Value = "Artikeltrenner";
                ws.Cells[row++, col--].Value = systemconfig.OrderReceiptPrintOptions.PluSeperator;

                ws.Cells[row, col++].Value = "Preis je einheit";
                ws.Cells[row++, col--].Value = systemconfig.OrderReceiptPrintOptions.UnitPrice;
            }


            // Payment media are the only section here with three columns: payment type in A,
            // attribute label in B, value in C, one row per attribute. A null list leaves just the
            // shaded 'Zahlarten' row and moves on to the receipt options.
            ws.Cells[row, col].Value = "Zahlarten";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            List<PaymentMediaKeySettingDTO> paymentMediaKeySettings = systemconfig.PaymentMediaKeySettings;
            if (paymentMediaKeySettings != null)
            {
                foreach (PaymentMediaKeySettingDTO paykeyConfig in paymentMediaKeySettings)
                {
                    // In each block, two col++ steps reach C. row++ with col-- then returns to B,
                    // and the extra col-- returns to A, so every attribute row starts at A.
                    // Example: starting at row 40, the type goes to A40, the label to B40 and the
                    // value to C40, and the next attribute begins at A41.
                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "AmtTendRequire";
                        ws.Cells[row++, col--].Value = paykeyConfig.AmtTendRequire;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "Drucker";
                        ws.Cells[row++, col--].Value = paykeyConfig.Drawer;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "HALO";
                        ws.Cells[row++, col--].Value = paykeyConfig.Halo;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "LALO";
                        ws.Cells[row++, col--].Value = paykeyConfig.Lalo;
                        col--;
                    }

                    // Name is the only payment attribute written for the ECR120. So each payment
                    // key takes one row on that model and ten rows on the others.
                    ws.Cells[row, col++].Value = paykeyConfig.Type;
                    ws.Cells[row, col++].Value = "Name";
                    ws.Cells[row++, col--].Value = paykeyConfig.Name;
                    col--;
                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "NonAddNumberRequire";
                        ws.Cells[row++, col--].Value = paykeyConfig.NonAddNumberRequire;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "OverTender";
                        ws.Cells[row++, col--].Value = paykeyConfig.OverTender;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "PaymentTransfer";
                        ws.Cells[row++, col--].Value = paykeyConfig.PaymentTransfer;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "ShortTender";
                        ws.Cells[row++, col--].Value = paykeyConfig.ShortTender;
                        col--;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = paykeyConfig.Type;
                        ws.Cells[row, col++].Value = "SubtotalRequire";
                        ws.Cells[row++, col--].Value = paykeyConfig.SubtotalRequire;
                        col--;
                    }
                }
            }


            // Receipt print options are written for every model. They read ReceiptPrintOptions
            // without a null check.
            ws.Cells[row, col].Value = "Bondruckoptionen";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            ReceiptPrintOptionsDTO ReceiptPrintOptions = systemconfig.ReceiptPrintOptions;

            ws.Cells[row, col++].Value = "Bedienername";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.ClerkName;

            ws.Cells[row, col++].Value = "Datum";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.Date;

            ws.Cells[row, col++].Value = "Departmentgruppe";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.DepartmentGroupName;

            ws.Cells[row, col++].Value = "Extra Rechnung";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.ExtraInvoice;

            ws.Cells[row, col++].Value = "Footer";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.Footer;

            ws.Cells[row, col++].Value = "Gr. Footer";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.GraphicalFooter;

            ws.Cells[row, col++].Value = "Gr. Header";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.GraphicalHeader;

            ws.Cells[row, col++].Value = "Header";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.Header;

            ws.Cells[row, col++].Value = "Header auf Ticket";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.HeaderOnTicket;

            ws.Cells[row, col++].Value = "Artikelanzahl";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.ItemCount;

            ws.Cells[row, col++].Value = "Offert";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.Offert;

            ws.Cells[row, col++].Value = "Artikelnummer";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.PluNumber;

            ws.Cells[row, col++].Value = "Artikelpreis";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.PluPrice;

            ws.Cells[row, col++].Value = "Bonnummer";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.ReceiptNumber;

            ws.Cells[row, col++].Value = "Kassennummer";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.RegisterNumber;

            ws.Cells[row, col++].Value = "Tisch nummer auf Ticket";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.TableNumberOnTicket;

            ws.Cells[row, col++].Value = "TakeOutMessage";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.TakeOutMessage;

            ws.Cells[row, col++].Value = "TaxPrint";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.TaxPrint;

            ws.Cells[row, col++].Value = "TaxPrintPosition";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.TaxPrintPosition;

            ws.Cells[row, col++].Value = "TaxSymbol";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.TaxSymbol;

            ws.Cells[row, col++].Value = "Zeit";
            ws.Cells[row++, col--].Value = ReceiptPrintOptions.Time;

            // Receipt style options, also for every model, follow directly below the receipt print
            // options.
            ws.Cells[row, col].Value = "Bonstil-Optionen";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
            ReceiptStyleOptionsDTO ReceiptStyleOptions = systemconfig.ReceiptStyleOptions;

            ws.Cells[row, col++].Value = "AllVoid";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.AllVoid;

            ws.Cells[row, col++].Value = "ChangeAmount";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.ChangeAmount;

            ws.Cells[row, col++].Value = "Gastnummer";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.GuestNumber;

            ws.Cells[row, col++].Value = "Invoice";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.Invoice;

            ws.Cells[row, col++].Value = "InvoicePrint";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.InvoicePrint;

            ws.Cells[row, col++].Value = "NewBalance";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.NewBalance;

            ws.Cells[row, col++].Value = "OldBalance";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.OldBalance;

            ws.Cells[row, col++].Value = "OrderReceipt";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.OrderReceipt;

            ws.Cells[row, col++].Value = "PayMedia";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.PayMedia;

            ws.Cells[row, col++].Value = "Proforma";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.Proforma;

            ws.Cells[row, col++].Value = "Receipt";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.Receipt;

            ws.Cells[row, col++].Value = "SalesTotal";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.SalesTotal;

            ws.Cells[row, col++].Value = "TableChange";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.TableChange;

            ws.Cells[row, col++].Value = "TableGather";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.TableGather;

            ws.Cells[row, col++].Value = "TableInvoice";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.TableInvoice;

            ws.Cells[row, col++].Value = "TableNumber";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.TableNumber;

            ws.Cells[row, col++].Value = "TableSeperate";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.TableSeperate;

            ws.Cells[row, col++].Value = "Ticket";
            ws.Cells[row++, col--].Value = ReceiptStyleOptions.Ticket;

            ws.Cells[row, col].Value = "Berichtsoptionen";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

            // Report options are written for every model. AllClerkGranTotalOutput and
            // AllClerkGrandTotalOutput are read from separate properties, and each gets its own
            // row.
            ReportOptionsDTO ReportOptions = systemconfig.ReportOptions;
            ws.Cells[row, col++].Value = "AllClerkGranTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllClerkGranTotalOutput;

            ws.Cells[row, col++].Value = "AllClerkOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllClerkOutput;

            ws.Cells[row, col++].Value = "AllClerkGrandTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllClerkGrandTotalOutput;

            ws.Cells[row, col++].Value = "AllDepartmentGranTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllDepartmentGranTotalOutput;

            ws.Cells[row, col++].Value = "AllDepartmentOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllDepartmentOutput;

            ws.Cells[row, col++].Value = "AllPluGranTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllPluGranTotalOutput;

            ws.Cells[row, col++].Value = "AllPluOuput";
            ws.Cells[row++, col--].Value = ReportOptions.AllPluOuput;

            ws.Cells[row, col++].Value = "AllTrainingClerkGranTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllTrainingClerkGranTotalOutput;

            ws.Cells[row, col++].Value = "AllTrainingClerkOutput";
            ws.Cells[row++, col--].Value = ReportOptions.AllTrainingClerkOutput;

            ws.Cells[row, col++].Value = "ClerkSelfInvoice";
            ws.Cells[row++, col--].Value = ReportOptions.ClerkSelfInvoice;

            ws.Cells[row, col++].Value = "ElectronicJournalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.ElectronicJournalOutput;

            ws.Cells[row, col++].Value = "FinancialGranTotalOutput";
            ws.Cells[row++, col--].Value = ReportOptions.FinancialGranTotalOutput;

            ws.Cells[row, col++].Value = "FinancialOutput";
            ws.Cells[row++, col--].Value = ReportOptions.FinancialOutput;

            ws.Cells[row, col++].Value = "FinancialReportBOnTable";
            ws.Cells[row++, col--].Value = ReportOptions.FinancialReportBOnTable;

            ws.Cells[row, col++].Value = "HourlyOutput";
            ws.Cells[row++, col--].Value = ReportOptions.HourlyOutput;

            ws.Cells[row, col++].Value = "OpenTableOutput";
            ws.Cells[row++, col--].Value = ReportOptions.OpenTableOutput;

            ws.Cells[row, col++].Value = "PrintStyle";
            ws.Cells[row++, col--].Value = ReportOptions.PrintStyle;

            ws.Cells[row, col++].Value = "UrgentPlu";
            ws.Cells[row++, col--].Value = ReportOptions.UrgentPlu;

            ws.Cells[row, col++].Value = "ZeroSkip";
            ws.Cells[row++, col--].Value = ReportOptions.ZeroSkip;

            ws.Cells[row, col].Value = "Sicherheitseinstellungen";
            ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);

            // Program and Z mode passwords are written for every model. Calculation and training
            // mode passwords are written only for other models. Values go into the sheet exactly
            // as stored in the configuration.
            SystemSecurityOptionsDTO SystemSecurityOptions = systemconfig.SystemSecurityOptions;

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "CalculationModePassword";
                ws.Cells[row++, col--].Value = SystemSecurityOptions.CalculationModePassword;
            }

            ws.Cells[row, col++].Value = "ProgrammModePassword";
            ws.Cells[row++, col--].Value = SystemSecurityOptions.ProgrammModePassword;

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "TrainingModePassword";
                ws.Cells[row++, col--].Value = SystemSecurityOptions.TrainingModePassword;
            }

            ws.Cells[row, col++].Value = "ZModePassword";
            ws.Cells[row++, col--].Value = SystemSecurityOptions.ZModePassword;


            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col].Value = "Tara";
                ws.Cells[row, col].Style.Fill.PatternType = ExcelFillStyle.Solid;
                ws.Cells[row++, col].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                List<TareKeySettingDTO> TareKeySettings = systemconfig.TareKeySettings;

                // Tare weights are numbered from 1 in column A, with the weight in B. A null
                // TareKeySettings list throws here, which only loses the rows of this last
                // section.
                int y = 1;
                foreach (TareKeySettingDTO tare in TareKeySettings)
                {
                    ws.Cells[row, col++].Value = y;
                    ws.Cells[row++, col--].Value = tare.Weight;

                    y++;
                }
            }
        }

        /// <summary>
        /// Fills the pop-up PLU, macro and function list sheets. Each call has its own catch, so a
        /// failure in one list type does not stop the other two from being written. Exceptions end
        /// here and do not reach Convert.
        /// </summary>
        private static void WritePopUpLists(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            try
            {
                WritePopUpPluLists(pParameter, pPackage);
            }
            catch (Exception)
            {
                // ignored
            }

            try
            {
                WriteMacroLists(pParameter, pPackage);
            }
            catch (Exception)
            {
                // ignored
            }

            try
            {
                WriteFunctionLists(pParameter, pPackage);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Writes PLU pop-up lists as a flat table on the PluPopUpList sheet: one row per PLU with
        /// list number, its 1-based position in the list, PLU ID and name. For the ECR120 only
        /// 'Keine Listen vorhanden' is written in A1. Lists without PLUs are skipped without
        /// leaving a gap, and no table formatting is applied. Example: list 2 holding two PLUs
        /// gives the rows 2, 1, ID, name and 2, 2, ID, name directly below the header.
        /// </summary>
        private static void WritePopUpPluLists(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }

            // The list is read before the ECR120 check. A missing PopUpAndMacroListConfiguration
            // therefore throws even for the ECR120, and its placeholder text is then not written.
            List<PopUpPluListDTO> pluLists = pParameter.ConfigurationToExport.PopUpAndMacroListConfiguration.PopUpPluLists;

            int tabnum = TabToTabNumber(ExcelTab.PluPopUpList);
            ExcelWorksheet ws = pPackage.Workbook.Worksheets[tabnum];

            int row = 1;
            int col = 1;


            if (cashregister == ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Keine Listen vorhanden";
                return;
            }

            ws.Cells[row, col++].Value = "List#";
            ws.Cells[row, col++].Value = "Item#";
            ws.Cells[row, col++].Value = "Plu#";
            ws.Cells[row, col++].Value = "Plu Name";
            row++;

            // A null PopUpPluLists throws at this loop, after the header row has already been
            // written.
            foreach (PopUpPluListDTO pluList in pluLists)
            {
                if (pluList.Plus == null || pluList.Plus.Count < 1)
                {
                    continue;
                }

                // Item numbers restart at 1 for each list and count only the PLUs actually
                // written.
                int i = 1;
                foreach (PluDTO plu in pluList.Plus)
                {
                    col = 1;
                    ws.Cells[row, col++].Value = pluList.ListNumber;
                    ws.Cells[row, col++].Value = i;
                    ws.Cells[row, col++].Value = plu.PluID;
                    ws.Cells[row, col++].Value = plu.Name;
                    i++;
                    row++;
                }
            }
        }

        /// <summary>
        /// Writes pop-up function lists on the FunctionList sheet in the same shape as the PLU
        /// lists, with the function name in column C. The sheet and the list are fetched before the
        /// register checks, so a missing PopUpAndMacroListConfiguration fails first. For the ECR120
        /// only the placeholder text is written.
        /// </summary>
        private static void WriteFunctionLists(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            int tabnum = TabToTabNumber(ExcelTab.FunctionList);
            List<PopUpFunctionListDTO> FunctionList = pParameter.ConfigurationToExport.PopUpAndMacroListConfiguration.PopUpFunctionLists;
            ExcelWorksheet ws = pPackage.Workbook.Worksheets[tabnum];

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }

            int row = 1;
            int col = 1;


            if (cashregister == ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Keine Listen vorhanden";
                return;
            }

            ws.Cells[row, col++].Value = "List#";
            ws.Cells[row, col++].Value = "Item#";
            ws.Cells[row, col++].Value = "FunktionsName";
            row++;

            // Lists with no functions are skipped. Each kept function gets a row with its list
            // number, its 1-based position and its name.
            foreach (PopUpFunctionListDTO functionList in FunctionList)
            {
                if (functionList.Functions == null || functionList.Functions.Count < 1)
                {
                    continue;
                }

                int i = 1;
                foreach (FunctionDTO function in functionList.Functions)
                {
                    col = 1;
                    ws.Cells[row, col++].Value = functionList.ListNumber;
                    ws.Cells[row, col++].Value = i;
                    ws.Cells[row, col++].Value = function.FunctionName;
                    i++;
                    row++;
                }
            }
        }

        /// <summary>
        /// Writes macros on the MakroList sheet in the same layout: macro list number, 1-based step
        /// position and function name per row. The ECR120 gets only the placeholder text, and
        /// macros without functions are skipped.
        /// </summary>
        private static void WriteMacroLists(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }
            // Macros are read after the register checks, unlike in WriteFunctionLists. A null
            // Macros list throws at the loop below, after the header row.
            List<MacroDTO> macroLists = pParameter.ConfigurationToExport.PopUpAndMacroListConfiguration.Macros;

            int tabnum = TabToTabNumber(ExcelTab.MakroList);
            ExcelWorksheet ws = pPackage.Workbook.Worksheets[tabnum];

            int row = 1;
            int col = 1;


            if (cashregister == ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Keine Listen vorhanden";
                return;
            }

            ws.Cells[row, col++].Value = "List#";
            ws.Cells[row, col++].Value = "Item#";
            ws.Cells[row, col++].Value = "FunktionsName";
            row++;

            foreach (MacroDTO makroList in macroLists)
            {
                if (makroList.Functions == null || makroList.Functions.Count < 1)
                {
                    continue;
                }

                int i = 1;
                foreach (FunctionDTO function in makroList.Functions)
                {
                    col = 1;
                    ws.Cells[row, col++].Value = makroList.ListNumber;
                    ws.Cells[row, col++].Value = i;
                    ws.Cells[row, col++].Value = function.FunctionName;
                    i++;
                    row++;
                }
            }
        }

        /// <summary>
        /// Writes one row per clerk on the Clerks sheet. Every model gets ID, name and PIN; other
        /// models also get sixteen permission, discount and limit columns, 19 in all. The header
        /// and value blocks use the same model checks in the same order, so a new column has to be
        /// added to both at the same position.
        /// </summary>
        private static void WriteClerks(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            // ClerkConfiguration is dereferenced before any check, so a missing clerk
            // configuration throws before anything is written.
            List<ClerkDTO> clerks = pParameter.ConfigurationToExport.ClerkConfiguration.Clerks;

            int tabnum = TabToTabNumber(ExcelTab.Clerks);
            ExcelWorksheet ws = pPackage.Workbook.Worksheets[tabnum];

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }

            int row = 1;
            int col = 1;

            // A null clerk list gives 'Keine Bediener' in A1 with no formatting. An empty list
            // gives just the header row.
            if (clerks == null)
            {
                ws.Cells[row, col++].Value = "Keine Bediener";
                return;
            }

            ws.Cells[row, col++].Value = "#";
            ws.Cells[row, col++].Value = "Name";
            ws.Cells[row, col++].Value = "Passwort";
            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Typ 1";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Typ 2";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Condition Clear";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Halo";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Lalo";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Negativeintrag";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Negativ Total";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Rabatt (%1)";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Rabatt (%2)";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Rabatt (Fest 1)";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Rabatt (Fest 2)";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Auszahlung";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Provisionssatz";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Rücknahmen";
            }

            if (cashregister != ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Storno";
            }

            if (cashregister != ECRModel.ECR120)
            {
                // The last header is written without advancing col. For non-ECR120 models col
                // therefore ends on the last used column, 19 (S), and the value loop ends the same
                // way.
                ws.Cells[row, col].Value = "Alle Storno";
            }

            row++;
            if (clerks != null)
            {
                foreach (ClerkDTO clerk in clerks)
                {
                    col = 1;
                    ws.Cells[row, col++].Value = clerk.ClerkID;
                    ws.Cells[row, col++].Value = clerk.Name;
                    ws.Cells[row, col++].Value = clerk.Pin;

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.ClerkType;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.ClerkType2;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.ConditionClear;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Halo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Lalo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.NegativeEntry;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.NegativeTotal;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.PercentOne;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.PercentTwo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.PlusMinusOne;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.PlusMinusTwo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Po;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Rate;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Return;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col++].Value = clerk.Void;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        ws.Cells[row, col].Value = clerk.AllVoid;
                    }

                    row++;
                }
            }

            // row - 1 is the last written row. Example for a non-ECR120 model with three clerks:
            // rows 2 to 4 hold data and row ends at 5, so A1:S4 is bordered with A1:S1 as the gray
            // header.
            FormatAsTable(col, row - 1, ws);
        }

        /// <summary>
        /// Writes the PLU (article) table on the Plu sheet. Every model gets ID, department ID,
        /// name and first price; other models get 23 further columns, 27 in all. After the rows are
        /// written, the used block is formatted as a table through FormatAsTable.
        /// </summary>
        private static void WritePlu(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }

            if (pPackage == null)
            {
                throw new ArgumentNullException();
            }

            if (pPackage.Workbook == null || pPackage.Workbook.Worksheets == null)
            {
                throw new ArgumentException();
            }

            // A missing configuration or PLU configuration aborts with an exception and leaves the
            // sheet untouched. Only a null PLU list inside an existing configuration gets the
            // placeholder below.
            if (pParameter.ConfigurationToExport == null ||
                pParameter.ConfigurationToExport.PLUConfiguration == null)
            {
                throw new ArgumentException();
            }

            PluList plus = pParameter.ConfigurationToExport.PLUConfiguration.Plus;
            var wsPlu = pPackage.Workbook.Worksheets[TabToTabNumber(ExcelTab.Plu)];

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }


            int row = 1;
            int col = 1;

            // A null PLU list writes 'Keine Artikel' in A1 and returns without table formatting.
            if (plus == null)
            {
                wsPlu.Cells[row, col++].Value = "Keine Artikel";
                return;
            }

            wsPlu.Cells[row, col++].Value = "#";
            wsPlu.Cells[row, col++].Value = "WGR#";
            wsPlu.Cells[row, col++].Value = "Name";
            wsPlu.Cells[row, col++].Value = "Preis 1";

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Preis 2";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Preis 3";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Lalo";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Halo";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Positiv / Negativ";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Waage";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Steuersatz";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Steuersatz außer Haus";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Tarapflicht";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Tara-Tischnummer";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Gewichtseinheit";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Kochanweisung 1";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Kochanweisung 2";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Plutyp";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Bestellbon";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Bestellanzahl";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Offen / Festpreis";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Link Plu 1";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Link Plu 2";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Link Plu 3";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Bedienerbericht";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Ausgabeort";
            }

            if (cashregister != ECRModel.ECR120)
            {
                wsPlu.Cells[row, col++].Value = "Beilage";
            }

            row++;
            if (plus != null)
            {
                foreach (PluDTO plu in plus)
                {
                    col = 1;
                    // The value columns must match the header block above one to one. Each
                    // optional value uses the same ECR120 check as its header.
                    wsPlu.Cells[row, col++].Value = plu.PluID;
                    wsPlu.Cells[row, col++].Value = plu.DepartmentID;
                    wsPlu.Cells[row, col++].Value = plu.Name;
                    wsPlu.Cells[row, col++].Value = plu.Price;

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Price2;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Price3;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Lalo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Halo;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.PositiveNegative;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Scale;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        // Both tax rates are stored as text through ToString, while the other
                        // values keep their own types in the cells.
                        wsPlu.Cells[row, col++].Value = plu.StandardTaxrate.ToString();
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.TakeOutTaxrate.ToString();
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.Tare2Compulsory;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.TareTableNumber;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.UnitWeight;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.PreparationOneGroupID;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.PreparationTwoGroupID;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.PLUType2;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.OrderRec;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.OrderCount;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.OpenPreset;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.LinkPluNumber1;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.LinkPluNumber2;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.LinkPluNumber3;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.IsClerkReportPlu;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.BonOutputLocation;
                    }

                    if (cashregister != ECRModel.ECR120)
                    {
                        wsPlu.Cells[row, col++].Value = plu.CondimentGroupID;
                    }

                    row++;
                }
            }
            // Every column step advances col, and the loop ends with row++, so both are one past
            // the last written cell and are decremented first. Example: a non-ECR120 export with
            // 10 PLUs ends at col 28 and row 12, giving the table A1:AA11. With no PLUs, the
            // header's column count remains and the table covers only row 1.
            FormatAsTable(--col, --row, wsPlu);
        }

        /// <summary>
        /// Writes departments on the Departments sheet: eight columns for every model, plus the
        /// take-out tax rate and the Umsatzneutral column for others. Unlike most writers, a null
        /// department list or a missing sheet ends the section silently, without even a
        /// placeholder.
        /// </summary>
        private static void WriteDepartments(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }

            if (pPackage == null)
            {
                throw new ArgumentNullException();
            }


            if (pPackage.Workbook == null)
            {
                throw new ArgumentException();
            }

            if (pPackage.Workbook.Worksheets == null)
            {
                throw new ArgumentException();
            }

            if (pParameter.ConfigurationToExport == null)
            {
                throw new ArgumentException();
            }


            if (pParameter.ConfigurationToExport.DepartmentConfiguration == null)
            {
                throw new ArgumentException();
            }

            // The department list is checked before the register model. A configuration with no
            // departments therefore returns quietly even when the model is unknown.
            DepartmentList departments = pParameter.ConfigurationToExport.DepartmentConfiguration.Departments;
            if (departments == null)
            {
                return;
            }

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }


            ExcelWorksheet ws = pPackage.Workbook.Worksheets[TabToTabNumber(ExcelTab.Departments)];
            if (ws == null)
            {
                return;
            }


            int row = 1;
            int col = 1;

            ws.Cells[row, col++].Value = "#";
            ws.Cells[row, col++].Value = "Name";
            ws.Cells[row, col++].Value = "Preis";
            ws.Cells[row, col++].Value = "Lalo";
            ws.Cells[row, col++].Value = "Halo";
            ws.Cells[row, col++].Value = "Normal / Single";
            ws.Cells[row, col++].Value = "Positiv / Negativ";
            ws.Cells[row, col++].Value = "Steuersatz";

            if (cashregister != ECRModel.ECR120)
                ws.Cells[row, col++].Value = "Steuersatz außer Haus";

            if (cashregister != ECRModel.ECR120)
                ws.Cells[row, col++].Value = "Umsatzneutral";

            row++;

            foreach (Department department in departments)
            {
                col = 1;
                ws.Cells[row, col++].Value = department.DepartmentID;
                ws.Cells[row, col++].Value = department.Name;
                ws.Cells[row, col++].Value = department.Price;
                ws.Cells[row, col++].Value = department.Lalo;
                ws.Cells[row, col++].Value = department.Halo;
                ws.Cells[row, col++].Value = department.NormalSingle;
                ws.Cells[row, col++].Value = department.PositiveNegative;
                ws.Cells[row, col++].Value = department.Taxrate;

                if (cashregister != ECRModel.ECR120)
                    ws.Cells[row, col++].Value = department.TakeOutTaxrate;

                // The Umsatzneutral column is filled from the department's Hash value.
                if (cashregister != ECRModel.ECR120)
                    ws.Cells[row, col++].Value = department.Hash;

                row++;
            }

            // Same one-past-the-end correction as in WritePlu. For a non-ECR120 model with 5
            // departments, col ends at 11 and row at 7, so the table is A1:J6.
            FormatAsTable(--col, --row, ws);
        }

        /// <summary>
        /// Writes department groups on the DepartmentGroups sheet as ID, name and output location.
        /// For the ECR120, or when the group list is missing, only 'Keine Gruppen vorhanden' is
        /// written in A1. pPackage is used without a null check.
        /// </summary>
        private static void WriteDepartmentsGroups(ConfigurationExportParameter pParameter, ExcelPackage pPackage)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }

            if (pParameter.ConfigurationToExport == null)
            {
                throw new ArgumentException();
            }

            if (pParameter.ConfigurationToExport.DepartmentConfiguration == null)
            {
                throw new ArgumentNullException();
            }

            if (pParameter.Register == null || pParameter.Register.CashregisterModel == null ||
                pParameter.Register.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            ECRModel cashregister = pParameter.Register.CashregisterModel.Metadata.AsEnum;
            if (cashregister == ECRModel.Unknown)
            {
                throw new ArgumentException("Cashregister model not known");
            }

            var ws = pPackage.Workbook.Worksheets[TabToTabNumber(ExcelTab.DepartmentGroups)];

            int row = 1;
            int col = 1;

            DepartmentGroupList departmentGroups = pParameter.ConfigurationToExport.DepartmentConfiguration.DepartmentGroups;
            if (departmentGroups == null || cashregister == ECRModel.ECR120)
            {
                ws.Cells[row, col++].Value = "Keine Gruppen vorhanden";
                return;
            }

            ws.Cells[row, col++].Value = "#";
            ws.Cells[row, col++].Value = "Name";
            // This header cell also moves row to 2 and col to 4, ready for the first group.
            ws.Cells[row++, col++].Value = "Ausgabeort";

            foreach (var departmentGroup in departmentGroups)
            {
                col = 1;
                ws.Cells[row, col++].Value = departmentGroup.GroupID;
                ws.Cells[row, col++].Value = departmentGroup.Name;
                // The output location column is chosen by CashregisterModel.ModelName, not by the
                // Metadata enum checked above. Only the ECR1280 reads OutputLocation1280; every
                // other model reads OutputLocation.
                if (pParameter.Register.CashregisterModel.ModelName == ECRModel.ECR1280)
                {
                    ws.Cells[row, col++].Value = departmentGroup.OutputLocation1280;
                }
                else
                {
                    ws.Cells[row, col++].Value = departmentGroup.OutputLocation;
                }

                row++;
            }
            // Each group row leaves col at 4 and row one past the data, so after decrementing, the
            // table spans A to C. Example: 3 groups give A1:C4.
            FormatAsTable(--col, --row, ws);
        }

        /// <summary>
        /// Formats the block from A1 to (pRow, pCol) as a simple table: row 1 bold with a solid
        /// light gray fill, and thin borders on all four sides of every cell. Callers pass the last
        /// written column and row, not one past them. Example: pCol 3 and pRow 4 give A1:C1 as the
        /// header and border A1:C4.
        /// </summary>
        private static void FormatAsTable(int pCol, int pRow, ExcelWorksheet pWorkSheet)
        {
            //Header
            pWorkSheet.Cells[1, 1, 1, pCol].Style.Font.Bold = true;
            pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
            pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.BackgroundColor.SetColor(Color.LightGray);

            //Border 
            pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            pWorkSheet.Cells[1, 1, pRow, pCol].Style.Border.Right.Style = ExcelBorderStyle.Thin;

            //Header
            pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.PatternType = ExcelFillStyle.Solid;
            pWorkSheet.Cells[1, 1, 1, pCol].Style.Fill.BackgroundColor.SetColor(Color.LightGray);
        }

        /// <summary>
        /// Builds the target path from the register's root folder, a ConfigurationExports subfolder
        /// and a file name made of a timestamp, '_ECRConfig_' and the register name. It creates the
        /// folder when missing and deletes any file already at that path. The root folder comes
        /// from DaoDirectoryHelper.
        /// </summary>
        private static FileInfo PrepareOutputFile(ConfigurationExportParameter pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException(nameof(pParameter));
            }

            if (pParameter.Register == null)
            {
                throw new ArgumentException();
            }

            // A register without base information gets an empty name part, so the file name then
            // carries only the timestamp and the fixed text.
            string cashregistername = "";
            if (pParameter.Register.CashregisterBaseInformation != null)
            {
                cashregistername = pParameter.Register.CashregisterBaseInformation.Name;
            }

            string targetDir = DaoDirectoryHelper.GetCashregisterRootPath(pParameter.Register) + "/ConfigurationExports";
            // The timestamp uses the current culture's default date and time format. Only ':' and
            // '/' are replaced by '_', since Windows file names cannot contain them; separators
            // such as dots or spaces stay. The register name is followed by a space before .xlsx.
            // Two exports of the same register within one second get the same name, and the later
            // one replaces the earlier through the delete below.
            string filename = DateTime.Now.ToString().Replace(":", "_").Replace("/", "_") + "_ECRConfig_" +
                              cashregistername +
                              " .xlsx";
            string targetPath = targetDir + "/" + filename;


            //Sicherstellen das das Verzeichnis existiert
            if (Directory.Exists(targetDir) == false)
            {
                Directory.CreateDirectory(targetDir);
            }

            // An existing file at the path is deleted so the save writes a fresh workbook. If that
            // file is open elsewhere, the delete throws out of Convert before the template is even
            // checked.
            if (File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }

            return new FileInfo(targetPath);
        }

        /// <summary>
        /// Draws the keyboard layout on sheet 1. A2 gets a shaded title with the register name and
        /// the current short date. Each key then gets one cell at row CoordY + 5 and column CoordX,
        /// holding its caption in 8 pt, centred, with a solid fill in the key's color. Reserved
        /// keys are skipped. The register name, key map, keyboard metadata and department list are
        /// read without checks, so any missing part throws before a single key is placed.
        /// </summary>
        private static void WriteKeyboardLayout(ConfigurationExportParameter pParameter
            , ExcelPackage pPackage)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }

            string cashregistername = pParameter.Register.CashregisterBaseInformation.Name;
            KeyMap keyMap = pParameter.ConfigurationToExport.KeyboardLayoutConfiguration.KeyMap;
            KeyboardLayoutMetadata keyboardMetaData = pParameter.ConfigurationToExport.Metadata.Keyboard;
            DepartmentList departments = pParameter.ConfigurationToExport.DepartmentConfiguration.Departments;

            string title = "Keyboardlayout " + cashregistername + " (" + DateTime.Now.ToShortDateString() + ")";
            // Sheet 1 is addressed directly rather than through TabToTabNumber; it matches the
            // KeyboardLayout entry of the mapping.
            var ws = pPackage.Workbook.Worksheets[1];


            ws.Cells[2, 1].Value = title;
            ws.Cells[2, 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
            ws.Cells[2, 1].Style.Fill.BackgroundColor.SetColor(Color.LightGray);

            foreach (KeyboardKey key in keyMap)
            {
                try
                {
                    if (KeyBoardKeyIsReserved(key, keyboardMetaData))
                    {
                        continue;
                    }

                    var keyboardKeyExcelStyleInformation = GetKeyboardKeyStyleInformation(key, departments);

                    // The +5 offset keeps keys below the title in row 2. Example: a key at CoordX
                    // 4, CoordY 0 goes to D5, and one at CoordX 4, CoordY 2 to D7.
                    int rowIndex = key.CoordY + 5;
                    int colIndex = key.CoordX;

                    // Setzen der Eigenschaften
                    ws.Cells[rowIndex, colIndex].Value = keyboardKeyExcelStyleInformation.Caption;
                    ws.Cells[rowIndex, colIndex].Style.Font.Size = 8; // Schriftgröße 
                    ws.Cells[rowIndex, colIndex].Style.VerticalAlignment =
                        ExcelVerticalAlignment.Center; // Vertikal zentriert
                    ws.Cells[rowIndex, colIndex].Style.HorizontalAlignment =
                        ExcelHorizontalAlignment.Center; // Horizontal zentriert
                    ws.Cells[rowIndex, colIndex].Style.Fill.PatternType =
                        keyboardKeyExcelStyleInformation.ExcelFillStyle;
                    ws.Cells[rowIndex, colIndex].Style.Fill.BackgroundColor.SetColor(keyboardKeyExcelStyleInformation
                        .BackgroundColor); // Hinterlegung 
                }
                catch (Exception e)
                {
                    // A failing key is logged with the exception message and skipped, so the
                    // remaining keys are still drawn. This is the only place in the export where
                    // an error is logged.
                    Log.Error("Key could not be written: " + e.Message);
                    // Die Aktion ignorieren wir dann einfach
                }
            }
        }

        /// <summary>
        /// Maps the register model to a template file below a relative base folder. ECR1880 and
        /// Ecr1780 share the 1880 templates, chosen by keyboard key type; only Flat and Hub are
        /// supported. ECR1280 and Ecr1200 share the 1280 template, and the ECR120 has its own.
        /// Unknown throws NotSupportedException and unlisted models throw
        /// ArgumentOutOfRangeException. Convert calls this outside its section blocks, so these
        /// exceptions reach the caller.
        /// </summary>
        private static FileInfo GetExportTemplate(CashregisterModel pModel)
        {
            const string baseLayout = "Service/Configuration/Export/ExportTemplates/";
            switch (pModel.ModelName)
            {
                case ECRModel.Unknown:
                    throw new NotSupportedException();
                case ECRModel.ECR120:
                    return new FileInfo(baseLayout + "Config_ECR-120.xlsx");
                case ECRModel.ECR1880:
                    if (pModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
                    {
                        return new FileInfo(baseLayout + "Config_ECR-1880Flat.xlsx");
                    }

                    if (pModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Hub)
                    {
                        return new FileInfo(baseLayout + "Config_ECR-1880Hub.xlsx");
                    }

                    throw new NotSupportedException();
                case ECRModel.ECR1280:
                    return new FileInfo(baseLayout + "Config_ECR-1280.xlsx");
                case ECRModel.Ecr1200:
                    return new FileInfo(baseLayout + "Config_ECR-1280.xlsx");
                case ECRModel.Ecr1780:
                    if (pModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
                    {
                        return new FileInfo(baseLayout + "Config_ECR-1880Flat.xlsx");
                    }

                    if (pModel.KeyboardType.KeyboardKeyType == KeyboardKeyType.Hub)
                    {
                        return new FileInfo(baseLayout + "Config_ECR-1880Hub.xlsx");
                    }

                    throw new NotSupportedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Chooses caption and fill for a key by what it is bound to, checked in this order: PLU,
        /// department, function. A PLU key takes its department's color through
        /// GetColorOfDepartment, falling back to LightSlateGray if that lookup throws. A department
        /// key uses its department color directly, without the black and transparent replacement
        /// applied for PLUs. Any other key uses its function metadata color, or LightSlateGray when
        /// that is missing. Every branch for a non-null key sets a solid fill.
        /// </summary>
        private static KeyboardKeyExcelStyleInformation GetKeyboardKeyStyleInformation(
            KeyboardKey pKeyboardKey,
            IEnumerable<Department> pDepartments)
        {
            var keyboardKeyExcelStyleInformation = new KeyboardKeyExcelStyleInformation();
            // A null key returns an object with default values: no caption, the default Color and
            // the default fill style.
            if (pKeyboardKey == null)
            {
                return keyboardKeyExcelStyleInformation;
            }

            if (pKeyboardKey.Plu != null)
            {
                // Es liegt ein Artikel vor
                keyboardKeyExcelStyleInformation.Caption = pKeyboardKey.Caption;
                try
                {
                    // GetColorOfDepartment either returns a brush or throws. When no department
                    // matches, the catch below sets LightSlateGray.
                    SolidColorBrush departmentColor = GetColorOfDepartment(pKeyboardKey.Plu, pDepartments);
                    if (departmentColor != null)
                    {
                        // ConvertHelper.ConvertColor turns the WPF media color into the
                        // System.Drawing color that EPPlus fills take.
                        keyboardKeyExcelStyleInformation.BackgroundColor = ConvertHelper.ConvertColor(departmentColor.Color);
                    }
                }
                catch (Exception)
                {
                    keyboardKeyExcelStyleInformation.BackgroundColor = Color.LightSlateGray;
                }

                keyboardKeyExcelStyleInformation.ExcelFillStyle = ExcelFillStyle.Solid;
            }
            else if (pKeyboardKey.Department != null)
            {
                // Stellt eine Abteilung dar
                keyboardKeyExcelStyleInformation.Caption = pKeyboardKey.Caption;
                keyboardKeyExcelStyleInformation.BackgroundColor =
                    ConvertHelper.ConvertColor(pKeyboardKey.Department.DepartmentColor);
                keyboardKeyExcelStyleInformation.ExcelFillStyle = ExcelFillStyle.Solid;
            }
            else
            {
                // Muss eine Funktion sein
                keyboardKeyExcelStyleInformation.Caption = pKeyboardKey.Caption;
                if (pKeyboardKey.Function != null && pKeyboardKey.Function.FunctionMetadata != null
                    && pKeyboardKey.Function.FunctionMetadata.Color != null)
                {
                    keyboardKeyExcelStyleInformation.BackgroundColor =
                        ConvertHelper.ConvertColor(pKeyboardKey.Function.FunctionMetadata.Color.Color);
                }
                else
                {
                    // The fallback starts from the WPF LightSlateGray and goes through the same
                    // conversion as the other colors.
                    keyboardKeyExcelStyleInformation.BackgroundColor = ConvertHelper.ConvertColor(Colors.LightSlateGray);
                }

                keyboardKeyExcelStyleInformation.ExcelFillStyle = ExcelFillStyle.Solid;
            }

            return keyboardKeyExcelStyleInformation;
        }

        /// <summary>
        ///     Ermittelt die Farbe der Gruppe, der ein Artikel angehört
        /// </summary>
        /// <param name="pPlu"></param>
        /// <param name="pDepartments"></param>
        /// <returns></returns>
        private static SolidColorBrush GetColorOfDepartment(PluDTO pPlu, IEnumerable<Department> pDepartments)
        {
            // Linear search by DepartmentID; the first matching department wins. Transparent and
            // black department colors come back as white, and any other color as a brush of that
            // color.
            foreach (var department in pDepartments)
            {
                if (pPlu.DepartmentID == department.DepartmentID)
                {
                    if (department.DepartmentColor == Colors.Transparent ||
                        department.DepartmentColor == Colors.Black)
                    {
                        return new SolidColorBrush(Colors.White);
                    }

                    return new SolidColorBrush(department.DepartmentColor);
                }
            }

            // No matching department raises a plain Exception. GetKeyboardKeyStyleInformation
            // catches it and uses LightSlateGray for the key.
            throw new Exception("Department not found");
        }

        /// <summary>
        /// A key counts as reserved when any entry in the keyboard metadata's ReservedKeys has the
        /// same X and Y coordinates; its other properties are ignored. Each key scans the whole
        /// reserved list, so the work grows with keys times reserved keys. A null ReservedKeys list
        /// throws, which WriteKeyboardLayout logs per key.
        /// </summary>
        private static bool KeyBoardKeyIsReserved(KeyboardKey pKeyboardKey, KeyboardLayoutMetadata pKeyboard)
        {
            foreach (KeyboardKey reservedKey in pKeyboard.ReservedKeys)
            {
                if (pKeyboardKey.CoordX == reservedKey.CoordX && pKeyboardKey.CoordY == reservedKey.CoordY)
                {
                    return true;
                }
            }

            return false;
        }
    }


    /// <summary>
    ///     Temporäre Klasse zur Zusammenfassung von Styledaten, die an die Exceltabelle transferiert werden müssen
    /// </summary>
    internal class KeyboardKeyExcelStyleInformation
    {
        /// <summary>
        /// System.Drawing color, through the alias at the top. It is set by
        /// GetKeyboardKeyStyleInformation and passed to EPPlus's SetColor.
        /// </summary>
        public Color BackgroundColor { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Fill pattern for the key's cell. Every branch that handles a non-null key sets Solid; a
        /// null key leaves the default value.
        /// </summary>
        public ExcelFillStyle ExcelFillStyle { get; set; }
    }
}
