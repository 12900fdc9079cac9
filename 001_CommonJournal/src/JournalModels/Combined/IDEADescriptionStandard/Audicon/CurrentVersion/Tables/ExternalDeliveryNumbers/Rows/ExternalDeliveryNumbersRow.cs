/*
 * Links a Z_KASSE_ID, Z_NR and SEQNUMMER to a VORGANG_NR, with all of the numbers held as int. The
 * class has no parameterless constructor, so a row can only be built with an owning table, and
 * callers fill it in through ExternalDeliveryNumbers.Rows.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers.Rows
{
    public class ExternalDeliveryNumbersRow : AIDEADescriptionRow
    {
        public string Z_KASSE_ID { get; set; }
        public int Z_NR { get; set; }
        public int SEQNUMMER { get; set; }
        public int VORGANG_NR { get; set; }

        public ExternalDeliveryNumbersRow(AIDEADescriptionTable pOwner) : base(pOwner) { }

        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotImplementedException();
        }

        public override string GetKeyAttributesValuesAsString()
        {
            throw new NotImplementedException();
        }
    }
}
