/*
 * Models a receipt line that cancels other positions and rebuilds its own tax rates from theirs.
 * SetTaxratesByCanceledPositions reads CanceledPositions, so that list must be set before the
 * call. For each taxable cancelled position, every tax rate becomes a new object, has
 * ReverseValues called on it, and is merged by TaxID into a fresh Taxrates list. ToString adds
 * Cancel to the base text.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
	[Serializable]
	public abstract class ACancelPosition : ATaxablePosition
	{
		public RegistrationReceiptPositionList CanceledPositions
		{
			get; set;
		}

		public override string ToString()
		{
			return base.ToString() + " Cancel";
		}

		public void SetTaxratesByCanceledPositions()
		{
			// With no cancelled list, Taxrates is left as it was rather than cleared.
			if (this.CanceledPositions == null)
			{
				return;
			}

			// The list is replaced, not extended, so a second call does not count the cancelled
			// rates twice.
			Taxrates = new TaxrateList();

			foreach (ARegistrationReceiptPosition aRegistrationReceiptPosition in CanceledPositions)
			{
				// Positions that are not ATaxablePosition add nothing to the tax list.
				if (aRegistrationReceiptPosition is ATaxablePosition)
				{
					var footerReceiptPositionList = (aRegistrationReceiptPosition as ATaxablePosition).Taxrates;

					if (footerReceiptPositionList != null)
					{
						foreach (RegistrationReceiptTaxRate footerReceiptPositionListItem in footerReceiptPositionList)
						{
							// ReverseValues is called on the new object built from the rate, not
							// on the cancelled position's own rate.
							RegistrationReceiptTaxRate reverseTaxRate = new RegistrationReceiptTaxRate(footerReceiptPositionListItem);
							reverseTaxRate.ReverseValues();

							Taxrates.AddOrAggregateByTaxID(reverseTaxRate);
						}
					}
				}
			}
		}
	}
}
