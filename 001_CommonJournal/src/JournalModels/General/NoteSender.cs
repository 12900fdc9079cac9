/*
 * NoteSender values 0 to 4, with Unknown fixed at 0.
 */
namespace Common_Journal.JournalModels.General
{
    public enum NoteSender
    {
        Unknown = 0,
        Interpreter = 1,
        Validation = 2,
        Transformation = 3,
        Accounting = 4
    }
}
