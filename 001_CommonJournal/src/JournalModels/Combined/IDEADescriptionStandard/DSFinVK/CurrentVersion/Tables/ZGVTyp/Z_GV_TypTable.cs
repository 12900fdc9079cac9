/*
 * Accumulates business-case totals per closing. Add looks for an existing row with the same
 * closing keys, name, type, tax key and agency, and adds the new gross, net and tax amounts to
 * that row's stored totals. Only when no such row exists does it create a new one, so repeated
 * calls for one combination keep a single row. Rows read from CSV bypass this merging and are
 * appended as they are. The control sum is the total gross amount across every row.
 */
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.ZGVTyp
{
	public class Z_GV_TypTable : ADSFinVKTable<GVTypRow>
	{
		public Z_GV_TypTable(AIDEADescriptionModel pOwner) : base(
			"Z_GV_Typ",
			"Enthält die Geschäftsvorfälle, qualifiziert nach Art und Summe",
			pOwner,
			new List<string>()
			{
				"Z_UMS_BRUTTO", "Z_UMS_NETTO", "Z_UST"
			},
			new List<string>()
			{
				"GV_NAME"
			},
			TableClass.AccountableData
		)
		{
			// The keys are type, name and tax key.
			AddKeyAttribute("GV_TYP");
			AddKeyAttribute("GV_NAME");
			AddKeyAttribute("UST_SCHLUESSEL");
		}

		/// <summary>
		/// A table whose row list was never created reports 0 rows.
		/// </summary>
		public override int GetRowCount()
		{
			if (Rows == null)
			{
				return 0;
			}
			return Rows.Count;
		}

		public override List<PropertyInfo> GetAllExportableColumns()
		{
			return GetAllPropertiesByType(typeof(GVTypRow), true);
		}
		
		#region NoNextIDEADescriptionModel
		/// <summary>
		/// Both bounds are the default DateTime, which is DateTime.MinValue.
		/// </summary>
		public override System.DateTime GetEndDate()
		{
			return new System.DateTime();
		}

		public override System.DateTime GetStartDate()
		{
			return new System.DateTime();
		}
		#endregion NoNextIDEADescriptionModel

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

		/// <summary>
		/// Adds up the gross amount of each row after decimal conversion. For example, rows of
		/// "10.00" and "5.50" give 15.50, and an empty table gives 0.
		/// </summary>
		public override decimal GetControlSum()
		{
			decimal sum = 0;
			if (Rows != null)
			{
				foreach (var row in Rows)
				{
					sum += row.GetGrossAmountAsDecimal();
				}
			}
			return sum;
		}

		public override void AddCSVLine(string pCSVLine)
		{
			GVTypRow Z_GV_TypRow = new GVTypRow(this);
			Z_GV_TypRow.AddCSVLine(pCSVLine);
			AddRow(Z_GV_TypRow);
		}

		/// <summary>
		/// Read, sum, write: with an existing gross of 10 and pGrossAmount of 2.5, the row ends up
		/// holding 12.5. Net and tax amounts follow the same steps.
		/// </summary>
		public void Add(string pBCType, string pBCTypeNAme, decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount, StammabschlussRow pBelongsToZID, int pUstID, int pAgencyID)
		{
			GVTypRow Z_GV_TypRow = Get(pBCTypeNAme, pBelongsToZID, pBCType, pUstID, pAgencyID);
			if (Z_GV_TypRow != null)
			{
				decimal totalGrossAmount = Z_GV_TypRow.GetGrossAmountAsDecimal() ;
				decimal totalNetAmount = Z_GV_TypRow.GetNetAmountAsDecimal();
				decimal totalTaxAmount = Z_GV_TypRow.GetTaxAmountAsDecimal();
				
				totalGrossAmount += pGrossAmount;
				totalNetAmount += pNetAmount;
				totalTaxAmount += pTaxAmount;
				
				Z_GV_TypRow.SetPropertyByName("Z_UMS_BRUTTO", totalGrossAmount);
				Z_GV_TypRow.SetPropertyByName("Z_UMS_NETTO", totalNetAmount);
				Z_GV_TypRow.SetPropertyByName("Z_UST", totalTaxAmount);
				return;
			}
			GVTypRow newRow = new GVTypRow(this)
			{	
				GV_NAME = pBCTypeNAme,
				GV_TYP = pBCType,
				Z_NR = pBelongsToZID.Z_NR,
				Z_ERSTELLUNG = pBelongsToZID.Z_ERSTELLUNG,
				Z_KASSE_ID = pBelongsToZID.Z_KASSE_ID,
				UST_SCHLUESSEL = pUstID,
				AGENTUR_ID = pAgencyID
			};
			newRow.SetPropertyByName("Z_UMS_BRUTTO", pGrossAmount);
			newRow.SetPropertyByName("Z_UMS_NETTO", pNetAmount);
			newRow.SetPropertyByName("Z_UST", pTaxAmount);
			AddRow(newRow);
		}

		/// <summary>
		/// Runs a linear search that returns the first match. It returns null when pCpc is null or
		/// nothing matches, which makes Add create a new row.
		/// </summary>
		private GVTypRow Get(string pName, StammabschlussRow pCpc, string pGvtyp, int pUstID, long pAgencyID)
		{
			if (pCpc == null)
			{
				return null;
			}
			if (Rows != null)
			{
				foreach (var z_Gv_TypRow in Rows)
				{
					// Note the argument order for ContainsKeys: register ID, creation, then
					// closing number.
					if (z_Gv_TypRow.ContainsKeys(pCpc.Z_KASSE_ID, pCpc.Z_ERSTELLUNG, pCpc.Z_NR) &&
					    z_Gv_TypRow.GV_NAME == pName && 
					    z_Gv_TypRow.GV_TYP == pGvtyp &&
					    z_Gv_TypRow.UST_SCHLUESSEL == pUstID &&
					    z_Gv_TypRow.AGENTUR_ID == pAgencyID)
					{
						return z_Gv_TypRow;
					}
				}
			}
			return null;
		}
	}
}
