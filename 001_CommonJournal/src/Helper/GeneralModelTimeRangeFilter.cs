/*
 * Cuts a journal model down to the records within a date range, comparing whole days only.
 * StandardJournal receipts are kept or dropped by their header's end time. For EVVAVEXDataModel,
 * each table's rows are judged by their own DateTime. A new model of the same type is returned,
 * carrying over the source's metadata.
 */
using System;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Report;

namespace Common_Journal.Helper
{
    public static class GeneralModelTimeRangeFilter
    {
        /// <summary>
        /// Dispatches on the runtime type of the model and returns a new filtered model rather than
        /// changing the one passed in.
        /// </summary>
        public static AJournalDataModel Filter(DateTime pFrom, DateTime pUntil, AJournalDataModel pAJournalDataModel)
        {
            AJournalDataModel pJournalModel = null;

            if (pAJournalDataModel is StandardJournal) {
                pJournalModel = FilterStandardJournal(pAJournalDataModel as StandardJournal, pFrom, pUntil);
            } else if (pAJournalDataModel is EVVAVEXDataModel) {
                pJournalModel = FilterIDEADataModel(pAJournalDataModel as EVVAVEXDataModel, pFrom, pUntil);
            } else {
                // Only StandardJournal and EVVAVEXDataModel are supported; any other model, or
                // null, throws.
                throw new ArgumentOutOfRangeException();
            }
            return pJournalModel;
        }

        private static EVVAVEXDataModel FilterIDEADataModel(EVVAVEXDataModel pModel, DateTime pFrom, DateTime pUntil)
        {
            // Each new table is constructed with the source model, and its row list starts empty
            // so the kept rows can be appended below.
            EVVAVEXDataModel filterdModel = new EVVAVEXDataModel {
                Cashflow = new CashFlowTable(pModel) {Rows = new CashflowRowList()},
                ReceiptTable = new ReceiptTable(pModel) {Rows = new ReceiptRowList()},
                Taxes = new Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxesTable(pModel) {Rows = new Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRowList()},
                ReportTable = new ReportTable(pModel) {Rows = new ReportRowList()}
            };

            // A null source yields the empty model built above.
            if (pModel == null) {
                return filterdModel;
            }

            // Of the model-level data, only the scheme metadata is carried over.
            filterdModel.SchemeMetadata = pModel.SchemeMetadata;

            if (pModel.Cashflow != null && pModel.Cashflow.Rows != null) {
                // Null rows and rows outside the range are skipped. The same test repeats for each
                // table below.
                foreach (CashflowRow row in pModel.Cashflow.Rows) {
                    if (row == null) {
                        continue;
                    }
                    if (!IsInTimeRange(row.DateTime, pFrom, pUntil)) {
                        continue;
                    }
                    filterdModel.Cashflow.Rows.Add(row);
                }
            }

            if (pModel.ReceiptTable != null && pModel.ReceiptTable.Rows != null) {
                foreach (ReceiptRow row in pModel.ReceiptTable.Rows) {
                    if (row == null) {
                        continue;
                    }
                    if (!IsInTimeRange(row.DateTime, pFrom, pUntil)) {
                        continue;
                    }
                    filterdModel.ReceiptTable.Rows.Add(row);
                }
            }

            if (pModel.PositionTable != null && pModel.PositionTable.Rows != null) {
                foreach (PositionRow row in pModel.PositionTable.Rows) {
                    if (row == null) {
                        continue;
                    }
                    if (!IsInTimeRange(row.DateTime, pFrom, pUntil)) {
                        continue;
                    }
                    filterdModel.PositionTable.Rows.Add(row);
                }
            }

            if (pModel.ReportTable != null && pModel.ReportTable.Rows != null) {
                foreach (ReportRow row in pModel.ReportTable.Rows) {
                    if (row == null) {
                        continue;
                    }
                    if (!IsInTimeRange(row.DateTime, pFrom, pUntil)) {
                        continue;
                    }
                    filterdModel.ReportTable.Rows.Add(row);
                }
            }

            if (pModel.Taxes != null && pModel.Taxes.Rows != null) {
                foreach (Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRow row in pModel.Taxes.Rows) {
                    if (row == null) {
                        continue;
                    }
                    if (!IsInTimeRange(row.DateTime, pFrom, pUntil)) {
                        continue;
                    }
                    filterdModel.Taxes.Rows.Add(row);
                }
            }

            return filterdModel;
        }

        private static StandardJournal FilterStandardJournal(StandardJournal pStandardJournal, DateTime pFrom, DateTime pUntil)
        {
            StandardJournal filterdJournal = new StandardJournal();

            // A null journal yields an empty journal whose Receipts list is left unset.
            if (pStandardJournal == null) {
                return filterdJournal;
            }
            filterdJournal.Receipts = new ReceiptList();
            // The metadata object is shared with the source journal, not duplicated.
            filterdJournal.JournalDataModelMetadata = pStandardJournal.JournalDataModelMetadata;

            if (pStandardJournal.Receipts != null) {
                foreach (AReceipt receipt in pStandardJournal.Receipts) {
                    if (IsInTimeRange(receipt, pFrom, pUntil)) {
                        filterdJournal.Receipts.Add(receipt);
                    }
                }
            }

            // SetMetadata is called only once the filtered receipts are in place.
            filterdJournal.SetMetadata();

            return filterdJournal;
        }


        /// <summary>
        /// Receipts without a header are dropped. Otherwise the header's EndDateTime decides.
        /// </summary>
        private static bool IsInTimeRange(AReceipt pReceipt, DateTime pFrom, DateTime pUntil)
        {
            if (pReceipt == null || pReceipt.Header == null) {
                return false;
            }

            var suspect = pReceipt.Header.EndDateTime;

            return IsInTimeRange(suspect, pFrom, pUntil);
        }

        private static bool IsInTimeRange(DateTime pSuspect, DateTime pFrom, DateTime pUntil)
        {
            // The time of day is dropped from all three values, so both bounds are inclusive whole
            // days. With from at 14:00 on the 1st and until at 00:00 on the 31st, a row at 08:00
            // on the 1st and one at 18:30 on the 31st are both kept.
            DateTime suspectDay = new DateTime(pSuspect.Year, pSuspect.Month, pSuspect.Day);
            DateTime from = new DateTime(pFrom.Year, pFrom.Month, pFrom.Day);
            DateTime until = new DateTime(pUntil.Year, pUntil.Month, pUntil.Day);

            return suspectDay <= until && suspectDay >= from;
        }
    }
}
