/*
 * Checks every row of a DSFinVK model's tables for missing key attributes, required fields and
 * recommended attributes, and reports each gap as an error or warning tied to the table name and
 * row index. DoValidation looks up seventeen tables by type and adds up their row counts to size
 * the progress bar. It then calls one Validate overload per table in a fixed sequence. Each
 * overload builds the origin info for a row, hands the row to the shared ValidateRow check and
 * advances progress by one. Three overloads add table-specific rules: the BON_STORNO flag on
 * BonKopf rows, gross and net amounts both set on BonPos_Ust rows, and an empty Stamm_Orte table.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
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
using OriginInfo = Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
	/// <summary>
	/// Validation test run against one DSFinVK model held by the base class. All findings and
	/// progress go through the base class's AddValidationError, AddValidationWarning and progress
	/// methods.
	/// </summary>
	public class RequiredFieldsAndTablesTest : ADSFinVKTest
	{
		private const string OptionalText = "is not filled but marked as optional";
		/// <summary>
		/// Suffix appended directly after a field name when a recommended attribute is empty; it
		/// produces a warning.
		/// </summary>
		private const string OptionalButRecommended = "is recommended to fill";
		/// <summary>
		/// Unlike the two suffix texts, this one is a prefix: the key attribute name is appended
		/// after it.
		/// </summary>
		private const string KeyAttributeIsMissingMessage = "KeyAttribute is missing";
		/// <summary>
		/// Suffix appended directly after a field name when a required field has no value; it
		/// produces an error.
		/// </summary>
		private const string RequiredText = "not set. This field is required";

		/// <summary>
		/// The name and description passed to the base identify this test. The model is stored by
		/// the base and read back through Model.
		/// </summary>
		public RequiredFieldsAndTablesTest(DSFinVK pModel) : base("Required fields and tables test", "Tests, if all required fields are filled with values and if all required tables are there", pModel)
		{
		}

		/// <summary>
		/// Gathers the tables, sets up progress, validates each table and then closes the process.
		/// </summary>
		public override void DoValidation()
		{
			DSFinVK model = Model;

			// With no model or no table collection, the method returns before InitMainProcess. No
			// progress process is started or ended and nothing is reported.
			if (model is null || model.Tables is null)
			{
				return;
			}

			// Each lookup uses an as-cast, so a table absent from the model, or returned as
			// another type, yields null. The matching Validate overload then skips it without any
			// message.
			StammAbschlussTable stammAbschlussTable = model.Tables.GetByTableType(typeof(StammAbschlussTable)) as StammAbschlussTable;
			Stamm_OrteTable stammOrteTable = model.Tables.GetByTableType(typeof(Stamm_OrteTable)) as Stamm_OrteTable;
			StammKassenTable stammKassenTable = model.Tables.GetByTableType(typeof(StammKassenTable)) as StammKassenTable;
			StammTerminalsTable terminalsTable = model.Tables.GetByTableType(typeof(StammTerminalsTable)) as StammTerminalsTable;
			Stamm_AgenturenTable agenturenTable = model.Tables.GetByTableType(typeof(Stamm_AgenturenTable)) as Stamm_AgenturenTable;
			Stamm_UstTable stammUstTable = model.Tables.GetByTableType(typeof(Stamm_UstTable)) as Stamm_UstTable;
			TSETransaktionenTable tseTable = model.Tables.GetByTableType(typeof(TSETransaktionenTable)) as TSETransaktionenTable;
			BonPosTable bonPosTable = model.Tables.GetByTableType(typeof(BonPosTable)) as BonPosTable;
			BonPos_UstTable bonPosUstTable = model.Tables.GetByTableType(typeof(BonPos_UstTable)) as BonPos_UstTable;
			Bonpos_PreisfindungTable bonposPriceCalcTable = model.Tables.GetByTableType(typeof(Bonpos_PreisfindungTable)) as Bonpos_PreisfindungTable;
			Bonpos_ZusatzInfoTable bonposAdditionalInfoTable = model.Tables.GetByTableType(typeof(Bonpos_ZusatzInfoTable)) as Bonpos_ZusatzInfoTable;
			BonKopfTable bonKopfTable = model.Tables.GetByTableType(typeof(BonKopfTable)) as BonKopfTable;
			Bonkopf_UstTable bonkopfUstTable = model.Tables.GetByTableType(typeof(Bonkopf_UstTable)) as Bonkopf_UstTable;
			BonKopf_AbrKreisTable bonKopfAbrTable = model.Tables.GetByTableType(typeof(BonKopf_AbrKreisTable)) as BonKopf_AbrKreisTable;
			Z_GV_TypTable gvTypTable = model.Tables.GetByTableType(typeof(Z_GV_TypTable)) as Z_GV_TypTable;
			Z_ZahlartTable zZahlartTable = model.Tables.GetByTableType(typeof(Z_ZahlartTable)) as Z_ZahlartTable;
			Z_WahrungTable zWahrungTable = model.Tables.GetByTableType(typeof(Z_WahrungTable)) as Z_WahrungTable;

			// Total progress steps are the sum of row counts over all tables present. Every
			// Validate overload calls ReportMainProgress(1) once per row, so the totals line up as
			// long as GetRowCount agrees with the Rows collection. Example: 3 Stamm_Kassen rows
			// and 120 BonPos rows, with every other table missing, give 123. A table added to the
			// Validate calls below also needs its count added here.
			int maxRows = 0;

			if (stammAbschlussTable != null)
			{
				maxRows += stammAbschlussTable.GetRowCount();
			}

			if (stammOrteTable != null)
			{
				maxRows += stammOrteTable.GetRowCount();
			}

			if (stammKassenTable != null)
			{
				maxRows += stammKassenTable.GetRowCount();
			}

			if (tseTable != null)
			{
				maxRows += tseTable.GetRowCount();
			}

			if (bonPosTable != null)
			{
				maxRows += bonPosTable.GetRowCount();
			}

			if (bonPosUstTable != null)
			{
				maxRows += bonPosUstTable.GetRowCount();
			}

			if (bonposPriceCalcTable != null)
			{
				maxRows += bonposPriceCalcTable.GetRowCount();
			}

			if (bonposAdditionalInfoTable != null)
			{
				maxRows += bonposAdditionalInfoTable.GetRowCount();
			}

			if (bonKopfTable != null)
			{
				maxRows += bonKopfTable.GetRowCount();
			}

			if (bonkopfUstTable != null)
			{
				maxRows += bonkopfUstTable.GetRowCount();
			}

			if (bonKopfAbrTable != null)
			{
				maxRows += bonKopfAbrTable.GetRowCount();
			}

			if (terminalsTable != null)
			{
				maxRows += terminalsTable.GetRowCount();
			}

			if (agenturenTable != null)
			{
				maxRows += agenturenTable.GetRowCount();
			}

			if (stammUstTable != null)
			{
				maxRows += stammUstTable.GetRowCount();
			}

			if (zWahrungTable != null)
			{
				maxRows += zWahrungTable.GetRowCount();
			}

			if (zZahlartTable != null)
			{
				maxRows += zZahlartTable.GetRowCount();
			}

			if (gvTypTable != null)
			{
				maxRows += gvTypTable.GetRowCount();
			}

			// The process must be started with the full step count before any Validate call
			// reports progress. The order of the calls only sets the order of the messages, since
			// each table is checked on its own.
			InitMainProcess("Testing required fields and tables", maxRows);
			Validate(stammAbschlussTable);
			Validate(stammOrteTable);
			Validate(stammKassenTable);
			Validate(tseTable);
			Validate(bonPosTable);
			Validate(bonPosUstTable);
			Validate(bonposPriceCalcTable);
			Validate(bonposAdditionalInfoTable);
			Validate(bonKopfTable);
			Validate(bonkopfUstTable);
			Validate(bonKopfAbrTable);
			Validate(terminalsTable);
			Validate(agenturenTable);
			Validate(stammUstTable);
			Validate(zWahrungTable);
			Validate(zZahlartTable);
			Validate(gvTypTable);
			// Closes the process opened by InitMainProcess. It is reached only when both the model
			// and its table collection were present.
			ReportProcessEnded();
		}

		/// <summary>
		/// The warning text is the field name followed directly by the suffix, with the row's
		/// origin attached.
		/// </summary>
		private void CreateRecommendedInfoMessage(string pFieldName, DataOriginInfo pNfo) => AddValidationWarning(pFieldName + OptionalButRecommended, pOrigin: pNfo);

		/// <summary>
		/// Builds the same text as the recommended warning, but with the required suffix, and
		/// reports it as an error.
		/// </summary>
		private void CreateRequiredMessage(string pFieldName, DataOriginInfo pNfo) => AddValidationError(pFieldName + RequiredText, pOrigin: pNfo);

		/// <summary>
		/// Here the fixed text comes first and the attribute name follows it; the result is
		/// reported as an error.
		/// </summary>
		private void CreateKeyAttributeIsMissingMessage(string pKeyAttribute, DataOriginInfo pNfo) => AddValidationError(KeyAttributeIsMissingMessage + pKeyAttribute, pOrigin: pNfo);

		/// <summary>
		/// Validates Z_GV_Typ rows. A null table or null row list ends the method silently, with no
		/// message and no progress.
		/// </summary>
		private void Validate(Z_GV_TypTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (GVTypRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				// The position is looked up in the row list rather than counted in the loop. It
				// becomes the zero-based row index stored in the origin info.
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					// Without table metadata the origin carries no table reference, but the row is
					// still checked and its progress still counted.
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				// Shared checks run first and progress second, so all messages for a row are added
				// before its step is counted.
				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// Runs three independent checks on one row against the name lists held by its table.
		/// Missing key attributes and required fields yield errors, and missing recommended
		/// attributes yield warnings. A name that appears in more than one list can produce one
		/// message per list. Any list that is null is skipped.
		/// </summary>
		private void ValidateRow(AIDEADescriptionRow pRow, DataOriginInfo pNfo, AIDEADescriptionTable pTable)
		{
			// A null argument ends the check for this row without a message. The caller still
			// reports progress for that row.
			if (pRow is null || pNfo is null || pTable is null)
			{
				return;
			}

			if (pTable.KeyAttributeNames != null)
			{
				foreach (string keyAttr in pTable.KeyAttributeNames)
				{
					// A key named GV_NAME is never reported as missing. Because this method serves
					// every table, the exemption holds for any table whose key list contains that
					// name, not only Z_GV_Typ.
					if (!pRow.PropertyHasValue(keyAttr) && keyAttr != "GV_NAME")
					{
						CreateKeyAttributeIsMissingMessage(keyAttr, pNfo);
					}
				}
			}

			if (pTable.RequiredFieldNames != null)
			{
				foreach (string rfAttr in pTable.RequiredFieldNames)
				{
					// Whether a field counts as filled is decided by the row's PropertyHasValue
					// for that name. The same test is used for all three lists.
					if (!pRow.PropertyHasValue(rfAttr))
					{
						CreateRequiredMessage(rfAttr, pNfo);
					}
				}
			}

			if (pTable.RecommendedAttributeNames != null)
			{
				foreach (string rAttr in pTable.RecommendedAttributeNames)
				{
					if (!pRow.PropertyHasValue(rAttr))
					{
						CreateRecommendedInfoMessage(rAttr, pNfo);
					}
				}
			}
		}

		/// <summary>
		/// Z_Zahlart rows follow the same pattern as Z_GV_Typ: origin info per row, the shared
		/// check, then one progress step.
		/// </summary>
		private void Validate(Z_ZahlartTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (Z_ZahlartRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		private void Validate(Z_WahrungTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (Z_WahrungRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		private void Validate(Stamm_UstTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (Stamm_UstRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// This overload and those after it repeat that pattern unless a comment notes an extra
		/// rule.
		/// </summary>
		private void Validate(Stamm_AgenturenTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (AgenturRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);

				ReportMainProgress(1);
			}
		}

		private void Validate(StammTerminalsTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (StammTerminalRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);

				ReportMainProgress(1);
			}
		}

		private void Validate(Bonkopf_UstTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (BonkopfUstRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);

				ReportMainProgress(1);
			}
		}

		private void Validate(BonKopf_AbrKreisTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (BonKopf_AbrKreisRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// BonKopf rows get the generic checks plus the BON_STORNO rule below, both attached to the
		/// same origin.
		/// </summary>
		private void Validate(BonKopfTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (BonkopfRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);

				// Beyond the generic field checks, receipt header rows get the BON_STORNO rule.
				if (!string.IsNullOrEmpty(row.BON_STORNO))
				{
					// Only the exact string "1" triggers the message; "0" or any other value
					// passes. It is reported as a warning, not an error.
					if (row.BON_STORNO == "1")
					{
						AddValidationWarning("BON_STORNO should not be used for 2020-cashregisters. This field is just for older cashregister, that can be used until 2022", pOrigin: rNfo);
					}
				}

				ReportMainProgress(1);
			}
		}

		private void Validate(Bonpos_ZusatzInfoTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (ZusatzInfoRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		private void Validate(Bonpos_PreisfindungTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (PreisFindungRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);

				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// BonPos_Ust rows get the generic checks plus a check that gross and net amounts are not
		/// both given.
		/// </summary>
		private void Validate(BonPos_UstTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (BonPosUstRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				// All three amounts are read as decimals through the row's helpers, but the
				// comparison below uses only gross and net.
				decimal grossAmount = row.GetGrossAmountAsDecimal();
				decimal netAmount = row.GetNetAmountAsDecimal();
				decimal taxAmount = row.GetTaxAmountAsDecimal();

				// Zero counts as not set. Gross 11.90 with net 0 passes, while gross 11.90 with
				// net 10.00 raises the error. Two non-zero values of opposite sign also raise it.
				if (grossAmount != 0 && netAmount != 0)
				{
					AddValidationError("Both fields (gross- and net-amount) should not be set. Please use only one field, depending from the taxCalculationMode", pOrigin: rNfo);
				}

				ReportMainProgress(1);
			}
		}

		private void Validate(BonPosTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (BonPosRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// TSE_Transaktionen rows get only the generic checks.
		/// </summary>
		private void Validate(TSETransaktionenTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (TSETransaktionenRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					// Unlike every other table here, the reported row number is one-based. The
					// third row (index 2) is reported as 3, where the other tables would report 2.
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex + 1);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		private void Validate(StammKassenTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (StammKassenRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// Stamm_Orte is the only table whose emptiness is an error: a table object with a null or
		/// empty row list raises one. A table missing from the model entirely (null) still passes
		/// silently.
		/// </summary>
		private void Validate(Stamm_OrteTable pTable)
		{
			if (pTable is null)
			{
				return;
			}

			// The name is read with a null-conditional so the message below can be built even
			// without metadata. In that case the name is null and the text begins with " does not
			// exist".
			string tableName = pTable.TableMetadata?.Name;

			if (pTable.Rows is null || pTable.Rows.Count < 1)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);

				if (pTable.TableMetadata != null)
				{
					// The error points at row 0 of the table because there is no actual row to
					// reference.
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, 0);
				}

				AddValidationError(tableName + " does not exist or contains no data", pOrigin: rNfo);
				// Returns without reporting any progress, since this table contributes no rows to
				// the step count.
				return;
			}

			foreach (StammOrteRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}

		/// <summary>
		/// Stamm_Abschluss rows get only the generic checks. This table is the first one validated
		/// in DoValidation.
		/// </summary>
		private void Validate(StammAbschlussTable pTable)
		{
			if (pTable is null || pTable.Rows is null)
			{
				return;
			}

			foreach (StammabschlussRow row in pTable.Rows)
			{
				DataOriginInfo rNfo = new DataOriginInfo(this);
				int rowIndex = pTable.Rows.IndexOf(row);

				if (pTable.TableMetadata != null)
				{
					rNfo.TableReference = new OriginInfo.TableOriginInfo(pTable.TableMetadata.Name, rowIndex);
				}

				ValidateRow(row, rNfo, pTable);
				ReportMainProgress(1);
			}
		}
	}
}
