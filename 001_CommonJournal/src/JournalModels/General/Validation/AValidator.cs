/*
 * Runs a set of validation tests against one journal model. A derived validator fills TestList in
 * InitTests. RunAll checks the parameter, calls InitTests, reports one progress step per list
 * entry and runs each non-null test, returning a new list with the tests that ran.
 */
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation.Messages;
using System;

namespace Common_Journal.JournalModels.General.Validation
{
    public abstract class AValidator : AStatusReportingComponent
    {
        protected AValidator()
        {
            this.TestList = new ValidationTestList();
        }

        /// <summary>
        /// Throws ArgumentNullException for a null parameter and ArgumentException when it carries
        /// no model, before any test is built. Progress is reported before each test runs, so the
        /// step count reaches the test count as the last test starts.
        /// </summary>
        public ValidationTestList RunAll(ModelValidationParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }

            if (pPara.ModelToValidate == null)
            {
                throw new ArgumentException("No model to validate");
            }

            ValidationTestList ret = new ValidationTestList();

            this.InitTests(pPara.ModelToValidate);

            if (this.TestList != null)
            {
                int testCount = this.TestList.Count;
                this.InitMainProcess("Validating Model", testCount);
                foreach (AValidationTest test in this.TestList)
                {
                    this.ReportMainProgress(1);
                    if (test != null)
                    {
                        test.DoValidation();
                        ret.Add(test);
                    }
                }
            }
            return ret;
        }

        public ValidationTestList TestList { get; protected set; }

        public abstract void InitTests(AJournalDataModel pModelToValidate);

        /// <summary>
        /// Does not call InitTests, so it only finds tests already in TestList. The match is on the
        /// exact runtime type, so a subclass of pTestType does not count; only the first match
        /// runs, and null means no such test exists.
        /// </summary>
        public GroupedValidationMessageList RunByType(Type pTestType)
        {
            if (this.TestList != null)
            {
                foreach (AValidationTest test in this.TestList)
                {
                    if (test != null && test.GetType() == pTestType)
                    {
                        test.DoValidation();
                        return test.Messages;
                    }
                }
            }
            return null;
        }
    }
}
