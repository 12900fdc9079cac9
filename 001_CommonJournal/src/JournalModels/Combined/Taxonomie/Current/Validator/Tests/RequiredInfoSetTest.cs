/*
 * Checks that each cash point closing carries the header data the journal needs. That means a head
 * with a creation date and positive sequence numbers, and a company with name, tax number, VAT ID,
 * address and location. The location in turn needs a cash register with its software and VAT
 * definitions. The checks descend from head through company, location and register, so a missing
 * parent is reported once and its children go unchecked. Every failure adds an error and checking
 * continues, so one closing can yield many errors, each tagged with the closing's list index and
 * number.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class RequiredInfoSetTest : AValidationTest
    {
        private TaxonomieJournalDataModel Model { get; set; }

        public RequiredInfoSetTest(TaxonomieJournalDataModel pModel) : base("Required-Info-Set",
            "Checks, if neccessary fields are set")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // A null model or closing list ends the test before progress is initialised, so
            // nothing at all is reported.
            if (Model == null || Model.CashPointClosings == null) return;
            InitMainProcess(Model.CashPointClosings.Count);
            for (int i = 0; i < Model.CashPointClosings.Count; i++)
            {
                ReportMainProgress();
                // A null closing is reported as missing.
                var tClosing = Model.CashPointClosings[i];
                if (tClosing == null)
                {
                    AddValidationError($"cashpointClosing is not set", new ValidationDetails(),
                        new DataOriginInfo() { IndexReference = i });
                    continue;
                }
                // Every error found beneath this closing shares this origin info, so a message
                // locates the closing but not which nested element, such as which address, failed.
                var tDOI = new DataOriginInfo()
                {
                    IndexReference = i,
                    CashpointClosingReference = new JournalModels.General.OriginInfo.CashpointClosingReference()
                    {
                        CashpointClosingNumber = tClosing.number
                    }
                };
                ValidateCashpointClosingHead(tClosing.head, tDOI);
            }

            ReportProcessEnded();
        }

        #region HeadInfoValidation

        /// <summary>
        /// Only a present head is inspected further; a null head adds one error and skips the
        /// company, date and sequence checks.
        /// </summary>
        private void ValidateCashpointClosingHead(Head.Head pHead, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pHead == null)
            {
                AddValidationError($"cashpointClosing-head is not set", tDetails, pNfo);
            }
            else
            {
                ValidationCompany(pHead.company, pNfo);

                //cr-created-at
                if (pHead.CreationDateAsDateTime == new DateTime())
                {
                    // A creation date equal to default(DateTime), i.e. DateTime.MinValue, counts
                    // as not set.
                    AddValidationError($"creation-date not set", tDetails, pNfo);
                }

                // Values below 1 count as not set, so both 0 and negative sequence numbers are
                // rejected.
                if (pHead.end_sequence_number < 1)
                {
                    AddValidationError($"end-sequence-number is not set", tDetails, pNfo);
                }

                if (pHead.start_sequence_number < 1)
                {
                    AddValidationError($"start-seq-number is not set", tDetails, pNfo);
                }
            }
        }

        /// <summary>
        /// The string fields are checked first, then the company address and the location; a null
        /// or empty string counts as missing.
        /// </summary>
        private void ValidationCompany(Company pCompany, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pCompany == null)
            {
                AddValidationError($"Company-informations are missing in head", tDetails, pNfo);
            }
            else
            {
                if (string.IsNullOrEmpty(pCompany.name))
                {
                    AddValidationError($"CompanyName is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pCompany.tax_number))
                {
                    AddValidationError($"TaxNumber is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pCompany.vat_id_number))
                {
                    AddValidationError($"VatID is not set", tDetails, pNfo);
                }

                // Company, location and agency addresses all go through the same ValidateAdress,
                // so an error such as "street is not set" can come from any of them.
                ValidateAdress(pCompany.address, pNfo);
                ValidateLocation(pCompany.location, pNfo);
            }
        }

        /// <summary>
        /// Street and postal code must be non-empty, and the country code, read as a CountryCode,
        /// must not be Unknown.
        /// </summary>
        private void ValidateAdress(General.Adress.Adress pAdress, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pAdress == null)
            {
                AddValidationError($"Adress is not set", tDetails, pNfo);
            }
            else
            {
                if (string.IsNullOrEmpty(pAdress.street))
                {
                    AddValidationError($"street is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pAdress.postal_code))
                {
                    AddValidationError($"postal-code is not set", tDetails, pNfo);
                }

                if (pAdress.CountryCodeAsEnum == CountryCode.Unknown)
                {
                    AddValidationError($"country-code is not set correctly", tDetails, pNfo);
                }
            }
        }

        private void ValidateLocation(Location pLocation, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pLocation == null)
            {
                AddValidationError($"Location not set", tDetails, pNfo);
            }
            else
            {
                if (string.IsNullOrEmpty(pLocation.name))
                {
                    AddValidationError($"Name of location is not set", tDetails, pNfo);
                }

                ValidateAdress(pLocation.address, pNfo);
                // The cash register is reached only through a non-null location, so a missing
                // location also hides any register problems.
                ValidateCashregister(pLocation.cash_register, pNfo);
            }
        }

        /// <summary>
        /// Requires a non-empty brand, model, id and base currency code, then checks the register's
        /// software, purchaser agencies and VAT definitions.
        /// </summary>
        private void ValidateCashregister(Cashregister pCashregister, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pCashregister == null)
            {
                AddValidationError($"cashregister is not set", tDetails, pNfo);
            }
            else
            {
                if (string.IsNullOrEmpty(pCashregister.brand))
                {
                    AddValidationError($"brand of register is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pCashregister.model))
                {
                    AddValidationError($"model if cashregister is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pCashregister.id))
                {
                    AddValidationError($"ID of cashregister is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pCashregister.base_currency_code))
                {
                    AddValidationError($"base currrency is not set", tDetails, pNfo);
                }

                ValidateSoftware(pCashregister.software, pNfo);
                ValidatePurchaserAgencies(pCashregister.purchaser_agencies, pNfo);
                ValidateVatDefinitions(pCashregister.vat_definitions, pNfo);
            }
        }

        private void ValidateSoftware(Software pSoftware, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pSoftware == null)
            {
                AddValidationError($"Software of cashregister is not set", tDetails, pNfo);
            }
            else
            {
                if (string.IsNullOrEmpty(pSoftware.brand))
                {
                    AddValidationError($"brand of software is not set", tDetails, pNfo);
                }

                if (string.IsNullOrEmpty(pSoftware.version))
                {
                    AddValidationError($"version of software is not set", tDetails, pNfo);
                }
            }
        }

        /// <summary>
        /// Purchaser agencies are optional: a null list adds no error and null entries are skipped.
        /// Each agency that is present needs a valid address, an id of at least 1, a name, a tax
        /// number and a VAT ID.
        /// </summary>
        private void ValidatePurchaserAgencies(Head.Agency.PurchaserAgencies pPurchaserAgencies, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pPurchaserAgencies != null)
            {
                foreach (var fAgency in pPurchaserAgencies)
                {
                    if (fAgency != null)
                    {
                        // Validate Adress combine Agency and Adress validation
                        ValidateAdress(fAgency.address, pNfo);

                        if (fAgency.id < 1)
                        {
                            AddValidationError($"purchaserID is not set correctly", tDetails, pNfo);
                        }

                        if (string.IsNullOrEmpty(fAgency.name))
                        {
                            AddValidationError($"name of purchaserAgency is not set", tDetails, pNfo);
                        }

                        if (string.IsNullOrEmpty(fAgency.tax_number))
                        {
                            AddValidationError($"taxnumber is not set", tDetails, pNfo);
                        }

                        if (string.IsNullOrEmpty(fAgency.vat_id_number))
                        {
                            AddValidationError($"vatID is not set", tDetails, pNfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike agencies, VAT definitions are required: a null or empty list gives one error. In
        /// a filled list null entries are skipped, and every other entry needs a description and an
        /// id of at least 1.
        /// </summary>
        private void ValidateVatDefinitions(Head.VatDefinition.VatDefinitions pVatDefinitions, DataOriginInfo pNfo)
        {
            var tDetails = new ValidationDetails();

            if (pVatDefinitions != null && pVatDefinitions.Count > 0)
            {
                foreach (var fTaxDefinition in pVatDefinitions)
                {
                    if (fTaxDefinition != null)
                    {
                        if (string.IsNullOrEmpty(fTaxDefinition.description))
                        {
                            AddValidationError($"Description of a taxRate is missing", tDetails, pNfo);
                        }

                        if (fTaxDefinition.id < 1)
                        {
                            AddValidationError($"VatID is not set", tDetails, pNfo);
                        }
                    }
                }
            }
            else
            {
                AddValidationError($"VatDefinitions not set", tDetails, pNfo);
            }
        }
        
        #endregion
    }
}
