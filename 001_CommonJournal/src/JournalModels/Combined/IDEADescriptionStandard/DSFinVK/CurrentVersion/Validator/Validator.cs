/*
 * Builds the list of validation tests for a DSFinVK model. InitTests adds fifteen tests, covering
 * numbering, sums, required fields, referential integrity, key uniqueness, formats, table contents
 * and verification by comparison. Each test gets the same model instance. Any other model type
 * gets no tests.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ConsequtiveIDs;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.ReferentialIntegrity;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SigVerification;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.SumTests;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests.TablesFilledTest;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator
{
	public class Validator : AValidator
	{
		/// <summary>
		/// An existing TestList is kept and appended to, so calling this twice on the same
		/// validator registers each test twice.
		/// </summary>
		public override void InitTests(AJournalDataModel pModelToValidate)
		{
			DSFinVK model = pModelToValidate as DSFinVK;

			if (model == null)
				return;

			if (TestList == null)
			{
				TestList = new ValidationTestList();
			}

			#region DSFinVK

			// Tests are added in a fixed order, which is the order they appear in the list.
			TestList.Add(new ZReportIDTest(model));
			TestList.Add(new BonIDTest(model));
			TestList.Add(new ReceiptNumberConsequtiveTest(model)); 
            TestList.Add(new CashpointClosingPaymentTypeTest(model));
            TestList.Add(new ReceiptSumTest(model));
			TestList.Add(new CashamountPositiveTest(model));
			TestList.Add(new RequiredFieldsAndTablesTest(model));
			TestList.Add(new ReferentialIntegrityTest(model));
			TestList.Add(new KeyAttributesUniqueTest(model));
			TestList.Add(new BonPosUst_ImplicitExplicitTest(model));
			TestList.Add(new FormatTest(model));
			TestList.Add(new TablesFilledTest(model));
			TestList.Add(new NecessaryProcessesSecuredTest(model));
			TestList.Add(new Z_PaymentTableSumTest(model));
			TestList.Add(new VerificationByComparisonTest(model));
			#endregion DSFinVK
		}
	}
}
