/*
 * Turns the record list of one cash-register receipt into a DirectRegistrationReceipt by walking
 * the records in order and dispatching on each record's content type. Item records become PLU,
 * department, link, offer, tip and similar positions. Charge/discount, return, line-cancel,
 * instant-cancel and receipt-cancel records are resolved against the positions already built or
 * against neighbouring records, and the loop index is moved past the records those cases consume.
 * Tax-rate records are merged into the static LastTaxDefinitions, which keeps its content between
 * calls and is then used to set the tax rates of the receipt's positions. Finally the header's
 * date, time and clerk are copied onto the positions, and foreign-currency payments are completed
 * from the receipt total.
 */
using System;
using System.Collections.Generic;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Taxfree;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using ConvertHelper = Common_Journal.Helper.Converter.ConvertHelper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration
{
    /// <summary>
    /// Stateless apart from LastTaxDefinitions; Convert is the only public entry point, and all
    /// other methods are helpers it reaches directly or through other helpers.
    /// </summary>
    public static class InvoiceConverter
    {
        #region [Props]

        /// <summary>
        /// Static and shared by every Convert call, so tax rates seen on one receipt stay available
        /// to every later receipt, including receipts that carry no tax-rate records. Being public
        /// and settable, it can be seeded or reset from outside before a conversion.
        /// </summary>
        public static TaxrateList LastTaxDefinitions { get; set; }

        #endregion


        #region [Initilation]

        #endregion


        #region [Methods: Public]
        
        /// <summary>
        /// Converts IXNOVIK-Receipt to StandardJournal-Receipt
        /// </summary>
        /// <param name="pHeaderContentPair"></param>
        /// <param name="pIsCanceled"></param>
        /// <param name="pHeader"></param>
        /// <returns></returns>
        public static DirectRegistrationReceipt Convert
            (
                 KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList>       pHeaderContentPair
                ,bool                                                     pIsCanceled = false
                ,ReceiptHeader                                            pHeader     = null
            )
        {
            // Header may be null, which is the parameter default. The position, tax and payment
            // lists are created here, so the cases below can add to them without null checks.
            DirectRegistrationReceipt lCurrentReceipt = new DirectRegistrationReceipt()
                                                            {
                                                                Header         = pHeader,
                                                                Positions      = new RegistrationReceiptPositionList(),
                                                                Taxes          = new TaxrateList(),
                                                                ReceiptPayment = new ReceiptPayment()
                                                                                 {
                                                                                     Elements = new PaymentElementList()
                                                                                 }
                                                            };
            // first and last record
            for (int i = (pHeaderContentPair.Value.Count - 1), j = 0; j <= i; j++)
            {
                // i stays fixed at the last index and only j moves; the Return, InstantCancel and
                // LineCancel cases also change j to skip records they have already consumed.
                // Canceled is set only by the ReceiptCancel case, so after a receipt cancel the
                // loop stops at the next iteration. Inside the switch, break and continue both
                // lead to the next iteration, because nothing follows the switch in the loop body.
                if (lCurrentReceipt.Canceled)
                {
                    break; //end of receipt reached: rest must not be processed
                }

                P1P2BasedRecord lContent = pHeaderContentPair.Value[j];
                // There is no default case, so a content type without a case is passed over just
                // like the types that continue.
                switch (lContent.Classification.ContentType)
                {
                    // Unknown and header records add nothing to the receipt; header data comes in
                    // through pHeader instead.
                    case P2ContentType.Unknown:
                    case P2ContentType.Header:
                        continue;

                    // Tax setting records are ignored here; the receipt's tax values come only
                    // from TaxRate records.
                    case P2ContentType.Tax1Setting:
                    case P2ContentType.Tax2Setting:
                    case P2ContentType.Tax3Setting:
                    case P2ContentType.Tax4Setting:
                        continue;
                        
                    // All four charge/discount variants use the same converter. It derives scope
                    // and value type from the record's content type and takes its affected
                    // positions from those already in the list, so a charge or discount covers
                    // only positions registered before it.
                    case P2ContentType.PercentualChargeDiscountOnItem:
                        ChargeDiscountPosition lPCD = IXNOVIKContent2ChargeDiscountPosition(lContent,lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lPCD);
                        break;
                        
                    // Same conversion as the percentage variant; the content type makes the
                    // converter read field 1 as an absolute value.
                    case P2ContentType.AbsoluteChargeDiscountOnItem:
                        ChargeDiscountPosition lACD = IXNOVIKContent2ChargeDiscountPosition(lContent, lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lACD);
                        break;
                        
                    // The checksum is stored on the receipt, not added as a position; a later
                    // checksum record replaces an earlier one.
                    case P2ContentType.Checksum:
                        CheckSum lCS = ChecksumConverter.Convert(lContent);
                        lCurrentReceipt.CheckSum = lCS;
                        continue;
                        
                    // Check payment records are skipped; payments are taken from PaymentElement
                    // and ForeignCurrencyPayment records.
                    case P2ContentType.CheckPayment:
                        continue;
                        
                    // Scope Sum makes the converter apply the value to all positions so far
                    // instead of only the last one.
                    case P2ContentType.AbsoluteChargeDiscountOnSum:
                        ChargeDiscountPosition lACDOS = IXNOVIKContent2ChargeDiscountPosition(lContent, lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lACDOS);
                        break;
                        
                    case P2ContentType.PercentualChargeDiscountOnSum:
                        ChargeDiscountPosition lPCDOS = IXNOVIKContent2ChargeDiscountPosition(lContent, lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lPCDOS);
                        break;
                        
                    // A subsum among the last three records is skipped. Example: with 10 records,
                    // i is 9, so subsums at j = 7, 8 or 9 give no position. An earlier subsum
                    // becomes a SubTotalPosition over the positions built so far.
                    case P2ContentType.SubSum:
                        if ((i - j) <= 2)
                        {
                            continue;
                        }

                        SubTotalPosition lST = IXNOVIKSubsumToSubTotalPosition(lContent,lCurrentReceipt.Positions);
                        lCurrentReceipt.Positions.Add(lST);
                        break;
                        
                    // A return consumes the record after it: the returned item is converted into
                    // the return position, and that record is not converted again as an ordinary
                    // sale.
                    case P2ContentType.Return:
                        ReturnPosition lReturnPosition = new ReturnPosition();

                        try
                        {
                            // The returned item is the next record, or the one after it when a
                            // HalfPint record sits in between.
                            P1P2BasedRecord lReturnedItemContent = GetReturnedItem(lContent, pHeaderContentPair.Value);
                            lReturnPosition = IXNOVIKContentToReturnPostiion(lReturnedItemContent);
                            // Setting j to the item's index lets the loop's j++ step past it.
                            // Example: return at 4, HalfPint at 5, item at 6 gives j = 6, so the
                            // next iteration reads record 7.
                            j = pHeaderContentPair.Value.IndexOf(lReturnedItemContent); // skip the returned item

                            lCurrentReceipt.Positions.Add(lReturnPosition);

                        }
                        catch(Exception ex)
                        {
                            // Only the Add inside the try puts a return into the receipt. After a
                            // failure the marked position stays local and j keeps its value, so
                            // the loop goes on with the record after the return record.
                            lReturnPosition.PositionText = "corrupted return-position";
                        }
                        break;
                        
                    // Item count records carry nothing that the positions or taxes use.
                    case P2ContentType.ItemCount:
                        continue;
                        
                    case P2ContentType.PaymentElement:
                        // Payment elements go to the payment list, not to the positions; pHeader
                        // is passed on to the converter.
                        PaymentElement lPaymentElement = PaymentElementConverter.Convert(lContent,pHeader);
                        lCurrentReceipt.ReceiptPayment.Elements.Add(lPaymentElement);

                        continue;
                        
                    // A PLU sale becomes one PluPosition; its tax rates are set after the loop
                    // from LastTaxDefinitions.
                    case P2ContentType.Plu:
                        PluPosition lPlu = IXNOVIKPluToPluPosition(lContent);

                        lCurrentReceipt.Positions.Add(lPlu);
                        break;
                        
                    // Voided PLU records produce nothing; cancellations are handled by the
                    // LineCancel, InstantCancel and ReceiptCancel cases.
                    case P2ContentType.PluVoid:
                        continue;
                        
                    case P2ContentType.TableNumber:
                        continue;
                        
                    // Converted exactly like a Plu record; the record's own values carry the
                    // amounts.
                    case P2ContentType.NegativePlu:
                        PluPosition lNPlu = IXNOVIKPluToPluPosition(lContent);

                        lCurrentReceipt.Positions.Add(lNPlu);
                        break;
                        
                    case P2ContentType.InvoiceNumber:
                        continue;
                        
                    // This case and the other NotSupportedException cases end the whole
                    // conversion: Convert has no catch around the loop, so the exception reaches
                    // the caller and no receipt is returned.
                    case P2ContentType.PaymentChange:
                        throw new NotSupportedException();
                        
                    // Converted with the same department converter as Department records.
                    case P2ContentType.NegativeDepartment:
                        DepartmentPosition lNDpt = IXNOVIKDepartmentPositionToPosition(lContent);

                        lCurrentReceipt.Positions.Add(lNDpt);
                        break;
                        
                    // Department sales use field 5 as the tax ID, which goes into the position's
                    // tax list together with the amount.
                    case P2ContentType.Department:
                        DepartmentPosition lDpt = IXNOVIKDepartmentPositionToPosition(lContent);

                        lCurrentReceipt.Positions.Add(lDpt);
                        break;
                        
                    case P2ContentType.ReceiptText:
                        continue;
                        
                    // The cancel collects every position registered so far. Setting Canceled makes
                    // the loop stop at its next iteration, so records after the receipt cancel are
                    // never read.
                    case P2ContentType.ReceiptCancel:
                        RegistrationReceiptCancelPosition lRCP = IXNOVIKToReceiptCancelPosition(lContent, lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lRCP);
                        lCurrentReceipt.Canceled = true;
                        break;
                        
                    // Balance, void-after-balance, clerk and table records do not change
                    // positions, taxes or payments.
                    case P2ContentType.NewBalance:
                        continue;
                        
                    case P2ContentType.OldBalance:
                        continue;
                        
                    case P2ContentType.VoidAfterBalance:
                        continue;
                        
                    case P2ContentType.ClerkChange:
                        continue;
                        
                    case P2ContentType.TableNumberAndOldBalance:
                        continue;

                    case P2ContentType.ClerkSignIn:
                    case P2ContentType.ClerkSignOut:
                        continue;
                        
                    // A link PLU copies the tax rates and multiplier of the last PluPosition (or,
                    // if there is none, the last ReturnPosition) already in the list, so it must
                    // follow the item it belongs to.
                    case P2ContentType.LinkPlu:
                        LinkPluPosition lLP = IXNOVIKToLinkPluPostiion(lContent, lCurrentReceipt.Positions);

                        lCurrentReceipt.Positions.Add(lLP);
                        break;
                        
                    case P2ContentType.TakeOutPlu:
                        PluPosition lTOP = IXNOVIKPluToPluPosition(lContent);
                        // Only this case sets TaxSwitched; the TakeOutPluNegative case converts
                        // the same way but leaves the flag alone.
                        lTOP.TaxSwitched = true;

                        lCurrentReceipt.Positions.Add(lTOP);
                        break;
                        
                    case P2ContentType.TakeOut:
                        // The take-out position is created without reading any field of the
                        // record.
                        TakeOutPosition lToPP = IXNOVIK2TakeOutPosition(lContent);

                        lCurrentReceipt.Positions.Add(lToPP);
                        break;
                        
                    case P2ContentType.InstantCancel:
                        // The instant cancel takes the last position together with the link
                        // positions that follow it, and the loop then skips the records that stand
                        // for them.
                        InstantCancelPosition lIC = IXNOVIKToReceiptInstantCancelPostition(lContent, lCurrentReceipt.Positions);

                        //make shure to skip the canceled item(s)
                        RecordClassification lNextRecord = pHeaderContentPair.Value[j + 1].Classification;

                        // Both checks test the same next record, so at most one of them moves j.
                        // Reading j + 1 requires at least one record after the instant cancel.
                        if (lNextRecord.ContentType == P2ContentType.HalfPint) j++; //skip freestyle-glass

                        if (lNextRecord.ContentType == P2ContentType.Return) j++; //skip Rueckgabe to removed return-position-handling

                        if (lIC != null)
                        {
                            if (lIC.CanceledPositions != null)
                            {
                                // Each canceled position stands for one record after the cancel.
                                // Example: cancel at 5, Plu A and LinkPlu B canceled, no HalfPint:
                                // j becomes 7 and the loop resumes at 8; with a HalfPint at 6 it
                                // resumes at 9.
                                j += lIC.CanceledPositions.Count; //jump over this positions!
                            }
                        }

                        lCurrentReceipt.Positions.Add(lIC);
                        break;
                        
                    case P2ContentType.SalesClearText:
                        throw new NotSupportedException();
                        
                    case P2ContentType.NoSaleText:
                        throw new NotSupportedException();
                        
                    case P2ContentType.PayinPayOutText:
                        continue;

                    case P2ContentType.TaxRate:
                        // Tax-rate records only fill the receipt's Taxes; after the loop they are
                        // merged into LastTaxDefinitions.
                        RegistrationReceiptTaxRate lRTX = IXNOVIKContentToTaxrate(lContent);
                        lCurrentReceipt.Taxes.Add(lRTX);
                        break;
                        
                    case P2ContentType.TakeOutPluNegative:
                        // Same conversion as TakeOutPlu, but TaxSwitched is not set.
                        PluPosition lTOPN = IXNOVIKPluToPluPosition(lContent);
                        lCurrentReceipt.Positions.Add(lTOPN);
                        break;
                        
                    case P2ContentType.SecondTableNumber:
                        throw new NotSupportedException();
                        
                    case P2ContentType.GuestNumber:
                        throw new NotSupportedException();
                        
                    case P2ContentType.PaymentTransfer:
                        throw new NotSupportedException();
                        
                    case P2ContentType.ChangeMoney: //Rücknahme-Record
                        // The record's amount becomes the payment drawback; if several such
                        // records occur, the last one wins.
                        lCurrentReceipt.ReceiptPayment.Drawback = SetIXNOVIKContentAsDrawback(lContent, lCurrentReceipt);
                        break;

                    case P2ContentType.ForeignCurrencyPayment:
                        // Foreign-currency payments are added as elements; missing values are
                        // filled after the loop from the receipt total.
                        ForeignCurrencyPaymentElement lFCPE = PaymentElementConverter.ConvertForeignCurrency(lContent, pHeader);
                        lCurrentReceipt.ReceiptPayment.Elements.Add(lFCPE);
                        break;
                        
                    case P2ContentType.CurrencyTotal:
                        throw new NotSupportedException();
                        
                    case P2ContentType.Tip:
                        // A tip is a position with its own zero-rate tax entry, so it adds to the
                        // total without adding tax.
                        TipPosition lTP = IXNOVIKContentToTipPosition(lContent);

                        lCurrentReceipt.Positions.Add(lTP);
                        break;
                        
                    case P2ContentType.PartialReceipt:
                        // The partial receipt position holds only the amount from field 1.
                        PartialReceiptPosition lPTR = IXNOVIKContentToPartialReceiptPosition(lContent);

                        lCurrentReceipt.Positions.Add(lPTR);
                        break;
                        
                    case P2ContentType.FreeText:
                        throw new NotSupportedException();
                        
                    case P2ContentType.FreeNumber:
                        // Field 0 has its '#' characters removed and is parsed as Int64, so '#12'
                        // becomes 12. The result is written into the header passed in; a
                        // non-numeric value makes Int64.Parse throw out of Convert.
                        string lFN = lContent.Content.GetContentAsString(0);
                        lFN = lFN.Replace("#", "");
                        pHeader.FreeNumber = Int64.Parse(lFN);
                        break;
                        
                    // Cancel references are read by the LineCancel case, which counts them among
                    // its canceled positions and skips them through j.
                    case P2ContentType.CancelReference:
                        continue;

                    case P2ContentType.LineCancel:
                        RowCancelPosition lCL;
                        try
                        {
                            // The line cancel builds its canceled positions from the records right
                            // after it; j is then moved past those records.
                            lCL = DoLineCancel(lContent, pHeaderContentPair.Value, lCurrentReceipt.Positions);
                            if (lCL != null)
                            {
                                // Only a HalfPint directly after the line cancel is stepped over
                                // here; after that, j skips one record per canceled position.
                                if (pHeaderContentPair.Value[j + 1].Classification.ContentType == P2ContentType.HalfPint) j++; //skip freestyle-glass

                                if (lCL.CanceledPositions != null)
                                {
                                    j += lCL.CanceledPositions.Count; //jump over this positions!
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure, for example a cancel reference whose item resolves to
                            // neither a PluPosition nor a DepartmentPosition, is replaced by a
                            // marker position. That marker is still added, and j keeps the value
                            // it had reached.
                            lCL = new RowCancelPosition()
                                  {
                                      PositionText = "corrupted line cancel"
                                  };
                        }
                        lCurrentReceipt.Positions.Add(lCL);
                        break;
                   
                    case P2ContentType.HalfPint:
                        // HalfPint records reached here are ignored; the cases that depend on them
                        // skip them by moving j.
                        continue;
                        
                    case P2ContentType.PreparationPlu:
                        throw new NotSupportedException();
                        
                    case P2ContentType.CondimentPlu:
                        throw new NotSupportedException();

                    case P2ContentType.CopyText:
                        continue;

                    case P2ContentType.PluOffert:
                        // An offer is converted through the PLU converter and gets its own price
                        // settings.
                        PluOffertPosition lPluOff = PluOfffert2PluOffertPosition(lContent);
                        lCurrentReceipt.Positions.Add(lPluOff);
                        break;
                        
                    case P2ContentType.FromTableToTable:
                        continue;
                        
                    case P2ContentType.MiscSystemOptionSetting:
                        continue;
                        
                    case P2ContentType.TimeSetting:
                        continue;
                        
                    case P2ContentType.InitText:
                        continue;
                        
                    case P2ContentType.InitFileContent:
                        continue;

                    case P2ContentType.LogMessageLink:
                        // Log message links are collected in a BsiLog that is created the first
                        // time a link or a verification record shows up.
                        CytaNex.IF.LogMessageLink.LogMessageLink lLML = LogMessageLinkConverter.Convert(lContent,pHeader);
                        if(lCurrentReceipt.Security == null)
                        {
                            lCurrentReceipt.Security = new BsiLog();
                        }

                        // If Security already holds something other than a BsiLog, the as-cast
                        // gives null and the link is dropped.
                        BsiLog lSecurity = lCurrentReceipt.Security as BsiLog;
                        if (lSecurity != null)
                        {
                            if (lSecurity.LogMessageLinkList == null)
                            {
                                lSecurity.LogMessageLinkList = new LogMessageLinkList();
                            }

                            lSecurity.LogMessageLinkList.Add(lLML);
                        }
                        break;
                        
                    case P2ContentType.ReceiptVerificationText:
                        // Shares the lazily created BsiLog with the log message links; a later
                        // verification record replaces an earlier one.
                        if (lCurrentReceipt.Security == null)
                        {
                            lCurrentReceipt.Security = new BsiLog();
                        }

                        BsiLog lRVSecurity = lCurrentReceipt.Security as BsiLog;
                        if (lRVSecurity != null)
                        {
                            lRVSecurity.ReceiptVerification = ReceiptVerificationConverter.Convert(lContent, pHeader);
                        }
                        break;
                        
                    case P2ContentType.ExtendedInvoice:
                        // Writes an empty line to the console and otherwise ignores the record.
                        Console.WriteLine();
                        continue;

                    // Data save and load records and SD card status records describe device
                    // operations, not sales, and add nothing.
                    case P2ContentType.GraphicalFooterSave:
                    case P2ContentType.GraphicalHeaderSave:
                    case P2ContentType.PluDataSave:
                    case P2ContentType.DepartmentDataSave:
                    case P2ContentType.ClerkDatasave:
                    case P2ContentType.ProgramDataSave:
                    case P2ContentType.ServiceDataSave:
                        continue;
                        
                    case P2ContentType.SDCardFileNotFound:
                    case P2ContentType.SDCardFull:
                    case P2ContentType.SDCardWriteProtection:
                    case P2ContentType.SDCardFatalError:
                    case P2ContentType.SDCardNotFound:
                    case P2ContentType.SDFormat:
                        continue;
                        
                    case P2ContentType.GraphicalFooterLoad:
                    case P2ContentType.GraphicalHeaderLoad:
                    case P2ContentType.PluDataLoad:
                    case P2ContentType.DepartmentDataLoad:
                    case P2ContentType.ClerkDataLoad:
                    case P2ContentType.ProgramDataLoad:
                    case P2ContentType.ServiceDataLoad:
                        continue;
                        
                    // Report, department setting and illegal-data records are skipped; department
                    // data used on the receipt comes from the item records themselves.
                    case P2ContentType.ReportCounter:
                        continue;
                        
                    case P2ContentType.GenericReportMeasure:
                        continue;
                        
                    case P2ContentType.IllegalData:
                        continue;
                        
                    case P2ContentType.DepartmentAlternativeTax:
                        continue;
                        
                    case P2ContentType.DepartmentStandardTax:
                        continue;
                        
                    case P2ContentType.DepartmentGroupLink:
                        continue;
                        
                    case P2ContentType.DepartmentIsSalesNeutral:
                        continue;
                        
                    case P2ContentType.DepartmentPositiveNegatgive:
                        continue;
                        
                    case P2ContentType.DepartmentNormalSingle:
                        continue;
                        
                    case P2ContentType.DepartmentPrice:
                        continue;
                        
                    case P2ContentType.DepartmentName:
                        continue;
                        
                    case P2ContentType.DepartmentID:
                        continue;
                }
            }

            // Runs after the loop, so every TaxRate record of this receipt is already in Taxes;
            // Taxes is never null here because it is created with the receipt.
            AddOrUpdateLastTaxDefinitions(lCurrentReceipt.Taxes);

            // Uses the static list rather than this receipt's Taxes, so a receipt without TaxRate
            // records still gets the rates remembered from earlier calls.
            lCurrentReceipt.SetTaxRatesOfPositionsByTaxDefinitions(LastTaxDefinitions);

            //fill datetime, is need to export
            if (lCurrentReceipt.Header != null && lCurrentReceipt.Positions != null)
            {
                // Header is pHeader, so when Convert is called without a header, the positions
                // keep their own date and clerk.
                foreach (ARegistrationReceiptPosition lPosition in lCurrentReceipt.Positions)
                {
                    if (lPosition != null)
                    {
                        lPosition.DateTime = lCurrentReceipt.Header.DateTime;
                        lPosition.Clerk = lCurrentReceipt.Header.ClerkInfo;
                    }
                }
            }

            // Foreign-currency elements get the positions' total so that their missing values can
            // be derived from it.
            if (lCurrentReceipt.ReceiptPayment != null && lCurrentReceipt.ReceiptPayment.ContainsForeignCurrencyPayment())
            {
                decimal lReceiptTotal = lCurrentReceipt.Positions.GetTotalAmount(false);
                lCurrentReceipt.ReceiptPayment.TryFillMissingValuesInForeignCurrencies(lReceiptTotal);
            }

            return lCurrentReceipt;
        }

        #endregion


        #region [Methods: Private]

        /// <summary>
        /// Builds an offer from the PLU conversion of the same record. A null record or missing
        /// content returns an empty offer position instead of throwing.
        /// </summary>
        private static PluOffertPosition PluOfffert2PluOffertPosition(P1P2BasedRecord pContent)
        {
            PluOffertPosition lReturn = new PluOffertPosition();

            if (pContent == null || pContent.Content == null)
            {
                return lReturn;
            }

            PluPosition lPlu = IXNOVIKPluToPluPosition(pContent);
            if (lPlu == null)
            {
                return lReturn;
            }

            // The offer text is the fixed prefix followed by the PLU name.
            lReturn.PositionText = "Angebot: " + lPlu.PositionText;

            // Field 5 is read as an int and field 4 as the unit price. SetPrice gets a multiplier
            // of 1, so the offer counts as a single unit at that price.
            int lDepartment = pContent.Content.GetContentAsInt(5);
            decimal lUnitPrice = pContent.Content.GetContentAsDecimal(4);

            lReturn.Item = lPlu.Item;
            lReturn.SetPrice(1, lUnitPrice, lDepartment);
            
            return lReturn;
        }

        /// <summary>
        /// Creates a tip position with a fixed text and a single zero-rate tax entry.
        /// </summary>
        private static TipPosition IXNOVIKContentToTipPosition
            (
                P1P2BasedRecord pContent
            )
        {
            TipPosition lReturn = new TipPosition()
                                  {
                                      PositionText = "Tip"
                                  };

            if (pContent != null && pContent.Content != null)
            {
                // The amount is read only when the record has exactly two fields; otherwise Amount
                // keeps its default.
                if (pContent.Content.Count == 2)
                {
                    lReturn.Amount = pContent.Content.GetContentAsDecimal(1);
                }
            }

            lReturn.Taxrates = new TaxrateList();

            // The tax entry mirrors the amount, for example a tip of 2.50 gives rate 0 and gross
            // 2.50, so the tip adds to the gross total without adding tax.
            RegistrationReceiptTaxRate lRate = new RegistrationReceiptTaxRate()
                                               {
                                                   Rate        = 0,
                                                   GrossAmount = lReturn.Amount
                                               };

            lReturn.Taxrates.Add(lRate);

            return lReturn;
        }

        /// <summary>
        /// Merges one receipt's tax rates into LastTaxDefinitions. A null list leaves the static
        /// definitions unchanged.
        /// </summary>
        private static void AddOrUpdateLastTaxDefinitions(TaxrateList pTaxDefinitionsFromReceipt)
        {
            if (pTaxDefinitionsFromReceipt == null)
            {
                return;
            }

            if (LastTaxDefinitions == null)
            {
                // The first call builds the list by aggregating the receipt's rates by TaxID.
                LastTaxDefinitions = new TaxrateList();

                foreach (RegistrationReceiptTaxRate lTaxRate in pTaxDefinitionsFromReceipt)
                {
                    LastTaxDefinitions.AddOrAggregateByTaxID(lTaxRate);
                }
            }
            else
            {
                // Later calls match by TaxID: an unknown ID is added, and a known ID only has its
                // Rate updated; nothing else on an existing entry is changed. Example: stored ID 1
                // at 19, receipt with ID 1 at 7 and ID 2 at 0, gives ID 1 at 7 plus a new ID 2.
                foreach (RegistrationReceiptTaxRate lTaxRate in pTaxDefinitionsFromReceipt)
                {
                    if (lTaxRate != null)
                    {
                        RegistrationReceiptTaxRate lExistentTaxDef = LastTaxDefinitions.GetRateByID(lTaxRate.TaxID);
                        if (lExistentTaxDef == null)
                        {
                            LastTaxDefinitions.Add(lTaxRate);
                        }
                        else
                        {
                            if (lExistentTaxDef.Rate != lTaxRate.Rate)
                            {
                                lExistentTaxDef.Rate = lTaxRate.Rate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the item a return record refers to by position in the list, not by content. Any
        /// exception from a missing record is caught by the Return case in Convert.
        /// </summary>
        private static P1P2BasedRecord GetReturnedItem(P1P2BasedRecord pContent, P1P2BasedRecordList pAllRecordsOfReceipt)
        {
            // IndexOf gives the first occurrence of the return record in the list.
            int lCurrentIndexOfReturnRecord = pAllRecordsOfReceipt.IndexOf(pContent);

            P1P2BasedRecord lResult = pAllRecordsOfReceipt[lCurrentIndexOfReturnRecord + 1];

            // A HalfPint record between the return and its item is stepped over.
            if (lResult.Classification.ContentType == P2ContentType.HalfPint)
            {
                lResult = pAllRecordsOfReceipt[lCurrentIndexOfReturnRecord + 2];
            }

            return lResult;
        }

        /// <summary>
        /// Returns a new take-out position; the record is not read.
        /// </summary>
        private static TakeOutPosition IXNOVIK2TakeOutPosition
            (
                P1P2BasedRecord pContent
            )
        {
            return new TakeOutPosition();
        }

        /// <summary>
        /// Builds a row cancel from the records that follow the line-cancel record. Negative PLU
        /// and department records are converted directly, a cancel reference is matched against the
        /// positions already built, and charge/discount records are recomputed against them. The
        /// result's amount and tax rates are then derived from the canceled positions.
        /// </summary>
        private static RowCancelPosition DoLineCancel
            (
                 P1P2BasedRecord pLineCancelRecord
                ,P1P2BasedRecordList pAllRecordsInReceipts
                ,RegistrationReceiptPositionList pCurrentPositions
            )
        {
            RowCancelPosition lReturn = new RowCancelPosition()
                                        {
                                            CanceledPositions = new RegistrationReceiptPositionList()
                                        };

            // The list holds the negative item, cancel-reference and charge/discount records that
            // directly follow the line cancel.
            P1P2BasedRecordList lCanceledPositions = GetCanceledRecordsFromLineCancel(pLineCancelRecord, pAllRecordsInReceipts);

            if (lCanceledPositions != null)
            {
                foreach (P1P2BasedRecord lContent in lCanceledPositions)
                {
                    if (lContent != null)
                    {
                        if (lContent.Classification != null)
                        {
                            RecordClassification lContentType = lContent.Classification;

                            if (lContentType.ContentType == P2ContentType.NegativePlu)
                            {
                                // A negative PLU record is converted like any PLU sale and added
                                // as a canceled position.
                                PluPosition lPluPosition = IXNOVIKPluToPluPosition(lContent);

                                lReturn.CanceledPositions.Add(lPluPosition);
                            }
                            else if (lContentType.ContentType == P2ContentType.NegativeDepartment)
                            {
                                // Field layout: 0 department ID, 1 name, 2 multiplier, 3 unit
                                // price, 4 amount, 5 tax ID.
                                RecordContent lConvertedContent = lContent.Content;

                                decimal lMultiplier = lConvertedContent.GetContentAsDecimal(2);

                                string    lName         = lConvertedContent.GetContentAsString(1);
                                long      lDepartmentID = lConvertedContent.GetContentAsLong(0);

                                decimal   lPrice        = lConvertedContent.GetContentAsDecimal(3);
                                decimal   lAmount       = lConvertedContent.GetContentAsDecimal(4);
                                int       lTaxID        = lConvertedContent.GetContentAsInt(5);

                                if (lPrice == 0 || lAmount == 0)
                                {
                                    lReturn.PositionText = "corrupted line-cancel";
                                }

                                DepartmentPosition lDepartmentPosition  = new DepartmentPosition()
                                                                          {
                                                                              Item = new Department(lDepartmentID, lName),
                                                                              Multiplier    = lMultiplier
                                                                          };

                                // The record's amount is stored as gross tax amount under its tax
                                // ID, so the canceled department keeps its own tax assignment.
                                lDepartmentPosition.AddGrossTaxAmountByTaxID(lAmount, lTaxID);

                                lDepartmentPosition.UnitPrice = lPrice;
                                lDepartmentPosition.Amount = lAmount;

                                lReturn.CanceledPositions.Add(lDepartmentPosition);
                                // Each department record assigns the text, so with several of them
                                // the last one's name remains.
                                lReturn.PositionText = "Zeilen-storno: " + lDepartmentPosition.Item.Name;
                            }
                            else if (lContentType.ContentType == P2ContentType.CancelReference)
                            {
                                // Field layout: 0 item number, 2 multiplier, 3 price, 4 amount;
                                // fields 3 and 4 are only tested for zero.
                                RecordContent lConvertedContent = lContent.Content;

                                decimal lMultiplier = lConvertedContent.GetContentAsDecimal(2);

                                long      lPluNumber = lConvertedContent.GetContentAsLong(0);

                                decimal   lPrice     = lConvertedContent.GetContentAsDecimal(3);
                                decimal   lAmount    = lConvertedContent.GetContentAsDecimal(4);

                                // A zero price or amount marks the cancel as corrupted, and no
                                // position is added for this record.
                                if (lPrice == 0 || lAmount == 0)
                                {
                                    lReturn.PositionText = "corrupted line-cancel";
                                }
                                else
                                {
                                    // The canceled item is found among the positions already built
                                    // by its item ID, and a new position of the same type is built
                                    // from it.
                                    ATaxableItemPosition lDepartmentPos = pCurrentPositions.GetItemPositionByItemID(lPluNumber); 

                                    ATaxableItemPosition lCanceledDepartmentPosition;

                                    if (lDepartmentPos is PluPosition)
                                    {
                                        lCanceledDepartmentPosition = new PluPosition(lDepartmentPos as PluPosition);
                                    }
                                    else if (lDepartmentPos is DepartmentPosition)
                                    {
                                        lCanceledDepartmentPosition = new DepartmentPosition(lDepartmentPos as DepartmentPosition);
                                    }
                                    else
                                    {
                                        // Any other result, including a null from the lookup,
                                        // throws; Convert catches it and adds a marker line cancel
                                        // instead.
                                        throw new NotSupportedException();
                                    }
                                    
                                    // The quantity comes from the cancel record and the price from
                                    // the original, so the amount is recomputed: unit price 2.50
                                    // with cancel multiplier 2 gives 5.00.
                                    lCanceledDepartmentPosition.Multiplier   = lMultiplier;
                                    lCanceledDepartmentPosition.UnitPrice    = lDepartmentPos.UnitPrice;
                                    lCanceledDepartmentPosition.Amount       = lDepartmentPos.UnitPrice * lMultiplier;

                                    lCanceledDepartmentPosition.Taxrates = new TaxrateList();

                                    // The copied position receives the tax amounts of the
                                    // original, scaled to the canceled quantity.
                                    decimal lCancelShare = lDepartmentPos.Amount != 0 ? lCanceledDepartmentPosition.Amount / lDepartmentPos.Amount : 0;
                                    // Example: original amount 10.00 and canceled amount 5.00 give
                                    // a share of 0.5, so a gross of 10.00 becomes 5.00; an
                                    // original amount of 0 gives a share of 0.
                                    lCanceledDepartmentPosition.Taxrates.AddOrAggregateByTaxID(GetScaledTaxrates(lDepartmentPos.Taxrates, lCancelShare));

                                    lReturn.CanceledPositions.Add(lCanceledDepartmentPosition);
                                }
                            }
                            else if (IsAnyChargeDiscountType(lContentType.ContentType))
                            {
                                // The charge/discount is recomputed against the current positions,
                                // as it would be for a new registration.
                                ChargeDiscountPosition lCDP = IXNOVIKContent2ChargeDiscountPosition(lContent, pCurrentPositions);
                                if (lCDP.Taxrates != null && lCDP.Taxrates.Count == 1)
                                {
                                    // With a single tax rate, its gross amount is forced to the
                                    // position amount.
                                    lCDP.Taxrates[0].GrossAmount = lCDP.Amount;
                                }
                                lReturn.CanceledPositions.Add(lCDP);
                            }
                        }
                    }
                }
            }

            if (lReturn.CanceledPositions != null)
            {
                // The amount is the total of the canceled positions; the tax rates are rebuilt
                // from those positions and then reversed.
                lReturn.Amount = lReturn.CanceledPositions.GetTotalAmount(false);
                lReturn.SetTaxratesByCanceledPositions();
                lReturn.Taxrates.ReverseValues();
            }

            // A text set by a department record or a corrupted marker is kept; otherwise the text
            // comes from the canceled positions.
            if (string.IsNullOrEmpty(lReturn.PositionText))
            {
                lReturn.PositionText = SetLineCancelText(lReturn);
            }

            return lReturn;
        }

        /// <summary>
        /// Collects the records a line cancel covers, starting directly after it.
        /// </summary>
        private static P1P2BasedRecordList GetCanceledRecordsFromLineCancel
            (
                 P1P2BasedRecord     pLineCancelRecord
                ,P1P2BasedRecordList pAllRecordsInReceipts
            )
        {
            // The result list takes its Owner from the full record list.
            P1P2BasedRecordList lResult = new P1P2BasedRecordList(pAllRecordsInReceipts.Owner);

            if (pLineCancelRecord == null || pAllRecordsInReceipts == null)
            {
                return lResult;
            }

            // IndexOf gives the first occurrence of the line-cancel record, and scanning starts at
            // the record after it.
            for (int i = pAllRecordsInReceipts.IndexOf(pLineCancelRecord) + 1; i < pAllRecordsInReceipts.Count; i++)
            {
                P1P2BasedRecord lRecord = pAllRecordsInReceipts[i];
                if (lRecord != null && lRecord.Classification != null)
                {
                    RecordClassification lClassification = lRecord.Classification;

                    // Negative items and charge/discount records are collected and the scan goes
                    // on. A cancel reference is collected and ends the scan. HalfPint records and
                    // records without a classification are stepped over, and any other type ends
                    // it. Example: LineCancel, NegativePlu, HalfPint,
                    // AbsoluteChargeDiscountOnItem, Plu yields the NegativePlu and the discount
                    // record.
                    if (lClassification.ContentType == P2ContentType.NegativeDepartment || lClassification.ContentType == P2ContentType.NegativePlu)
                    {
                        lResult.Add(lRecord);
                    }
                    else if (lClassification.ContentType == P2ContentType.CancelReference)
                    {
                        lResult.Add(lRecord);
                        break;
                    }
                    else if (IsAnyChargeDiscountType(lClassification.ContentType))
                    {
                        lResult.Add(lRecord);
                    }
                    else if (lRecord.Classification.ContentType != P2ContentType.HalfPint)
                    {
                        break;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// The receipt cancel holds a copy of the list of all positions registered so far, so
        /// adding the cancel to the receipt does not put it into its own list; its amount is their
        /// total negated, and its tax rates are a reversed copy of their taxes by rate.
        /// </summary>
        private static RegistrationReceiptCancelPosition IXNOVIKToReceiptCancelPosition
            (
                 P1P2BasedRecord                 pContent
                ,RegistrationReceiptPositionList pCanceldPositions
            )
        {
            RegistrationReceiptCancelPosition lResult = new RegistrationReceiptCancelPosition()
                                                               {
                                                                   PositionText = "Receipt-cancel",
                                                                   CanceledPositions = new RegistrationReceiptPositionList()
                                                               };

            // Every position registered so far is taken over, including earlier cancels and
            // charge/discount positions.
            foreach (ARegistrationReceiptPosition lPosition in pCanceldPositions)
            {
                lResult.CanceledPositions.Add(lPosition, false);
            }

            // Example: positions totalling 42.50 give an amount of -42.50, and the taxes by rate
            // are reversed in the same way.
            lResult.Amount = lResult.CanceledPositions.GetTotalAmount(false) *-1;
            TaxrateList lTaxReceiptCancelPos = new TaxrateList(lResult.CanceledPositions.GetTaxesByRateCopy());
            lTaxReceiptCancelPos.ReverseValues();
            lResult.Taxrates = lTaxReceiptCancelPos;
            
            return lResult;
        }

        /// <summary>
        /// Builds an instant cancel for the most recent position and the link positions that follow
        /// it. A null position list throws ArgumentNullException, which Convert does not catch.
        /// </summary>
        private static InstantCancelPosition IXNOVIKToReceiptInstantCancelPostition
            (
                 P1P2BasedRecord                 pContent
                ,RegistrationReceiptPositionList pPositions
            )
        {
            InstantCancelPosition lResult = new InstantCancelPosition();

            if (pPositions == null)
            {
                throw new ArgumentNullException("pPositions");
            }

            lResult.PositionText = "Sofort-storno: ";

            // get last position with all following link-plus
            RegistrationReceiptPositionList lCanceledLinkPluAndPos = new RegistrationReceiptPositionList();
            // Walking backwards, trailing LinkPluPositions are taken together with the first
            // non-link position before them, so an item is canceled along with its links. The list
            // holds them in reverse order: A (Plu), B (LinkPlu), C (LinkPlu) gives C, B, A. An
            // empty receipt gives an empty list.
            for (int i = (pPositions.Count - 1); i >= 0; i--)
            {
                ARegistrationReceiptPosition lPos = pPositions[i];
                if (lPos is LinkPluPosition)
                {
                    lCanceledLinkPluAndPos.Add(lPos);
                }
                else
                {
                    lCanceledLinkPluAndPos.Add(lPos);
                    break;
                }
            }

            // Format Name
            // if more than 1 position than show item-count only
            string lPositionText = "";
            // One canceled position shows its own text; any other count, zero included, shows the
            // count, for example "3 pos".
            if (lCanceledLinkPluAndPos.Count == 1)
            {
                ARegistrationReceiptPosition lCanceledPosition = lCanceledLinkPluAndPos[0];

                if (lCanceledPosition != null)
                {
                    lPositionText = lCanceledPosition.PositionText;
                }
            }
            else
            {
                lPositionText = lCanceledLinkPluAndPos.Count.ToString() + " pos";
            }

            lResult.PositionText = "Sofort-storno: " + lPositionText;

            lResult.CanceledPositions = lCanceledLinkPluAndPos;
            // The amount is the negated total of the canceled positions, and the copied taxes by
            // rate are reversed the same way.
            lResult.Amount            = (lResult.CanceledPositions.GetTotalAmount(false) *-1);

            TaxrateList lTaxByRateCopy = lResult.CanceledPositions.GetTaxesByRateCopy();
            lResult.Taxrates = new TaxrateList(lTaxByRateCopy);
            lResult.Taxrates.ReverseValues();

            return lResult;
        }

        /// <summary>
        /// Counts the fields after pIndex: six fields and index 2 give 3. A null record or null
        /// content gives 0.
        /// </summary>
        private static int GetElementsLeft(P1P2BasedRecord pContent, int pIndex)
        {
            if (pContent == null || pContent.Content == null)
            {
                return 0;
            }

            // minus current index minus out of range
            return pContent.Content.Count - 1 - pIndex;
        }

        /// <summary>
        /// Converts the returned item record and copies its item, quantity, amounts, price level
        /// and tax rates into a ReturnPosition. Types other than the four item types leave an empty
        /// ReturnPosition.
        /// </summary>
        private static ReturnPosition IXNOVIKContentToReturnPostiion
            (
                P1P2BasedRecord pReturnedItem
            )
        {
            ReturnPosition lReturn = new ReturnPosition();
            ATaxableItemPosition lISPosResult = null;

            if (pReturnedItem != null)
            {
                if (pReturnedItem.Classification != null)
                {
                    switch (pReturnedItem.Classification.ContentType)
                    {
                        case P2ContentType.Department:
                            lISPosResult = IXNOVIKDepartmentPositionToPosition(pReturnedItem);
                            break;

                        case P2ContentType.NegativeDepartment:
                            lISPosResult = IXNOVIKDepartmentPositionToPosition(pReturnedItem);
                            break;

                        case P2ContentType.Plu:
                            lISPosResult = IXNOVIKPluToPluPosition(pReturnedItem);
                            break;

                        case P2ContentType.NegativePlu:
                            lISPosResult = IXNOVIKPluToPluPosition(pReturnedItem);
                            break;

                        default:
                            break;
                    }
                }
            }

            if (lISPosResult != null)
            {
                lReturn.Item = lISPosResult.Item;
                lReturn.Multiplier = lISPosResult.Multiplier;
                lReturn.Amount = lISPosResult.Amount;
                lReturn.UnitPrice = lISPosResult.UnitPrice;
                lReturn.PriceLevel = lISPosResult.PriceLevel;
                // The text is the fixed prefix plus the item name.
                lReturn.PositionText = ("Rücknahme: " + lReturn.Item.Name);
                // Taxrates is assigned, not rebuilt, so the return holds the same list object the
                // temporary converted position was given.
                lReturn.Taxrates = lISPosResult.Taxrates;
            }

            return lReturn;
        }

        /// <summary>
        /// Derives a charge/discount position's tax rates from the taxes of its affected positions,
        /// scaled by a factor for each rate.
        /// </summary>
        private static void SetPositionTaxes_ChargeDiscountPostiion
            (
                ChargeDiscountPosition pChargeDiscountPosition
            )
        {
            if (pChargeDiscountPosition == null)
            {
                return;
            }

            ChargeDiscountPosition lLDP = pChargeDiscountPosition;
            int lPositive = 1;

            // use taxrate-amounts of all involved positions

            if (lLDP.Amount < 0)
            {
                lPositive = -1;
            }

            // Affected positions are grouped by rate, and each group becomes the base for one
            // scaled tax entry.
            TaxrateList lChargeDiscountPosForReceiptTax = lLDP.AffectedPositions.GetTaxesByRateCopy();

            if (lChargeDiscountPosForReceiptTax != null)
            {
                decimal lValue;
                if (lLDP.ChargeDiscountValueType == ChargeDiscountValueType.Percent)
                {
                    // unit is %, which we cast to a factor
                    lValue = (lLDP.ChargeDiscountValue / 100);
                }
                else // is "Absolute" ($) -> share of the total gross amount
                {
                    // Example: an absolute value of -5.00 on an affected gross of 50.00 gives a
                    // factor of -0.1. A zero total throws DivideByZeroException, which the
                    // caller's catch turns into the corrupted text.
                    decimal lTotalAmount = lChargeDiscountPosForReceiptTax.GetTotalGrossAmount();

                    lValue = (lLDP.ChargeDiscountValue / lTotalAmount);
                }

                // For a non-negative value the factor takes the sign of Amount: 10% with an Amount
                // of -3.00 gives -0.1. A negative value keeps its own sign.
                if (lLDP.ChargeDiscountValue >= 0)
                {
                    lValue = lValue * lPositive;
                }

                lLDP.Taxrates = new TaxrateList();

                // Each rate is scaled and rounded to cents away from zero: gross 30.00 and net
                // 25.21 with factor -0.1 give -3.00 and -2.52. TaxAmount is not assigned on the
                // new entries.
                foreach (RegistrationReceiptTaxRate lTaxRate in lChargeDiscountPosForReceiptTax)
                {
                    RegistrationReceiptTaxRate lNewTaxrateForCDPos = new RegistrationReceiptTaxRate()
                                                                     {
                                                                         // change value relative by factor
                                                                         GrossAmount   = Math.Round(lTaxRate.GrossAmount * lValue, 2, MidpointRounding.AwayFromZero),
                                                                         NetAmount     = Math.Round(lTaxRate.NetAmount   * lValue, 2, MidpointRounding.AwayFromZero),

                                                                         // rest
                                                                         Rate          = lTaxRate.Rate,
                                                                         TaxID         = lTaxRate.TaxID
                                                                     };

                    lLDP.Taxrates.Add(lNewTaxrateForCDPos);
                }
            }
        }

        /// <summary>
        /// Reads a charge or discount record, decides which positions it affects and computes its
        /// tax rates from them. The amount is finally set to the sum of those tax entries' gross
        /// amounts.
        /// </summary>
        private static ChargeDiscountPosition IXNOVIKContent2ChargeDiscountPosition
            (
                 P1P2BasedRecord pContent
                ,RegistrationReceiptPositionList pPositions
            )
        {
            ChargeDiscountPosition lResult = new ChargeDiscountPosition();

            try
            {
                P2ContentType     lContentType = pContent.Classification.ContentType;
                // The helper maps the four content types onto scope (item or sum) and value type
                // (percent or absolute).
                ChargeDiscountScope lChargeDiscountScope = P1P2BasedModelQueryHelper.ChargeDiscountTypeToScope(lContentType);
                ChargeDiscountValueType lChargeDiscountType = P1P2BasedModelQueryHelper.ChargeDiscountTypeToValueType(lContentType);
                lResult.Scope = lChargeDiscountScope;
                lResult.ChargeDiscountValueType = lChargeDiscountType;

                //set value and amount
                if (lResult.ChargeDiscountValueType == ChargeDiscountValueType.Percent)
                {
                    // For percentages, field 1 holds the percentage text and field 2 the amount.
                    string lPercentage = pContent.Content.GetContentAsString(1);

                    if (!string.IsNullOrEmpty(lPercentage))
                    {
                        lPercentage = lPercentage.Replace("%", "");
                        // Parsing is culture-invariant, so "10.00%" becomes 10.00 on any machine.
                        lResult.ChargeDiscountValue = Decimal.Parse(lPercentage, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
                    }

                    string lStringAmount = pContent.Content.GetContentAsString(2);
                    if (!string.IsNullOrEmpty(lStringAmount))
                    {
                        lResult.Amount = Decimal.Parse(lStringAmount, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                else if (lResult.ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
                {
                    // For absolute values, field 1 is used both as the value and as the amount.
                    decimal lAmount = pContent.Content.GetContentAsDecimal(1);
                    lResult.ChargeDiscountValue = lAmount;
                    lResult.Amount = lAmount;
                }

                //Fill in AffectedPositions
                if (pPositions != null && pPositions.Count > 0)
                {
                    lResult.AffectedPositions = new RegistrationReceiptPositionList();

                    // Item scope affects only the last position registered; sum scope affects
                    // every position so far, including earlier charge/discount and subtotal
                    // positions.
                    if (lResult.Scope == ChargeDiscountScope.Item)
                    {
                        int lLastPosIndex = pPositions.Count - 1;

                        lResult.AffectedPositions.Add(pPositions[lLastPosIndex]);
                    }
                    else
                    {
                        foreach (ARegistrationReceiptPosition lItem in pPositions)
                        {
                            lResult.AffectedPositions.Add(lItem);
                        }
                    }
                }

                string lValueText;
                if (lResult.ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
                {
                    // The "C" format uses the current culture's currency symbol and decimals.
                    lValueText = lResult.ChargeDiscountValue.ToString("C");
                }
                else
                {
                    lValueText = lResult.ChargeDiscountValue.ToString() + "%";
                }

                string lAffectedPositionText = "";
                if (lResult.AffectedPositions != null && lResult.AffectedPositions.Count > 0)
                {
                    string lCountCaption = "";
                    // One affected position lends its own text; more than one shows the count, for
                    // example "4 pos".
                    if (lResult.AffectedPositions.Count == 1)
                    {
                        lCountCaption = lResult.AffectedPositions[0].PositionText;
                    }
                    else
                    {
                        lCountCaption = lResult.AffectedPositions.Count.ToString() + " pos";
                    }

                    lAffectedPositionText = lCountCaption;
                }

                //If It is Discount on Sum then note in Text
                if (lResult.Scope == ChargeDiscountScope.Sum)
                {
                    lAffectedPositionText = lAffectedPositionText + " (ZWS)";
                }

                lResult.PositionText = lValueText + " " + lAffectedPositionText;

                // Set tax-rates correctly for all chargeDiscount-positions
                SetPositionTaxes_ChargeDiscountPostiion(lResult);

                // The parsed amount is replaced by the sum of the computed gross amounts, for
                // example -3.00 and -2.00 give -5.00, so per-rate rounding shows in the total.
                if (lResult.Taxrates != null)
                {
                    lResult.Amount = lResult.Taxrates.GetTotalGrossAmount();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unparsable percentage or a zero base for an absolute
                // value, leaves a partly filled position with this text, and the caller still adds
                // it.
                lResult.PositionText = "corrupted charge- /discount -line";
            }

            return lResult;
        }

        /// <summary>
        /// Reads one tax-rate record. The number of fields decides which layout is used.
        /// </summary>
        private static RegistrationReceiptTaxRate IXNOVIKContentToTaxrate
            (
                P1P2BasedRecord pContent
            )
        {
            RegistrationReceiptTaxRate lReturn = new RegistrationReceiptTaxRate();

            if (pContent == null || pContent.Content == null)
            {
                return lReturn;
            }

            //0001|34.12|5.98|Lowered|40.10|#033|....
            //0002|0.00|0.00|40.10|-40.10|Zero_Tax|...
            //0001|33.16|6.84|19.00%|40.00|
            //0002|1.79|0.37|20.00%|2.16|
            //0003|5.83|0.17|3.00%|6.00|

            //0002|6.07|.66|10.00%|6.73|(Zerorated)

            //Tax 1 | 3010.71 | 570.47 | 17.50% | 3581.18|
            //Tax 2 | 124.74 | 8.72 | 6.50 % | 133.46 |

            RecordContent lContent = pContent.Content;

            // Four fields carry no rate; five add the rate text at 3 with the gross amount at 4;
            // six also add a classification text at 5. Any other count returns an empty tax rate.
            if (lContent.Count == 4)
            {
                lReturn.TaxID = lContent.GetContentAsInt(0);

                lReturn.NetAmount = lContent.GetContentAsDecimal(1);
                lReturn.TaxAmount = lContent.GetContentAsDecimal(2);
                lReturn.GrossAmount = lContent.GetContentAsDecimal(3);
            }
            else if (lContent.Count == 5)
            {
                lReturn.TaxID = lContent.GetContentAsInt(0);

                lReturn.NetAmount = lContent.GetContentAsDecimal(1);
                lReturn.TaxAmount = lContent.GetContentAsDecimal(2);
                
                string lRate = lContent.GetContentAsString(3);
                if (!string.IsNullOrEmpty(lRate))
                {
                    lRate = lRate.Replace("%", "");
                    // "6.50 %" works too: after removing '%', the trailing space is allowed by
                    // NumberStyles.Number.
                    lReturn.Rate = Decimal.Parse(lRate, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
                }

                lReturn.GrossAmount = lContent.GetContentAsDecimal(4);
            }
            else if (lContent.Count == 6)
            {
                lReturn.TaxID = lContent.GetContentAsInt(0);

                lReturn.NetAmount = lContent.GetContentAsDecimal(1);
                lReturn.TaxAmount = lContent.GetContentAsDecimal(2);

                string lRate = lContent.GetContentAsString(3);
                if (!string.IsNullOrEmpty(lRate))
                {
                    lRate = lRate.Replace("%","");
                    lReturn.Rate = Decimal.Parse(lRate, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
                }

                lReturn.GrossAmount = lContent.GetContentAsDecimal(4);

                string lTaxrateClassAsString = lContent.GetContentAsString(5);
                // The sixth field maps to a classification; texts that match no case become
                // NotTaxable.
                lReturn.TaxrateClassification = TaxrateClassString2TaxrateType(lTaxrateClassAsString);

            }

            return lReturn;
        }

        /// <summary>
        /// Maps a classification text to TaxClassification, ignoring case. Null, empty or unmatched
        /// texts give NotTaxable; for example "Zero_Tax" lowercases to "zero_tax", matches no case
        /// and falls to the default.
        /// </summary>
        private static TaxClassification TaxrateClassString2TaxrateType(string pClassAsString)
        {
            if (string.IsNullOrEmpty(pClassAsString))
            {
                return TaxClassification.NotTaxable;
            }

            string lASL = pClassAsString.ToLower();

            switch (lASL)
            {
                case "standard":
                    return TaxClassification.Standard;

                case "lowered":
                    return TaxClassification.Lowered;

                case "averageother":
                    return TaxClassification.AverageOther;

                case "average":
                    return TaxClassification.Average;

                case "zero tax":
                    return TaxClassification.NotTaxable;

                default:
                    return TaxClassification.NotTaxable;
            }
        }

        /// <summary>
        /// Builds a subtotal over the given positions, with the text taken from field 0.
        /// </summary>
        private static SubTotalPosition IXNOVIKSubsumToSubTotalPosition
            (
                 P1P2BasedRecord                 pContent
                ,RegistrationReceiptPositionList pSummedPositions
            )
        {
            SubTotalPosition lResult = new SubTotalPosition();
            RecordContent    lContent = pContent.Content;

            // The list is assigned, not copied. Amount, however, is computed once here from the
            // positions present at this moment.
            lResult.SummedPositions = pSummedPositions;
            lResult.PositionText = lContent.GetContentAsString(0);
            lResult.Amount = lResult.SummedPositions.GetTotalAmount(false);

            return lResult;
        }

        /// <summary>
        /// Creates a department or PLU position depending on the record type and fills it with the
        /// common item layout: 0 ID, 1 mnemonic, 2 multiplier caption, 3 unit price, 4 amount, 5
        /// tax ID.
        /// </summary>
        private static ATaxableItemPosition IXNOVIKItemPositionToTaxableItemPosition
            (
                P1P2BasedRecord pContent
            )
        {
            ATaxableItemPosition lResult = null;

            switch (pContent.Classification.ContentType)
            {
                case P2ContentType.Department:
                    lResult = new DepartmentPosition();
                    break;

                case P2ContentType.NegativeDepartment:
                    lResult = new DepartmentPosition();
                    break;

                case P2ContentType.Plu:
                    lResult = new PluPosition();
                    break;

                case P2ContentType.NegativePlu:
                    lResult = new PluPosition();
                    break;

                case P2ContentType.CancelReference:
                    lResult = new PluPosition();
                    break;

                case P2ContentType.TableNumber:
                case P2ContentType.InvoiceNumber:
                case P2ContentType.PaymentChange:
                    break;
            }

            RecordContent lContent = pContent.Content;

            long lID = lContent.GetContentAsLong(0);
            string lMNemonic = lContent.GetContentAsString(1);

            string lMultiplier = lContent.GetContentAsString(2);
            decimal lUnitPrice = lContent.GetContentAsDecimal(3); //regular or freestyle!

            decimal lAmount = lContent.GetContentAsDecimal(4);

            int lTaxID = lContent.GetContentAsInt(5);
            decimal lMultiplierValue = ResolveMultiplicatorAsString(lMultiplier);

            // Every variant gets a Department item, the PLU types included.
            lResult.Item = new Department(lID, lMNemonic);
            lResult.UnitPrice = lUnitPrice;
            lResult.MultiplierCaption = lMultiplier;

            lResult.Multiplier = lMultiplierValue;
            lResult.Amount = lAmount;
            lResult.Taxrates = new TaxrateList();
            lResult.Taxrates.AddOrAggregateByTaxID(lAmount, lTaxID);

            return lResult;
        }

        /// <summary>
        /// Converts a PLU record into a PluPosition. A null record throws ArgumentNullException and
        /// null content throws ArgumentException; both are thrown before the try.
        /// </summary>
        private static PluPosition IXNOVIKPluToPluPosition
            (
                P1P2BasedRecord pPlu
            )
        {
            if (pPlu == null)
            {
                throw new ArgumentNullException("pPlu");
            }

            if (pPlu.Content == null)
            {
                throw new ArgumentException();
            }

            PluPosition lResult = new PluPosition();

            try
            {
                // Field layout: 0 PLU number, 1 name, 2 department ID, 3 department name, 4
                // multiplier caption, 5 unit price, 7 price level, 8 PLU type; field 6 is not
                // read.
                long    lPluNumber         = pPlu.Content.GetContentAsLong(0);
                string  lName              = pPlu.Content.GetContentAsString(1);
                int     lDepartmentID      = pPlu.Content.GetContentAsInt(2);
                string  lDepartmentName    = pPlu.Content.GetContentAsString(3);
                Department lDepartment     = new Department(lDepartmentID, lDepartmentName);
                string  lMultiplierCaption = pPlu.Content.GetContentAsString(4);
                decimal lMultiplier        = ResolveMultiplicatorAsString(lMultiplierCaption);
                decimal lUnitPrice         = pPlu.Content.GetContentAsDecimal(5);
                int     lPriceLevel        = pPlu.Content.GetContentAsInt(7);

                lResult.Item = new Plu()
                               {
                                   Name                = lName,
                                   ID                  = lPluNumber,
                                   BelongsToDepartment = lDepartment
                               };

                lResult.MultiplierCaption = lMultiplierCaption;
                // Multiplier, unit price and price level are set through SetPrice rather than
                // directly on the properties.
                lResult.SetPrice(lMultiplier, lUnitPrice, lPriceLevel);

                if (lResult.Item != null)
                {
                    lResult.PositionText = lResult.Item.Name;
                }

                string lPluType = pPlu.Content.GetContentAsString(8);
                if (!string.IsNullOrEmpty(lPluType))
                {
                    // The type name is parsed ignoring case. An unknown name throws; the catch
                    // below then sets the corrupted text but keeps the item and price already set.
                    lResult.PluType = (PluType)System.Enum.Parse(typeof(PluType), lPluType, true);
                }
            }
            catch (Exception ex)
            {
                lResult.PositionText = "Corrupted plu-line";
            }

            return lResult;
        }

        /// <summary>
        /// Converts a department record using the same field layout as the generic item converter.
        /// Its text and item name both come from field 1.
        /// </summary>
        private static DepartmentPosition IXNOVIKDepartmentPositionToPosition
            (
                P1P2BasedRecord pContent
            )
        {
            DepartmentPosition lResult = new DepartmentPosition();

            RecordContent lContent = pContent.Content;

            long lID = lContent.GetContentAsLong(0);
            string lMNemonic = lContent.GetContentAsString(1);
            string lMultiplier = lContent.GetContentAsString(2); //is caption for ResolvedMultiplier (values: /number, *nr, @), nummerblock, other values are ignored
            decimal lMultiplierResolved = ResolveMultiplicatorAsString(lMultiplier);
            decimal lUnitPrice = lContent.GetContentAsDecimal(3); //regular or freestyle!
            decimal lAmount = lContent.GetContentAsDecimal(4);
            int lTaxID = lContent.GetContentAsInt(5);

            lResult.PositionText = lMNemonic;
            lResult.Item = new Department(lID, lMNemonic);

            lResult.UnitPrice = lUnitPrice;
            lResult.MultiplierCaption = lMultiplier;
            lResult.Multiplier = lMultiplierResolved;
            lResult.Amount = lAmount;

            lResult.Taxrates = new TaxrateList();
            // The amount is recorded under the record's tax ID, giving the position one tax entry.
            lResult.Taxrates.AddOrAggregateByTaxID(lAmount, lTaxID);

            return lResult;
        }

        /// <summary>
        /// Keeps only digits, '*' and '/' from the caption before converting, so "3 x" becomes "3"
        /// and "*2" stays "*2". A null or empty caption is passed on as an empty string.
        /// </summary>
        private static decimal ResolveMultiplicatorAsString(string pAsString)
        {
            string lTemp = "";

            if (!string.IsNullOrEmpty(pAsString))
            {
                foreach (char c in pAsString)
                {
                    if (char.IsDigit(c) || c == '*' || c == '/')
                    {
                        lTemp += c.ToString();
                    }
                }
            }

            return ConvertHelper.MultiplierCaptionToDecimal(lTemp);
        }
        #endregion


        #region [Events]

        #endregion


        #region [Invoice-Finding-Methods]

        /// <summary>
        /// The four charge/discount content types; both line-cancel helpers use this check.
        /// </summary>
        private static bool IsAnyChargeDiscountType(P2ContentType         pContentType)
        {
            return
                     pContentType        == P2ContentType.AbsoluteChargeDiscountOnItem
                  || pContentType        == P2ContentType.PercentualChargeDiscountOnItem
                  || pContentType        == P2ContentType.PercentualChargeDiscountOnSum
                  || pContentType        == P2ContentType.AbsoluteChargeDiscountOnSum;
        }

        /// <summary>
        /// One canceled position gives its own text; any other count, zero included, gives the
        /// count, for example "2 pos", after the fixed prefix.
        /// </summary>
        private static string SetLineCancelText(RowCancelPosition pResult)
        {
            string lPosString = "";

            if (pResult.CanceledPositions != null)
            {
                if (pResult.CanceledPositions.Count == 1)
                {
                    lPosString = pResult.CanceledPositions[0].PositionText;
                }
                else
                {
                    lPosString = pResult.CanceledPositions.Count.ToString() + " pos";
                }
            }

            return "zeilen-storno: " + lPosString;
        }

        /// <summary>
        /// Returns the first record at or after pFromIndex whose content type matches, or null if
        /// there is none.
        /// </summary>
        private static P1P2BasedRecord GetPostionByContentTypeFromIndex
            (
                 P1P2BasedRecordList          pValue
                ,int                          pFromIndex
                ,P2ContentType                pLineType
            )
        {
            for (int i = pFromIndex; i < pValue.Count; i++)
            {
                P1P2BasedRecord lContent = pValue[i];
                if (lContent != null)
                {
                    if (lContent.Classification != null)
                    {
                        if (lContent.Classification.ContentType == pLineType)
                        {
                            return lContent;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates a link PLU position and takes its tax rates and multiplier from the item it is
        /// linked to. Field layout: 0 ID, 1 name, 2 unit price, 3 amount.
        /// </summary>
        private static LinkPluPosition IXNOVIKToLinkPluPostiion
            (
                 P1P2BasedRecord                 pContent
                ,RegistrationReceiptPositionList pPositions
            )
        {
            LinkPluPosition lResult = new LinkPluPosition()
                                      {
                                          Item = new Plu()
                                                 {
                                                     ID = pContent.Content.GetContentAsLong(0),
                                                     Name = pContent.Content.GetContentAsString(1)
                                                 },

                                          Amount = pContent.Content.GetContentAsDecimal(3),
                                          UnitPrice = pContent.Content.GetContentAsDecimal(2)
                                      };

            // The linked item is the last PluPosition registered; a ReturnPosition is used only
            // when there is no PluPosition at all.
            ARegistrationReceiptPosition lReceiptPsotionPlu = pPositions.GetLastPositionByType(typeof(PluPosition));
            // Rückgabe-Position
            if (lReceiptPsotionPlu == null)
            {
                lReceiptPsotionPlu = pPositions.GetLastPositionByType(typeof(ReturnPosition));
            }

            if (lReceiptPsotionPlu is ATaxableItemPosition)
            {
                ATaxableItemPosition lContained = (lReceiptPsotionPlu as ATaxableItemPosition);

                // associated position can have differnt TaxClasses
                if (lContained.Taxrates != null)
                {
                    if (lResult.Taxrates == null)
                    {
                        lResult.Taxrates = new TaxrateList();
                    }

                    // Tax rates of the linked position are scaled to the link position's own
                    // amount.
                    decimal lLinkShare = lContained.Amount != 0 ? lResult.Amount / lContained.Amount : 0;
                    // Example: a linked item with amount 4.00 and gross 4.00, and a link amount of
                    // 1.00, give a share of 0.25 and a gross of 1.00. A linked amount of 0 gives a
                    // share of 0.
                    lResult.Taxrates.AddOrAggregateByTaxID(GetScaledTaxrates(lContained.Taxrates, lLinkShare));

                    lResult.Multiplier = lContained.Multiplier;
                    lResult.MultiplierCaption = lContained.MultiplierCaption;
                }
            }

            // The text marks the line as belonging to the item above it.
            lResult.PositionText = " -> " + lResult.Item.Name;

            return lResult;
        }

        /// <summary>
        /// Reads the partial receipt amount from field 1 when the record has more than one field;
        /// otherwise the amount keeps its default.
        /// </summary>
        private static PartialReceiptPosition IXNOVIKContentToPartialReceiptPosition
            (
                P1P2BasedRecord pContent
            )
        {
            PartialReceiptPosition lReturn = new PartialReceiptPosition();

            if (pContent != null && pContent.Content != null)
            {
                if (pContent.Content.Count > 1)
                {
                    lReturn.Amount = pContent.Content.GetContentAsDecimal(1);
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Returns field 1 as the drawback amount when the record has more than one field, and 0
        /// otherwise; pResult is not read.
        /// </summary>
        private static decimal SetIXNOVIKContentAsDrawback
            (
                P1P2BasedRecord                      pContent,
                DirectRegistrationReceipt pResult
            )
        {
            decimal lReturn = new decimal();

            if (pContent != null && pContent.Content != null)
            {
                if (pContent.Content.Count > 1)
                {
                    lReturn = pContent.Content.GetContentAsDecimal(1);
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Returns a copy of the tax rates with gross, net and tax amounts multiplied by the factor.
        /// </summary>
        private static TaxrateList GetScaledTaxrates(TaxrateList pTaxrates, decimal pFactor)
        {
            TaxrateList lResult = new TaxrateList(pTaxrates);
            foreach (RegistrationReceiptTaxRate lTaxRate in lResult)
            {
                lTaxRate.Factorize(pFactor);
            }

            lResult.Round();
            return lResult;
        }

        #endregion
    }
}
