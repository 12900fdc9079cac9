/*
 * Checks a Taxonomie journal model for required master data in the head of each cash point
 * closing, and reports one validation error per missing or invalid field. DoValidation walks the
 * closings and hands each head to a chain of private checks: the head, its company, the company's
 * address and location, the location's address and cash register, then the register's software,
 * purchaser agencies, slaves and VAT definitions. Every error raised for a closing carries the
 * same DataOriginInfo, which names that closing's index and number rather than the nested object
 * at fault. Each check stops after reporting a null object, so that object's children are not
 * examined.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Taxonomie.Current.Head.Agency;
using Common_Journal.JournalModels.Taxonomie.Current.Head.Slaves;
using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    /// <summary>
    /// Tests, if all neccessary fields are set
    /// </summary>
    public partial class RequiredInfoSetTest : AValidationTest
    {
        /// <summary>
        /// Holds the the model, that's subject of this test
        /// </summary>
        private TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// Ctor for this validationtest
        /// </summary>
        public RequiredInfoSetTest(TaxonomieJournalDataModel pModel) : base("Required-Info-Set", "Checks, if neccessary fields are set") {
            // Only stores the model; no checks run until DoValidation is called.
            Model = pModel;
        }

        /// <summary>
        /// Executes the validation
        /// </summary>
        public override void DoValidation() {
            //Validates the head section of a journal
            if(Model == null || Model.CashPointClosings == null) { return; }

            // The progress total is the full list count, null entries included, which is why
            // progress is reported before the null check below.
            InitMainProcess(Model.CashPointClosings.Count);

            for (int i = 0; i < Model.CashPointClosings.Count; i++) {
                ReportMainProgress(1);

                CashPointClosing closing = Model.CashPointClosings[i];
                // A null closing yields no error; it is only counted for progress.
                if (closing == null) { continue; }

                // IndexReference keeps the list position i, so a result can be traced to its
                // closing by position as well as by number.
                DataOriginInfo nfo = new DataOriginInfo() {
                    IndexReference = i,
                    CashpointClosingReference = new CashpointClosingReference() {
                        CashpointClosingNumber = closing.number
                    }
                };
                // Everything below the head, down to the VAT definitions, is checked through this
                // one call.
                ValidateCashpointClosingHead(closing.head, nfo);
            }
            // Reached once the loop has run over every entry, including skipped ones.
            ReportProcessEnded();
        }

        /// <summary>
        /// Validates the head of a cashpoinclosing
        /// </summary>
        private void ValidateCashpointClosingHead(Common_Journal.JournalModels.Taxonomie.Current.Head.Head pHead, DataOriginInfo pNfo) {
            // This empty details object is shared by all errors of this method and gets no
            // expected or current values, so each result carries only its message and origin; the
            // other checks below follow the same pattern.
            ValidationDetails validationDetails = new ValidationDetails();

            // A missing head is one error and stops here, so its company and children are not
            // reported as missing as well.
            if (pHead == null) {
                AddValidationError("cashpointClosing-head is not set", validationDetails, pNfo);
                return;
            }

            // Company errors are raised before the head's own date and sequence-number errors.
            ValidationCompany(pHead.company, pNfo);

            // A creation date equal to default(DateTime), which is DateTime.MinValue, counts as
            // unset.
            if (pHead.CreationDateAsDateTime == default(DateTime)) {
                AddValidationError("creation-date not set", validationDetails, pNfo);
            }

            // Any value below 1, including 0 and negatives, is treated as unset; start and end are
            // not compared with each other.
            if (pHead.end_sequence_number < 1) {
                AddValidationError("end-sequence-number is not set", validationDetails, pNfo);
            }

            if (pHead.start_sequence_number < 1) {
                AddValidationError("start-seq-number is not set", validationDetails, pNfo);
            }

        }

        /// <summary>
        /// Validates company-informations
        /// </summary>
        private void ValidationCompany(Company pCompany, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            // A missing company is a single error, and its name, tax number, VAT id, address and
            // location checks are skipped.
            if (pCompany == null) {
                AddValidationError("Company-informations are missing in head", validationDetails, pNfo);
                return;
            }

            // IsNullOrEmpty lets a whitespace-only string pass, here and in every string check
            // below.
            if (string.IsNullOrEmpty(pCompany.name)) {
                AddValidationError("CompanyName is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pCompany.tax_number)) {
                AddValidationError("TaxNumber is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pCompany.vat_id_number)) {
                AddValidationError("VatID is not set", validationDetails, pNfo);
            }

            // The company address and the location address both go through ValidateAdress with the
            // same origin and messages, so an "Adress is not set" error does not say which one was
            // missing.
            ValidateAdress(pCompany.address, pNfo);
            ValidateLocation(pCompany.location, pNfo);
        }

        /// <summary>
        /// Validates adress informations
        /// </summary>
        private void ValidateAdress(Common_Journal.JournalModels.Taxonomie.Current.General.Adress.Adress pAdress, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();

            if (pAdress == null) {
                AddValidationError("Adress is not set", validationDetails, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pAdress.street)) {
                AddValidationError("street is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pAdress.postal_code)) {
                AddValidationError("postal-code is not set", validationDetails, pNfo);
            }

            // Any address whose CountryCodeAsEnum is Unknown raises this error, whether or not
            // some country text is present.
            if (pAdress.CountryCodeAsEnum == Common_Journal.General.ISO.CountryCode.Unknown) {
                AddValidationError("country-code is not set correctly", validationDetails, pNfo);
            }

        }

        /// <summary>
        /// Validates location
        /// </summary>
        private void ValidateLocation(Location pLocation, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            if (pLocation == null) {
                AddValidationError("Location not set", validationDetails, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pLocation.name)) {
                AddValidationError("Name of location is not set", validationDetails, pNfo);
            }

            // This checks the location's own address, separate from the company address checked
            // earlier.
            ValidateAdress(pLocation.address, pNfo);

            // The cash register is reached only through a non-null location, so a missing location
            // also hides every register, software and VAT definition error.
            ValidateCashregister(pLocation.cash_register, pNfo);

        }

        /// <summary>
        /// Validates a cashregister
        /// </summary>
        private void ValidateCashregister(Cashregister pCashregister, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            if (pCashregister == null) {
                AddValidationError("cashregister is not set", validationDetails, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pCashregister.brand)) {
                AddValidationError("brand of register is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pCashregister.model)) {
                AddValidationError("model if cashregister is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pCashregister.id)) {
                AddValidationError("ID of cashregister is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pCashregister.base_currency_code)) {
                AddValidationError("base currrency is not set", validationDetails, pNfo);
            }

            // Software, purchaser agencies, slaves and VAT definitions are checked independently;
            // a problem in one does not stop the next.
            ValidateSoftware(pCashregister.software, pNfo);

            ValidatePurchaserAgencies(pCashregister.purchaser_agencies, pNfo);

            ValidateSlaves(pCashregister.slaves, pNfo);

            ValidateVatDefinitions(pCashregister.vat_definitions, pNfo);
        }

        /// <summary>
        /// Validates a software-informations
        /// </summary>
        private void ValidateSoftware(Software pSoftware, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            if (pSoftware == null) {
                AddValidationError("Software of cashregister is not set", validationDetails, pNfo);
                return;
            }

            if (string.IsNullOrEmpty(pSoftware.brand)) {
                AddValidationError("brand of software is not set", validationDetails, pNfo);
            }

            if (string.IsNullOrEmpty(pSoftware.version)) {
                AddValidationError("version of software is not set", validationDetails, pNfo);
            }

        }

        /// <summary>
        /// Validates, if purchaseragencies are set
        /// </summary>
        private void ValidatePurchaserAgencies(PurchaserAgencies pPurchaserAgencies, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            // Unlike VAT definitions, a missing purchaser agency collection is allowed and
            // produces no error; null entries are skipped.
            if(pPurchaserAgencies == null) { return; }

            foreach(PurchaserAgency pa in pPurchaserAgencies) {
                if(pa == null) { continue; }

                // Agency addresses reuse ValidateAdress, so their errors carry the same text as
                // company and location address errors.
                ValidateAdress(pa.address, pNfo);

                // An id of 0 or below is reported; ids are not checked for uniqueness across
                // agencies.
                if(pa.id < 1)
                    AddValidationError("purchaserID is not set correctly", validationDetails, pNfo);

                if(string.IsNullOrEmpty(pa.name))
                    AddValidationError("name of purchaserAgency is not set", validationDetails, pNfo);

                if(string.IsNullOrEmpty(pa.tax_number))
                    AddValidationError("taxnumber is not set", validationDetails, pNfo);

                if(string.IsNullOrEmpty(pa.vat_id_number))
                    AddValidationError("vatID is not set", validationDetails, pNfo);

            }

        }

        /// <summary>
        /// Validates, if all vat-definitions are ok
        /// </summary>
        private void ValidateVatDefinitions(VatDefinitions pVatDefinitions, DataOriginInfo pNfo) {
            ValidationDetails validationDetails = new ValidationDetails();
            // VAT definitions are mandatory: a null or empty collection gives one error, and
            // nothing further is checked.
            if(pVatDefinitions == null || pVatDefinitions.Count < 1) {
                AddValidationError("VatDefinitions not set", validationDetails, pNfo);
                return;
            }

            foreach(VatDefinition vDef in pVatDefinitions) {
                if(vDef == null) { continue;  }

                if(string.IsNullOrEmpty(vDef.description))
                    AddValidationError("Description of a taxRate is missing", validationDetails, pNfo);

                // This message text matches the company's missing vat_id_number error, so the
                // result text alone does not tell which check failed.
                if(vDef.id < 1)
                    AddValidationError("VatID is not set", validationDetails, pNfo);

            }

        }

    }

}
