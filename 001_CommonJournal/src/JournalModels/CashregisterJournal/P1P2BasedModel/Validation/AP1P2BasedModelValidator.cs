/*
 * Registers the full set of P1/P2 model validation tests for a model. InitTests acts only on
 * models of type P1P2BasedModel. It builds each test around that same model instance and appends
 * them to TestList in a fixed order. The tests cover classification, number progression, data
 * origin, sums and payments, tax rates, security and log message links, training and cancel data,
 * zulu time and foreign currencies.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.foreignCurrencies;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinkContainsError;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinkStructureTests;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinksExists;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessagePosition;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.MiscProcessSecuredTest;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.MultipleReferenceTest;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.ReceiptCancelProcessData;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.SecurityContentTest;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.SecurityReference;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.TaxrateClassification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.TrainingProcessData;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.VerificationTextTest;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation
{
    public abstract class AP1P2BasedModelValidator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            var p1P2BasedModel = pModelToValidate as P1P2BasedModel;

            // Any other model type leaves TestList as it was, including a null list.
            if (p1P2BasedModel == null)
            {
                return;
            }

            // An existing list is reused rather than replaced, so tests already in it are kept.
            if (TestList == null)
            {
                TestList = new ValidationTestList();
            }

            // Twenty-one tests are added, and all of them receive the same model instance. Any
            // test that changes the model, as the receipt-sum test does by adding notes to header
            // records, therefore changes the object every other test reads.
            TestList.Add(new DataClassificationTest(p1P2BasedModel));
            TestList.Add(new ReceiptNumberProgressionTest(p1P2BasedModel));
            TestList.Add(new ReportNumberProgressionTest(p1P2BasedModel));
            TestList.Add(new DataOriginTest(p1P2BasedModel));
            TestList.Add(new ReceiptSumTest(p1P2BasedModel));
            TestList.Add(new ReceiptPaymentValidation(p1P2BasedModel));
            TestList.Add(new TaxrateClassificationTest(p1P2BasedModel));
            TestList.Add(new AccountingItemPropertyTest(p1P2BasedModel));
            TestList.Add(new SecurityReferenceTest(p1P2BasedModel));
            TestList.Add(new LogMessageLinkStructureTest(p1P2BasedModel));
            TestList.Add(new LogMessagePositionTest(p1P2BasedModel));
            TestList.Add(new SecurityContentTest(p1P2BasedModel));
            TestList.Add(new LogMessageLinksExistsTest(p1P2BasedModel));
            TestList.Add(new LogMessageLinkErrorOccursTest(p1P2BasedModel));
            TestList.Add(new LogMessageMultipleReferenceTest(p1P2BasedModel));
            TestList.Add(new VerificationTextTest(p1P2BasedModel));
            TestList.Add(new TrainingProcessDataTest(p1P2BasedModel));
            TestList.Add(new ReceiptCancelProcessDataTest(p1P2BasedModel));
            TestList.Add(new ReceiptHasToBeSecuredTest(p1P2BasedModel));
            // The zulu-time test only reports on headers whose children carry log message links
            // that resolve to a start-transaction message.
            TestList.Add(new ZuluTimePassedTest(p1P2BasedModel));
            TestList.Add(new ForeignCurrencyValidation(p1P2BasedModel));
        }
    }
}
