/*
 * Builds the list of tests run against an EJAll journal. The base validator registers its tests
 * first, then six EJAll-specific tests are appended, each bound to the same journal instance.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation
{
    public class EJAllValidator : AP1P2BasedModelValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            base.InitTests(pModelToValidate);

            // A model that is not an EJAll gets only the base tests, because the cast yields null
            // and the method returns before adding any.
            EJAll lJournal = pModelToValidate as EJAll;

            if (lJournal == null)
            {
                return;
            }
            // The list is created only if the base call left it null, so any tests the base
            // registered are kept.
            if (this.TestList == null)
            {
                this.TestList = new ValidationTestList();
            }
            this.TestList.Add(new Tests.EjAllStructureContentTest(lJournal));
            this.TestList.Add(new Tests.EjAllStructureUnexpectedRecordTypeChanges(lJournal));
            this.TestList.Add(new Tests.EJAllPluContainsDepartmentTest(lJournal));
            this.TestList.Add(new Tests.PluContainsPLUTypeTest(lJournal));
            this.TestList.Add(new Tests.PositionValueTest(lJournal));
            this.TestList.Add(new global::Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.ZuluTimePassedTest(lJournal));
        }
    }
}
