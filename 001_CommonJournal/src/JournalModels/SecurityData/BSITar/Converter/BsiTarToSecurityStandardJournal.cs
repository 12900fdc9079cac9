/*
 * Turns a BSI TAR log-message archive into a security standard journal by making one receipt for
 * each finished invoice transaction. Convert walks the archive's log messages and reports progress
 * through the archive's ConvertWorker. It keeps only transaction log messages whose certified data
 * finishes a transaction and carries invoice process data. For each such message it builds a
 * header from the protocol data, with tax lines from ToTaxratesByClassification and payments from
 * ToReceiptPayment. It then adds one position for each remaining tax line. The result also carries
 * the source archive and its interpreter metadata, so later steps can reach the raw data.
 */
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.SecurityReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Securtiy;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.SecurityData.StandardJournalSec;
using CytaNex.LogMessages.Meta;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.LogMessages.Helper;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Converter
{
  public class BsiTarToSecurityStandardJournal : AJournalConverter
  {
    /// <summary>
    /// Declares the target model, the security standard journal at version "1.0.0", and the source
    /// model, BSITar with an empty version string.
    /// </summary>
    public BsiTarToSecurityStandardJournal() :
      base(DatamodelFactory.GetMetadataByType(FiscalDataModel.SecurityStandardJournal, "1.0.0"), 
        DatamodelFactory.GetMetadataByType(FiscalDataModel.BSITar, ""))
    {
    
    }

    /// <summary>
    /// Throws on a null parameter. A source model that is not a BsiTar still yields a result
    /// holding an empty SecurityStandardJournal, with no BaseData and no InterpreterMetadata set.
    /// </summary>
    public override ConversionResult Convert(ConversionParameter pPara)
    {
      if (pPara == null)
      {
        throw new System.ArgumentNullException();
      }

      var retParameter = new ConversionResult(pPara);
      var bsiTarData = pPara.SourceModel as BsiTar;

      var retSec = new SecurityStandardJournal();
      
      if (bsiTarData != null && bsiTarData.LogMessages != null)
      {
        var maxSteps = bsiTarData.LogMessages.Count;
        var currenCount = 0;
        foreach (var logmessage in bsiTarData.LogMessages)
        {
          // The counter is read before it is incremented, so with 4 messages the percentages are
          // 0, 25, 50 and 75 while the text reads "1 / 4" to "4 / 4". An empty list never enters
          // the loop, so there is no division by zero.
          var percent = ((decimal) currenCount++ / maxSteps) * 100;
          var progressStatus = "logmessage " + (currenCount) + " / " + maxSteps;
          bsiTarData.ConvertWorker.ReportProgress((int)percent, progressStatus);
          if (logmessage != null && logmessage.ApplicationData != null && logmessage.ProtocolData != null)
          {
            var logTime = logmessage.ProtocolData.LogTime;
            var serial = "";
            if (logmessage.ProtocolData.SerialNumber != null)
            {
              serial = logmessage.ProtocolData.SerialNumber.ToString();
            }

            // Only transaction log messages (LogTra) whose operation is FinishTransaction become
            // receipts; start and update operations and other log types are passed over.
            if (logmessage.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
            {
              var certData = logmessage.ApplicationData.CertifiedData as CertifiedDataTransaction;
              if (certData != null && certData.OperationType == OperationType.FinishTransaction)
              {
                var clientId = certData.ClientID;
                var transactionId = certData.TransactionID;

                if (certData.ProcessData is InvoiceProcessData)
                {
                  var invoiceData = certData.ProcessData as InvoiceProcessData;
                  if (invoiceData != null)
                  {
                    // The clerk name carries the client ID and the clerk number is fixed at 1. The
                    // receipt number is the transaction ID and the serial comes from the protocol
                    // data, or "" when it has none.
                    var currenReceiptToAdd = new SecurityInvoice()
                    {
                      Header = new ReceiptHeader()
                      {
                        DateTime = logTime,
                        ReceiptNumber = transactionId,
                        CashregisterSerial = serial.ToString(),
                        ClerkInfo = new JournalModels.Combined.IDEADescriptionStandard.General.Clerk()
                        {
                          ClerkName = clientId,
                          ClerkID = 1
                        },
                      },
                      Taxes = ToTaxratesByClassification(invoiceData.Taxes),
                      ReceiptPayment = ToReceiptPayment(invoiceData.PaymentAmounts)
                    };
                    currenReceiptToAdd.Header.FreeText = invoiceData.DSFinVKProcessType.ToString();
                    currenReceiptToAdd.Positions = new JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList.RegistrationReceiptPositionList();

                    // The invoice holds no item lines, so each tax line becomes one position of
                    // its gross amount with multiplier 1. Tax lines with a zero gross amount were
                    // already dropped, so no empty positions appear.
                    foreach (var taxratesByClassification in currenReceiptToAdd.Taxes)
                    {
                      var posToAdd = new SecurityPosition()
                      {
                        PositionText = "Positionswert " + taxratesByClassification.TaxrateClassification
                      };
                      posToAdd.AddGrossTaxAmountByRate(taxratesByClassification.GrossAmount, taxratesByClassification.Rate);
                      posToAdd.Amount = taxratesByClassification.GrossAmount;
                      posToAdd.Multiplier = 1;
                      currenReceiptToAdd.Positions.Add(posToAdd);
                    }
                    
                    // The journal and its receipt list are created only when they are still null,
                    // just before the first receipt is added.
                    if (retSec.StandardJournal == null)
                    {
                      retSec.StandardJournal = new StandardJournal();
                    }
                    if (retSec.StandardJournal.Receipts == null)
                    {
                      retSec.StandardJournal.Receipts = new JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList();
                    }                    
                    retSec.StandardJournal.Receipts.Add(currenReceiptToAdd);
                  }
                }
              }
            }
          }
        }
      }

      if (bsiTarData != null)
      {
        retSec.InterpreterMetadata = bsiTarData.InterpreterMetadata;
        retSec.BaseData = bsiTarData;
      }
      retParameter.ConvertedData = retSec;

      return retParameter;
    }

    /// <summary>
    /// Copies each non-null payment amount into a payment element, using the payment type's enum
    /// name as the individual type name. A null input gives a payment with an empty element list,
    /// never null.
    /// </summary>
    private static ReceiptPayment ToReceiptPayment(PaymentAmounts pAmounts)
    {
      var retPayment = new ReceiptPayment()
      {
        Elements = new PaymentElementList()
      };

      if (pAmounts != null)
      {
        foreach (var paymentAmount in pAmounts)
        {
          if (paymentAmount != null)
          {
            var currentPaymentElement = new PaymentElement()
            {
              Amount = paymentAmount.Amount,
              IndividualPaymentTypeName = paymentAmount.PaymentType.ToString()
            };

            retPayment.Elements.Add(currentPaymentElement);
          }
        }
      }
      return retPayment;
    }

    /// <summary>
    /// Copies tax entries into registration tax rates, keeping gross amount, rate, tax ID and
    /// classification. Null items and entries with a gross amount of exactly 0 are skipped, and
    /// null input gives an empty list.
    /// </summary>
    private static TaxrateList ToTaxratesByClassification(TaxesList pInvoiceDataTaxes)
    {
      var retTaxratesByClassification = new TaxrateList();

      if (pInvoiceDataTaxes != null)
      {
        foreach (var taxItem in pInvoiceDataTaxes)
        {
          if (taxItem != null && taxItem.GrossAmount != 0)
          {
            var currentAdd = new RegistrationReceiptTaxRate()
            {
              GrossAmount = taxItem.GrossAmount,
              Rate = taxItem.Rate,
              TaxID = taxItem.TaxID,
              TaxrateClassification = taxItem.TaxClassification
            };

            retTaxratesByClassification.Add(currentAdd);
          }
        }
      }
      return retTaxratesByClassification;
    }
  }
}
