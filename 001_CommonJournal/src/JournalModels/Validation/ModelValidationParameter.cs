using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Validation
{
    /// <summary>
    /// Der IDEA-Konstruktor bekommt nur 1 Parameter, daher werden alle weiteren Parameter (die eigentlich im Konstruktor sein sollten) hier reingepackt
    /// </summary>
    public class ModelValidationParameter
    {
        /// <summary>
        /// Together with TestsToRun this carries what the validator needs besides its single
        /// constructor argument.
        /// </summary>
        public AJournalDataModel ModelToValidate  { get; set; }
        public ValidationTestList TestsToRun { get; set; }
    }
}
