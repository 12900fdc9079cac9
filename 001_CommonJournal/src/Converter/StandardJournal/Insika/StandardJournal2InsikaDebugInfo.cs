/*
 * Builds a debug view of a standard journal for Insika. Convert checks that the source model is a
 * standard journal with a receipt list, then Journal2InsikaDebug walks the receipts in journal
 * order. Each taxable receipt with Insika transaction security and each Z1 financial report with
 * Insika report data becomes one DebugInfoRow. A row holds the sequence number, the TIM
 * information, the plain and TLV request and response strings taken from the security element's
 * debug information, and the receipt's own text. All other receipts give no row, so the row list
 * keeps journal order but only for receipts that pass these checks.
 */
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.Insika.DebugInfo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;

namespace Common_Journal.Converter.StandardJournal.Insika
{
    public class StandardJournal2InsikaDebugInfo: AJournalConverter
    {
        #region public Methods

        /// <summary>
        /// Hands the InsikaDebug 1.0.0 and StandardJournal 0.9.0 metadata, in that order, to the
        /// base converter.
        /// </summary>
        public StandardJournal2InsikaDebugInfo():base(

            DatamodelFactory.GetMetadataByType(FiscalDataModel.InsikaDebug, "1.0.0"),
            DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, "0.9.0"))
        {
        }

        #endregion

        #region Public Compiler Methode

        /// <summary>
        /// The as-cast gives null for any other source model type, so a wrong model, like a journal
        /// without receipts, returns the result with ConvertedData never assigned.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {

            ConversionResult ret = new ConversionResult(pPara);
            JournalModels.Combined.StandardJournal.Current.StandardJournal journal = pPara.SourceModel as JournalModels.Combined.StandardJournal.Current.StandardJournal;
            if (journal == null || journal.Receipts == null)
            {
                return ret;
            }

            ret.ConvertedData = Journal2InsikaDebug(journal);

            return ret;
        }
        #endregion

        #region Journal2InsikaDebug

        /// <summary>
        /// Always returns an InsikaDebug whose Data.Rows is set, even when no receipt qualifies and
        /// the list stays empty.
        /// </summary>
        private static InsikaDebug Journal2InsikaDebug(JournalModels.Combined.StandardJournal.Current.StandardJournal journal)
        {
            InsikaDebug ret = new InsikaDebug() {Data = new DataModel()};
            DebugInfoRowList rowList = new DebugInfoRowList();

            foreach (AReceipt receipt in journal.Receipts)
            {
                if (receipt is TaxableReceipt)
                {
                    TaxableReceipt tr = receipt as TaxableReceipt;
                    // A taxable receipt without security, or with security of another type, is
                    // skipped and produces no row.
                    InsikaTransactionSecurityElement sec = receipt.Security as InsikaTransactionSecurityElement;
                    if (sec == null)
                    {
                        continue;
                    }
                    // Each debug string is looked up by its InsikaDebugInfoType from the same
                    // debug information; Exception is the only field filled in afterwards.
                    DebugInfoRow newRow = new DebugInfoRow()
                                              {
                                                  InsikaType = InsikaType.Transaction,
                                                  SequenceID = sec.SequenceNumber,
                                                  TimInfo = sec.TIMInformation.ToString(),
                                                  Certificate = sec.TIMInformation.Certificate.ToString(),
                                                  TLVRequest = sec.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.RequestTLV),
                                                  PlainResponse = sec.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PlainResponse),
                                                  PlainRequest = sec.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PlainRequest),
                                                  TLVResponse = sec.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.ResponseTLV),
                                                  Receipt = tr.ToString()
                                              };
                    // Exception stays unset when no TIM exception was recorded for this
                    // transaction.
                    if (sec.TimException != null)
                    {
                        newRow.Exception = sec.TimException.ToString();
                    }


                    rowList.Add(newRow);

                   // Ends the work for this receipt so it is not also examined by the report
                   // branch below.
                   continue;
                }

                if (receipt is FinancialReport)
                {
                    FinancialReport reportRec = receipt as FinancialReport;
                    // Only Z1 reports produce rows; any other financial report is passed over.
                    if (!reportRec.IsZ1Report())
                    {
                        continue;
                    }

                    InsikaReportData reportSecurity = reportRec.Security as InsikaReportData;
                    if (reportSecurity == null)
                    {
                        continue;
                    }

                    // Report rows use the report sequence number and never set Certificate or
                    // Exception, unlike transaction rows.
                    DebugInfoRow newRow = new DebugInfoRow()
                    {
                        InsikaType = InsikaType.Report,
                        SequenceID = reportSecurity.ReportSequenceNumber,
                        TimInfo = reportSecurity.TIMInformation.ToString(),                       
                        PlainResponse = reportSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PlainResponse),
                        PlainRequest = reportSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PlainRequest),
                        Receipt = reportRec.ToString(),
                        TLVRequest =  reportSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.RequestTLV) ,
                        TLVResponse = reportSecurity.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.ResponseTLV)
                    };
                    rowList.Add(newRow);
                }

            }
            // The row list is attached only after the loop, so Rows is set once, whether or not it
            // has entries.
            ret.Data.Rows = rowList;
            return ret;
        }

        #endregion
    }
}
