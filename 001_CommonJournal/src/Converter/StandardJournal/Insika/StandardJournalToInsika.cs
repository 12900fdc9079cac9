/*
 * Converts a standard journal into the Insika XML data model. Convert checks the source model,
 * then Journal2InsikaXml first derives one shared timParams from the first receipt that has
 * security. It then walks the receipts in order, appending a transaction node for each taxable
 * receipt with Insika transaction security and a report node for each Z1 financial report with
 * Insika report data. Transaction nodes take their VAT containers and position hash from the
 * security element's debug strings, while report nodes build VAT containers from the report's
 * numeric VAT data. Helper methods format amounts as digit strings without a decimal separator,
 * dates as year, month and day, and times as hours and minutes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common_Journal.Converter.General;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.Insika.Xml;
using Common_Journal.JournalModels.Insika.Xml.DataModel;
using Common_Journal.JournalModels.Insika.Xml.DataModel.@params;
using Common_Journal.JournalModels.Insika.Xml.DataModel.general;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction.Item;
using Common_Journal.JournalModels.Insika.Xml.DataModel.report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer;

namespace Common_Journal.Converter.StandardJournal.Insika
{
    public class StandardJournalToInsika: AJournalConverter
    {
        #region public Methods

        public StandardJournalToInsika():base(

            DatamodelFactory.GetMetadataByType(FiscalDataModel.Insika, "1.0.0"),
            DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal, ""))
        {
        }

        #endregion

        #region Public Compiler Methode

        /// <summary>
        /// Any source that is not a standard journal, or a journal without receipts, returns the
        /// result with ConvertedData never assigned.
        /// </summary>
        public override ConversionResult Convert(ConversionParameter pPara)
        {

            ConversionResult ret = new ConversionResult(pPara);
            JournalModels.Combined.StandardJournal.Current.StandardJournal journal = pPara.SourceModel as JournalModels.Combined.StandardJournal.Current.StandardJournal;
            if (journal == null || journal.Receipts == null)
            {
                return ret;
            }

            ret.ConvertedData = Journal2InsikaXml(journal);

            return ret;
        }
        #endregion

        #region Journal2InsikaXml

        /// <summary>
        /// The model starts with an empty node list and timParams, so even an early return hands
        /// back a non-null structure.
        /// </summary>
        private static InsikaDataModel Journal2InsikaXml(JournalModels.Combined.StandardJournal.Current.StandardJournal journal)
        {
            InsikaDataModel ret = new InsikaDataModel() { Data = new JournalModels.Insika.Xml.DataModel.Insika()
            {
                InsikaNodeList = new JournalModels.Insika.Xml.DataModel.general.InsikaNodeList(),
                timParams = new timParams()
            }
            
            };
            // With no journal or receipt list, the initialized but empty model is returned.
            if (journal == null || journal.Receipts == null)
            {
                return ret;
            }

            // Replaces the placeholder timParams with those derived from the first receipt that
            // carries security.
            ret.Data.timParams = GetTimParamsFromReceipts(journal.Receipts);
            ReceiptList receipts = journal.Receipts;
            foreach (AReceipt receipt in receipts)
            {
                if (receipt is TaxableReceipt)
                {
                    TaxableReceipt tr = receipt as TaxableReceipt;
                    #region TaxableReceipt
                    // Taxable receipts without security, or with another kind of security, add no
                    // node to the list.
                    if (tr.Security != null && tr.Security is InsikaTransactionSecurityElement)
                    {
                        InsikaTransactionSecurityElement sec = tr.Security as InsikaTransactionSecurityElement;
                        // Without debug information, operatorId and the position hash stay unset.
                        transaction newTrans = new transaction()
                                                                   {
                                                                       operatorId = sec.InsikaDebugInformation?.GetInfoByType(InsikaDebugInfoType.OperatorID)
                                                                   };
                        // Without a header, date and time stay unset.
                        if (tr.Header != null)
                        {
                            newTrans.date = DateTimeToInsikaDate(tr.Header.DateTime);
                            newTrans.time = DateTimeToInsikaTime(tr.Header.DateTime);
                        }
                        if (sec.TIMInformation != null && sec.TIMInformation.TaxpayerInformation != null)
                        {
                            TimTaxpayerInformation tpInfo = sec.TIMInformation.TaxpayerInformation;
                            // The invariant culture keeps the digits independent of the thread's
                            // culture settings.
                            newTrans.tpIdNo = tpInfo.TIMIdentificationNumber.ToString(CultureInfo.InvariantCulture);
                            newTrans.tpId = tpInfo.TIMTpID;
                        }
                        newTrans.seqNoTransaction = sec.SequenceNumber.ToString(CultureInfo.InvariantCulture);
                        if (sec.Signature != null)
                        {
                            newTrans.sig = sec.Signature.SignatureAsHexadecimalString;
                        }
                        // Container 1 is only assigned when found, while 2 to 6 are assigned
                        // directly and may be null. A container is null when its turnover or
                        // negative turnover string is missing or empty.
                        if (sec.InsikaDebugInformation != null)
                        {
                            vatContainer vatContainer = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 1);
                            if (vatContainer != null)
                            {
                                newTrans.vatContainer1 = vatContainer;
                            }
                            newTrans.vatContainer2 = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 2);
                            newTrans.vatContainer3 = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 3);
                            newTrans.vatContainer4 = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 4);
                            newTrans.vatContainer5 = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 5);
                            newTrans.vatContainer6 = GetVatContainerFromDebugInformation(sec.InsikaDebugInformation, 6);
                        }
                        // Only taxable positions become items; see PositionsToItemList.
                        newTrans.itemList = PositionsToItemList(tr.Positions);
                        newTrans.hashTransactionItems = sec.InsikaDebugInformation?.GetInfoByType(InsikaDebugInfoType.PositionHash);
                        // Every transaction gets the same fixed currency value, not one taken from
                        // the receipt.
                        newTrans.currency = "978";
                        ret.Data.InsikaNodeList.Add(newTrans);

                    }
                    #endregion

                    continue;
                }

                if (receipt is FinancialReport)
                {
                    FinancialReport reportRec = receipt as FinancialReport;
                    // Only Z1 reports become report nodes; other financial reports are skipped.
                    if (!reportRec.IsZ1Report())
                    {
                        continue;
                    }
                    InsikaReportData repData = reportRec.Security as InsikaReportData;
                    if (repData != null)
                    {
                        report newRep = new report();

                        // Without TIM information, the lifecycle stays unset.
                        string lifeCycle = repData.TIMInformation?.LifeCycleAsString;


                        newRep.lifecycle = lifeCycle;
                        // The sequence numbers are copied as they stand, without the
                        // culture-invariant formatting used for the transaction sequence number.
                        newRep.seqNoReport = repData.ReportSequenceNumber;
                        newRep.seqNoTransactionFirst = repData.StartTransactionNumber;
                        newRep.seqNoTransactionLast = repData.EndTransactionNumber;
                        // As in the transaction branch, without a signature or a header the
                        // signature or date and time stay unset.
                        if (repData.Signature != null)
                        {
                            newRep.sig = repData.Signature.SignatureAsHexadecimalString;
                        }
                        if (reportRec.Header != null)
                        {
                            newRep.date = DateTimeToInsikaDate(reportRec.Header.DateTime);
                            newRep.time = DateTimeToInsikaTime(reportRec.Header.DateTime);
                        }

                        if (repData.TIMInformation != null && repData.TIMInformation.TaxpayerInformation != null)
                        {
                            newRep.tpId = repData.TIMInformation.TaxpayerInformation.TIMTpID;
                            newRep.tpIdNo = repData.TIMInformation.TaxpayerInformation.TIMIdentificationNumber.ToString(CultureInfo.InvariantCulture);
                        }

                        // IDs 1 to 6 are looked up one by one. When GetByID returns null, the
                        // helper returns null and that container stays empty. Values come from
                        // numbers formatted by FormatValueToInsikaXmlValue with the sign stripped.
                        newRep.vatContainer1 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(1));
                        newRep.vatContainer2 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(2));
                        newRep.vatContainer3 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(3));
                        newRep.vatContainer4 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(4));
                        newRep.vatContainer5 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(5));
                        newRep.vatContainer6 = TimVatContainer2InsikaXmlVatContainer(repData.Vats.GetByID(6));

                        ret.Data.InsikaNodeList.Add(newRep);
                    }

                }

            }
            return ret;
        }

        /// <summary>
        /// Only the first taxable receipt or financial report with any security decides the
        /// result; receipts and reports without security are passed over, and later receipts are
        /// not examined. A report with security of another type gives empty parameters.
        /// </summary>
        private static timParams GetTimParamsFromReceipts(ReceiptList receipts)
        {
            timParams ret = new timParams();

            foreach (AReceipt receipt in receipts)
            {
                if (receipt is TaxableReceipt)
                {
                    if (receipt.Security == null)
                    {
                        continue;
                    }
                    InsikaTransactionSecurityElement sec = receipt.Security as InsikaTransactionSecurityElement;

                    // A taxable receipt whose security is of another type casts to null here and
                    // yields empty parameters, but still ends the search.
                    return InsikaTransactionSecurityElement2TimParams(sec);
                }

                if (receipt is FinancialReport)
                {
                    if (receipt.Security == null)
                    {
                        continue;
                    }
                    return ReportSecurity2Params(receipt.Security as InsikaReportData);
                }
            }
            return ret;
        }

        /// <summary>
        /// A null element gives empty parameters. Without TIM information only the empty object is
        /// returned, so itemProfile is set only when TIM information exists.
        /// </summary>
        private static timParams InsikaTransactionSecurityElement2TimParams(InsikaTransactionSecurityElement pSec)
        {
            timParams ret = new timParams();
            if (pSec == null)
            {
                return ret;
            }
            if (pSec.TIMInformation != null)
            {
                if (pSec.TIMInformation.Certificate != null)
                {
                    ret.certificate = pSec.TIMInformation.Certificate.AsBase64String;
                }
                // itemProfile is fixed at "1", the same value the report path sets.
                ret.itemProfile = (1).ToString(CultureInfo.InvariantCulture);
                if (pSec.TIMInformation.TIMVersionNumber != null)
                {
                    ret.timVersion = pSec.TIMInformation.TIMVersionNumber.ToString();
                }

                if (pSec.TIMInformation.TaxpayerInformation != null)
                {
                    ret.tpId = pSec.TIMInformation.TaxpayerInformation.TIMTpID;
                    // Formatted with the invariant culture, as in the transaction nodes, so the
                    // parameter matches the per-node tpIdNo.
                    ret.tpIdNo = pSec.TIMInformation.TaxpayerInformation.TIMIdentificationNumber.ToString(CultureInfo.InvariantCulture);
                }
                
            }
            return ret;
        }

        /// <summary>
        /// Picks the four debug strings for the given VAT ID. An ID outside 1 to 6 matches no case
        /// and returns null. The container is also dropped when its turnover or negative turnover
        /// is null or empty, whereas vat and vatRate may stay null or empty.
        /// </summary>
        private static vatContainer GetVatContainerFromDebugInformation(InsikaDebugInformation pInfo, int pVatID)
        {
            vatContainer ret = null;
            switch (pVatID)
            {
                case 1:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat1Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat1NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat1Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat1Rate)

                              };
                    break;
                case 2:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat2Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat2NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat2Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat2Rate)

                              };
                    break;
                case 3:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat3Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat3NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat3Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat3Rate)

                              };
                    break;
                case 4:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat4Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat4NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat4Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat4Rate)

                              };
                    break;
                case 5:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat5Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat5NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat5Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat5Rate)

                              };
                    break;
                case 6:
                    ret = new vatContainer()
                              {
                                  turnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat6Turnover),
                                  negativeTurnover = pInfo.GetInfoByType(InsikaDebugInfoType.Vat6NegativeTurnover),
                                  vat = pInfo.GetInfoByType(InsikaDebugInfoType.Vat6Vat),
                                  vatRate = pInfo.GetInfoByType(InsikaDebugInfoType.Vat6Rate)

                              };
                    break;
            }

            if (ret != null)
            {

                // Turnover is required; without it the whole container is left out.
                if (String.IsNullOrEmpty(ret.turnover))
                {
                    return null;
                }

                // Negative turnover is required as well, so a container with turnover but no
                // negative turnover also becomes null.
                if (String.IsNullOrEmpty(ret.negativeTurnover))
                {
                    return null;
                }

                // Removes every minus sign from the debug string, so "-1250" becomes "1250".
                ret.negativeTurnover = ret.negativeTurnover.Replace("-", "");
            }

            return ret;



        }

        /// <summary>
        /// As in the transaction path, a missing certificate or TIMVersionNumber leaves its
        /// parameter unset.
        /// </summary>
        private static timParams ReportSecurity2Params(InsikaReportData reportSecurity)
        {
            timParams ret = new timParams();
            if (reportSecurity != null && reportSecurity.TIMInformation != null)
            {
                if (reportSecurity.TIMInformation.Certificate != null)
                {
                    ret.certificate = reportSecurity.TIMInformation.Certificate.AsBase64String;
                }
                ret.itemProfile = "1";
                if (reportSecurity.TIMInformation.TIMVersionNumber != null)
                {
                    ret.timVersion = reportSecurity.TIMInformation.TIMVersionNumber.ToString();
                }
                if (reportSecurity.TIMInformation.TaxpayerInformation != null)
                {
                    TimTaxpayerInformation tpInfo = reportSecurity.TIMInformation.TaxpayerInformation;
                    ret.tpId = tpInfo.TIMTpID;
                    ret.tpIdNo = tpInfo.TIMIdentificationNumber.ToString(CultureInfo.InvariantCulture);
                }
            }

            return ret;
        }

        /// <summary>
        /// Non-taxable positions are skipped. The six prices follow the tax classes in the order
        /// Standard, Lowered, AverageOther, Taxfree, Average and NotTaxable, and a class without a
        /// rate gives a null price.
        /// </summary>
        private static itemList PositionsToItemList(RegistrationReceiptPositionList positions)
        {
            itemList ret = new itemList();

            foreach (ARegistrationReceiptPosition pos in positions)
            {
                if (pos is ATaxablePosition)
                {
                    ATaxablePosition taxPos = pos as ATaxablePosition;
                    item newItem = new item()
                                       {
                                           name = pos.PositionText,
                                           price1 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.Standard)),
                                           price2 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.Lowered)),
                                           price3 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.AverageOther)),
                                           price4 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.Taxfree)),
                                           price5 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.Average)),
                                           price6 = Taxrate2Price(taxPos.Taxrates.GetRateByType(TaxClassification.NotTaxable)), 
                                           qnt = "1"
                                            };
                    // Quantity defaults to "1" and is replaced by the Multiplier only for item
                    // positions with a nonzero Multiplier. For example, a Multiplier of 3 gives
                    // "3", while 0 keeps "1".
                    if (pos is ATaxableItemPosition)
                    {
                     ATaxableItemPosition itemPos = pos as ATaxableItemPosition;
                        if (itemPos.Multiplier != 0)
                        {
                            newItem.qnt = itemPos.Multiplier.ToString(CultureInfo.InvariantCulture);
                        }             
                    }
                    // Charge or discount positions keep their prices but are flagged with
                    // discountSurcharge.
                    if (pos is ChargeDiscountPosition)
                    {
                        newItem.discountSurcharge = true;
                    }


                    ret.Add(newItem);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns null when the position has no rate of that class; otherwise formats the gross
        /// amount with its sign kept, so -2.50 gives "-250".
        /// </summary>
        private static string Taxrate2Price(RegistrationReceiptTaxRate pRate)
        {
            if (pRate == null)
            {
                return null;
            }
            decimal p = pRate.GrossAmount;
            return FormatValueToInsikaXmlValue(p, false);
        }

        /// <summary>
        /// Builds hours and minutes with zero padding and drops the seconds, so 9:05 gives "0905".
        /// </summary>
        private static string DateTimeToInsikaTime(DateTime endDateTime)
        {
            string h = endDateTime.Hour.ToString(CultureInfo.InvariantCulture);
            string m = endDateTime.Minute.ToString(CultureInfo.InvariantCulture);

            if (h.Length < 2)
            {
                h = "0"+h;
            }
            if (m.Length < 2)
            {
                m = "0" + m;
            }

            return h + m;
        }

        /// <summary>
        /// The four amounts are formatted with the default sign stripping, so negative values lose
        /// their minus sign; vatChanged and overflow are copied as they are.
        /// </summary>
        private static vatContainer TimVatContainer2InsikaXmlVatContainer(VATContainer pContainer)
        {
            if(pContainer == null)
            {
                return null;
            }

            vatContainer ret = new vatContainer()
                                   {
                                       negativeTurnover = FormatValueToInsikaXmlValue(pContainer.tim_turnover_negative),
                                       turnover = FormatValueToInsikaXmlValue(pContainer.tim_turnover),
                                       vat = FormatValueToInsikaXmlValue(pContainer.tim_vat),
                                       vatRate = FormatValueToInsikaXmlValue(pContainer.tim_rate),
                                       vatChanged = pContainer.tim_vat_changed,
                                       overflow = pContainer.tim_overflow
                                   };
           return ret;
        }

        /// <summary>
        /// Works on the absolute value and remembers the sign. For example, 12.30 gives "12.30",
        /// then "1230"; 0.05 gives "005", then "5"; and -3.5 with pStripPreSign false gives "-350".
        /// </summary>
        private static string FormatValueToInsikaXmlValue(decimal pAsDecimal, bool pStripPreSign = true)
        {
            bool neg = false;
            if (pAsDecimal < 0)
            {
                pAsDecimal *= -1;
                neg = true;
            }
            // F2 uses the current culture, which is why both "." and "," are removed on the next
            // line.
            string ret = pAsDecimal.ToString("F2");
            ret = ret.Replace(".", "").Replace(",", "");
            // Zero skips the trimming, so it stays "000" rather than becoming an empty string.
            if (pAsDecimal != 0)
            {
                ret = ret.TrimStart(new List<char>() {'0'}.ToArray());
            }
            if (neg && !pStripPreSign)
            {
                ret = "-" + ret;
            }

            return ret;
        }

        /// <summary>
        /// Year, month and day are concatenated, with month and day padded to two digits, so month
        /// 3 and day 7 add "03" and "07". The year itself is not padded.
        /// </summary>
        private static string DateTimeToInsikaDate(DateTime endDateTime)
        {
            string year = endDateTime.Year.ToString(CultureInfo.InvariantCulture);
            string month = endDateTime.Month.ToString(CultureInfo.InvariantCulture);
            if (month.Length == 1)
            {
                month = "0" + month;
            }
            string day = endDateTime.Day.ToString(CultureInfo.InvariantCulture);
            if (day.Length == 1)
            {
                day = "0" + day;
            }

            return year + month + day;
        }

        #endregion
    }
}
