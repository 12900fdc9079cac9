/*
 * A list of TimVatContainer entries with no members of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimVatContainerList: List<TimVatContainer>
    {
    }
}
