/*
 * Named list of TIM VAT containers, used by TimReport.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimVatContainerList : List<TimVatContainer>
    {
    }
}
