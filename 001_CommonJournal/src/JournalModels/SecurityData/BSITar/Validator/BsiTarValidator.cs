using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests;
using CytaNex.LogMessages;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Validator
{
    /// <summary>
    /// Runs the checks of a TSE TAR export: signature counter and transaction number progression,
    /// process data format and invoice sums.
    /// </summary>
    public class BsiTarValidator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            TestList = new ValidationTestList();
            var tar = pModelToValidate as BsiTar;
            if (tar == null)
            {
                return;
            }
            TestList.Add(new SignatureCounterProgressionTest(tar));
            TestList.Add(new TransactionIDProgressionTest(tar));
            TestList.Add(new ProcessDataTransactionTest(tar));
            TestList.Add(new InvoiceSumTest(tar));
        }
    }

    /// <summary>
    /// Base of the checks on a TSE TAR export: the model, whether it holds log messages, and the
    /// origin of a message (its position in the export).
    /// </summary>
    public abstract class ABsiTarTest : AValidationTest
    {
        protected BsiTar Model { get; set; }

        protected ABsiTarTest(BsiTar pModel, string pName, string pDescription) : base(pName, pDescription)
        {
            Model = pModel;
        }

        protected bool DataExists()
        {
            if (Model != null && Model.LogMessages == null)
            {
                Model.InterpretAll();
            }
            return Model != null && Model.LogMessages != null && Model.LogMessages.Count > 0;
        }

        protected void InitProcess()
        {
            InitMainProcess(Model.LogMessages.Count);
        }

        protected DataOriginInfo CreateDataOrigin(LogMessage pMessage)
        {
            IncreaseValidatedElementCount();
            return new DataOriginInfo(this)
            {
                IndexReference = Model.LogMessages.IndexOf(pMessage),
                OriginalFile = Model.FileInfo.Count == 0 ? null : Model.FileInfo[0]
            };
        }
    }
}
