/*
 * Converts a StandardJournal into an EVVAVEXDataModel for the IDEA target. The receipts are sorted
 * by calendar date. Each AReport then goes to the report converter and every other receipt to
 * Receipt2ReceiptRow, and each non-null row is added to the result. Progress is set up with the
 * receipt count before the loop and advanced once per list entry, so it reaches the count even
 * when entries are skipped. The end of the process is reported only after post-processing.
 */
using System;
using System.Linq;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.RegistrationReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.ReportConverter;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA
{
    public class StandardJournalToIDEA : AJournalConverter
    {
        /// <summary>
        /// Both converters are created once and reused for every receipt of every Convert call.
        /// </summary>
        private readonly Receipt2ReceiptRow  mReceipt2ReceiptRowConverter = new Receipt2ReceiptRow();
        private readonly Report2ReceiptRowConverter mReceipt2ReportRowConverter = new Report2ReceiptRowConverter();
      
        /// <summary>
        /// The base class receives the metadata of the IDEA model and of the StandardJournal model,
        /// both looked up through DatamodelFactory.
        /// </summary>
        public StandardJournalToIDEA()
            : base(DatamodelFactory  .GetMetadataByType(FiscalDataModel.IDEA          , "2.0.2"), 
                   DatamodelFactory  .GetMetadataByType(FiscalDataModel.StandardJournal, ""   ))
        {
        }

        /// <summary>
        /// Replaced at the start of each Convert call, so it only refers to the most recent
        /// conversion.
        /// </summary>
        private EVVAVEXDataModel Result { get; set; }

        public override ConversionResult Convert(ConversionParameter pParameter)
        {
            string  name = "Converting to " + TargetModel?.ToString();

            if(pParameter == null)
            {
                throw  new ArgumentNullException(nameof(pParameter));
            }
            // Preconditions are a non-null parameter and a non-null SourceModel of type
            // StandardJournal; a null or empty receipt list also throws, just below.
            if(pParameter.SourceModel == null)
            {
                throw  new ArgumentException("SourceModel is not set");
            }
            if(!(pParameter.SourceModel is StandardJournal))
            {
                throw  new ArgumentException("SourceModel is from wrong datatype");
            }

            var receiptList = ((StandardJournal)pParameter.SourceModel).Receipts;
            if(receiptList == null || receiptList.Count < 1)
            {
                throw new Exception("there are no receipts to export");
                
            }

            // Sorting uses only the date part, so receipts from the same day keep their original
            // relative order because OrderBy is stable; a null entry gives a null key, which sorts
            // before every date.
            var receiptListAsReceiptEnumerable = receiptList.OrderBy(pReceipt => pReceipt?.Header.DateTime.Date).ToList();
            InitMainProcess(name,receiptList.Count);

             // The taxpayer info is taken from the source model.
             Result = new EVVAVEXDataModel
                          {
                              TaxpayerInfo = pParameter.SourceModel.TaxpayerInfo
                          };
            foreach(AReceipt rec in receiptListAsReceiptEnumerable)
            {
                // Progress advances before the null check so that skipped entries are still
                // counted.
                ReportMainProgress(1);
                if(rec != null)
                {
                    if(rec is AReport)
                    {
                        ReportRow row = mReceipt2ReportRowConverter.Convert((AReport) rec);
                        if(row != null)
                        {
                            // Reports are added under their header receipt number, and a null row
                            // from the report converter adds nothing.
                            Result.AddReport(row,rec.Header.ReceiptNumber,0);
                        }

                    }
                    else
                    {
                        // Null results, such as programming receipts numbered 0, are filtered out
                        // here.
                        ReceiptRow row = mReceipt2ReceiptRowConverter.Convert(rec);
                        if(row != null)
                        {
                            Result.AddReceipt(row);
                        }
                    }
                }
            }
            
            Result.DoPostProcessing();
            // The returned result keeps the original parameter and exposes the built model as
            // ConvertedData.
            var result = new ConversionResult(pParameter){ConvertedData = Result};
            result.ConvertedData.DoPostProcessing();
            ReportProcessEnded();
            return result;
        }

        private void StandardJournalProcessChangedHandler(object pPsender, StatusChangedEventArgs pPargs)
        {
            ReportMainStatusHandler(pPsender, pPargs);
        }
    }
}
