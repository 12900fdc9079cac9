/*
 * Checks that each closing's head carries the fields a journal needs, going down from the head
 * into company, address, location, cash register, software, purchaser agencies and VAT
 * definitions. Every check adds an error through AValidationTest with an empty details object and
 * the closing's origin info, so all messages from one closing carry its index and number, not
 * which nested object failed. A missing object yields one error, and its own fields are then not
 * checked. The address check runs for the company, the location and each purchaser agency.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Agency;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.Slaves;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
	public class RequiredInfoSetTest : AValidationTest
	{
		/// <summary>
		/// Private; the test reads only CashPointClosings from it.
		/// </summary>
		private TaxonomieJournalDataModel Model { get; set; }

		public RequiredInfoSetTest(TaxonomieJournalDataModel pModel) : base("Required-Info-Set", "Checks, if neccessary fields are set", null)
		{
			Model = pModel;
		}

		public override void DoValidation()
		{
			// Returning here skips InitMainProcess and ReportProcessEnded, so no progress is
			// reported for a missing model.
			if(Model == null || Model.CashPointClosings == null)
			{
				return;
			}

            InitMainProcess(Model.CashPointClosings.Count); //Calculate

			for(var iCashpointClosingCounter = 0; iCashpointClosingCounter < Model.CashPointClosings.Count; iCashpointClosingCounter++)
			{
                // Progress is reported before the null check, so skipped closings still count
                // toward the total.
                ReportMainProgress(1); //Mainprogress

				CashPointClosing lCashpointClosing = Model.CashPointClosings[iCashpointClosingCounter];
				if(lCashpointClosing == null)
				{
					continue;
				}

                // IndexReference records the closing's position in the list alongside its number.
                var lNfo = new DataOriginInfo
                {
                    IndexReference = iCashpointClosingCounter,
                    CashpointClosingReference = new OriginInfo.CashpointClosingReference
                    {
                        CashpointClosingNumber = lCashpointClosing.number
                    }
                };

                ValidateCashpointClosingHead(lCashpointClosing.head, lNfo);
			}

            ReportProcessEnded();
		}

		/// <summary>
		/// A null head gives one error and ends the check; otherwise the company is checked first,
		/// then the head's own fields.
		/// </summary>
		private void ValidateCashpointClosingHead(Head.Head pHead, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pHead == null)
			{
				AddValidationError("cashpointClosing-head is not set", lDetails, pNfo);
				return;
			}

			ValidationCompany(pHead.company, pNfo);

			//creation_timestamp
			if(pHead.CreationDateAsDateTime == default(DateTime))
			{
				AddValidationError("creation-date not set", lDetails, pNfo);
			}

			// Sequence numbers must be at least 1; zero or negative values count as not set, so a
			// closing numbered from 0 fails here.
			if(pHead.end_sequence_number < 1)
			{
				AddValidationError("end-sequence-number is not set", lDetails, pNfo);
			}

			if(pHead.start_sequence_number < 1)
			{
				AddValidationError("start-seq-number is not set", lDetails, pNfo);
			}
		}

		/// <summary>
		/// Name, tax number and VAT ID must be non-empty, each empty one giving its own error;
		/// address and location are checked even when these fail.
		/// </summary>
		private void ValidationCompany(Company pCompany, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pCompany == null)
			{
				AddValidationError("Company-informations are missing in head", lDetails, pNfo);
				return; //if there is no company there is no need to check the rest
			}

			if(String.IsNullOrEmpty(pCompany.name))
			{
				AddValidationError("CompanyName is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pCompany.tax_number))
			{
				AddValidationError("TaxNumber is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pCompany.vat_id_number))
			{
				AddValidationError("VatID is not set", lDetails, pNfo);
			}

			ValidateAdress(pCompany.address, pNfo);

			ValidateLocation(pCompany.location, pNfo);

		}

		/// <summary>
		/// Shared by company, location and purchaser agencies: an empty street or postal code and a
		/// country code of Unknown each give an error.
		/// </summary>
		private void ValidateAdress(General.Adress.Adress pAdress, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pAdress == null)
			{
				AddValidationError("Adress is not set", lDetails, pNfo);
				return; //if there is no adress there is no need to check the rest
			}

			if(String.IsNullOrEmpty(pAdress.street))
			{
				AddValidationError("street is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pAdress.postal_code))
			{
				AddValidationError("postal-code is not set", lDetails, pNfo);
			}

			if(pAdress.CountryCodeAsEnum == CountryCode.Unknown)
			{
				AddValidationError("country-code is not set correctly", lDetails, pNfo);
			}

		}

		/// <summary>
		/// A location needs a name, a complete address and a cash register.
		/// </summary>
		private void ValidateLocation(Location pLocation, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pLocation == null)
			{
				AddValidationError("Location not set", lDetails, pNfo);
				return; //if there is no location there is no need to check the rest
			}

			if(String.IsNullOrEmpty(pLocation.name))
			{
				AddValidationError("Name of location is not set", lDetails, pNfo);
			}

			ValidateAdress(pLocation.address, pNfo);

			ValidateCashregister(pLocation.cash_register, pNfo);

		}

		/// <summary>
		/// Brand, model, id and base currency must be non-empty; after them software, purchaser
		/// agencies, slaves and VAT definitions are checked in that order.
		/// </summary>
		private void ValidateCashregister(Cashregister pCashregister, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pCashregister == null)
			{
				AddValidationError("cashregister is not set", lDetails, pNfo);
				return; //if there is no location there is no need to check the rest
			}

			if(String.IsNullOrEmpty(pCashregister.brand))
			{
				AddValidationError("brand of register is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pCashregister.model))
			{
				AddValidationError("model if cashregister is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pCashregister.id))
			{
				AddValidationError("ID of cashregister is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pCashregister.base_currency_code))
			{
				AddValidationError("base currrency is not set", lDetails, pNfo);
			}

			ValidateSoftware(pCashregister.software, pNfo);

			ValidatePurchaserAgencies(pCashregister.purchaser_agencies, pNfo);

			ValidateSlaves(pCashregister.slaves, pNfo);

			ValidateVatDefinitions(pCashregister.vat_definitions, pNfo);
		}

		/// <summary>
		/// Software needs both a brand and a version.
		/// </summary>
		private void ValidateSoftware(Software pSoftware, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			if(pSoftware == null)
			{
				AddValidationError("Software of cashregister is not set", lDetails, pNfo);
				return; //if there is no software there is no need to check the rest
			}

			if(String.IsNullOrEmpty(pSoftware.brand))
			{
				AddValidationError("brand of software is not set", lDetails, pNfo);
			}

			if(String.IsNullOrEmpty(pSoftware.version))
			{
				AddValidationError("version of software is not set", lDetails, pNfo);
			}
		}

		private void ValidatePurchaserAgencies(PurchaserAgencies pPurchaserAgencies, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			// Unlike the other parts, a missing agency list is not an error, and null entries in
			// it are skipped as well.
			if(pPurchaserAgencies == null)
			{
				return;//Purchaseragencies is no neccessary
			}

			foreach(PurchaserAgency lPurchaserAgency in pPurchaserAgencies)
			{

				if(lPurchaserAgency != null)
				{
					// Each agency's address is checked before its own fields, and its id must be
					// at least 1.
					ValidateAdress(lPurchaserAgency.address, pNfo);

					if(lPurchaserAgency.id < 1)
					{
						AddValidationError("purchaserID is not set correctly", lDetails, pNfo);
					}

					if(String.IsNullOrEmpty(lPurchaserAgency.name))
					{
						AddValidationError("name of purchaserAgency is not set", lDetails, pNfo);
					}

					if(String.IsNullOrEmpty(lPurchaserAgency.tax_number))
					{
						AddValidationError("taxnumber is not set", lDetails, pNfo);
					}

					if(String.IsNullOrEmpty(lPurchaserAgency.vat_id_number))
					{
						AddValidationError("vatID is not set", lDetails, pNfo);
					}
				}
			}
		}

		private void ValidateSlaves(Slaves pSlaves, DataOriginInfo pNfo)
		{
		}

		private void ValidateVatDefinitions(VatDefinitions pVatDefinitions, DataOriginInfo pNfo)
		{
			ValidationDetails lDetails = new ValidationDetails();

			// A null or empty list is one error; otherwise each non-null definition needs a
			// description and an id of at least 1, with one error per failing field.
			if(pVatDefinitions == null || pVatDefinitions.Count < 1)
			{
				AddValidationError("VatDefinitions not set", lDetails, pNfo);
				return; //no need to go on
			}

			foreach(VatDefinition lVatDefinition in pVatDefinitions)
			{
				if(lVatDefinition != null)
				{
					if(String.IsNullOrEmpty(lVatDefinition.description))
					{
						AddValidationError("Description of a taxRate is missing", lDetails, pNfo);
					}
					if(lVatDefinition.id < 1)
					{
						AddValidationError("VatID is not set", lDetails, pNfo);
					}
				}

			}

		}
	}
}
