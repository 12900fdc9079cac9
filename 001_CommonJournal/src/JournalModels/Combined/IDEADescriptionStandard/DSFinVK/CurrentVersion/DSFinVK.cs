/*
 * Loads, builds, post-processes and exports a DSFinVK cash-register journal held as a set of IDEA
 * description tables. Interpret takes the journal's index.xml, or the bundled standard index when
 * the files have none, and rebuilds the fixed table list through InitTables. It then reads each
 * CSV file the index names into its matching table. DoPostProcessing then fills empty receipt
 * start and end times. AddRow lets callers fill the same tables directly instead, and SerializeCSV
 * writes the tables, a TSE export and the index file back out to a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.Helper.MultiThreading;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bon_Referenzen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_Preisfindung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonpos_ZusatzInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Agenturen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Kassen.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Orte;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Terminals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion
{
	/// <summary>
	///     Journal with Version 2.0 of the IDEA_Z_Containers
	/// </summary>
	public class DSFinVK : AIDEADescriptionModel
	{

		/// <summary>
		///     default constructor
		/// </summary>
		/// <seealso cref="AIDEADescriptionModel" />
		public DSFinVK() : base(
			FiscalDataModel.DSFinVK,
			"2.0",
			new Validator.Validator(),
			null,
			null,
			null)
		{
			// Builds the empty table list at construction, so rows can be added through AddRow
			// without interpreting any files first.
			InitTables();
		}


		#region Serialization

		/// <summary>
		///     Serializes the object
		/// </summary>
		/// <seealso cref="AIDEADescriptionModel.SerializeCSV" />
		public override List<FileInfo>? SerializeCSV(string pTargetDir)
		{
			// The returned list can hold a null entry, because ExportSecurity returns null when no
			// export is made.
			List<FileInfo> returnList = new FileInfoList();

			// A null or empty target folder writes nothing and returns the empty list.
			if (string.IsNullOrEmpty(pTargetDir))
				return returnList;

			CreateAndEmptyDirectory(pTargetDir);

			// The table CSV files are written first, then the TSE archive, and then the index file
			// that describes them.
			TableSerializationHelper.Serialize(Tables, pTargetDir);

			returnList.Add(ExportSecurity(pTargetDir));

			returnList.Add(IndexFile.Write(pTargetDir));

			return returnList;
		}

		/// <summary>
		/// Exports the TSE data to TSE_TAR.tar in the target folder, and does so only when the
		/// target folder's drive is detected as that kind of TSE. In every other case, including an
		/// export that returns no result, it returns null.
		/// </summary>
		private static FileInfo? ExportSecurity(string pTargetDir)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(pTargetDir);
			// The drive is derived from the root of the target path, so the export comes from the
			// device holding the target folder.
			DriveInfo     driveInfo     = new DriveInfo(directoryInfo.Root.FullName);

			CytaNex.Commands.BaseCommands.Export.ExportParameter exportParameter = new CytaNex.Commands.BaseCommands.Export.ExportParameter($"{pTargetDir}\\TSE_TAR.tar");

			if (BribeLix.Helper.SwissbitTSEDetector.IsSwissbitTSE(driveInfo))
			{
				BribeLix.BribelixTSE tse = new BribeLix.BribelixTSE(driveInfo.RootDirectory.FullName);
				CytaNex.Commands.BaseCommands.Export.ExportResult? ret = tse.Export(exportParameter);

				if (ret != null)
					return ret.TarFile;
			}

			return null;
		}

		#endregion

		/// <summary>
		///     Interprets this instance.
		/// </summary>
		/// <seealso cref="AJournalDataModel.Interpret" />
		public override void Interpret(InterpretationParameter? pDateFilter)
		{
			// Without journal files there is nothing to read, so the current tables are left
			// untouched.
			if (FileInfo == null)
				return;

			// first lets see if we have an index file
			FileInfo? searchIndex = FileInfo.GetFileByName("index.xml");

			if (searchIndex != null)
			{
				// if we have an index then we deserialize it
				IndexFile = new MetadataIndexFile(searchIndex);
			}

			// This must run after IndexFile is set from the journal's own index.xml; otherwise
			// InitTables would load the bundled standard index instead. It also replaces the table
			// list, so rows from an earlier run are dropped.
			InitTables();

			if (Tables != null && IndexFile != null && IndexFile.DataSet != null && IndexFile.DataSet.Media != null && IndexFile.DataSet.Media.Tables != null)
			{
				foreach (Table indexEntry in IndexFile.DataSet.Media.Tables)
				{
					InterpretTable(indexEntry);
				}
			}

			// Runs even when no index or no tables were read, and then works on whatever rows
			// exist.
			DoPostProcessing();
		}

		/// <summary>
		///     Interprets the table.
		/// </summary>
		/// <param name="pTable">The table.</param>
		private void InterpretTable(Table pTable)
		{
			// Reads one CSV file named in the index into the table of the same name. A missing
			// file is logged as an error, and a table name unknown to this model is logged as a
			// warning. In both cases the method returns without failing the whole interpretation.
			AIDEADescriptionTable? newIDEATable = null;

			if (pTable.Name.Contains("Z_"))
			{
				Console.WriteLine();
			}



			if (pTable == null)
				return;



			string? basePath = GetBasePath().FullName;
			// The table's URL from the index is taken as relative to the journal's base path.
			string? fullPathOfSourceFile = $"{basePath}\\{pTable.URL}";

			if (string.IsNullOrEmpty(fullPathOfSourceFile))
			{
				AddMessageToIntegrationLog(IntegrationMessageType.Error, $"URL for table {pTable.Name} is missing. These file will be ignored");
				return;
			}

			if (File.Exists(fullPathOfSourceFile))
			{
				newIDEATable           = GetTableByName(pTable.Name);

				if (newIDEATable == null)
				{
					AddMessageToIntegrationLog(IntegrationMessageType.Warning, $"Table with name {pTable.Name} not specified in DSFinVK. Is this an additional Table?");
					return;
				}

				// The index entry becomes the table's metadata, so the skip count and delimiter
				// below come from that journal's index.
				newIDEATable.TableMetadata = pTable;

				int rowsToSkip = newIDEATable.TableMetadata.GetLinesToSkip();
				string rowDelimiter = newIDEATable.TableMetadata.VariableLength.RecordDelimiter;

				// When the index gives no record delimiter, records are split on CRLF.
				if (string.IsNullOrEmpty(rowDelimiter))
					rowDelimiter = "\r\n";

				// The whole file is read into memory and split with StringSplitOptions.None, so
				// empty pieces such as a trailing delimiter stay in the array. The empty check
				// below then skips them.
				string[]? rows = File.ReadAllText(fullPathOfSourceFile).Split(new[] { rowDelimiter }, StringSplitOptions.None);

				for (int i = 0; i < rows.Length; i++)
				{
					string? rowAsString = rows[i];

					// Keeps index i when i is at least rowsToSkip - 1. For example, with
					// rowsToSkip = 2 the row at index 0 is skipped and index 1 onward is added.
					// With 0 or 1, every non-empty row is kept.
					if (i + 1 > rowsToSkip - 1 && !string.IsNullOrEmpty(rowAsString))
					{
						try
						{
							// A line that fails to parse is logged, and reading goes on with the
							// next line.
							newIDEATable.AddCSVLine(rowAsString);
						}
						catch (Exception e)
						{
							string message = $"could not add line to {newIDEATable.GetType().Name}: {e.Message}";
							AddMessageToIntegrationLog(IntegrationMessageType.Error, message);
						}
					}
				}
			}
			else
			{
				string message = $"File do not exist: {fullPathOfSourceFile}";
				AddMessageToIntegrationLog(IntegrationMessageType.Error, message);
			}
		}



		/// <summary>
		///     Creates the index
		/// </summary>
		protected override JournalIndex CreateIndex()
		{
			return new JournalIndex(this);
		}

		/// <summary>
		/// FileInfo must be assigned before GetBasePath runs, because the base path is found from
		/// these files.
		/// </summary>
		public override void SetFiles(List<FileInfo>? pFiles, bool pFilterFiles = true)
		{
			FileInfo = new JournalFiles(pFiles);
			BasePath = GetBasePath();
		}

		/// <summary>
		/// Routes a single row to its table by the row's runtime type. Eight row types are
		/// accepted. Any other type throws, as does a null row or a model without tables.
		/// </summary>
		public void AddRow(ADSFinVKRow pRow)
		{
			if (pRow == null)
				throw new ArgumentNullException();

			if (Tables == null)
				throw new Exception("No tables to add a row");

			Type tableType = null;

			if (pRow is StammKassenRow)
				tableType = typeof(StammKassenTable);
			else if (pRow is StammabschlussRow)
				tableType = typeof(StammAbschlussTable);
			else if (pRow is BonkopfRow)
				tableType = typeof(BonKopfTable);
			else if (pRow is BonPosRow)
				tableType = typeof(BonPosTable);
			else if (pRow is BonPosUstRow)
				tableType = typeof(BonPos_UstTable);
			else if (pRow is BonKopf_AbrKreisRow)
				tableType = typeof(BonKopf_AbrKreisTable);
			else if (pRow is BonKopf_ZahlartRow)
				tableType = typeof(BonKopf_ZahlartenTable);
			else if (pRow is GVTypRow)
				tableType = typeof(Z_GV_TypTable);
			else
				throw new Exception($"RowType not implemented: {pRow.GetType().Name}");

			// The table is looked up by type in the current list, so a table list rebuilt by
			// Interpret receives the row.
			AIDEADescriptionTable? table = Tables.GetByTableType(tableType);

			if (table == null)
				throw new Exception($"table not found: {tableType}");

			table.AddRow(pRow);
		}

		/// <summary>
		/// Adds payment rows for one receipt. When a header is given, Z_NR, Z_ERSTELLUNG and
		/// Z_KASSE_ID are first copied from it into each row, so the payment rows carry the
		/// header's closing keys. Null entries are skipped, and a null list adds nothing.
		/// </summary>
		public void AddRow(List<BonKopf_ZahlartRow>? pPaymentRows, BonkopfRow? pBonKopf)
		{
			if (pPaymentRows != null)
			{
				foreach (BonKopf_ZahlartRow? paymentRow in pPaymentRows)
				{
					if (paymentRow != null)
					{
						if (pBonKopf != null)
						{
							paymentRow.Z_NR = pBonKopf.Z_NR;
							paymentRow.Z_ERSTELLUNG = pBonKopf.Z_ERSTELLUNG;
							paymentRow.Z_KASSE_ID = pBonKopf.Z_KASSE_ID;
						}

						AddRow(paymentRow);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the table list with 20 empty tables: seven master tables, three Z tables, nine
		/// receipt tables and the TSE transaction table. The standard index is loaded only when no
		/// index is set yet.
		/// </summary>
		private void InitTables()
		{
			Tables = new AIDEADescriptionTableList();

			if (IndexFile == null)
				IndexFile = GetStandardIndexFile();

			Tables.Add(new StammKassenTable(this));
			Tables.Add(new StammAbschlussTable(this));
			Tables.Add(new Stamm_OrteTable(this));
			Tables.Add(new StammTerminalsTable(this));
			Tables.Add(new Stamm_AgenturenTable(this));
			Tables.Add(new Stamm_UstTable(this));
			Tables.Add(new StammTSETable(this));

			Tables.Add(new Z_GV_TypTable(this));
			Tables.Add(new Z_WahrungTable(this));
			Tables.Add(new Z_ZahlartTable(this));

			Tables.Add(new BonKopfTable(this));
			Tables.Add(new BonKopf_AbrKreisTable(this));
			Tables.Add(new BonKopf_ZahlartenTable(this));
			Tables.Add(new Bonkopf_UstTable(this));
			Tables.Add(new Bon_ReferenzenTable(this));
			Tables.Add(new BonPosTable(this));
			Tables.Add(new BonPos_UstTable(this));
			Tables.Add(new Bonpos_PreisfindungTable(this));
			Tables.Add(new Bonpos_ZusatzInfoTable(this));

			Tables.Add(new TSETransaktionenTable(this));
		}

		/// <summary>
		/// Each entry goes through the single-row overload, so a null entry there throws
		/// ArgumentNullException.
		/// </summary>
		public void AddRow(List<BonPosUstRow>? pReceiptPositionTaxRows)
		{
			if (pReceiptPositionTaxRows != null)
			{
				foreach (BonPosUstRow? receiptPositionTaxRow in pReceiptPositionTaxRows)
				{
					AddRow(receiptPositionTaxRow);
				}
			}
		}

		/// <summary>
		///     Creates the standard index file, as we can not for every journal create a index file and all the journals are made
		///     with the same data.
		/// </summary>
		private static MetadataIndexFile GetStandardIndexFile()
		{
			// The path is resolved against the program's folder, not the process working directory.
			string indexFileContent = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JournalModels\Combined\IDEADescriptionStandard\DSFinVK\CurrentVersion\Metadata\index.xml");
			// The bundled index.xml is expected at this relative path under the program folder.
			return new MetadataIndexFile(new FileInfo(indexFileContent));
		}

		/// <summary>
		///     Gets the base path of this journal
		/// </summary>
        /// <returns>
		///     <see cref="DirectoryInfo" />
		/// </returns>
		public override DirectoryInfo GetBasePath()
		{
			// Uses the folder of the journal's index.xml when there is one, and otherwise the
			// folder of the first journal file. Returns null when no files are set or no folder
			// can be found.
			string path = "";
			if (FileInfo == null)
				return null;

			FileInfo indexFile = FileInfo.GetFileByName("index.xml");
			if (indexFile != null && indexFile.Directory != null)
				path = indexFile.Directory.FullName;
			else
			{

				FileInfo firstFile = FileInfo.GetFirstFile();
				if (firstFile != null && firstFile.Directory != null)
					path = firstFile.Directory.FullName;
			}

			if (!string.IsNullOrEmpty(path))
			{
				return new DirectoryInfo(path);
			}

			return null;
		}



		/// <summary>
		/// Collects the rows of all tables whose key string contains the selected row's key string,
		/// excluding the selected row itself by reference. The match is by substring, so a key
		/// string "1" also matches a row whose key string is "12". Returns null when there is no
		/// key string, and an empty list when nothing matches.
		/// </summary>
		public List<ADSFinVKRow>? GetRowReferences(AIDEADescriptionRow pArgsSelectedRow)
		{
			if (pArgsSelectedRow == null || Tables == null)
				return null;

			List<ADSFinVKRow>? ret = new List<ADSFinVKRow>();
			string?      keyAttributesValuesAsString = pArgsSelectedRow.GetKeyAttributesValuesAsString();

			if (string.IsNullOrEmpty(keyAttributesValuesAsString))
				return null;

			foreach (AIDEADescriptionTable table in Tables)
			{
				List<AIDEADescriptionRow> rows = table.GetRows();

				if (rows != null)
				{
					foreach (AIDEADescriptionRow row in rows)
					{
						if (!ReferenceEquals(pArgsSelectedRow, row) && row is ADSFinVKRow receiptPositionTaxRow)
						{
							string rowAsString = receiptPositionTaxRow.GetKeyAttributesValuesAsString();

							if (!string.IsNullOrEmpty(rowAsString))
							{
								if (rowAsString.Contains(keyAttributesValuesAsString))
									ret.Add(receiptPositionTaxRow);
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// The order matters: TSE times are filled first, and only then is a still-empty BON_START
		/// copied from BON_ENDE.
		/// </summary>
		public void DoPostProcessing()
		{
			SetDatesInBonKopfTable();
			FillReceiptStartIfNeccessary();
		}

		/// <summary>
		/// For each receipt header with a BON_ID and an empty BON_START or BON_ENDE, the matching
		/// TSE transaction supplies the missing times in the DSFinVK date format.
		/// </summary>
		private void SetDatesInBonKopfTable()
		{
			BonKopfTable? bonKopfTable = Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;
			TSETransaktionenTable? tseTransaktionenTable = Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;

			if (bonKopfTable == null || bonKopfTable.Rows == null) return;

			foreach (BonkopfRow receiptCheckHeaderRow in bonKopfTable.Rows)
			{
				if (receiptCheckHeaderRow != null && !string.IsNullOrEmpty(receiptCheckHeaderRow.BON_ID))
				{
					if (receiptCheckHeaderRow.BON_ID == "2")
					{
						Console.WriteLine();
					}

					if (string.IsNullOrEmpty(receiptCheckHeaderRow.BON_START) || string.IsNullOrEmpty(receiptCheckHeaderRow.BON_ENDE))
					{
						// The transaction is matched on Z_NR, Z_ERSTELLUNG, Z_KASSE_ID and BON_ID,
						// and only the empty fields are filled. The TSE time is read with the current
						// culture, and a field stays empty when that time is empty or malformed.
						TSETransaktionenRow? correspondingTseTransaction = tseTransaktionenTable.GetRowByKeys(receiptCheckHeaderRow.Z_NR, receiptCheckHeaderRow.Z_ERSTELLUNG, receiptCheckHeaderRow.Z_KASSE_ID, receiptCheckHeaderRow.BON_ID);

						if (correspondingTseTransaction != null)
						{
							if (string.IsNullOrEmpty(receiptCheckHeaderRow.BON_START))
							{
								if (DateTime.TryParse(correspondingTseTransaction.TSE_TA_START, out DateTime dateTimeStart))
									receiptCheckHeaderRow.BON_START = DSFinVKConvertHelper.ToDSFinVKDate(dateTimeStart, DSFinVKDateFormat.Normal);
							}

							if (string.IsNullOrEmpty(receiptCheckHeaderRow.BON_ENDE))
							{
								if (DateTime.TryParse(correspondingTseTransaction.TSE_TA_ENDE, out DateTime dateTimeEnd))
									receiptCheckHeaderRow.BON_ENDE = DSFinVKConvertHelper.ToDSFinVKDate(dateTimeEnd, DSFinVKDateFormat.Normal);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies BON_ENDE into every still-empty BON_START. For example, a header with BON_START
		/// empty and BON_ENDE set ends with both holding the same value. When both are empty,
		/// BON_START stays empty.
		/// </summary>
		private void FillReceiptStartIfNeccessary()
		{
			BonKopfTable? bonKopfTable = Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;

			if (bonKopfTable != null && bonKopfTable.Rows != null)
			{
				foreach (BonkopfRow receiptCheckHeaderRow in bonKopfTable.Rows)
				{
					if (string.IsNullOrEmpty(receiptCheckHeaderRow.BON_START))
					{
						receiptCheckHeaderRow.BON_START = receiptCheckHeaderRow.BON_ENDE;
					}
				}
			}
		}
	}
}
