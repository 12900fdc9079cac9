/*
 * Base for the expected-versus-actual comparisons attached to validation details; each subtype
 * decides what counts as a mismatch.
 */
namespace Common_Journal.JournalModels.General.Validation.Details
{
    public abstract class AMissmatch
    {
        public abstract bool HasMissmatch();
    }
}
