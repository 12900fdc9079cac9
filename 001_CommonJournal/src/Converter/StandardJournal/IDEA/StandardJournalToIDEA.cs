/*
 * Converts a StandardJournal model into an EVVAVEXDataModel for IDEA. Convert checks the source,
 * sorts the receipts by day and passes each one to one of two row converters. Reports go to the
 * report converter and all other receipts go to the receipt converter, and each result is added to
 * the new model. Post-processing then runs with its status events passed on to this converter's
 * main status, and metadata is set last. The converters and the Result property stay on the
 * instance, so each call to Convert replaces the last result.
 */
using System;
using System.Linq;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.ReportConverter;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.General;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Report;

namespace Common_Journal.Converter.StandardJournal.IDEA
{
    public class StandardJournalToIDEA : AJournalConverter
    {
        /// <summary>
        /// Both row converters are created once per converter instance and reused for every receipt
        /// in every Convert call.
        /// </summary>
        private readonly Receipt2ReceiptRow mReceipt2ReceiptRowConverter = new Receipt2ReceiptRow();
        private readonly Report2ReceiptRowConverter mReceipt2ReportRowConverter = new Report2ReceiptRowConverter();

		/// <summary>
		/// The base receives the IDEA metadata at version "2.0.2" and the StandardJournal metadata,
		/// which has an empty version string.
		/// </summary>
		public StandardJournalToIDEA() : base(SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.IDEA, "2.0.2"),
            SingletonBase<DatamodelFactory>.Instance.GetMetadataByType(Common_Journal.General.Enumerals.FiscalDataModel.StandardJournal,""))
        {
        }

        /// <summary>
        /// Holds the model being built. A new one is assigned at the start of each conversion.
        /// </summary>
        private EVVAVEXDataModel Result { get; set; }

		#region AJournalConverter

        public override ConversionResult Convert(ConversionParameter pParameter)
        {
	        var reportName = "Converting to " + TargetModel;
	        // All argument checks run before InitMainProcess, so bad input throws before any
	        // progress is reported.
	        if (pParameter == null) throw new ArgumentNullException("pParameter");
            if (pParameter.SourceModel == null) throw new ArgumentException("SourceModel is not set");
            if (!(pParameter.SourceModel is Common_Journal.JournalModels.StandardJournal.Current.StandardJournal)) throw new ArgumentException("SourceModel is from wrong datatype");

			var inputJournal = pParameter.SourceModel as Common_Journal.JournalModels.StandardJournal.Current.StandardJournal;
            var journalReceiptList = inputJournal.Receipts;
	        // A missing or empty receipt list throws instead of producing an empty model.
	        if (journalReceiptList == null || journalReceiptList.Count < 1)
	        {
		        throw new Exception("there are no receipts to export");
	        }

	        // Sorts by the calendar day of EndDateTime only, and null entries sort first as
	        // DateTime.MinValue. OrderBy is stable, so receipts on the same day keep their input
	        // order.
	        var orderedReceiptList = journalReceiptList.OrderBy(pReceipt => pReceipt == null ? DateTime.MinValue : pReceipt.Header.EndDateTime.Date).ToList();

			// The total is the full list count. Each entry, including nulls, reports one step at
			// the top of the loop, so the progress count reaches this total.
			InitMainProcess(reportName, journalReceiptList.Count);

            Result = new EVVAVEXDataModel(pParameter.SourceModel.RegisterInfo)
            {
                TaxpayerInfo = pParameter.SourceModel.TaxpayerInfo
            };

			foreach (var receipt in orderedReceiptList)
			{
				ReportMainProgress(1);

				if (receipt == null) continue;

				// A report is added with its header's receipt number. Any other receipt is added
				// as a receipt row. A converter result of null is not added.
				if (receipt is AReport)
				{
					var rRow = mReceipt2ReportRowConverter.Convert(receipt as AReport);
					if (rRow != null) Result.AddReport(rRow, receipt.Header.ReceiptNumber);
				}
				else
				{
					var r = mReceipt2ReceiptRowConverter.Convert(receipt);
					if (r != null) Result.AddReceipt(r);
				}
			}

			// Subscribed before DoPostProcessing so that status changes raised during
			// post-processing reach the main status reporting.
			Result.StatusChanged += StandardJournalProcessChangedHandler;

            Result.DoPostProcessing();
            var resultParameter = new ConversionResult(pParameter)
                                      {
                                          Result = Result
                                      };
            // Metadata is set only after post-processing has run on the finished model.
            resultParameter.Result.SetMetadata();
            ReportProcessEnded();
            return resultParameter;
        }

        /// <summary>
        /// Forwards the result model's status events unchanged to the main status handler.
        /// </summary>
        private void StandardJournalProcessChangedHandler(object pPsender, AStatusReportingComponent.StatusChangedEventArgs pPargs)
        {
            ReportMainStatusHandler(pPsender, pPargs);
        }

		#endregion
	}
}
