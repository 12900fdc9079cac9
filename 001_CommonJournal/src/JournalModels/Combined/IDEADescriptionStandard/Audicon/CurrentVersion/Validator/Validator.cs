/*
 * Registers the tests that run against an Audicon model. InitTests appends two general checks and
 * the seven plausibility tests, P101 to P111, to TestList in this order.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Validator
{
    public class Validator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            // The as cast passes null to each test when the model is another type. Of the tests in
            // this set, P103 returns early on a null model.
            TestList.Add(new IDEAMetadataTest(pModelToValidate as AudiconAKODK));
            TestList.Add(new Idx_Column_Starts_Letter(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P101(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P103(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P104(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P107(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P109(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P110(pModelToValidate as AudiconAKODK));
            TestList.Add(new Tests.P111(pModelToValidate as AudiconAKODK));

        }
    }
}
