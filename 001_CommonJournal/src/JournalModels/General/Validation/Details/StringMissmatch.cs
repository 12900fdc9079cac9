/*
 * Holds an expected and an actual text for a validation detail.
 */
namespace Common_Journal.JournalModels.General.Validation.Details
{
    public class StringMissmatch : AMissmatch
    {
        #region Constructors

        public StringMissmatch(string pExpected, string pActual)
        {
            this.Actual = pActual;
            this.Expected = pExpected;
        }

        #endregion
        #region Properties

        public string Expected { get; set; }

        public string Actual { get; set; }

        #endregion

        /// <summary>
        /// Uses ordinal, case-sensitive string equality. Two nulls match, but null and an empty
        /// string count as a mismatch.
        /// </summary>
        public override bool HasMissmatch()
        {
            return this.Expected!=this.Actual;
        }
        
        public override string ToString()
        {
            return "Expected: " +this.Expected+"\nCurrent: "+this.Actual;
        }
    }
}
