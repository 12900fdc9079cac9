/*
 * Registers seven base validation tests for P1P2-based journal models in the inherited TestList,
 * in a fixed order. EJAllValidator calls this first, so its own tests are appended after these.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation
{
	public class P1P2BasedModelValidator : AValidator
	{
		public override void InitTests(AJournalDataModel pModelToValidate)
		{
			// The as-cast gives null for any other model type, so such models get no tests and no
			// exception.
			P1P2BasedModel modelToValidate = pModelToValidate as P1P2BasedModel;
			if (modelToValidate == null)
				return;
			
			//base rules
			TestList.Add(new DataClassificationTest(modelToValidate));
			TestList.Add(new P1P2BasedModelReceiptNumberProgressionTest(modelToValidate));
			TestList.Add(new ReportNumberProgressionTest(modelToValidate));
			TestList.Add(new DataOriginTest(modelToValidate));
			TestList.Add(new PositionTaxTest(modelToValidate));
			TestList.Add(new ReceiptSumTest(modelToValidate));
			TestList.Add(new ReceiptPaymentValidation(modelToValidate));
		}
	}
}
