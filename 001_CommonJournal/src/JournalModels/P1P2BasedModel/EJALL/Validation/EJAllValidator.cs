/*
 * Builds the EJALL test list: the base P1P2 tests are registered first, and the two EJALL
 * structure tests are appended only when the model is an EJAll.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Validation.Tests;
using Common_Journal.JournalModels.P1P2BasedModel.Validation;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Validation
{
	public class EJAllValidator : P1P2BasedModelValidator
	{
		public override void InitTests(AJournalDataModel pModelToValidate)
		{
			base.InitTests(pModelToValidate);
			EJAll modelToValidate = pModelToValidate as EJAll;
			if(modelToValidate == null)
				return;


			TestList.Add(new EjAllStructureContentTest(modelToValidate));
			TestList.Add(new EjAllStructureUnexpectedRecordTypeChanges(modelToValidate));
		}
	}
}
