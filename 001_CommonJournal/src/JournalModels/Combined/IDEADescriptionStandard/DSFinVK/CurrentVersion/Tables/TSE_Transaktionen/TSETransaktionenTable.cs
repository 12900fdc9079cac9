/*
 * Holds the TSE transaction rows and registers them with the base table under the name
 * "TSE_Transaktionen", two column lists, the Security class and the key attributes BON_ID and
 * TSE_ID. Rows come in either as parsed CSV lines through AddCSVLine or as ready objects through
 * AddRows. Lookups match on Z_NR, Z_ERSTELLUNG, Z_KASSE_ID and BON_ID. SetBonID fills BON_ID on
 * transactions that already share a receipt's foreign keys, so it has to run after those rows have
 * been added.
 */
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_TSE;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen.Row;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TSE_Transaktionen
{
	public class TSETransaktionenTable : ADSFinVKTable<TSETransaktionenRow>
	{
		public TSETransaktionenTable(AIDEADescriptionModel pOwner) :
			base("TSE_Transaktionen",
				"HilfsTabelle für die direkte Verifikation der DSFinV-K-Daten. Diese Tabelle enthält Daten, die zusätzlich zu Verifkation notwendig sind",
				pOwner,
				new List<string>()
				{
					"TSE_TANR", "TSE_TA_START", "TSE_TA_ENDE", "TSE_TA_VORGANGSART", "TSE_TA_SIG", "TSE_TA_SIGZ"
				},
				new List<string>()
				{
					"TSE_TA_VORGANGSDATEN"
				},
				TableClass.Security
			)
		{
			// These keys are added on top of whatever the base constructor sets up. The lookup
			// methods below still compare the Z_ fields and BON_ID, not TSE_ID.
			AddKeyAttribute("BON_ID");
			AddKeyAttribute("TSE_ID");
		}

		public override List<PropertyInfo> GetAllExportableColumns()
		{
			return GetAllPropertiesByType(typeof(TSETransaktionenRow), true);
		}
		
		#region NoNextIDEADescriptionModel
		/// <summary>
		/// Max end and min start leave the table's period unbounded.
		/// </summary>
		public override System.DateTime GetEndDate()
		{
			return System.DateTime.MaxValue;
		}

		public override System.DateTime GetStartDate()
		{
			return System.DateTime.MinValue;
		}
		#endregion NoNextIDEADescriptionModel

		/// <summary>
		/// No amount column is summed here, so this table's control sum is always zero.
		/// </summary>
		public override decimal GetControlSum()
		{
			return decimal.Zero;
		}

		/// <summary>
		/// Runs a linear scan and returns the first row that matches on all four values. It returns
		/// null when Rows is null or nothing matches, and duplicates resolve to the first row
		/// added.
		/// </summary>
		public TSETransaktionenRow GetRowByKeys(string pTranZNr, string pTranZErstellung, string pTranZKasseID, string pTranBonID)
		{
			if (Rows != null)
			{
				foreach (var transaktion in Rows)
				{
					if (transaktion.Z_NR == pTranZNr && transaktion.Z_ERSTELLUNG == pTranZErstellung && transaktion.Z_KASSE_ID == pTranZKasseID && transaktion.BON_ID == pTranBonID)
					{
						return transaktion;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Narrows the base three-key lookup to rows whose BON_ID also matches. The result is an
		/// empty list, never null, when nothing qualifies.
		/// </summary>
		public IEnumerable<ADSFinVKRow> GetRowsByForeignKeys(string pReceiptRowZNr, string pReceiptRowZErstellung, string pReceiptRowZKasseID, string pReceiptRowBonID)
		{
			List<ADSFinVKRow> rows = new List<ADSFinVKRow>();
			IEnumerable<ADSFinVKRow> intersectingRows = GetRowsByForeignKeys(pReceiptRowZNr, pReceiptRowZErstellung, pReceiptRowZKasseID);
			if (intersectingRows == null) return rows;
			foreach (var row in intersectingRows)
			{
				// Rows from the base lookup that are not TSE transactions are skipped.
				if (row is TSETransaktionenRow tseTransaktionenRow)
				{
					if (tseTransaktionenRow.BON_ID == pReceiptRowBonID)
					{
						rows.Add(row);
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// Uses the same four-field, first-match comparison as GetRowByKeys.
		/// </summary>
		public TSETransaktionenRow GetRowByKeyAttributes(string pZNr, string pErstellung, string pZKasseID, string pBonID)
		{
			if (Rows != null)
			{
				foreach (var transaktion in Rows)
				{
					if (transaktion.Z_NR == pZNr && transaktion.Z_ERSTELLUNG == pErstellung && transaktion.Z_KASSE_ID == pZKasseID && transaktion.BON_ID == pBonID)
					{
						return transaktion;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The header is written even when there are no rows, so an empty table serializes to just
		/// the header.
		/// </summary>
		protected override string SerializeToCSVString()
		{
			string CSVString = "";
			if (Rows != null)
			{
				foreach (var row in Rows)
				{
					CSVString += SerializeRowToCSV(row);
				}
			}
			return WriteTableHeader() + CSVString;
		}

		public override void AddCSVLine(string pCSVLine)
		{
			TSETransaktionenRow tseTranktionenRow = new TSETransaktionenRow(this);
			tseTranktionenRow.AddCSVLine(pCSVLine);
			string s = "";
			if (!string.IsNullOrEmpty(tseTranktionenRow.TSE_TA_VORGANGSART))
			{
				s = tseTranktionenRow.TSE_TA_VORGANGSART;
			}

			if (s.Contains("Best"))
			{
				System.Console.WriteLine();
			}
			AddRow(tseTranktionenRow);
		}

		/// <summary>
		/// A null list is ignored, and so is each null entry in the list.
		/// </summary>
		public void AddRows(List<TSETransaktionenRow> pTransactionRows)
		{
			if (pTransactionRows != null)
			{
				foreach (var tseRow in pTransactionRows)
				{
					if (tseRow != null)
					{
						AddRow(tseRow);
					}
				}
			}
		}

		/// <summary>
		/// For every candidate row on this receipt, BON_ID is overwritten when its TSE_ID matches
		/// the master TSE row and its counter text equals the counter's decimal form. For example,
		/// 42 matches "42" but not "042". Nothing is changed when pStammTSERow is null.
		/// </summary>
		public void SetBonID(long pSignatureCounter, StammTSERow pStammTSERow, BonkopfRow pBonKopfRow)
		{
			if (pStammTSERow == null)
			{
				return;
			}

			IEnumerable<ADSFinVKRow> intersectionRowsByReceipt = GetRowsByForeignKeys(pBonKopfRow);
			foreach (var transaction in intersectionRowsByReceipt)
			{
				if (transaction is TSETransaktionenRow tseTransactionRow)
				{
					if (tseTransactionRow.TSE_ID == pStammTSERow.TSE_ID && tseTransactionRow.TSE_TA_SIGZ == pSignatureCounter.ToString())
					{ 
						tseTransactionRow.BON_ID = pBonKopfRow.BON_ID;
					}
				}
			}
		}
	}
}
