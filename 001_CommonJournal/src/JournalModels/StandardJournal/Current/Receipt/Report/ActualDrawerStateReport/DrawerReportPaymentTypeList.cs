using System.Collections.Generic;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport
{
    /// <summary>
    /// Nichts besonderes, eben eine Liste was es schwer macht mit der ganzeh Linq Magie.
    /// Ich nutze sowas praktisch immer, da ich oft noch Eigenschaften hinzufügen möchte,
    /// die auch für die einzelnen Elemente gelten.
    /// </summary>
    public class DrawerReportPaymentTypeList:List<DrawerReportPaymentType>
    {

    }
}
