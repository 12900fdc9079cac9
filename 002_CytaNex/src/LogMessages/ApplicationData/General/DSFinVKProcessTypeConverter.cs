/*
 * Maps a name onto DSFinVKProcessType with Enum.Parse. The match is case-sensitive and numeric
 * text is accepted. Any parse failure, including null or empty input, becomes Unknown instead of
 * an exception.
 */
using System;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.Helper;

namespace CytaNex.LogMessages.ApplicationData.General
{
    public static class DSFinVKProcessTypeConverter
    {
        public static DSFinVKProcessType ToEnum(String pAsString)
        {
            try
            {
                return (DSFinVKProcessType) Enum.Parse(typeof(DSFinVKProcessType), pAsString);
            }
            catch (Exception e)
            {
                return DSFinVKProcessType.Unknown;
            }
        }
    }
}
