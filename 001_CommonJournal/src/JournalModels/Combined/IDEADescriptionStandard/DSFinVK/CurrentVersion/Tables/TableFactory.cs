/*
 * Maps a DSFinVK row object to a new table of the matching table class, so that code holding only
 * a row can get a table of the right kind for it. The checks run in a fixed order with the `is`
 * operator, and the first type that matches wins. Because `is` also matches subclasses, a row
 * class derived from one tested earlier would get the earlier table. Each table is built with the
 * given owner, which may be null. A row of no listed type, or a null row, ends in an exception.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables
{
    /// <summary>
    /// Stateless holder of the single lookup method below.
    /// </summary>
    public static class TableFactory
    {
        /// <summary>
        /// pRow only selects the table class and is not put into the returned table; pOwner is
        /// handed unchanged to the table constructor.
        /// </summary>
        public static AIDEADescriptionTable CreateTableByRowType(AIDEADescriptionRow pRow,
            AIDEADescriptionModel? pOwner)
        {
            // Each branch pairs one row class with its table class. Row and table names do not
            // always match (for example AgenturRow goes to Stamm_AgenturenTable), so a new pair
            // must be written with the actual class names.
            if (pRow is StammKassenRow)
            {
                return new StammKassenTable(pOwner);
            }

            if (pRow is StammabschlussRow)
            {
                return new StammAbschlussTable(pOwner);
            }

            if (pRow is BonkopfRow)
            {
                return new BonKopfTable(pOwner);
            }

            if (pRow is BonPosRow)
            {
                // Written as BonPosTable.BonPosTable because inside this namespace the bare name
                // BonPosTable refers to the namespace, and only its Rows sub-namespace is
                // imported.
                return new BonPosTable.BonPosTable(pOwner);
            }

            if (pRow is BonPosUstRow)
            {
                return new BonPos_UstTable(pOwner);
            }

            if (pRow is BonKopf_AbrKreisRow)
            {
                return new BonKopf_AbrKreisTable(pOwner);
            }

            if (pRow is BonKopf_ZahlartRow)
            {
                return new BonKopf_ZahlartenTable(pOwner);
            }

            if (pRow is GVTypRow)
            {
                return new Z_GV_TypTable(pOwner);
            }

            if (pRow is BonkopfUstRow)
            {
                return new Bonkopf_UstTable(pOwner);
            }

            if (pRow is TSETransaktionenRow)
            {
                return new TSETransaktionenTable(pOwner);
            }

            if (pRow is Z_ZahlartRow)
            {
                return new Z_ZahlartTable(pOwner);
            }

            if (pRow is Z_WahrungRow)
            {
                return new Z_WahrungTable(pOwner);
            }

            if (pRow is Stamm_UstRow)
            {
                return new Stamm_UstTable(pOwner);
            }

            if (pRow is StammTSERow)
            {
                return new StammTSETable(pOwner);
            }

            if (pRow is StammOrteRow)
            {
                return new Stamm_OrteTable(pOwner);
            }

            if (pRow is PreisFindungRow)
            {
                return new Bonpos_PreisfindungTable(pOwner);
            }

            if (pRow is StammTerminalRow)
            {
                return new StammTerminalsTable(pOwner);
            }

            if (pRow is ZusatzInfoRow)
            {
                return new Bonpos_ZusatzInfoTable(pOwner);
            }

            if (pRow is BonReferenzRow)
            {
                return new Bon_ReferenzenTable(pOwner);
            }

            // A new row class needs its own branch before this point; without one, asking for its
            // table throws below.
            if (pRow is AgenturRow)
            {
                return new Stamm_AgenturenTable(pOwner);
            }

            // Reached for any row whose class matched no branch, and also for a null pRow, since
            // `is` is false for null.
            string error = "RowType not implemented: ";
            // The type name is appended only for a non-null row, so a null row gives just the
            // prefix text.
            if (pRow != null)
            {
                error += pRow.GetType().Name;
            }

            // A plain Exception, so callers that catch only more specific exception types will not
            // catch it.
            throw new Exception(error);
        }
    }
}
