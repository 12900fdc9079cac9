/*
 * Base for validation tests that run over an AIDEADescriptionModel. The constructor passes null to
 * AValidationTest, then records the test name, the description and the model. Subclasses implement
 * DoValidation and read the model through the protected Model property.
 */
using Common_Journal.TypeBase;
using Helper_Versioning;
using System.Net.Mail;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation
{
    public abstract class AIDEADescriptionModelTest : AValidationTest
    {
        protected AIDEADescriptionModel Model { get; set; }

        protected AIDEADescriptionModelTest(string pName, string pDescription, AIDEADescriptionModel pModel) :base(null)
        {
            AppliedTestName = pName;
            TestDescription = pDescription;
            Model = pModel;
        }
    }
}
