/*
 * Base for validation tests whose DoValidation is supplied by derived types. InitMainProcess
 * starts a run with a fresh Messages list, and the AddValidation methods record findings into it.
 * IncreaseValidatedElementCount counts the checked items. ReportProcessEnded turns the message
 * counts into TestStatus and PassedInPercent. The error, warning and info counts are read live
 * from Messages, whereas status and percentage change only when a run ends.
 */
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.General.Validation
{
    /// <summary>
    /// The abstract validation test is the parent of all possible validation tests
    /// and relies upon services from the istatus reporter
    /// </summary>
    public abstract class AValidationTest : AStatusReportingComponent
    {
        /// <summary>
        /// Each test starts with an empty message list that uses the given origin as the default
        /// for its messages, and with status NotRun.
        /// </summary>
        protected AValidationTest(DataOriginInfo pDataOrigin = null)
        {
            this.Messages = new GroupedValidationMessageList(pDataOrigin);
            this.TestStatus = TestStatus.NotRun;
        }

        protected AValidationTest(string pName, string pDescription, DataOriginInfo pDataOrigin = null)
            : this(pDataOrigin)
        {
            this.AppliedTestName = pName;
            this.TestDescription = pDescription;
        }

        /// <summary>
        /// Left out of data contract and XML serialization. The error, warning and info counts
        /// below fall back to 0 whenever it is null.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public GroupedValidationMessageList Messages { get; set; }

        /// <summary>
        /// Number of items checked. It is the denominator of PassedInPercent, and 0 makes the test
        /// count as fully passed.
        /// </summary>
        public int ValidatedElementCount { get; set; }

        /// <summary>
        /// Assigned name of executed test, to give traceabillity to the tests which was executed
        /// </summary>
        public String AppliedTestName { get; set; }

        /// <summary>
        /// Explanation of test, what does the test do, to give a general overview over the possible test procedures
        /// </summary>
        public String TestDescription { get; set; }

        /// <summary>
        /// Describes if the test was activated in report
        /// </summary>
        public bool TestActive { get; set; }

        public TestStatus TestStatus { get; set; }

        public decimal PassedInPercent { get; set; }

        #region calculated values
        public int ErrorCount
        {
            get
            {
                int ret = 0;
                if (this.Messages != null)
                    ret = this.Messages.GetCountByType(ValidationMessageClass.Error);

                return ret;
            }
        }

        public int InfoCount
        {
            get
            {
                int ret = 0;
                if (this.Messages != null)
                    ret = this.Messages.GetCountByType(ValidationMessageClass.Info);
                return ret;
            }
        }

        public int WarningCount
        {
            get
            {
                int ret = 0;
                if (this.Messages != null)
                    ret = this.Messages.GetCountByType(ValidationMessageClass.Warning);
                return ret;
            }
        }
        /// <summary>
        /// Hides the base method with new, so it runs only when called through AValidationTest or a
        /// derived type. It starts a message list without a data origin, which discards earlier
        /// findings and the origin given to the constructor.
        /// </summary>
        public new void InitMainProcess(string pName, int pElementCount)
        {
            base.InitMainProcess(pName, pElementCount);

            this.Messages = new GroupedValidationMessageList(null);
        }

        #endregion

        /// <summary>
        /// Also hides the base method. Status and percentage are computed from the messages present
        /// at this moment; messages added later change the live counts but not these two values.
        /// </summary>
        protected new void ReportProcessEnded()
        {
            base.ReportProcessEnded();
            this.SetStatus();
            this.SetPassedInPercent();
        }

        /// <summary>
        /// Example: 3 errors over 7 validated elements give 42.86%, rounded up to 43, so 57 is
        /// stored; rounding up means any error costs at least one point. With no errors or no
        /// validated elements the value is 100. More errors than elements give a negative value: 12
        /// errors over 10 elements yield -20.
        /// </summary>
        private void SetPassedInPercent()
        {
            decimal percentage = 0;
            if (this.ValidatedElementCount != 0)
            {
                if (ErrorCount == 0)
                    this.PassedInPercent = (decimal)100;
                else
                {
                    percentage = ((decimal)this.ErrorCount / (decimal)this.ValidatedElementCount) * 100;
                    percentage = Math.Ceiling(percentage);
                    this.PassedInPercent = 100 - percentage;
                }
            }
            else
            {
                this.PassedInPercent = 100 - percentage;
            }
        }

        /// <summary>
        /// Errors outrank warnings: any error gives Failed, otherwise any warning gives Warn,
        /// otherwise Succeeded. Info messages never affect the status.
        /// </summary>
        private void SetStatus()
        {
            if (this.Duration.Milliseconds == 0)
                this.TestStatus = TestStatus.NotRun;

            if (this.ErrorCount != 0)
            {
                this.TestStatus = TestStatus.Failed;
                return;
            }

            if (this.WarningCount != 0)
            {
                this.TestStatus = TestStatus.Warn;
                return;
            }

            this.TestStatus = TestStatus.Succeeded;
        }

        /// <summary>
        /// increases the amount of elements which were validated by the validation by one per input value
        /// </summary>
        protected void IncreaseValidatedElementCount(int pIncreaseBy = 1)
        {
            this.ValidatedElementCount = this.ValidatedElementCount + pIncreaseBy;
        }

        #region adding messages
        /// <summary>
        /// Creates the message list if it is null and records the error with AppliedTestName as
        /// sender. The warning and info variants below work the same way.
        /// </summary>
        protected void AddValidationError(string pMessage, ValidationDetails pDetails = null, DataOriginInfo pOrigin = null)
        {
            if (this.Messages == null)
                this.Messages = new GroupedValidationMessageList(null);
            this.Messages.AddError(this.AppliedTestName, pMessage, pDetails, pOrigin);
        }

        protected void AddValidationWarning(string pMessage, ValidationDetails pDetails = null, DataOriginInfo pOrigin = null)
        {
            if (this.Messages == null)
                this.Messages = new GroupedValidationMessageList(null);
            this.Messages.AddWarning(this.AppliedTestName, pMessage, pDetails, pOrigin);
        }

        protected void AddValidationInfo(string pMessage, ValidationDetails pDetails = null, DataOriginInfo pOrigin = null)
        {
            if (this.Messages == null)
                this.Messages = new GroupedValidationMessageList(null);
            this.Messages.AddInfo(this.AppliedTestName, pMessage, pDetails, pOrigin);
        }
        #endregion

        /// <summary>
        /// Sums each error's mismatch as a positive number. A ByteMissmatch adds the number of
        /// entries in its Difference list, and a ValueMissmatch adds the absolute value of its
        /// Difference. Other mismatch kinds, and errors without details, add nothing. Example: a
        /// value mismatch of -2.5 and a byte mismatch with 3 entries give 5.5.
        /// </summary>
        public decimal GetTotalDifferenceFromErrors()
        {
            decimal diff = 0;
            if (this.Messages != null)
            {
                List<ValidationMessage> msgs = this.Messages.GetMessagesByType(ValidationMessageClass.Error);
                if (msgs != null)
                {
                    foreach (var msg in msgs)
                    {
                        if(msg != null && msg.Details!=null&&msg.Details.Missmatch!=null)
                        {
                            decimal newdiff = 0;
                            if (msg.Details.Missmatch is ByteMissmatch)
                            {
                                ByteMissmatch byteMissmatch = msg.Details.Missmatch as ByteMissmatch;
                                if (byteMissmatch.Difference != null)
                                {
                                    newdiff = newdiff + byteMissmatch.Difference.Count;
                                }
                            }
                            if (msg.Details.Missmatch is ValueMissmatch)
                            {
                                newdiff =(msg.Details.Missmatch as ValueMissmatch).Difference;
                            }
                            if(newdiff<0)
                            {
                                newdiff = newdiff * -1;
                            }                       
                            diff = diff + newdiff;
                        }
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Names the run after AppliedTestName. It calls the hiding overload above, so Messages is
        /// reset as well.
        /// </summary>
        protected void InitMainProcess(int pElementCount)
        {
            this.InitMainProcess(this.AppliedTestName, pElementCount);
        }

        #region interfaces

        /// <summary>
        /// Validates recepit transaction data for its content
        /// </summary>
        public abstract void DoValidation();

        #endregion

        /// <summary>
        /// Example output: "Totals 2 errors, 0 warnings, 1 infos"; the name is AppliedTestName, and
        /// all three counts are 0 when Messages is null.
        /// </summary>
        public override String ToString()
        {
            int errors = 0;
            int warnings = 0;
            int info = 0;
            if (this.Messages != null)
            {
                errors = this.Messages.GetCountByType(ValidationMessageClass.Error);
                warnings = this.Messages.GetCountByType(ValidationMessageClass.Warning);
                info = this.Messages.GetCountByType(ValidationMessageClass.Info);
            }
            return this.AppliedTestName + " " + errors + " errors, " + warnings + " warnings, " + info + " infos";

        }
    }
}
