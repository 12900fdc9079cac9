/*
 * Builds a new journal model that keeps only the entries dated inside a day range, with both ends
 * inclusive and times of day ignored. Filter picks a builder by the model's runtime type. Each
 * builder creates a fresh model, carries over the source's metadata, and adds every row or receipt
 * that passes IsInTimeRange. The two IsInTimeRange overloads share one rule: a receipt is judged
 * by its header date, and a table row by its own DateTime.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.DataModel;
using System;

namespace Common_Journal.Helper.Filter
{
    public static class GeneralModelTimeRangeFilter
    {
        /// <summary>
        /// Only StandardJournal and EVVAVEXDataModel are supported. Any other type, or null, throws.
        /// </summary>
        public static AJournalDataModel Filter(DateTime pFrom, DateTime pUntil, AJournalDataModel pAJournalDataModel)
        {
            AJournalDataModel filteredModel = null;

            if (pAJournalDataModel is StandardJournal)
            {
                // Returns a new model; the caller's model is read for its rows and metadata.
                filteredModel = FilterStandardJournal(pAJournalDataModel as StandardJournal, pFrom, pUntil);
            }
            else if (pAJournalDataModel is EVVAVEXDataModel)
            {
                filteredModel = FilterIDEADataModel(pAJournalDataModel as EVVAVEXDataModel, pFrom, pUntil);
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            return filteredModel;
        }

        /// <summary>
        /// Creates a model with empty cashflow, receipt, tax and report tables and then copies each
        /// source table's non-null rows whose DateTime is in range. A table missing from the source
        /// stays empty in the result. The new tables are constructed with the source model as their
        /// argument, not with the new model.
        /// </summary>
        static EVVAVEXDataModel FilterIDEADataModel(EVVAVEXDataModel pModel, DateTime pFrom, DateTime pUntil)
        {
            EVVAVEXDataModel retFilteredModel = new EVVAVEXDataModel()
            {
                Cashflow = new CashFlowTable(pModel) { Rows = new CashflowRowList() },
                ReceiptTable = new ReceiptTable(pModel) { Rows = new ReceiptRowList() },
                Taxes = new TaxesTable(pModel) { Rows = new TaxRowList() },
                ReportTable = new ReportTable(pModel) { Rows = new ReportRowList() }
            };
            // Filter never passes null here, because a null model fails its type checks and throws
            // first. A direct null call still gets the empty tables.
            if (pModel == null)
            {
                return retFilteredModel;
            }

            // IndexFile is carried over whole; it is not filtered by date.
            retFilteredModel.IndexFile = pModel.IndexFile;

            if (pModel.Cashflow != null && pModel.Cashflow.Rows != null)
            {
                foreach (CashflowRow row in pModel.Cashflow.Rows)
                {
                    // Null rows are skipped instead of being dereferenced.
                    if (row == null) { continue; }

                    if (IsInTimeRange(row.DateTime, pFrom, pUntil) == true)
                    {
                        retFilteredModel.Cashflow.Rows.Add(row);
                    }
                }
            }

            if (pModel.ReceiptTable != null && pModel.ReceiptTable.Rows != null)
            {
                foreach (ReceiptRow row in pModel.ReceiptTable.Rows)
                {
                    if (row == null) { continue; }

                    if (IsInTimeRange(row.DateTime, pFrom, pUntil) == true)
                    {
                        retFilteredModel.ReceiptTable.Rows.Add(row);
                    }
                }
            }            

            // PositionTable is not created in the initializer above, so these adds depend on the
            // EVVAVEXDataModel constructor having created it.
            if (pModel.PositionTable != null && pModel.PositionTable.Rows != null)
            {
                foreach (PositionRow row in pModel.PositionTable.Rows)
                {
                    if (row == null) { continue; }

                    if (IsInTimeRange(row.DateTime, pFrom, pUntil) == true)
                    {
                        retFilteredModel.PositionTable.Rows.Add(row);
                    }
                }
            }

            if (pModel.ReportTable != null && pModel.ReportTable.Rows != null)
            {
                foreach (ReportRow row in pModel.ReportTable.Rows)
                {
                    if (row == null) { continue; }

                    if (IsInTimeRange(row.DateTime, pFrom, pUntil) == true)
                    {
                        retFilteredModel.ReportTable.Rows.Add(row);
                    }
                }
            }

            if (pModel.Taxes != null && pModel.Taxes.Rows != null)
            {
                foreach (var row in pModel.Taxes.Rows)
                {
                    if (row == null) { continue; }

                    if (IsInTimeRange(row.DateTime, pFrom, pUntil) == true)
                    {
                        retFilteredModel.Taxes.Rows.Add(row);
                    }
                }
            }

            return retFilteredModel;
        }

        /// <summary>
        /// Keeps the receipts whose header date is in range and then runs DoPostProcessing on the
        /// new journal, so post-processing sees only the filtered receipt list.
        /// </summary>
        static StandardJournal FilterStandardJournal(StandardJournal pStandardJournal, DateTime pFrom, DateTime pUntil)
        {
            StandardJournal ret = new StandardJournal();
            // A null source returns a bare StandardJournal: Receipts is not assigned and
            // DoPostProcessing is not called.
            if (pStandardJournal == null) { return ret; }

            ret.Receipts = new ReceiptList();

            // The metadata object is taken over from the source unchanged.
            ret.JournalDataModelMetadata = pStandardJournal.JournalDataModelMetadata;

            if (pStandardJournal.Receipts != null)
            {
                foreach (var currentReceipt in pStandardJournal.Receipts)
                {
                    if (IsInTimeRange(currentReceipt, pFrom, pUntil) == true)
                    {
                        ret.Receipts.Add(currentReceipt);
                    }
                }
            }

            ret.DoPostProcessing();
            return ret;
        }

        static bool IsInTimeRange(AReceipt pReceipt, DateTime pFrom, DateTime pUntil)
        {
            // Receipts without a header have no date to test, so they are dropped.
            if (pReceipt == null || pReceipt.Header == null) { return false; }

            return IsInTimeRange(pReceipt.Header.DateTime, pFrom, pUntil);
        }

        /// <summary>
        /// Compares calendar days only, by cutting every value to midnight of its own day. A row at
        /// 23:59 on the until day is kept, and one at 00:00 on the next day is not. If pFrom falls
        /// on a later day than pUntil, nothing can satisfy both bounds and every entry is filtered
        /// out.
        /// </summary>
        static bool IsInTimeRange(DateTime pSuspect, DateTime pFrom, DateTime pUntil)
        {
            DateTime simplifiedSuspect = new DateTime(pSuspect.Year, pSuspect.Month, pSuspect.Day);

            DateTime simplifiedFrom = new DateTime(pFrom.Year, pFrom.Month, pFrom.Day);
            DateTime simplifiedUntil = new DateTime(pUntil.Year, pUntil.Month, pUntil.Day);

            return ((simplifiedSuspect <= simplifiedUntil) && (simplifiedSuspect >= simplifiedFrom));
        }
    }
}
