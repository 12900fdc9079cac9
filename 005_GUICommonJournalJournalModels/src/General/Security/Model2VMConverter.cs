using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using GUI_Common_Journal.JournalModels.General.Security.BsiLog;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionData;

namespace GUI_Common_Journal.JournalModels.General.Security
{
    /// <summary>
    /// Builds the view model of a receipt's security element by its type.
    /// </summary>
    public static class Model2VMConverter
    {
        public static ASecurityElementVM Convert(ASecurityElement pElement)
        {
            // The first matching case wins, so a type that derives from a type tested further down
            // must stay above it.
            switch (pElement)
            {
                // Full names are needed here: inside this namespace the short names BsiLog and
                // InsikaReportData would name the view-model namespaces.
                case Common_Journal.JournalModels.General.Security.BsiLog.BsiLog bsiLog:
                    return new BsiLogVM(bsiLog);
                case Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData report:
                    return new InsikaReportDataVM(report);
                case InsikaTransactionSecurityElement transaction:
                    return new InsikaTransactionDataVM(transaction);
                case SecurityMessage message:
                    return new SecurityMessageVM(message);
                default:
                    // Anything else, null included, gets an empty security message, so the result
                    // is never null.
                    return new SecurityMessageVM(new SecurityMessage());
            }
        }
    }
}
