/*
 * Eight aggregating categories; ProgrammingData is 0 and default, while None and Missing are
 * separate values.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum AggregatingCategorie
    {
        ProgrammingData,
        XReport,
        ZReport,
        Service,
        Registration,
        Misc,
        None,
        Missing
    }
}
