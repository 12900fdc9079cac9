using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Control.ControlReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DocumentNumber;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.DocumentStatistic.Finance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.DocumentStatistic.NoSale;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.DocumentStatistic.Registration;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.DocumentStatistic.Training;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.DocumentStatistic.VoidReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General.TransferAppendix;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Helper {
	public static class ReceiptHelper {
		/// <summary>
		/// Ermittelt anhand einer gegebenen TaxID den Tax-Amount.
		/// Wenn auf der übergebenen Rechnung kein entsprechender Steuer-Anteil verfügbar ist, wird 0 zurückgegeben.
		/// </summary>
		/// <param name="pAReceipt"></param>
		/// <param name="pTaxID"></param>
		/// <returns></returns>
		public static decimal GetTaxAmountByTaxrate(AReceipt pAReceipt, int pTaxID) {
			RegistrationReceiptTaxRate tax = null;
			// Any exception from the lookup, such as the ArgumentException below, is swallowed, so
			// every failure reads as an amount of 0.
			try {
				tax = GetTaxRateByID(pAReceipt, pTaxID);
			} catch {
			}
			if (tax != null)
				return tax.TaxAmount;

			return decimal.Zero;
		}


		/// <summary>
		/// Returns null for receipts that are neither TaxableReceipt nor FinancialReport. The
		/// TaxableReceipt branch is tested first, so it decides for any object that is both.
		/// </summary>
		public static RegistrationReceiptTaxRate GetTaxRateByID(AReceipt pAReceiptDTO, int pTaxID) {
			RegistrationReceiptTaxRate tax = null;
			if (pAReceiptDTO is TaxableReceipt)
				tax = GetTaxRateByID(pAReceiptDTO as TaxableReceipt, pTaxID);
			else if (pAReceiptDTO is FinancialReport) {
				tax = GetTaxFromFinancialReport(pAReceiptDTO, pTaxID);
			}

			return tax;
		}

		public static RegistrationReceiptTaxRate GetTaxRateByID(TaxableReceipt pReceiptDTO, int pTaxID) {
			if (pReceiptDTO.Taxes != null) {
				foreach (RegistrationReceiptTaxRate tax in pReceiptDTO.Taxes) {
					if (tax.TaxID == pTaxID) {
						return tax;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Unlike the TaxableReceipt overload, this never returns null. With no matching measure it
		/// returns a new rate whose amounts keep their default values, so callers read 0 rather
		/// than "not found".
		/// </summary>
		private static RegistrationReceiptTaxRate GetTaxFromFinancialReport(AReceipt pAReceiptDTO, int pTaxID) {
			FinancialReport report = pAReceiptDTO as FinancialReport;
			if (report == null)
				throw new ArgumentException("RegistrationReceiptGeneralFontSize is no financial report");

			var result = new RegistrationReceiptTaxRate();

			if (report.Measures != null) {
				foreach (AMeasure abstractMeasure in report.Measures) {

					// Exact type comparison, so subclasses of these measures are not picked up. If
					// several measures of one kind share the TaxID, the last one read wins.
					if (abstractMeasure.GetType() == typeof(SingleTaxrateTaxAmountMeasure)) {
						var measure = abstractMeasure as SingleTaxrateTaxAmountMeasure;
						if (measure.TaxID == pTaxID) {
							result.TaxAmount = measure.Value;
						}
					}
					else if (abstractMeasure.GetType() == typeof(SingleTaxrateGrossAmountMeasure)) {
						var measure = abstractMeasure as SingleTaxrateGrossAmountMeasure;
						if (measure.TaxID == pTaxID) {
							result.GrossAmount = measure.Value;
						}
					}
					else if (abstractMeasure.GetType() == typeof(SingleTaxrateNetAmountMeasure)) {
						var measure = abstractMeasure as SingleTaxrateNetAmountMeasure;
						if (measure.TaxID == pTaxID) {
							result.NetAmount = measure.Value;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Prüft, ob es sich bei der übergebenen AbstractReceiptDTO um einen FinancialReport handelt.
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <param name="pMode"></param>
		/// <param name="pInterval"></param>
		/// <returns></returns>
		public static bool IsFinancialReport(AReceipt pAReceiptDTO, ReportMode pMode, int pInterval) {
			if (pAReceiptDTO is FinancialReport) {
				var financialReport = pAReceiptDTO as FinancialReport;
				if (financialReport.ReportInterval == pInterval && financialReport.ReportMode == pMode)
					return true;
			}

			return false;
		}

		public static bool IsPayInRegistrationReceipt(ARegistrationReceipt pReceipt) {
			return pReceipt is PayinReceipt;
		}

		public static bool IsNoSaleReceipt(AReceipt pAReceipt) {
			return pAReceipt is NoSaleReceipt;
		}

		/// <summary>
		/// Durchsucht den Receipt nach einem Brutto-Betrag. Wenn nein gefunden wird, 0
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <returns></returns>
		public static decimal GetGrossAmount(AReceipt pAReceiptDTO) {
			if (pAReceiptDTO is ARegistrationReceipt) {
				if (pAReceiptDTO is RegistrationReceiptWithPositions) {
					var receiptWithPositions = pAReceiptDTO as RegistrationReceiptWithPositions;
					if (receiptWithPositions.Positions != null) {
						return GetTotalAmountByPositions(receiptWithPositions.Positions);
					}
				}

			}
			else if (pAReceiptDTO is FinancialReport) {
				var report = pAReceiptDTO as FinancialReport;
				return GetMeasureValueByNameAsDouble(report.Measures, typeof(GrossMeasure));
			}

			return decimal.Zero;
		}

		/// <summary>
		/// Only positions of type ARegistrationReceiptAmountPosition add to the total; other
		/// position types are passed over. An empty or null list gives 0.
		/// </summary>
		private static decimal GetTotalAmountByPositions(RegistrationReceiptPositionList pPositions) {
			decimal result = decimal.Zero;

			if (pPositions != null) {
				foreach (ARegistrationReceiptPosition abstractPosition in pPositions) {
					if (abstractPosition is ARegistrationReceiptAmountPosition) {
						var greceiptPosition = abstractPosition as ARegistrationReceiptAmountPosition;
						result += greceiptPosition.Amount;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Matches on the exact runtime type, so a subclass of pName does not match. The first
		/// match wins and later measures of the same type are ignored. A null list or no match
		/// gives 0.
		/// </summary>
		private static decimal GetMeasureValueByNameAsDouble(List<AMeasure> pMeasures, Type pName) {
			if (pMeasures != null) {
				foreach (AMeasure measure in pMeasures) {
					if (measure.GetType() == pName)
						return measure.Value;
				}
			}

			return decimal.Zero;
		}

		public static bool IsPayoutRegistrationReceipt(ARegistrationReceipt pReceipt) {
			return pReceipt is PayoutReceipt;
		}

		/// <summary>
		/// Sucht den Steuer-Anteil anhand der TaxID. Wenn nicht gefunden, 0
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <param name="pTaxID"></param>
		/// <returns></returns>
		public static decimal GetNetTaxAmountByTaxID(AReceipt pAReceiptDTO, int pTaxID) {
			RegistrationReceiptTaxRate tax = null;
			try {
				tax = GetTaxRateByID(pAReceiptDTO, pTaxID);
			}
			catch (Exception) { }

			if (tax != null)
				return tax.NetAmount;
			return decimal.Zero;
		}


		/// <summary>
		/// Sucht in den TaxRates der Receipt den jeweiligen Steuer-Anteil und gibt diesen zurück. 
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <param name="pTaxID"></param>
		/// <returns>0, wenn nicht gefunden</returns>
		public static decimal GetTaxGrossAmountByID(AReceipt pAReceiptDTO, int pTaxID) {
			RegistrationReceiptTaxRate tax = null;
			try {
				tax = GetTaxRateByID(pAReceiptDTO, pTaxID);
			}
			catch (Exception) { }

			if (tax != null)
				return tax.GrossAmount;
			return decimal.Zero;
		}

		/// <summary>
		/// Baut einen String zusammen, der die PaymentTypes (CashType) beinhaltet. 
		/// Wenn nichts gefunden wird, wird ein Leerstring zurückgegeben.
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <returns></returns>
		public static string GetPaymentTypesAsString(AReceipt pAReceiptDTO) {
			string result = "";

			if (pAReceiptDTO is PayableReceipt) {
				var payableReceipt = pAReceiptDTO as PayableReceipt;
				if (payableReceipt.ReceiptPayment != null && payableReceipt.ReceiptPayment.Elements != null) {
					foreach (PaymentElement el in payableReceipt.ReceiptPayment.Elements) {
						result += el.CashflowType + " ";
					}
				}

				return result;
			}

			if (pAReceiptDTO is FinancialReport) {
				return "Cash";
			}

			return "";
		}

		/// <summary>
		/// pI == 1 selects the receipt's own table. Any other value gives the target table of a
		/// transfer receipt, or 0 for other table receipts. Non-table receipts always give 0.
		/// </summary>
		public static long GetTableNumber(AReceipt pAReceiptDTO, int pI) {
			if (pAReceiptDTO is ATableReceipt) {
				var areceipt = pAReceiptDTO as ATableReceipt;
				if (pI == 1)
					return areceipt.TableNumber;

				var transferReceipt = pAReceiptDTO as ATablePositionTransferReceipt;
				if (transferReceipt != null)
					return transferReceipt.TargetTable;
			}
			return 0;
		}

		/// <summary>
		/// Gibt an, ob eine Rechnung abgebrochen worden ist.
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <returns></returns>
		public static bool IsCancelReceipt(AReceipt pAReceiptDTO) {
			if (pAReceiptDTO is CancelableReceipt) {
				var cancelReceipt = pAReceiptDTO as CancelableReceipt;
				return cancelReceipt.Canceled;
			}

			return false;
		}

		/// <summary>
		/// Amounts are formatted with the current culture and separated by spaces, with a trailing
		/// space. Non-payable receipts give an empty string.
		/// </summary>
		public static string GetAllPaymentAmountsAsString(AReceipt pAReceiptDTO) {
			string result = "";

			if (pAReceiptDTO is PayableReceipt) {
				var payableReceipt = pAReceiptDTO as PayableReceipt;
				if (payableReceipt.ReceiptPayment != null && payableReceipt.ReceiptPayment.Elements != null) {
					foreach (PaymentElement el in payableReceipt.ReceiptPayment.Elements) {
						result += el.Amount + " ";
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Berechnet die Summe der mit CashType.Cash ausgestellten Payment-Elements auf der übergebenen Rechnung.
		/// </summary>
		/// <param name="pAReceiptDTO"></param>
		/// <returns></returns>
		public static string GetCashPaymentAmount(AReceipt pAReceiptDTO) {
			if (pAReceiptDTO is PayableReceipt) {
				var payableReceipt = pAReceiptDTO as PayableReceipt;

				if (payableReceipt.Header.IsTrainingReceipt) {
					return "0";
				}

				decimal result = 0;
				if (payableReceipt.ReceiptPayment != null && payableReceipt.ReceiptPayment.Elements != null) {
					foreach (PaymentElement el in payableReceipt.ReceiptPayment.Elements) {
						if (el.CashflowType == CashType.Cash) {
							result += el.Amount;
						}
					}
				}
				return result.ToString("F");
			}
			if (pAReceiptDTO is FinancialReport) {
				var report = pAReceiptDTO as FinancialReport;
				foreach (AMeasure m in report.Measures) {
					if (m is GenericPaymentTypeMeasure && ((GenericPaymentTypeMeasure)m).CashflowType == CashFlowType.Cash) {
						return m.Value.ToString("F2");
					}
				}
			}
			return "0";
		}

		/// <summary>
		/// Aggregiert eine PLU-Liste, in dem solche Plus (mit gleichen PLUIDs) auf ein Plu aufsummiert werden. 
		/// Eine PLU kann evtl mit der gleichen ID mehrmals vorkommen, wenn z.B. mehrere UserMessages oder 
		/// mehrere Sidedishes mit gleichem Preis existieren.
		/// Die Aggregation rechnet diese Plus in eine PLU-Position zusammen.
		/// <para>
		/// Falls die Liste leer oder null ist, wird eine neue Liste zurückgegeben.
		/// </para>
		/// </summary>
		/// <param name="pList"></param>
		/// <returns></returns>
		public static List<PluPosition> AggregatePluPositions(IEnumerable<PluPosition> pList) {
			var result = new List<PluPosition>();

			if (pList == null) {
				return result;
			}

			// Each incoming position is compared with the merged results built so far, so three
			// equal positions fold into one. A merged entry is removed and re-added, which moves
			// it to the end of the result.
			foreach (var pluPositionDTO in pList) {
				PluPosition existPositionDTO = GetEqualPluFromList(result, pluPositionDTO);
				if (existPositionDTO != null) {
					PluPosition replace = MergePositions(existPositionDTO, pluPositionDTO);
					ReplacePluPositionInList(existPositionDTO, replace, result);
				}
				else {
					//PositionDTO isn't in the list
					result.Add(pluPositionDTO);
				}
			}

			return result;
		}

		/// <summary>
		/// Fasst Plupositionen zusammen und gliedert sie nach PLU-ID. So werden auch Plus mit unterschiedlichen Preisen
		/// zusammengefasst, falls sie die selbe PLUIdentifier besitzen.
		/// </summary>
		/// <param name="pList"></param>
		/// <returns></returns>
		public static List<PluPosition> AggregatePluPositionsGroupedByPluID(IEnumerable<PluPosition> pList) {

			var added = AggregatePluPositions(pList);

			var result = new List<PluPosition>();

			foreach (var pluPositionDTO in added) {
				ATaxableItem p = pluPositionDTO.Item;
				long pluID = p.ID;
				PluPosition existing = GetPluPositionByPluID(result, pluID);
				if (existing == null) {
					result.Add(pluPositionDTO);
				}
				else {
					// Remove before merging so that only one entry per Item.ID remains. The merged
					// entry goes to the end of the list.
					result.Remove(existing);
					PluPosition merged = MergePositions(existing, pluPositionDTO);
					result.Add(merged);
				}
			}

			return result;
		}

		private static PluPosition GetPluPositionByPluID(List<PluPosition> pPluPositionList, long pID) {
			if (pPluPositionList != null) {
				foreach (PluPosition pDTO in pPluPositionList) {
					if (pDTO.Item != null && pDTO.Item.ID == pID) {
						return pDTO;
					}
				}
			}
			return null;
		}

		private static bool ContainsPluID(List<PluPosition> pResult, long pID) {
			if (pResult != null) {
				foreach (PluPosition pDTO in pResult) {
					if (pDTO.Item != null && pDTO.Item.ID == pID) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Remove then Add, so the replacement is appended at the end and does not take the old
		/// position's place. If any argument is null, the list is left unchanged.
		/// </summary>
		private static void ReplacePluPositionInList(PluPosition pPluToReplace, PluPosition pReplacedPlu, ICollection<PluPosition> pResult) {
			if (pResult == null || pPluToReplace == null || pReplacedPlu == null) {
				return;
			}
			pResult.Remove(pPluToReplace);
			pResult.Add(pReplacedPlu);
		}

		/// <summary>
		/// Addiert zwei Plupositionen und gibt die zusammengefasste Position zurück.
		/// </summary>
		/// <param name="pExistingPlu"></param>
		/// <param name="pPluToAdd"></param>
		/// <returns></returns>
		public static PluPosition MergePositions(PluPosition pExistingPlu, PluPosition pPluToAdd) {
			var result = new PluPosition(pExistingPlu);
			PluPosition pluPositionToAdd = pPluToAdd;
			decimal amountPluPositionToAdd = pluPositionToAdd.Amount;
			decimal amountAlreadyExistingPluPosition = pExistingPlu.Amount;
			decimal multiplierToAdd = pluPositionToAdd.Multiplier;
			decimal existingMultiplier = pExistingPlu.Multiplier;

			result.PositionText = pluPositionToAdd.PositionText;
			result.Item = pluPositionToAdd.Item;

			result.Taxrates = new TaxrateList();
			result.Taxrates.AddOrAggregateByTaxID(pExistingPlu.Taxrates);
			result.Taxrates.AddOrAggregateByTaxID(pPluToAdd.Taxrates);

			result.CookingMessages = pluPositionToAdd.CookingMessages;
			result.SideDishes = pluPositionToAdd.SideDishes;

			result.Amount = amountAlreadyExistingPluPosition + amountPluPositionToAdd;
			result.Multiplier = multiplierToAdd + existingMultiplier;

			return result;
		}

		/// <summary>
		/// Gibt basierend auf der Receiptliste eine Liste aller Plupositionen zurück, die in der Rechnung vorhand sind.
		/// </summary>
		/// <param name="pPositions"></param>
		/// <returns></returns>
		public static List<PluPosition> GetAllPluPositions(RegistrationReceiptPositionList pPositions) {
			return GetAllPluPositions((List<ARegistrationReceiptPosition>)pPositions);
		}

		public static List<PluPosition> GetAllPluPositions(List<ARegistrationReceiptPosition> pPositions) {
			var result = new List<PluPosition>();

			if (pPositions != null) {
				foreach (ARegistrationReceiptPosition pos in pPositions) {
					if (pos is PluPosition)
						result.Add(pos as PluPosition);
				}
			}

			return result;
		}

		public static IEnumerable<PluPosition> GetAllPluPositionsFromReceipt(AReceipt pReceipt) {
			var result = new List<PluPosition>();

			if (pReceipt is RegistrationReceiptWithPositions) {
				var payReceipt = pReceipt as RegistrationReceiptWithPositions;
				if (payReceipt.Positions != null) {
					result.AddRange(GetAllPluPositions(payReceipt.Positions));
				}
			}

			return result;
		}

		/// <summary>
		/// Gibt eine Liste von AReceipts zurück, die für Umsatzberechnung relevant sind.
		/// </summary>
		/// <param name="pList"></param>
		/// <returns></returns>
		public static List<AReceipt> GetTurnoverRelevantReceipts(List<AReceipt> pList) {
			var result = new List<AReceipt>();
			if (pList != null) {
				foreach (AReceipt ar in pList) {
					if (ReceiptIsTurnoverRelevant(ar)) {
						result.Add(ar);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Erzeugt eine aggregierte Positionsliste (gleiche PluPositions werden zusammengefasst)
		/// </summary>
		/// <param name="pList"></param>
		/// <returns></returns>
		public static RegistrationReceiptPositionList AggregatePositionList(RegistrationReceiptPositionList pList) {
			var result = new RegistrationReceiptPositionList();
			if (pList != null) {
				//Alle Plus ermitteln
				List<PluPosition> allPluPositions = GetAllPluPositions(pList);
				//Plus aggregieren
				List<PluPosition> aggregatedPlus = AggregatePluPositions(allPluPositions);

				//aggregierte Plus der Ergebnisliste hinzufuegen
				if (aggregatedPlus != null) {
					foreach (PluPosition pluPositionDTO in aggregatedPlus) {
						result.Add(pluPositionDTO);
					}
				}

				//Alle anderen Positionstypen der Ergebnisliste hinzufügen
				foreach (ARegistrationReceiptPosition pos in pList) {
					if (!(pos is PluPosition)) {
						result.Add(pos);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Prüft, ob eine Rechnung für die Umsatzerfassung korrekt ist.
		/// </summary>
		/// <param name="pReceipt"></param>
		/// <returns></returns>
		private static bool ReceiptIsTurnoverRelevant(AReceipt pReceipt) {
			if (pReceipt is TableBalanceReceipt) {
				return false;
			}

			if (pReceipt is ATablePositionTransferReceipt) {
				return false;
			}

			if (pReceipt.Header.IsCopy) {
				return false;
			}

			if (pReceipt is ExtendedTableInvoice) {
				var exTabInvoice = pReceipt as ExtendedTableInvoice;
				if (exTabInvoice.IsAdditionalInvoice) {
					return false;
				}
			}

			return true;
		}



		/// <summary>
		/// Sucht eine PLUPosition in der pList Liste.
		/// Es wird geprüft, ob eine Position einen gleichen (equal-Methode) inhalt hat wie die PLUPositionDTO.
		/// </summary>
		/// <param name="pList">Liste, in der gesucht werden soll</param>
		/// <param name="pPLUPositionDTO">zu suchender Inhalt</param>
		/// <returns></returns>
		public static PluPosition GetEqualPluFromList(List<PluPosition> pList, PluPosition pPLUPositionDTO) {
			if (pList != null) {
				foreach (PluPosition p in pList) {
					if (p.Equals(pPLUPositionDTO, true)) {
						return p;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Holt alle Positionen aus der Liste, die den angegebenen PLU (PluID) besitzen.
		/// </summary>
		/// <param name="pPluList"></param>
		/// <param name="pPluID"></param>
		/// <returns></returns>
		public static List<PluPosition> GetPluPositionsByPluID(List<PluPosition> pPluList, long pPluID) {
			var result = new List<PluPosition>();
			foreach (PluPosition p in pPluList) {
				if (p.Item.ID == pPluID) {
					result.Add(p);
				}
			}

			return result;
		}

		public static string GetIsTrainingReceiptAsString(AReceipt pReceipt) {
			return pReceipt.Header.IsTrainingReceipt.ToString();
		}

		/// <summary>
		/// Only the date part of EndDateTime is used, formatted as the current culture's short
		/// date.
		/// </summary>
		public static string GetDateAsString(AReceipt pReceiptDTO) {
			DateTime date = pReceiptDTO.Header.EndDateTime;
			return date.Date.ToShortDateString();
		}

		public static string GetReceiptNumberAsString(AReceipt pReceiptDTO) {
			return pReceiptDTO.Header.ReceiptNumber.ToString();
		}

		public static string GetECRNumberAsString(AReceipt pReceipt) {
			return pReceipt.Header.ECRNumber.ToString();
		}

		/// <summary>
		/// Returns "0" when the receipt, its header or its clerk info is missing.
		/// </summary>
		public static string GetClerkIDAsString(AReceipt pReceipt) {
			if (pReceipt != null && pReceipt.Header != null && pReceipt.Header.ClerkInfo != null) {
				return pReceipt.Header.ClerkInfo.ClerkID.ToString();
			}

			return "0";
		}

		public static string GetClerkName(AReceipt pReceipt) {
			if (pReceipt != null && pReceipt.Header != null && pReceipt.Header.ClerkInfo != null) {
				return pReceipt.Header.ClerkInfo.ClerkName;
			}

			return "";
		}

		/// <summary>
		/// TimeOfDay.ToString() gives "hh:mm:ss" followed by any fractional seconds. Keeping the
		/// first 8 characters drops the fraction, e.g. 14:05:09.1230000 becomes 14:05:09.
		/// </summary>
		public static string GetTimeAsString(AReceipt pReceipt) {
			return pReceipt.Header.EndDateTime.TimeOfDay.ToString().Substring(0, 8);
		}

		/// <summary>
		/// Taxable receipts sum all their tax amounts. Reports without measures throw
		/// NotSupportedException. Any other receipt gives 0.
		/// </summary>
		public static decimal GetTaxAmount(AReceipt pReceipt) {
			decimal result = 0;
			if (pReceipt is TaxableReceipt) {
				var taxableReceipt = pReceipt as TaxableReceipt;

				if (taxableReceipt.Taxes != null) {
					foreach (RegistrationReceiptTaxRate rt in taxableReceipt.Taxes) {
						result += rt.TaxAmount;
					}
				}
			}
			else if (pReceipt is AReport) {
				if (pReceipt is AReportWithMeasures) {
					var report = pReceipt as AReportWithMeasures;
					return GetMeasureValueByNameAsDouble(report.Measures, typeof(TaxAmountMeasure));
				}

				throw new NotSupportedException();
			}

			return result;
		}

		/// <summary>
		/// Ermittelt, ob die übergebene Receipt zu einer bestimmten FinancialReport gehört.
		/// </summary>
		/// <param name="pSuspect"></param>
		/// <param name="pAllReceipts"></param>
		/// <returns></returns>
		public static long ReceiptBelongsToFinancialReport(AReceipt pSuspect, IEnumerable<AReceipt> pAllReceipts) {
			bool found = false;

			foreach (AReceipt r in pAllReceipts) {
				if (r == pSuspect) {
					found = true;
				}
				else {
					if (found && IsFinancialReport(r, ReportMode.Z, 1)) {
						var fr = r as FinancialReport;
						if (fr != null)
							return fr.ReportID;
					}
				}
			}
			return 0L;
		}

		public static long GetReportNumber(AReceipt pReceipt) {
			if (pReceipt is AReport) {
				var areport = pReceipt as AReport;
				return areport.ReportID;
			}
			return 0L;
		}

		public static int GetReportIntervalAsInt(AReport pReport) {
			int result = pReport.ReportInterval;
			return result;
		}

		/// <summary>
		/// Findet den Umsatz aus dem übergebenen FinancialReport heraus.
		/// </summary>
		/// <param name="pReport"></param>
		/// <returns></returns>
		public static decimal GetTurnover(AReport pReport) {
			if (pReport is AReportWithMeasures) {
				var report = pReport as AReportWithMeasures;
				return GetMeasureValueByNameAsDouble(report.Measures, typeof(GrossTotalMeasure));
			}

			// Reports without measures cannot provide a turnover.
			throw new NotSupportedException();
		}


		/// <summary>
		/// Berechnet den Tax-Amount für alle enthaltenen Taxes.
		/// </summary>
		/// <param name="pReceipt"></param>
		/// <param name="pPrecision"></param>
		/// <returns></returns>
		public static decimal GetTaxAmount(RegistrationReceiptWithPositions pReceipt, int pPrecision) {
			decimal taxAmount = GetTaxAmount(pReceipt);
			return Math.Round(taxAmount, pPrecision);
		}
	}

}
