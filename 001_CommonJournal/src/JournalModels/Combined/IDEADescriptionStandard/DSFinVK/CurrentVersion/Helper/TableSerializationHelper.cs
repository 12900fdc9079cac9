/*
 * Writes tables of rows out as semicolon-delimited CSV files in a target directory, with one file
 * per table. Each file is named after the table's metadata URL. The single-table overload checks
 * the table's runtime type, casts it to that type, and hands its Rows to CsvHelper's WriteRecords
 * with the matching row type, so the column layout comes from that row class. The list overload
 * calls the single-table overload once for each non-null entry and collects the returned FileInfo
 * objects in list order. The class is static and holds no state, so calls do not affect one
 * another.
 */
using Common_Journal.BaseClasses.Extensions;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Enums;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Header;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Common_Journal.JournalModels.Combined.JournalTypes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using System.Security.Policy;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Helper
{
    /// <summary>
    /// Stateless helper with two Serialize overloads. The list overload delegates to the
    /// single-table overload, and only the single-table overload touches the file system and
    /// CsvHelper.
    /// </summary>
    public static class TableSerializationHelper
    {
        #region Public Methods



        /// <summary>
        /// Writes one table to a CSV file in pTargetDir and returns its FileInfo. Any table type
        /// not matched by the type checks below raises NotSupportedException. By then the
        /// StreamWriter has already created or truncated the target file, so an empty file is left
        /// behind.
        /// </summary>
        public static System.IO.FileInfo Serialize(AIDEADescriptionTable pTable, string pTargetDir)
        {
            // The table metadata URL is used unchanged as the file name, so it must be a valid
            // file name and must be unique among tables written to the same directory; a later
            // table with the same URL overwrites the earlier file.
            string sFilename = pTable.TableMetadata.URL;

            // The path is built by plain concatenation with a backslash. For example, pTargetDir
            // "C:\out" and URL "a.csv" give "C:\out\a.csv". A trailing backslash on pTargetDir
            // gives a doubled separator, because no path normalisation happens here.
            System.IO.FileInfo resultFile = new System.IO.FileInfo($"{pTargetDir}\\{sFilename}");

            // The factory supplies the CsvHelper writer used below, so the writer is built from
            // the configuration defined here rather than CsvHelper's defaults.
            var factory = new CsvHelper.Factory();
            // Opening the StreamWriter creates the file, or truncates an existing one, before any
            // type check runs. With this constructor the text is encoded as UTF-8 without a byte
            // order mark.
            var fileWriter = new StreamWriter(resultFile.FullName);

            // Invariant culture fixes number and date formatting regardless of the machine's
            // regional settings, so a decimal such as 12.5 is written with a dot. The semicolon
            // delimiter means a comma inside such a value never collides with the field separator.
            var csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = ";",
                Escape = '\"'
            };

            // Disposing the CSV writer at the end of this block flushes buffered records, so the
            // returned FileInfo refers to a complete file only once the block has exited.
            using (var csvWriter = factory.CreateWriter(fileWriter, csvConfig))
            {
                // The first matching check wins. Each branch casts to the concrete table type so
                // WriteRecords gets a strongly typed row sequence and can derive the columns from
                // that row class.
                if(pTable is BonKopfTable)
                {
                    var specializedTable = pTable as BonKopfTable;

                    // A null Rows collection skips WriteRecords entirely. The file still exists,
                    // but nothing is written into it, not even a header line.
                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows.BonkopfRow>(specializedTable.Rows);
                }
                else if(pTable is Bon_ReferenzenTable)
                {
                    // Same pattern as above: cast, null check on Rows, then write with that
                    // table's own row type.
                    var specializedTable = pTable as Bon_ReferenzenTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen.Rows.BonReferenzRow>(specializedTable.Rows);
                }
                else if (pTable is BonKopf_AbrKreisTable)
                {
                    var specializedTable = pTable as BonKopf_AbrKreisTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows.BonKopf_AbrKreisRow>(specializedTable.Rows);
                }
                else if (pTable is Bonkopf_UstTable)
                {
                    // The table class name and the row namespace differ in capitalisation here
                    // (Bonkopf_Ust), so the type check and the generic argument must be kept in
                    // step by hand.
                    var specializedTable = pTable as Bonkopf_UstTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows.BonkopfUstRow>(specializedTable.Rows);
                }
                else if (pTable is BonKopf_ZahlartenTable)
                {
                    var specializedTable = pTable as BonKopf_ZahlartenTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows.BonKopf_ZahlartRow>(specializedTable.Rows);
                }
                else if (pTable is Bonpos_PreisfindungTable)
                {
                    // The row type is written out in full here although its Rows namespace is also
                    // imported, so the fully qualified name and the using directive refer to the
                    // same class.
                    var specializedTable = pTable as Bonpos_PreisfindungTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung.Rows.PreisFindungRow>(specializedTable.Rows);
                }
                else if (pTable is Bonpos_ZusatzInfoTable)
                {
                    var specializedTable = pTable as Bonpos_ZusatzInfoTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo.Rows.ZusatzInfoRow>(specializedTable.Rows);
                }
                else if (pTable is BonPosTable)
                {
                    // BonPosTable is both the table class and a namespace segment, which is why
                    // the row type is spelled with the full path.
                    var specializedTable = pTable as BonPosTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows.BonPosRow>(specializedTable.Rows);
                }
                else if (pTable is BonPos_UstTable)
                {
                    var specializedTable = pTable as BonPos_UstTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows.BonPosUstRow>(specializedTable.Rows);
                }
                else if (pTable is StammAbschlussTable)
                {
                    // Each branch is independent; adding a new table type means adding another
                    // else-if branch before the final else. Otherwise that type reaches the
                    // NotSupportedException.
                    var specializedTable = pTable as StammAbschlussTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows.StammabschlussRow>(specializedTable.Rows);
                }
                else if (pTable is Stamm_AgenturenTable)
                {
                    var specializedTable = pTable as Stamm_AgenturenTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen.Rows.AgenturRow>(specializedTable.Rows);
                }
                else if (pTable is StammKassenTable)
                {
                    var specializedTable = pTable as StammKassenTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows.StammKassenRow>(specializedTable.Rows);
                }
                else if (pTable is Stamm_OrteTable)
                {
                    var specializedTable = pTable as Stamm_OrteTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte.Rows.StammOrteRow>(specializedTable.Rows);
                }
                else if (pTable is StammTerminalsTable)
                {
                    var specializedTable = pTable as StammTerminalsTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals.Rows.StammTerminalRow>(specializedTable.Rows);
                }
                else if (pTable is TSETransaktionenTable)
                {
                    // For this table the row class sits in a namespace ending in Row rather than
                    // Rows, as the generic argument below shows.
                    var specializedTable = pTable as TSETransaktionenTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row.TSETransaktionenRow>(specializedTable.Rows);
                }
                else if (pTable is Z_WahrungTable)
                {
                    // The row type's namespace uses Z_Währung with an umlaut, while the table and
                    // row class names use Wahrung without one.
                    var specializedTable = pTable as Z_WahrungTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows.Z_WahrungRow>(specializedTable.Rows);
                }
                else if (pTable is Z_ZahlartTable)
                {
                    var specializedTable = pTable as Z_ZahlartTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows.Z_ZahlartRow>(specializedTable.Rows);
                }
                else if (pTable is Z_GV_TypTable)
                {
                    var specializedTable = pTable as Z_GV_TypTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows.GVTypRow>(specializedTable.Rows);
                }
                else if (pTable is Stamm_UstTable)
                {
                    // This branch and the next come after the Z_ tables. Branch order only matters
                    // if one of these table types derives from another, since an earlier check
                    // would then take it.
                    var specializedTable = pTable as Stamm_UstTable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust.Rows.Stamm_UstRow>(specializedTable.Rows);
                }
                else if (pTable is StammTSETable)
                {
                    // This is the only branch that names its row type without the full namespace;
                    // StammTSERow resolves through the TSE_Transaktionen using directives at the
                    // top of the file.
                    var specializedTable = pTable as StammTSETable;

                    if (specializedTable.Rows != null)
                        csvWriter.WriteRecords<StammTSERow>(specializedTable.Rows);
                }
                else
                    throw new NotSupportedException();
            }

            
            // The FileInfo was created before the file was written, so cached properties such as
            // Length may reflect the state at construction until Refresh is called.
            return resultFile;
        }

        /// <summary>
        /// Writes every table in pTables to pTargetDir and returns the created files in the order
        /// the tables were enumerated.
        /// </summary>
        public static List<FileInfo> Serialize(AIDEADescriptionTableList pTables, string pTargetDir)
        {
            // The list is created up front, so a null pTables yields an empty list rather than
            // null.
            var resultFiles = new List<FileInfo>();

            if(pTables != null)
            {
                foreach (var item in pTables)
                {
                    // Null entries are skipped without a placeholder, so the result can be shorter
                    // than the input list and positions do not correspond one to one.
                    if(item != null)
                    {
                        // An exception from any single table, whether NotSupportedException or an
                        // I/O error, leaves this loop. Files already written stay on disk, but the
                        // caller never receives the partial list.
                        var newFile = Serialize(item, pTargetDir);

                        resultFiles.Add(newFile);
                    }
                }
            }

            // For a null or all-null input this is an empty list, and no file has been touched.
            return resultFiles;
        }

       


        #endregion
    }
}
