/*
 * Checks that the head of each non-null closing carries its required master data. The checks
 * descend from head to company, then to the company's address and location, then to the location's
 * address and cash register, and from the register to software, purchaser agencies and VAT
 * definitions. Every finding is an error with empty details and the closing's origin info, so a
 * message names the field but not which address or agency failed. A missing object yields one
 * error and stops that branch, while a missing field does not stop later checks.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Agency;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.Slaves;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.Adress;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using System;
using System.Linq;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class RequiredInfoSetTest : AValidationTest
    {
        /// <summary>
        /// Null when the validator passed a model of another type; DoValidation then returns at
        /// once.
        /// </summary>
        private TaxonomieJournalDataModel Model { get; set; }

        public RequiredInfoSetTest(TaxonomieJournalDataModel pModel) : base("Required-Info-Set", "Checks, if neccessary fields are set")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // No progress and no results are reported when there is no model or closing list.
            if (Model == null || Model.CashPointClosings == null)
                return;

            // Like the other loops, a null entry in CashPointClosings is skipped.
            InitMainProcess(Model.CashPointClosings.Count);
            // An index loop lets the origin info carry the closing's position in the list as well
            // as its number.
            for (int cashpointClosingIndex = 0; cashpointClosingIndex < Model.CashPointClosings.Count; cashpointClosingIndex++)
            {
                // Progress advances before the null check, so skipped closings still count toward
                // the total.
                ReportMainProgress(1);
                var CPC = Model.CashPointClosings[cashpointClosingIndex];
                if (CPC == null)
                    continue;
                DataOriginInfo cpcOrigin = new DataOriginInfo
                {
                    IndexReference = cashpointClosingIndex,
                    CashpointClosingReference = new CashpointClosingReference
                    {
                        CashpointClosingNumber = CPC.number
                    }
                };
                //Head of CashPointClosing
                ValidateCashpointClosingHead(CPC.head, cpcOrigin);
            }
            ReportProcessEnded();
        }
        /// <summary>
        /// A null head gives a single error. Otherwise company data are checked first, then the
        /// creation date and both sequence numbers, each on its own.
        /// </summary>
        private void ValidateCashpointClosingHead(Head.Head pHead, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pHead == null)
            {
                AddValidationError("cashpointClosing-head is not set", details, pNfo);
                return;
            }

            //company
            ValidationCompany(pHead.company, pNfo);

            // A creation date equal to default(DateTime), which is DateTime.MinValue, counts as
            // not set.
            if (pHead.CreationDateAsDateTime == default(DateTime))
            {
                AddValidationError("creation-date not set", details, pNfo);
            }

            // Sequence numbers below 1, zero included, count as not set; start and end are checked
            // separately.
            if (pHead.end_sequence_number < 1)
            {
                AddValidationError("end-sequence-number is not set", details, pNfo);
            }

            if (pHead.start_sequence_number < 1)
            {
                AddValidationError("start-seq-number is not set", details, pNfo);
            }

        }
        /// <summary>
        /// Name, tax number and VAT ID must each be non-empty; address and location are checked
        /// even when these fail.
        /// </summary>
        private void ValidationCompany(Company pCompany, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pCompany == null)
            {
                AddValidationError("Company-informations are missing in head", details, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pCompany.name))
            {
                AddValidationError("CompanyName is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pCompany.tax_number))
            {
                AddValidationError("TaxNumber is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pCompany.vat_id_number))
            {
                AddValidationError("VatID is not set", details, pNfo);
            }

            ValidateAdress(pCompany.address, pNfo);
            ValidateLocation(pCompany.location, pNfo);
        }
        /// <summary>
        /// Shared by company, location and agency addresses, so their errors read the same.
        /// </summary>
        private void ValidateAdress(Adress pAdress, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pAdress == null)
            {
                AddValidationError("Adress is not set", details, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pAdress.street))
            {
                AddValidationError("street is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pAdress.postal_code))
            {
                AddValidationError("postal-code is not set", details, pNfo);
            }

            // Any country code that maps to CountryCode.Unknown is rejected.
            if (pAdress.CountryCodeAsEnum == CountryCode.Unknown)
            {
                AddValidationError("country-code is not set correctly", details, pNfo);
            }
        }
        private void ValidateLocation(Location pLocation, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pLocation == null)
            {
                AddValidationError("Location not set", details, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pLocation.name))
            {
                AddValidationError("Name of location is not set", details, pNfo);
            }

            // The location's own address goes through the same checks as the company address.
            ValidateAdress(pLocation.address, pNfo);

            ValidateCashregister(pLocation.cash_register, pNfo);
        }
        /// <summary>
        /// Brand, model, ID and base currency are each required. The nested checks below run
        /// whatever these find.
        /// </summary>
        private void ValidateCashregister(Cashregister pCashregister, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pCashregister == null)
            {
                AddValidationError("cashregister is not set", details, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pCashregister.brand))
            {
                AddValidationError("brand of register is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pCashregister.model))
            {
                AddValidationError("model if cashregister is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pCashregister.id))
            {
                AddValidationError("ID of cashregister is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pCashregister.base_currency_code))
            {
                AddValidationError("base currrency is not set", details, pNfo);
            }

            //Validate Software object
            ValidateSoftware(pCashregister.software, pNfo);
            //Validate PurchaserAgencies
            ValidatePurchaserAgencies(pCashregister.purchaser_agencies, pNfo);
            //Validate Slaves
            ValidateSlaves(pCashregister.slaves, pNfo);
            //Validate VatDefinition(s)
            ValidateVatDefinitions(pCashregister.vat_definitions, pNfo);
        }
        /// <summary>
        /// Brand and version of the register software are both required.
        /// </summary>
        private void ValidateSoftware(Software pSoftware, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pSoftware == null)
            {
                AddValidationError("Software of cashregister is not set", details, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pSoftware.brand))
            {
                AddValidationError("brand of software is not set", details, pNfo);
            }
            if (string.IsNullOrEmpty(pSoftware.version))
            {
                AddValidationError("version of software is not set", details, pNfo);
            }
        }
        /// <summary>
        /// Unlike the other parts, purchaser agencies are optional: a null collection adds no
        /// error, and null entries are skipped.
        /// </summary>
        private void ValidatePurchaserAgencies(PurchaserAgencies pPurchaserAgencies, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            if (pPurchaserAgencies == null)
                return;

            foreach (var pAgency in pPurchaserAgencies)
            {
                if (pAgency != null)
                {
                    ValidateAdress(pAgency.address, pNfo);
                    // IDs below 1 are rejected, as they are for VAT definitions.
                    if (pAgency.id < 1)
                    {
                        AddValidationError("purchaserID is not set correctly", details, pNfo);
                    }
                    if (string.IsNullOrEmpty(pAgency.name))
                    {
                        AddValidationError("name of purchaserAgency is not set", details, pNfo);
                    }
                    if (string.IsNullOrEmpty(pAgency.tax_number))
                    {
                        AddValidationError("taxnumber is not set", details, pNfo);
                    }
                    if (string.IsNullOrEmpty(pAgency.vat_id_number))
                    {
                        AddValidationError("vatID is not set", details, pNfo);
                    }
                }
            }
        }
        private void ValidateSlaves(Slaves pSlaves, DataOriginInfo pNfo)
        {
            if (pSlaves == null)
                return;

            throw new NotImplementedException();
        }
        /// <summary>
        /// A null or empty collection gives a single error. Otherwise each non-null entry needs a
        /// description and an ID of at least 1.
        /// </summary>
        private void ValidateVatDefinitions(VatDefinitions pVatDefinitions, DataOriginInfo pNfo)
        {
            ValidationDetails details = new ValidationDetails();
            //Vat can also be provided in transactions....
            if (pVatDefinitions == null || pVatDefinitions.Count < 1)
            {
                AddValidationError("VatDefinitions not set", details, pNfo);
                return;
            }

            foreach (VatDefinition vatDef in pVatDefinitions)
            {
                if (vatDef != null)
                {
                    if (string.IsNullOrEmpty(vatDef.description))
                    {
                        AddValidationError("Description of a taxRate is missing", details, pNfo);
                    }
                    if (vatDef.id < 1)
                    {
                        AddValidationError("VatID is not set", details, pNfo);
                    }
                }
            }
        }
    }
}
