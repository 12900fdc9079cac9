using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation
{
    /// <summary>
    /// performs validation on the IXNOVIK-Model
    /// </summary>
    public class IXNOVIKValidator : AP1P2BasedModelValidator
    {
        /// <summary>
        /// Adds the IXNOVIK tests after the base tests. The list is created if the base left it null.
        /// </summary>
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            // This is null when pModelToValidate is not IXNOVIK. ContentLengthTest and
            // IXNOVIKStructureTest then only report the end of their process.
            var expnadsedModel = pModelToValidate as IXNOVIK;

            base.InitTests(pModelToValidate);

            if (TestList == null)
            {
                TestList = new ValidationTestList();
            }

            TestList.Add(new CheckSumTest(expnadsedModel));
            TestList.Add(new ContentLengthTest(expnadsedModel));
            TestList.Add(new IXNOVIKStructureTest(expnadsedModel));

            TestList.Add(new PositionValueTest(expnadsedModel));
        }


    }
}
