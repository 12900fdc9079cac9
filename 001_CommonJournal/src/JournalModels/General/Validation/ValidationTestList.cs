/*
 * Collects validation tests, such as the result of AValidator.RunAll, and answers questions across
 * all of them: whether any test has warnings or errors, and what all their messages are, combined
 * or filtered by class. Null entries are skipped by every query.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.General.Validation
{
    public class ValidationTestList : List<AValidationTest>
    {
        #region counter
        public int TestsRun { get; set; }
        public int TestsPassed { get; set; }

        #endregion

        /// <summary>
        /// Stops at the first test with a warning. Counts come from each test's Messages at the
        /// time of the call.
        /// </summary>
        public bool AnyWarningsExists()
        {
            foreach (var elem in this)
            {
                if (elem == null)
                    continue;
                if (elem.WarningCount != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one test has at least one error message, regardless of its
        /// stored TestStatus.
        /// </summary>
        public bool AnyTestsFailed()
        {
            foreach (var elem in this)
            {
                if (elem == null)
                    continue;
                if (elem.ErrorCount != 0)
                    return true;
            }
            return false;
        }

        private AValidationTest GetTestByName(string pAppliedTestName)
        {
            foreach (var elem in this)
            {
                if (elem == null)
                    continue;
                if (elem.AppliedTestName == pAppliedTestName)
                    return elem;
            }
            return null;
        }

        public bool ContainsAnyErrors()
        {
            foreach (var elem in this)
            {
                if (elem == null)
                    continue;
                if (elem.ErrorCount > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Received all messages from all tests
        /// </summary>
        /// <returns></returns>
        public ValidationMessageList GetAllMessages()
        {
            ValidationMessageList msgs = new ValidationMessageList();
            foreach (var elem in this)
            {
                if (elem == null)
                    continue;
                if (elem.Messages == null)
                    continue;
                // Messages come out test by test, and within each test grouped by class in
                // dictionary order. The message objects are shared, not copied.
                foreach (var messageList in elem.Messages.Values)
                {
                    if (messageList == null)
                        continue;
                    msgs.AddRange(messageList);
                }
            }

            return msgs;
        }

        /// <summary>
        /// Builds the full combined list first, then filters it by class.
        /// </summary>
        public ValidationMessageList GetAllMessages(ValidationMessageClass pType)
        {
            ValidationMessageList ret = new ValidationMessageList();
            ValidationMessageList allmsgs = this.GetAllMessages();
            if (allmsgs != null)
            {
                foreach (var msg in allmsgs)
                {
                    if (msg == null)
                        continue;
                    if (msg.ValidationClass == pType)
                        ret.Add(msg);
                }
            }
            return ret;
        }

        /// <summary>
        /// Hides List.Add with new, so the null check applies only through a ValidationTestList
        /// reference. Calls through List&lt;AValidationTest&gt; or its interfaces add without it.
        /// </summary>
        public new void Add(AValidationTest pTest)
        {
            if (pTest == null)
            {
                throw new ArgumentNullException("pTest");
            }
            base.Add(pTest);
        }

        /// <summary>
        /// Renames each test in place before adding it, so the prefix also shows in any other list
        /// holding the same test. Prefix "Tax" turns "Sum check" into "Tax Sum check", and adding
        /// the same tests twice prefixes them twice. A null prefix leaves a leading space.
        /// </summary>
        public void AddRange(ValidationTestList pOtherList, string pPrefix)
        {
            if (pOtherList != null)
            {
                foreach (AValidationTest test in pOtherList)
                {
                    if (test != null)
                    {
                        test.AppliedTestName = pPrefix + " " + test.AppliedTestName;
                        this.Add(test);
                    }
                }
            }
        }
    }
}
