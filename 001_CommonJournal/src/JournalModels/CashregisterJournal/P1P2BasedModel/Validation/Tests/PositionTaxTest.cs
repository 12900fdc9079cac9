/*
 * Looks inside registration receipts for PLU positions that carry no tax ID. Records are grouped
 * by header, and each PLU record under a registration-receipt header has its tax field read. A
 * zero value triggers a lookup of the other records for the same PLU to see which tax rates it has
 * used. If the PLU has known rates, the missing tax ID is an error; if no rate is ever set for it,
 * the result is only a warning.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class PositionTaxTest : AP1P2BasedModelTest
    {

        public PositionTaxTest(P1P2BasedModel pEJALL) : base(pEJALL,"Position-Tax-Test","")
        {

        }

        public override void DoValidation()
        {
            P1P2BasedModel model = P1P2BasedModel;
            // The progress total is the model's whole record count, but progress is only stepped
            // for records inside registration receipts. The model is not null-checked before this
            // call.
            InitMainProcess(AppliedTestName, model.GetTotalRecordCount());

            P1P2BasedRecordList records = P1P2BasedModel.RecordList;

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> header_groups = P1P2BasedModel.RecordList.GroupByHeader();
            if (header_groups != null)
            {
                foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pair in header_groups)
                {
                    P1P2BasedRecord header = pair.Key;
                    // Only groups headed by a RegistrationReceipt are examined; all other groups
                    // are skipped.
                    if (header != null && header.Classification != null && header.Classification.RecordType == P1ContentType.RegistrationReceipt)
                    {
                        P1P2BasedRecordList list = pair.Value;
                        if (list != null)
                        {
                            foreach (P1P2BasedRecord record in list)
                            {
                                if (record != null && record.Classification != null && record.Content != null)
                                {
                                    // Progress is stepped for every usable record in the receipt,
                                    // not only for PLU records.
                                    ReportMainProgress(1);

                                    int p3Index = 0;

                                    // The origin is built from the header, so every result for a
                                    // receipt points at its header rather than at the position
                                    // record.
                                    DataOriginInfo origin = GetDataOrigin(header, records);
                                    if (record.Classification.ContentType == P2ContentType.Plu)
                                    {
                                        // Field 5 of a PLU record holds its tax ID.
                                        p3Index = 5;

                                        if (p3Index != 0)
                                        {
                                            long taxID = record.Content.GetContentAsLong(p3Index);
                                            // A tax ID of 0 is treated as not set.
                                            if (taxID == 0)
                                            {
                                                // Field 0 (PLU index) and field 1 (PLU number)
                                                // identify the PLU for looking up its other records.
                                                long pluIndex = record.Content.GetContentAsLong(0);
                                                string number = record.Content.GetContentAsString(1);

                                                P1P2BasedRecordList pluRecords = P1P2BasedModelQueryHelper.GetPluRecords(model,(int)pluIndex,number);

                                                List<int> currentTaxRates = P1P2BasedModelQueryHelper.GetTaxratesFrompluRecords(pluRecords);



                                                if (currentTaxRates == null || currentTaxRates.Count == 0)
                                                {
                                                    string unknownMessage = "TaxID from taxable position not set. taxID from PLU " +number+ " is never set" ;
                                                    AddValidationWarning(unknownMessage, new ValidationDetails(), origin);
                                                    // This warning note is sent as Interpreter, while
                                                    // the error branch below notes as Validation.
                                                    record.AddNote(NoteSender.Interpreter,unknownMessage);

                                                }
                                                else
                                                {
                                                    string texts = "";
                                                    foreach (int currentTaxRate in currentTaxRates)
                                                    {
                                                        // Each rate is listed as "S" plus its number and a
                                                        // newline; for example, rates 1 and 2 give
                                                        // "S1\nS2\n".
                                                        texts += "S"+currentTaxRate.ToString()+"\n";
                                                    }



                                                    string message = "TaxID from taxable position not set. PLU " + number + " normally has a taxrate set: " + texts;
                                                    AddValidationError(message, new ValidationDetails(),
                                                        origin);

                                                    record.AddNote(NoteSender.Validation,message);
                                                }


                                            }
                                            else
                                            {
                                                AddValidationInfo("TaxID from taxable-position set", new ValidationDetails(),origin);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
