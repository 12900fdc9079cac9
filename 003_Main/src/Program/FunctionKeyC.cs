/*
 * Edits the function key settings of one selected cash register. LoadForm copies the stored
 * function key records for the register's store and register ids into an in-memory buffer, lists
 * the key codes, and builds an option grid for one key from the matching StatusTable entries.
 * UpdateDgvOption must build the grid rows before UpdateControls fills them from the buffer, and
 * SaveTempBuf walks the same rows in the same order to copy edits back and set valueChanged. Save
 * replaces the stored records with the buffer, and UpDown moves the program to or from the
 * register over serial or Ethernet, optionally saving first. If nothing is stored yet, LoadForm
 * seeds the data from the model's packaged function.pgm and then reloads. Each background job
 * shows a wait dialog and disables the main form until its completion handler enables it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Common.EcrData.Device;
using Main.AppLibrary;
using CodeBureau;
using Common.Define;
using Common.EcrData.Program;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>
    /// Editing state is held in TempBuf and valueChanged. Each long job (seeding, saving, transfer)
    /// runs on its own BackgroundWorker, and its completion handler sets View.mainFormV.Enabled
    /// back to true.
    /// </summary>
    class FunctionKeyC
    {
        /// <summary>
        /// Supplies the model, store and register ids, serial port count, and connection settings
        /// (type, port, baud rate, MAC address) that the methods below branch on.
        /// </summary>
        MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Provides dgvList, dgvOption, splitContainer1, mainFormV and CommDirection, which the
        /// methods below read or change.
        /// </summary>
        private FunctionKeyV View;

        /// <summary>
        /// Per-key records loaded from the database. DataUnit is indexed by function code minus the
        /// first code, so the entry order must follow the codes. LoadForm and SaveData replace the
        /// whole buffer.
        /// </summary>
        EcrData<FunctionKey> TempBuf;
        /// <summary>
        /// Set by SaveTempBuf and cleared only by SaveData. CheckValueChanged and UpDown read it to
        /// decide whether to offer a save.
        /// </summary>
        public bool valueChanged=false;

        /// <summary>
        /// Nothing in this class assigns it. GetDecimalPlace returns its result without storing it
        /// here.
        /// </summary>
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Text gathered during one transfer. UpDownData empties it first, and GetCommResult
        /// appends each message followed by "\r\n". upDownWorker_RunWorkerCompleted compares the
        /// finished text against the success messages.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Raised directly, with no null check, in UpDownData. The constructor's own subscription
        /// means those calls find a handler.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Wires GetCommResult to CommResult so every message raised during a transfer is appended
        /// to commResult.
        /// </summary>
        public FunctionKeyC(FunctionKeyV _view, MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            CommResult += new GetCommResult(GetCommResult);
        }

        #region Use Table
        /// <summary>
        /// Each entry is {group key, control type, label, extras}. GetControlsTable compares the
        /// group key with a FuncKeyList member's StringEnum string, and that group's entries, in
        /// table order, become the option grid rows. CHK is a checkbox. CMB is a combo whose choice
        /// labels start at element 3 and are picked by the stored status value. TXT is a numeric
        /// cell. NUO rows are left unfilled and unread but still use up a status number. Entries 0
        /// and 1 are also the fallback table used when a key has no string value.
        /// </summary>
        public List<string[]> StatusTable = new List<string[]>
        {
            new string[] {"ONLYDESC", "TXT", DescList.DESCRIPTION, "24"},     // ONLYDESC
            
	        new string[] {"BASIC", "TXT", DescList.DESCRIPTION, "24"},       // BASIC
            new string[] {"BASIC", "TXT", DescList.HALO, "7"},
		
	        new string[] {"CASH", "TXT", DescList.DESCRIPTION, "24"},       // CASH
            new string[] {"CASH", "TXT", DescList.HALO, "7"},
            new string[] {"CASH", "CHK", DescList.AMOUNT_TENDER_COMPULSORY},
            new string[] {"CASH", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL},
            new string[] {"CASH", "CHK", DescList.DISABLE_UNDER_TENDER},
            new string[] {"CASH", "CHK", DescList.DOES_DRAWER_OPEN},
            new string[] {"CASH", "NUO", DescList.EXEMPT_TAX1},
            new string[] {"CASH", "NUO", DescList.EXEMPT_TAX2},
            new string[] {"CASH", "NUO", DescList.EXEMPT_TAX3},
            new string[] {"CASH", "NUO", DescList.EXEMPT_TAX4},
            new string[] {"CASH", "NUO", DescList.COMPULSORY_VALID},
		
	        new string[] {"CHECK", "TXT", DescList.DESCRIPTION, "24"},      // CHK
            new string[] {"CHECK", "TXT", DescList.HALO, "7"},
            new string[] {"CHECK", "CHK", DescList.AMOUNT_TENDER_COMPULSORY},
            new string[] {"CHECK", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL},
            new string[] {"CHECK", "CHK", DescList.DISABLE_UNDER_TENDER},
            new string[] {"CHECK", "CHK", DescList.DOES_DRAWER_OPEN},
            new string[] {"CHECK", "NUO", DescList.EXEMPT_TAX1},
            new string[] {"CHECK", "NUO", DescList.EXEMPT_TAX2},
            new string[] {"CHECK", "NUO", DescList.EXEMPT_TAX3},
            new string[] {"CHECK", "NUO", DescList.EXEMPT_TAX4},
            new string[] {"CHECK", "NUO", DescList.COMPULSORY_CHECK_ENDORSEMENT},
            new string[] {"CHECK", "NUO", DescList.COMPULSORY_VALID},
		
	        new string[] {"CHKCASH", "TXT", DescList.DESCRIPTION, "24"},      // Check Cashing
            new string[] {"CHKCASH", "TXT", DescList.HALO, "7"},
            new string[] {"CHKCASH", "CHK", DescList.KEY_DISABLE},
            new string[] {"CHKCASH", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"CHKCASH", "NUO", DescList.COMPULSORY_VALID},
            new string[] {"CHKCASH", "NUO", DescList.COMPULSORY_CHECK_ENDORSEMENT},
		
	        new string[] {"CHKENDOR", "NUO", DescList.DESCRIPTION, "24"},      // Check Endorsement
            new string[] {"CHKENDOR", "NUO", DescList.HALO, "7"},
            new string[] {"CHKENDOR", "NUO", DescList.KEY_DISABLE},
            new string[] {"CHKENDOR", "NUO", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"CHKENDOR", "NUO", DescList.PRINT_CHECK_AMT_IN_ENDORSEMENT},
            new string[] {"CHKENDOR", "NUO", DescList.PRINT_DATE},
            new string[] {"CHKENDOR", "NUO", DescList.PRINT_TIME},
            new string[] {"CHKENDOR", "NUO", DescList.PRINT_CLERK},
            new string[] {"CHKENDOR", "NUO", DescList.PRINT_CONSECUTIVE_NO},
            new string[] {"CHKENDOR", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"CHKENDOR", "NUO", DescList.SLIP_OUTPUT_PORT + " (0-2)", "1"},

	        new string[] {"PERCENT", "TXT", DescList.DESCRIPTION, "24"},       //Discount, Surcharge
            new string[] {"PERCENT", "TXT", DescList.AMOUNT_RATE, "6"},
            new string[] {"PERCENT", "CMB", DescList.AMOUNT_PERCENT, DescList.PERCENT, DescList.AMOUNT},
            new string[] {"PERCENT", "CHK", DescList.KEY_DISABLE},
            new string[] {"PERCENT", "CHK", DescList.UNDER_MGR_CONTROL},
            new string[] {"PERCENT", "CMB", DescList.OPEN_PRESET, DescList.PRESET, DescList.OPEN},
            new string[] {"PERCENT", "CMB", DescList.SALE_ITEM, DescList.ITEM, DescList.SALE},
            new string[] {"PERCENT", "CHK", DescList.OVERRIDEABLE},
            new string[] {"PERCENT", "CMB", DescList.POSITIVE_NEGATIVE, DescList.NEGATIVE, DescList.POSITIVE},
            new string[] {"PERCENT", "CHK", DescList.TAXABLE_BY_TAX1},
            new string[] {"PERCENT", "CHK", DescList.TAXABLE_BY_TAX2},
            new string[] {"PERCENT", "CHK", DescList.TAXABLE_BY_TAX3},
            new string[] {"PERCENT", "CHK", DescList.TAXABLE_BY_TAX4},
            new string[] {"PERCENT", "NUO", DescList.FS_ELIGIBLE},
            new string[] {"PERCENT", "CHK", DescList.ALLOW_ONLY_ONETIME_SBTL_ENTRY}, // Allow one time sub total entry
            new string[] {"PERCENT", "CHK", DescList.ALLOW_MULTI_CPN_WO_SUBTOTAL}, // Allow Multiple Coupon w/o Subtotal
            new string[] {"PERCENT", "CHK", DescList.PRESET_OVERRIDE_IN_X_MODE_ONLY},
            new string[] {"PERCENT", "NUO", DescList.COMPULSORY_VALID},
		
	        new string[] {"CANCEL", "TXT", DescList.DESCRIPTION, "24"},      // Cancel 
            new string[] {"CANCEL", "TXT", DescList.HALO, "7"},
            new string[] {"CANCEL", "CHK", DescList.KEY_DISABLE},
            new string[] {"CANCEL", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"CANCEL", "NUO", DescList.COMPULSORY_VALID},

	        new string[] {"NOSALE", "TXT", DescList.DESCRIPTION, "24"},	// No Sale
            new string[] {"NOSALE", "TXT", DescList.NONADD + " " + DescList.DESCRIPTION, "24"},
            new string[] {"NOSALE", "CHK", DescList.KEY_DISABLE},
            new string[] {"NOSALE", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"NOSALE", "CHK", DescList.INHIBIT_NO_SALE_AFTER_NON_ADD},
            new string[] {"NOSALE", "CHK", DescList.COMP_AT_START_OF_SALE},
            new string[] {"NOSALE", "CHK", DescList.PRINT_ON_NS},
            new string[] {"NOSALE", "CHK", DescList.NON_ADD_PROHIBIT},
            new string[] {"NOSALE", "CHK", DescList.COMP_NON_ADD_MATCH_DIGIT},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "TXT", DescList.MAX_DIGIT + " (0-8)", "1"},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"NOSALE", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[] {"NOSALE", "CHK", DescList.PRINT_ON_CHECK},

	        new string[] {"PROMO", "TXT",        DescList.DESCRIPTION,      "24"},	// Promo  
            new string[] {"PROMO", "TXT",        DescList.HALO,             "7"},
            new string[] {"PROMO", "CHK",        DescList.KEY_DISABLE},
            new string[] {"PROMO", "CHK",        DescList.UNDER_MANAGER_CONTROL},
            new string[] {"PROMO", "NUO",        DescList.TAXABLE_BY_TAX1},
            new string[] {"PROMO", "NUO",        DescList.TAXABLE_BY_TAX2},
            new string[] {"PROMO", "NUO",        DescList.TAXABLE_BY_TAX3},
            new string[] {"PROMO", "NUO",        DescList.TAXABLE_BY_TAX4},

            new string[] {"CHARGE", "TXT", DescList.DESCRIPTION, "24"},      // Charge 
            new string[] {"CHARGE", "TXT", DescList.HALO, "7"},
            new string[] {"CHARGE", "CHK", DescList.AMOUNT_TENDER_COMPULSORY},
            new string[] {"CHARGE", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL},
            new string[] {"CHARGE", "CHK", DescList.DISABLE_UNDER_TENDER},
            new string[] {"CHARGE", "CHK", DescList.DOES_DRAWER_OPEN},
            new string[] {"CHARGE", "CHK", DescList.ALLOW_OVER_TEND},
            new string[] {"CHARGE", "CHK", DescList.NON_ADD_ENTRY_COMPULSORY},
            new string[] {"CHARGE", "NUO", DescList.EXEMPT_TAX1},
            new string[] {"CHARGE", "NUO", DescList.EXEMPT_TAX2},
            new string[] {"CHARGE", "NUO", DescList.EXEMPT_TAX3},
            new string[] {"CHARGE", "NUO", DescList.EXEMPT_TAX4},
            new string[] {"CHARGE", "NUO", DescList.COMPULSORY_VALID},
            new string[] {"CHARGE", "CHK", DescList.SEND_TO_EFT},
            new string[] {"CHARGE", "NUO", DescList.ALLOW_ROUNDING}, // Does allow rounding
            new string[] {"CHARGE", "NUO", DescList.NOT_USED_OPTION}, // 16 NOT USED OPTION
            new string[] {"CHARGE", "NUO", DescList.NOT_USED_OPTION}, // 17 NOT USED OPTION
            new string[] {"CHARGE", "NUO", DescList.NOT_USED_OPTION}, // 18 NOT USED OPTION
            new string[] {"CHARGE", "TXT", (DescList.EFT_PORT +"(0-2)")},

	        new string[] {"CONV"   , "TXT", DescList.DESCRIPTION, "24"},		     //Conversion
            new string[] {"CONV", "TXT", DescList.EXCHANGE_RATE, "7"},
            new string[] {"CONV", "TXT", DescList.DECIMAL_PLACE + " (0-4)", "1"},
		
	        new string[] {"ADDCHK", "TXT", DescList.DESCRIPTION, "24"},		// AddCheck
            new string[] {"ADDCHK", "NUO", DescList.HALO, "7" },
            new string[] {"ADDCHK", "CHK", DescList.KEY_DISABLE},
            new string[] {"ADDCHK", "CHK", DescList.COMPULSORY_BEFORE_TENDERING},
            new string[] {"ADDCHK", "CHK", DescList.ADVANCE_THE_CONSECUTIVE},
            new string[] {"ADDCHK", "CHK", DescList.DELETE_THE_PRE_POSTAMBLE},
            new string[] {"ADDCHK", "NUO", DescList.EXEMPT_TAX1},
            new string[] {"ADDCHK", "NUO", DescList.EXEMPT_TAX2},
            new string[] {"ADDCHK", "NUO", DescList.EXEMPT_TAX3},
            new string[] {"ADDCHK", "NUO", DescList.EXEMPT_TAX4},
            new string[] {"ADDCHK", "NUO", DescList.COMPULSORY_VALID},
		
	        new string[] {"TAXEXEMPT", "TXT", DescList.DESCRIPTION, "24"},  // TaxExempt
            new string[] {"TAXEXEMPT", "NUO", DescList.HALO, "7"},
            new string[] {"TAXEXEMPT", "CHK", DescList.EXEMPT_TAX1},
            new string[] {"TAXEXEMPT", "CHK", DescList.EXEMPT_TAX2},
            new string[] {"TAXEXEMPT", "CHK", DescList.EXEMPT_TAX3},
            new string[] {"TAXEXEMPT", "CHK", DescList.EXEMPT_TAX4},
            new string[] {"TAXEXEMPT", "CHK", DescList.NON_ADD_COMP},
            new string[] {"TAXEXEMPT", "CHK", DescList.COMPULSORY_VALID},
		
	        new string[] {"SUBTOTAL", "TXT", DescList.DESCRIPTION, "24"},	// Sub total 
            new string[] {"SUBTOTAL", "CHK", DescList.KEY_DISABLE},

            new string[] {"LEVEL", "TXT", DescList.DESCRIPTION, "24"},       // Level
            new string[] {"LEVEL", "NUO", DescList.HALO, "7"},
            new string[] {"LEVEL", "CHK", DescList.SEND_DESCRIPTION_TO_KP},
            new string[] {"LEVEL", "CHK", DescList.KEY_DISABLE},
            new string[] {"LEVEL", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"LEVEL", "NUO", DescList.PRINT_ON_GUEST_CHECKS},
            new string[] {"LEVEL", "NUO", DescList.PRINT_ON_RECEIPT},
            new string[] {"LEVEL", "NUO", DescList.PREVENT_PRICE_ZERO_SALE},
            new string[] {"LEVEL", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"LEVEL", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"LEVEL", "NUO", (DescList.ALTERNATIVE_ZERO_PRICE_LEVEL + " (0-2)"), "1"},

            new string[] {"MODIFIER", "TXT", DescList.DESCRIPTION, "24"},             // Modifier
            new string[] {"MODIFIER", "NUO", DescList.HALO, "7" },
            new string[] {"MODIFIER", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"MODIFIER", "CHK", DescList.AFFECT_PLU},
            new string[] {"MODIFIER", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[] {"MODIFIER", "NUO", DescList.PRINT_ON_GUEST_CHECKS},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "TXT", (DescList.AFFECT_DIGIT_OF_PLU + " (0-14)"), "2"},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"MODIFIER", "TXT", (DescList.VALUE_OF_AFFECTED_DIGIT + " (0-9)"), "1"},

			new string[] {"SCALE", "NUO", DescList.DESCRIPTION, "24"},	// SCALE
            new string[] {"SCALE", "NUO", DescList.HALO, "7"},
            new string[] {"SCALE", "NUO", DescList.KEY_DISABLE},
            new string[] {"SCALE", "NUO", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"SCALE", "NUO", DescList.KEY_IS_MANUAL_ENTRY},
            new string[] {"SCALE", "NUO", DescList.TARE_WEIGHT_COMPULSORY},
            new string[] {"SCALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"SCALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"SCALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"SCALE", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"SCALE", "NUO", DescList.MANUAL_SYMBOL, "LB", "KG", "OZ"},

            new string[] {"TARE", "NUO", DescList.DESCRIPTION, "24"},
            new string[] {"TARE", "NUO", DescList.KEY_DISABLE},
            new string[] {"TARE", "NUO", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"TARE", "NUO", DescList.NO5_IS_MANUAL_TARE},

			new string[] {"PRICECHG", "TXT", DescList.DESCRIPTION, "24"},	// PRICECHANGE
            new string[] {"PRICECHG", "CMB", DescList.PRICE_CHANGE, DescList.NONE, DescList.YES, DescList.PROMPT},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRICECHG", "CHK", DescList.KEY_DISABLE},
            new string[] {"PRICECHG", "CHK", DescList.UNDER_MANAGER_CONTROL},

            new string[] {"VALIDATION", "NUO", DescList.DESCRIPTION, "24"},  // Validation
            new string[] {"VALIDATION", "NUO", DescList.SLIP_OUTPUT_PORT + " (0-2)", "1"},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"VALIDATION", "NUO", DescList.KEY_DISABLE},
            new string[] {"VALIDATION", "NUO", DescList.ALLOW_MULTIPLE_RECEIPT},

		
	        new string[] {"CHKTRACK", "TXT", DescList.DESCRIPTION, "24"},		    // Check Track
            new string[] {"CHKTRACK", "NUO", DescList.HALO, "7"},
            new string[] {"CHKTRACK", "CHK", DescList.KEY_DISABLE},
            new string[] {"CHKTRACK", "CHK", DescList.COMPULSORY_FOR_ALL_SALES},
            new string[] {"CHKTRACK", "CHK", DescList.OPENING_CLK_HAS_EXCLU_ACCESS},
            new string[] {"CHKTRACK", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[] {"CHKTRACK", "NUO", DescList.PRINT_CHECKS_ON_RP},
            new string[] {"CHKTRACK", "NUO", DescList.ALLOW_ONLY_ONE_CHKPER_TABLE},
            new string[] {"CHKTRACK", "CHK", DescList.CHECK_ASSIGNED_BY_REGISTER},
            new string[] {"CHKTRACK", "NUO", DescList.PBAL_IS_USED_D_THRU_RECALL},
            new string[] {"CHKTRACK", "NUO", (DescList.LENGTH_OF_CHECK + " (0-9)"), "1"},
		
	        new string[] {"TABLE"  , "TXT", DescList.DESCRIPTION, "24"},		     // Table 
            new string[] {"TABLE", "CHK", DescList.ENFORCE_ON_CHECK_TRACK},
            new string[] {"TABLE", "CHK", DescList.ENFORCE_ON_ALL_SALES},
            new string[] {"TABLE", "CHK", DescList.PRINT_AT_REMOTE_PRINTER},

            new string[] {"PBAL", "TXT", DescList.DESCRIPTION, "24"},		        // Previous Balance 
            new string[] {"PBAL", "CHK", DescList.ENTRY_ANY_TIME},
            new string[] {"PBAL", "CHK", DescList.REQ_AT_START_OF_SALE},

            new string[] {"GUEST", "TXT", DescList.DESCRIPTION, "24"},	// Guest Check
            new string[] {"GUEST", "CHK", DescList.COMPULSORY_FOR_GUEST_CHECK},
            new string[] {"GUEST", "CHK", DescList.COMPULSORY_FOR_ALL_SALES},
            new string[] {"GUEST", "CHK", DescList.PRINT_AT_REMOTE_PRINTER},
		
	        new string[] {"TIP", "TXT", DescList.DESCRIPTION, "24"},   // Tip
            new string[] {"TIP", "CMB", DescList.AMOUNT_PERCENT, DescList.PERCENT, DescList.AMOUNT},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"TIP", "CHK", DescList.KEY_DISABLE},
            new string[] {"TIP", "CHK", DescList.UNDER_MANAGER_CONTROL},
            new string[] {"TIP", "CHK", DescList.ADD_TAX_RATE1},
            new string[] {"TIP", "CHK", DescList.ADD_TAX_RATE2},
            new string[] {"TIP", "CHK", DescList.ADD_TAX_RATE3},
            new string[] {"TIP", "CHK", DescList.ADD_TAX_RATE4},
            new string[] {"TIP", "CHK", DescList.TIP_ADDED_TO_NET_AND_GROSS},
		
	        new string[] {"SERVICE", "TXT", DescList.DESCRIPTION, "24"},	    // Service Total
            new string[] {"SERVICE", "NUO", DescList.HALO, "7"},
            new string[] {"SERVICE", "CHK", DescList.NON_ADD_COMP},
            new string[] {"SERVICE", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[] {"SERVICE", "CHK", DescList.NEGATIVE_BALANCE_IN_MGR_MODE},
            new string[] {"SERVICE", "NUO", DescList.CALCULATE_TAX1},
            new string[] {"SERVICE", "NUO", DescList.CALCULATE_TAX2},
            new string[] {"SERVICE", "NUO", DescList.CALCULATE_TAX3},
            new string[] {"SERVICE", "NUO", DescList.CALCULATE_TAX4},
            new string[] {"SERVICE", "NUO", DescList.COMPULSORY_VALID},
            new string[] {"SERVICE", "NUO", (DescList.HARD_CHECK_PRINT_PORT + " (0-2)")},

            new string[] {"PRTCHK","TXT", DescList.DESCRIPTION, "24"},          //Print Check
            new string[] {"PRTCHK","NUO", DescList.HALO, "7"},
            new string[] {"PRTCHK", "TXT", (DescList.CHECK_PRINT_COMPORT+" (0-2)"), "1"},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "NUO", DescList.NOT_USED_OPTION},
            new string[] {"PRTCHK", "CHK", DescList.AUTO_SERVICE_CHECK},
            new string[] {"PRTCHK", "CHK", DescList.PRINT_CHECK_ON_RECEIPT},
            new string[] {"PRTCHK", "NUO", DescList.SKIP_PRT_OF_CONSEC_ON_CHECK},

            new string[] {"ANALYSIS", "TXT", DescList.DESCRIPTION, "24"}, //Analysis Key
            new string[] {"ANALYSIS", "CHK", DescList.EXEMPT_TAX1},
            new string[] {"ANALYSIS", "CHK", DescList.EXEMPT_TAX2},
            new string[] {"ANALYSIS", "CHK", DescList.EXEMPT_TAX3},
            new string[] {"ANALYSIS", "CHK", DescList.EXEMPT_TAX4},
            new string[] {"ANALYSIS", "CHK", DescList.COMPULSORY_VALID},

            new string[] {"ALPHATEXT", "TXT", DescList.DESCRIPTION, "24"}, //AlphaText
            new string[] {"ALPHATEXT", "CHK", DescList.PRINT_ON_KP},
            new string[] {"ALPHATEXT", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[] {"ALPHATEXT", "CHK", DescList.PRINT_ON_GUEST_CHECKS},
            new string[] {"ALPHATEXT", "CHK", DescList.PRINT_DOUBLE_SIZE},
        };

        /// <summary>
        /// The 19 values match the 19 CHARGE entries of StatusTable one for one. EFT_PORT (18) is
        /// therefore the grid row that UpdateDgvOption relabels for three-port registers.
        /// </summary>
        public enum ChargeIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            HALO,                          // 1  HALO(1~7)
            AMOUNT_TENDER_COMPULSORY,      // 2  Amount tender compulsory
            OVER_UNDER_TEND_IN_MGR_CONTROL,// 3  Under/Over control
            DISABLE_UNDER_TENDER,          // 4  Key disable when under tender
            DOES_DRAWER_OPEN,              // 5  Does drawer open
            ALLOW_OVER_TEND,               // 6  Allows Over Tend
            NON_ADD_ENTRY_COMPULSORY,      // 7  Non Add entry compulsory
            EXEMPT_TAX1,                   // 8  Tax Exempt 1
            EXEMPT_TAX2,                   // 9  Tax Exempt 2
            EXEMPT_TAX3,                   // 10 Tax Exempt 3
            EXEMPT_TAX4,                   // 11 Tax Exempt 4
            COMPULSORY_VALID,              // 12 Compulsory valid key
            SEND_TO_EFT,                   // 13 Send to EFT
            ALLOW_ROUNDING,                // 14 Allow Rounding
            NOT_USED_OPTION_1_6,           // 15 Not Used Option
            NOT_USED_OPTION_1_7,           // 16 Not Used Option
            NOT_USED_OPTION_1_8,           // 17 Not Used Option
            EFT_PORT                       // 18 EFT/Validation Port
        };

        /// <summary>
        /// Matches the three CONV entries of StatusTable position for position: description,
        /// exchange rate, then decimal place.
        /// </summary>
        public enum ConvIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            EXCHANGE_RATE,                 // 1  Exchange Rate
            DECIMAL_PLACE                  // 2  Decimal Place
        };

        /// <summary>
        /// Follows the PRTCHK entries of StatusTable with their HALO entry left out. From
        /// CHECK_PRINT_COMPORT on, a value k sits one position earlier than that entry's place in
        /// the group; for example SKIP_PRT_OF_CONSEC_ON_CHECK is 11 while its entry is twelfth
        /// after the description.
        /// </summary>
        public enum PrintChkIdx
        {
            DESCRIPTION,                   // 0   DESCRIPTION
            CHECK_PRINT_COMPORT,           // 1   Check Print Comport
            NOT_USED_OPTION_0_2,           // 2   NOT USED OPTION
            NOT_USED_OPTION_0_3,           // 3   NOT USED OPTION
            NOT_USED_OPTION_0_4,           // 4   NOT USED OPTION
            NOT_USED_OPTION_0_5,           // 5   NOT USED OPTION
            NOT_USED_OPTION_0_6,           // 6   NOT USED OPTION
            NOT_USED_OPTION_0_7,           // 7   NOT USED OPTION
            NOT_USED_OPTION_0_8,           // 8   NOT USED OPTION
            AUTO_SERVICE_CHECK,            // 9   Service Check
            PRINT_CHECK_ON_RECEIPT,        // 10  Print Check on Receipt
            SKIP_PRT_OF_CONSEC_ON_CHECK    // 11  Skip Printing of CheckTracking No.
        };

        /// <summary>
        /// Follows the LEVEL entries of StatusTable with the HALO entry left out.
        /// ALTERNATIVE_ZERO_PRICE_LEVEL is 9 here, but it is row 10 of the LEVEL option grid.
        /// </summary>
        public enum LevelIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            SEND_DESCRIPTION_TO_KP,        // 1  Send description to the kitchen printer 
            KEY_DISABLE,                   // 2  KEY IS DISABLED 
            UNDER_MANAGER_CONTROL,         // 3  Menu mode only 
            PRINT_ON_GUEST_CHECKS,         // 4  Print on Guest checks 
            PRINT_ON_RECEIPT,              // 5  Print on Receipt  
            PREVENT_PRICE_ZERO_SALE,       // 6  Prevent zero price sale 
            NOT_USED_OPTION_0_7,           // 7  NOT_USED_OPTION_0_7  
            NOT_USED_OPTION_0_8,           // 8  NOT_USED_OPTION_0_8  
            ALTERNATIVE_ZERO_PRICE_LEVEL   // 9  ALTERNATIVE_ZERO_PRICE_LEVEL (0-2)
        };

        /// <summary>
        /// Follows the CHKENDOR entries of StatusTable with the HALO entry left out.
        /// SLIP_OUTPUT_PORT is 9 here, but it is row 10 in that group.
        /// </summary>
        public enum ChkEndorseleIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            KEY_DISABLE,                   // 1  KEY_DISABLE
            UNDER_MANAGER_CONTROL,         // 2  Under Manager Control
            PRINT_CHECK_AMT_IN_ENDORSEMENT,// 3  Print check amount in endorsement
            PRINT_DATE,                    // 4  Print date
            PRINT_TIME,                    // 5  Print time
            PRINT_CLERK,                   // 6  Print clerk no.
            PRINT_CONSECUTIVE_NO,          // 7  Print Consecutive no.
            NOT_USED_OPTION_0_8,           // 8  Not used
            SLIP_OUTPUT_PORT               // 9  Slip Output Port
        };

        /// <summary>
        /// Follows the MODIFIER positions of StatusTable with the HALO entry left out. Position 4
        /// is named as unused here, while the table puts the guest-check print entry there.
        /// </summary>
        public enum ModIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            UNDER_MANAGER_CONTROL,         // 1  Under Manager Control
            AFFECT_PLU,                    // 2  Affect PLU Key Code
            PRINT_ON_RECEIPT,              // 3  Print On Receipt
            NOT_USED_OPTION_0_4,           // 4  Not Used Option
            NOT_USED_OPTION_0_5,           // 5  Not Used Option
            NOT_USED_OPTION_0_6,           // 6  Not Used Option
            NOT_USED_OPTION_0_7,           // 7  Not Used Option
            NOT_USED_OPTION_0_8,           // 8  Not Used Option
            AFFECT_DIGIT_OF_PLU,           // 9  Affect Digit of PLU on PGM
            NOT_USED_OPTION_1_2,           // 10  Not Used Option
            NOT_USED_OPTION_1_3,           // 11  Not Used Option
            NOT_USED_OPTION_1_4,           // 12  Not Used Option
            NOT_USED_OPTION_1_5,           // 13  Not Used Option
            NOT_USED_OPTION_1_6,           // 14  Not Used Option
            NOT_USED_OPTION_1_7,           // 15  Not Used Option
            NOT_USED_OPTION_1_8,           // 16  Not Used Option
            VALUE_OF_AFFECTED_DIGIT,       // 17  Value of Affected Digit
        };

        /// <summary>
        /// Matches the NOSALE entries of StatusTable one for one, because that group has no HALO
        /// entry. MAX_DIGIT (10) is the digit-count text row.
        /// </summary>
        public enum NosaleIdx
        {
            DESCRIPTION,                   // 0   DESCRIPTION
            NONADD_DESCRIPTION,            // 1   NonAdd DESCRIPTION
            KEY_DISABLE,                   // 2   KEY_DISABLE
            UNDER_MANAGER_CONTROL,         // 3   Under Manager Control
            INHIBIT_NO_SALE_AFTER_NON_ADD, // 4   Inhibit no sale key body after non-add
            COMP_AT_START_OF_SALE,         // 5   Inhibit comp key entry at start of sale
            PRINT_ON_NS,                   // 6   Print on NS/NA 
            NON_ADD_PROHIBIT,              // 7   Non-add Prohibit
            COMP_NON_ADD_MATCH_DIGIT,      // 8   Enable error for non-matched digit of PLU
            NOT_USED_OPTION_0_8,           // 9   NOT_USED_OPTION
            MAX_DIGIT,                     // 10  Max. Digit(0-8) 
            NOT_USED_OPTION_1_2,           // 11  NOT_USED_OPTION
            NOT_USED_OPTION_1_3,           // 12  NOT_USED_OPTION
            NOT_USED_OPTION_1_4,           // 13  NOT_USED_OPTION
            NOT_USED_OPTION_1_5,           // 14  NOT_USED_OPTION
            NOT_USED_OPTION_1_6,           // 15  NOT_USED_OPTION
            NOT_USED_OPTION_1_7,           // 16  NOT_USED_OPTION
            NOT_USED_OPTION_1_8,           // 17  NOT_USED_OPTION
            PRINT_ON_RECEIPT,              // 18  Print on Receipt
            PRINT_ON_CHECK,                // 19  Print on Check
        };

        /// <summary>
        /// Follows the SERVICE entries of StatusTable with the HALO entry left out.
        /// HARD_CHECK_PRINT_PORT is 9 here, but it is row 10 in that group.
        /// </summary>
        public enum ServiceIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            NON_ADD_COMP,                  // 1  Non Add Comp
            PRINT_ON_RECEIPT,              // 2  Print on receipt    
            NEGATIVE_BALANCE_IN_MGR_MODE,  // 3  Negative balance in manager mode
            CALCULATE_TAX1,                // 4  Calculate including Tax1
            CALCULATE_TAX2,                // 5  Calculate including Tax2
            CALCULATE_TAX3,                // 6  Calculate including Tax3
            CALCULATE_TAX4,                // 7  Calculate including Tax4   
            COMPULSORY_VALID,              // 8  Compulsory valid key  
            HARD_CHECK_PRINT_PORT          // 9  Service Hard Check Print Port
        };

        /// <summary>
        /// Matches the VALIDATION entries of StatusTable one for one, because that group has no
        /// HALO entry.
        /// </summary>
        public enum ValidIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            SLIP_OUTPUT_PORT,              // 1  Slip Output Port
            NOT_USED_OPTION_0_2,           // 2  Not Used Option
            NOT_USED_OPTION_0_3,           // 3  Not Used Option
            NOT_USED_OPTION_0_4,           // 4  Not Used Option
            NOT_USED_OPTION_0_5,           // 5  Not Used Option
            NOT_USED_OPTION_0_6,           // 6  Not Used Option
            NOT_USED_OPTION_0_7,           // 7  Not Used Option
            NOT_USED_OPTION_0_8,           // 8  Not Used Option
            KEY_DISABLE,                   // 9  Key Disable
            ALLOW_MULTIPLE_RECEIPT         // 10 Allow Multiple Receipt
        };

        /// <summary>
        /// Follows the CHKTRACK entries of StatusTable with the HALO entry left out.
        /// LENGTH_OF_CHECK is 9 here, but it is row 10 in that group.
        /// </summary>
        public enum ChktrackIdx
        {
            DESCRIPTION,                   // 0  DESCRIPTION
            KEY_DISABLE,                   // 1  KEY IS DISABLED 
            COMPULSORY_FOR_ALL_SALES,      // 2  Compulsory for all sales
            OPENING_CLK_HAS_EXCLU_ACCESS,  // 3  Opening clerk has exclusive access
            PRINT_ON_RECEIPT,              // 4  Print on Receipt As Normal
            PRINT_CHECKS_ON_RP,            // 5  Print checks on RP
            ALLOW_ONLY_ONE_CHKPER_TABLE,   // 6  Allow only 1 check per open table group
            CHECK_ASSIGNED_BY_REGISTER,    // 7  Check is assigned by register only
            PBAL_IS_USED_D_THRU_RECALL,    // 8  Previous balance(PBAL) is Used as default through Recall/Open
            LENGTH_OF_CHECK                // 9  Length of Check Track # (0-9)
        };
        #endregion

        /// <summary>
        /// Matches the five ALPHATEXT entries of StatusTable one for one.
        /// </summary>
        public enum AlphaTextIdx
        {
            DESCRIPTION,                   // 0   DESCRIPTION
            PRINT_ON_KP,                   // 1   Print on KP
            PRINT_ON_RECEIPT,              // 2   Print on Receipt
            PRINT_ON_GUEST_CHECKS,         // 3   Print on Guest checks
            PRINT_DOUBLE_SIZE              // 4   Print double size
        };
        #region Function

        /// <summary>
        /// Serializes appends to commResult in GetCommResult.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// True when FunctionKeyM.SelectTable returns at least one row for this store and register.
        /// LoadForm uses it to choose between showing stored data and seeding defaults.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable tbl = FunctionKeyM.SelectTable(_storeid, _regid);

            if (tbl.Rows.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Either shows the stored data or starts seeding it. With data present, TempBuf is loaded
        /// before UpdateControls runs, because UpdateControls reads from the buffer. Without data,
        /// the right-hand panel is hidden until the seeding worker finishes and calls back into
        /// this method.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                #region GetAllData From DB
                // Replaces any earlier buffer, so edits not yet saved are dropped each time the
                // form loads.
                TempBuf = FunctionKeyM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                #endregion

                UpdateDgvList();
                // Builds the grid rows for BASIC first, so UpdateControls on the next line has
                // cells to write into.
                UpdateDgvOption(ConstDefine.FuncKeyList.BASIC);        // Set first option
                UpdateControls(ConstDefine.FuncKeyList.BASIC);         // Set first control
            }
            else
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);

                // Runs asynchronously. This method returns before any seeded data exists.
                CreateDefaultData();
            }
        }

        /// <summary>
        /// Binds the key list to the database rows, adds code and description columns, then hides
        /// rows by code. Any failure is shown as a warning with its stack trace instead of being
        /// thrown.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                #region Get List
                DataTable tbl = FunctionKeyM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
                #endregion

                #region Reset
                // Binding the table first gives dgvList one row per record, which the visibility
                // loop below relies on.
                View.dgvList.DataSource = tbl;
                #endregion

                #region Create Columns
                int colIdx = 0;
                AppLib_UI.CreateDgvColumn(View.dgvList, colIdx++, DescList.CODE, 50, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, colIdx++, DescList.DESCRIPTION, 320, DataGridViewContentAlignment.MiddleLeft);
                #endregion

                #region HIDE NOT USE CODE
                // Row i is taken to hold code FunctionKeyM.FIRST_CODE + i, so SelectList must
                // return one row per code, in code order, with no gaps.
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    // A row stays visible only when CheckNotUsedFunctionKey returns true for its
                    // code, and is hidden whenever it returns false.
                    if (CheckNotUsedFunctionKey(i + FunctionKeyM.FIRST_CODE) == false)
                        View.dgvList.Rows[i].Visible = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Returns true only for an NR-500 or NR-400 model whose code falls in one of the listed
        /// ranges or single codes. Any other model, or a code outside the list, gives false.
        /// </summary>
        public bool CheckNotUsedFunctionKey(int _funcCode)
        {
            bool isNotUsed = false;
            #region Setting Condition
            if (SelectedEcr.Model == "NR-500" || SelectedEcr.Model == "NR-400")
            {
                // The ranges are inclusive and checked in order, with at most one match. For
                // example, 330 on an NR-400 hits 320–332 and gives true, while 319 matches nothing
                // and gives false.
                if (_funcCode >= 313 && _funcCode <= 318) isNotUsed = true;//313
                else if (_funcCode >= 320 && _funcCode <= 332) isNotUsed = true;
                else if (_funcCode >= 336 && _funcCode <= 340) isNotUsed = true;//336
                else if (_funcCode >= 345 && _funcCode <= 346) isNotUsed = true;//345
                else if (_funcCode >= 357 && _funcCode <= 362) isNotUsed = true;
                else if (_funcCode >= 364 && _funcCode <= 366) isNotUsed = true;
                else if (_funcCode >= 368 && _funcCode <= 372) isNotUsed = true;//368
                else if (_funcCode >= 380 && _funcCode <= 381) isNotUsed = true;
                else if (_funcCode == 386) isNotUsed = true;
                else if (_funcCode == 447) isNotUsed = true;
                else if (_funcCode >= 450 && _funcCode <= 451) isNotUsed = true;
                else if (_funcCode == 459) isNotUsed = true;
            }
            
            #endregion

            return isNotUsed;
        }

        /// <summary>
        /// Builds the option grid rows for one key from its StatusTable group, then widens some
        /// port labels for registers with three serial ports. Errors are shown as a warning, not
        /// thrown.
        /// </summary>
        public void UpdateDgvOption(ConstDefine.FuncKeyList _funcKey)
        {
            try
            {
                #region Get Option Table
                // The number of entries returned here becomes the grid's row count, and
                // UpdateControls and SaveTempBuf index the grid with the same list.
                List<string[]> tbl = GetControlsTable(_funcKey);

                #endregion

                #region Create dgList

                // The first column holds the labels, which the relabelling below writes through
                // dgvOption[0, row]; the values go in column 1.
                AppLib_UI.InitializeDataGridView(View.dgvOption, tbl.Count, 275, 120);

                AppLib_UI.CreateDataGridView(View.dgvOption, tbl);

                // Only this exact string turns on the relabelling. Any other value keeps the
                // "(0-2)" ranges from StatusTable.
                if (SelectedEcr.SerialPortCount == "3 PORT")
                {
                    // The row numbers below are fixed positions within each group. Adding or
                    // removing entries in that group's StatusTable section moves the label onto a
                    // different row. Keys without a case, including the listed ones that just
                    // break, are left as built.
                    switch (_funcKey)
                    {
                        case ConstDefine.FuncKeyList.PROMO:
                        case ConstDefine.FuncKeyList.PERCENT:
                        case ConstDefine.FuncKeyList.NOSALE:
                        case ConstDefine.FuncKeyList.NOSALENONADD:
                        case ConstDefine.FuncKeyList.CHECK:
                        case ConstDefine.FuncKeyList.CASH:
                        case ConstDefine.FuncKeyList.CHECK_CASHING:
                            break;
                        case ConstDefine.FuncKeyList.CHARGE:
                            // Row 18 is the last CHARGE entry, the EFT port row, and its range
                            // label becomes 0–3.
                            View.dgvOption[0, 18].Value = DescList.EFT_PORT + " (0-3)";
                            break;
                        case ConstDefine.FuncKeyList.CHKENDOR:
                            // The same replacement text is written at fixed row 9 for CHKENDOR,
                            // row 1 for ADDCHK, row 1 for PRTCHK and row 9 for SVCCHK.
                            View.dgvOption[0, 9].Value = DescList.SLIP_OUTPUT_PORT + " (0-3)";
                            break;
                        case ConstDefine.FuncKeyList.ADDCHK:
                            View.dgvOption[0, 1].Value = DescList.SLIP_OUTPUT_PORT + " (0-3)";
                            break;
                        case ConstDefine.FuncKeyList.PRTCHK:
                            View.dgvOption[0, 1].Value = DescList.CHECK_PRINT_COMPORT + " (0-3)";
                            break;
                        case ConstDefine.FuncKeyList.SVCCHK:
                            View.dgvOption[0, 9].Value = DescList.HARD_CHECK_PRINT_PORT + " (0-3)";
                            break;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Collects, in table order, every StatusTable entry whose group key equals the key's
        /// StringEnum string. The returned list holds the same array objects, not copies.
        /// </summary>
        public List<string[]> GetControlsTable(ConstDefine.FuncKeyList _funcKey)
        {
            List<string[]> tempList = new List<string[]>();

            string model = SelectedEcr.Model;
            // A key with no string value gives null here. No group key is null, so the loop adds
            // nothing in that case.
            string funcName = CodeBureau.StringEnum.GetStringValue(_funcKey);

            #region Set List
            for (int i = 0; i < StatusTable.Count; i++)
            {
                string[] table = StatusTable[i];
                if (funcName == table[0])
                {
                    tempList.Add(StatusTable[i]);
                }
            }

            // Fallback for keys without a string value: StatusTable entries 0 and 1, which are the
            // ONLYDESC and BASIC description rows. Reordering the top of StatusTable changes this
            // fallback.
            if (funcName == null)
            {
                tempList.Add(StatusTable[0]);
                tempList.Add(StatusTable[1]);
            }
            #endregion

            return tempList;
        }

        /// <summary>
        /// Fills column 1 of the already-built option grid from the key's TempBuf record. It writes
        /// the description (and either MANET's description or the price) first, then one cell per
        /// remaining table row from consecutive status numbers starting at 0. SaveTempBuf reads the
        /// rows back with the same layout. Errors are shown as a warning.
        /// </summary>
        public void UpdateControls(ConstDefine.FuncKeyList _code)
        {
            try
            {
                #region Get Information
                int idx = 0;
                // Buffer index of the key. A code outside the loaded range makes DataUnit throw,
                // and the catch below reports it.
                int funcCodeIdx = (int)_code - FunctionKeyM.FIRST_CODE;

                Common.EcrData.Program.FunctionKey tmpDt = TempBuf.DataUnit[funcCodeIdx];

                List<string[]> tbl = GetControlsTable(_code);

                #endregion

                #region Fill Contents
                
                // Keys in this set carry only a description before their status rows, so the loop
                // below starts at grid row 1. Every other key also uses row 1 for Price, and its
                // loop starts at row 2. SaveTempBuf repeats this exact set, so the two must be
                // changed together.
                if (_code == ConstDefine.FuncKeyList.MANET //459
                    || _code == ConstDefine.FuncKeyList.BASIC  //313
                    || _code == ConstDefine.FuncKeyList.ONLY_DESCRIPTION//320
                    || _code == ConstDefine.FuncKeyList.TEST//333
                    || _code == ConstDefine.FuncKeyList.CASH_ITEM_PV //345
                    || _code == ConstDefine.FuncKeyList.CHECK_ITEM_PV //346
                    || (_code >= ConstDefine.FuncKeyList.BALANCE_INQUIRY && _code <= ConstDefine.FuncKeyList.PRODUCT_INQUIRY) //358-362
                    || _code == ConstDefine.FuncKeyList.EXIT || _code == ConstDefine.FuncKeyList.REFUND//368, 372
                    || (_code > ConstDefine.FuncKeyList.REFUND && _code <= ConstDefine.FuncKeyList.REFUND + 3) //373-375
                    || _code == ConstDefine.FuncKeyList.MANAGER_OVERRIDE || _code == ConstDefine.FuncKeyList.CHARGE_TIP //382, 386
                    || (_code >= ConstDefine.FuncKeyList.CASH_TRANSFER && _code <= ConstDefine.FuncKeyList.NER_LINE_FEED))//409-453
                {
                    View.dgvOption[1, idx++].Value = tmpDt.Description;

                    // BASIC's second row shows MANET's description instead of a value of its own,
                    // so both names can be edited on one screen.
                    if (_code == ConstDefine.FuncKeyList.BASIC)      // 313
                    {
                        // MANET's buffer slot comes from subtracting 313 from its code, the same
                        // offset SaveTempBuf uses.
                        int manetCodeIdx = ((int)(ConstDefine.FuncKeyList.MANET) - 313);
                        Common.EcrData.Program.FunctionKey dataUnit = TempBuf.DataUnit[manetCodeIdx];

                        View.dgvOption[1, idx++].Value = dataUnit.Description;    //MANET Description
                    }
                }
                else
                {

                    View.dgvOption[1, idx++].Value = tmpDt.Description;
                    // Price is written into row 1 whatever that row's type or label is, for
                    // example the HALO row of CASH or the exchange-rate row of CONV.
                    View.dgvOption[1, idx++].Value = tmpDt.Price;
                }

                // i counts status numbers and idx counts grid rows. They move together, so status
                // 0 goes with the first row after the description or price rows. For CHARGE, row 2
                // shows status 0 and row 18, the EFT port, shows status 16.
                int i = 0;

                while (idx < tbl.Count)
                {
                    string[] oneRow = tbl[idx];
                    switch (oneRow[1])
                    {
                        // NUO rows get no value, but i still advances, which keeps the later rows
                        // on their proper status numbers.
                        case "NUO":
                            idx++;
                            break;
                        case "CHK":
                            // Any nonzero status shows as checked, and zero as unchecked.
                            View.dgvOption[1, idx].Value = Convert.ToBoolean(tmpDt.GetStatus(i));
                            idx++;
                            break;
                        case "CMB":
                            {
                                int cboIdx = tmpDt.GetStatus(i);
                                // Choice labels start at element 3 of the entry. For the PERCENT
                                // amount/percent combo, a status of 1 picks element 4, the AMOUNT
                                // label. A status beyond the listed choices throws, and the catch
                                // reports it.
                                View.dgvOption[1, idx].Value = oneRow[cboIdx + 3];
                                idx++;
                                break;
                            }
                        case "TXT":
                            // The raw status number is shown. TXT rows carry no scaling or range
                            // checks here.
                            View.dgvOption[1, idx].Value = tmpDt.GetStatus(i);
                            idx++;
                            break;
                        default:
                            idx++;
                            break;
                    }
                    i++;
                }

                // Every model except NR-500, including NR-400, hides one row of the item PV keys
                // and of the charge tip key. This is applied after filling, so the hidden cells
                // still hold values that SaveTempBuf reads back.
                if (SelectedEcr.Model != "NR-500")
                {
                    if (_code == ConstDefine.FuncKeyList.CASH_ITEM_PV || _code == ConstDefine.FuncKeyList.CHECK_ITEM_PV) // Load Parameters
                        View.dgvOption.Rows[4].Visible = false;
                    if (_code == ConstDefine.FuncKeyList.CHARGE_TIP) // Load Parameters
                        View.dgvOption.Rows[3].Visible = false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Starts the background seeding and returns at once. The wait dialog stays open and the
        /// main form stays disabled until createWorker_RunWorkerCompleted runs.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and touches no controls.
        /// </summary>
        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string resourcePath = AppLibrary.AppLib_UI.GetResourcePath(SelectedEcr.Model);

            // Reads the model's packaged function.pgm through the same PgmUpDown call used for
            // device transfers, in the UP direction that UpDownData uses for an upload. It is tied
            // to this register's store and register ids.
            FunctionKeyM.PgmUpDown(new Communication.CommC(resourcePath + "/function.pgm", 1),
                SelectedEcr.StoreId,
                SelectedEcr.RegId,
                ConstDefine.CommDirection.UP);
        }

        /// <summary>
        /// Runs after seeding. On failure it leaves the panel hidden and shows the error. On
        /// success it shows the panel and reloads.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                // LoadForm checks the database again. If there are still no rows, it hides the
                // panel and starts another seeding run.
                LoadForm();
                MainForm.MainFormV.ClosePlzWait();
            }
        }
        #endregion

        #region SAVE

        /// <summary>
        /// Offers to save only when there are edits that have not been saved. A Yes answer starts
        /// the asynchronous Save, and this method returns before the save finishes.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged && MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes) Save();
        }

        /// <summary>
        /// Copies the option grid of the key selected in dgvList back into its TempBuf record, then
        /// marks the buffer as changed. It walks rows and status numbers exactly as UpdateControls
        /// does, so both assume the same StatusTable group. Nothing reaches the database until Save
        /// or a save-then-download runs.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                // No selected row throws here, and the catch turns it into a warning.
                int rowIdx = View.dgvList.SelectedRows[0].Index;
                int funcCode = Convert.ToInt32(View.dgvList.SelectedRows[0].Cells[0].Value);
                // The buffer slot assumes the first code is 313, so DataUnit[0] holds code 313.
                int funcCodeIdx = Convert.ToInt32((View.dgvList.SelectedRows[0].Cells[0].Value)) - 313;

                List<string[]> tbl;
                int idx = 0;
                tbl = GetControlsTable((ConstDefine.FuncKeyList)funcCode);

                int manetFuncCodeIdx;

                // The same description-only set as in UpdateControls. Keeping both lists identical
                // keeps the first status row in step between display and save.
                if (funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.MANET)                   // 459
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.BASIC)                // 313
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.ONLY_DESCRIPTION)     // 320
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.TEST)                 // 333
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.CASH_ITEM_PV)         // 345
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.CHECK_ITEM_PV)        // 346
                    || (funcCode >= Convert.ToInt32(ConstDefine.FuncKeyList.BALANCE_INQUIRY)     // 358-362
                        && funcCode <= Convert.ToInt32(ConstDefine.FuncKeyList.PRODUCT_INQUIRY))
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.EXIT)                 // 368
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.REFUND)               // 372
                    || (funcCode > Convert.ToInt32(ConstDefine.FuncKeyList.REFUND)               // 373-375
                        && funcCode <= Convert.ToInt32(ConstDefine.FuncKeyList.REFUND) + 3)
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.MANAGER_OVERRIDE)     // 382
                    || funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.CHARGE_TIP)           // 386
                    || (funcCode >= Convert.ToInt32(ConstDefine.FuncKeyList.CASH_TRANSFER)       // 409-453
                        && funcCode <= Convert.ToInt32(ConstDefine.FuncKeyList.NER_LINE_FEED)))
                {
                    // A null cell throws on ToString, and the catch reports it.
                    TempBuf.DataUnit[funcCodeIdx].Description = View.dgvOption[1, idx++].Value.ToString();
                    if (funcCode == Convert.ToInt32(ConstDefine.FuncKeyList.BASIC))       // 313
                    {
                        manetFuncCodeIdx = Convert.ToInt32(ConstDefine.FuncKeyList.MANET) - 313;
                        // For BASIC, the second row is written back into MANET's record, mirroring
                        // how UpdateControls filled it.
                        TempBuf.DataUnit[manetFuncCodeIdx].Description = View.dgvOption[1, idx++].Value.ToString();    // MANET
                    }
                }
                else
                {
                    TempBuf.DataUnit[funcCodeIdx].Description = View.dgvOption[1, idx++].Value.ToString();
                    // Dots are removed before parsing. "12.50" becomes 1250, "12.5" becomes 125,
                    // and "12" becomes 12. A negative or non-numeric entry throws and is reported
                    // by the catch.
                    TempBuf.DataUnit[funcCodeIdx].Price = Convert.ToUInt32(View.dgvOption[1, idx++].Value.ToString().Replace(".", ""));
                }

                int i = 0;
                // idx advances only inside these four cases, so every type string in StatusTable
                // must be NUO, CHK, CMB or TXT for this loop to move forward.
                while (idx < tbl.Count)
                {
                    string[] oneRow = tbl[idx];
                    switch (oneRow[1])
                    {
                        // NUO rows are not read back, and their status numbers keep whatever the
                        // buffer already held.
                        case "NUO":
                            idx++;
                            break;
                        case "CHK":
                            // The cell is read before idx is incremented. A checked box stores 1
                            // and an unchecked one stores 0.
                            TempBuf.DataUnit[funcCodeIdx].SetStatus(i, Convert.ToInt16(Convert.ToBoolean(View.dgvOption[1, idx++].Value)));
                            break;
                        case "CMB":
                            // Arguments are evaluated left to right, so tbl[idx] and the cell read
                            // the same row before idx advances. The chosen label is turned back
                            // into its position among the choices.
                            TempBuf.DataUnit[funcCodeIdx].SetStatus(i, AppLib_UI.GetComboItemIndex(tbl[idx], View.dgvOption[1, idx++].Value.ToString()));
                            break;
                        case "TXT":
                            // A text value that is not a whole number, or is outside the Int16
                            // range, throws and is reported by the catch.
                            TempBuf.DataUnit[funcCodeIdx].SetStatus(i, Convert.ToInt16(View.dgvOption[1, idx++].Value));
                            break;
                    }
                    i++;
                }
                // The list shows the edited name right away, before anything is saved.
                View.dgvList[1, rowIdx].Value = TempBuf.DataUnit[funcCodeIdx].Description;

                // Marks the buffer as changed, so CheckValueChanged and a download in UpDown will
                // offer to save.
                valueChanged = true;


            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Runs SaveData on a worker thread and returns at once. saveWorker_RunWorkerCompleted
        /// reports the outcome.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces this register's stored records with the whole buffer, then reloads the buffer
        /// from the database. It runs on worker threads and touches no controls. If InsertData
        /// throws, DeleteData has already run, and valueChanged stays true because the flag is
        /// cleared only at the end.
        /// </summary>
        public void SaveData()
        {
            #region Delete Original Data
            FunctionKeyM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            #endregion

            #region Insert New Data
            FunctionKeyM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            #endregion

            #region Update Temp Data
            // Reloading makes TempBuf match what was actually stored.
            TempBuf = FunctionKeyM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            #endregion

            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Enables the main form again and closes the wait dialog, with the error message if
        /// SaveData threw, otherwise with the saved message.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region UpDown

        /// <summary>
        /// Handler for CommResult. It appends each message as its own line, so a single success
        /// message becomes that message plus "\r\n", which is what upDownWorker_RunWorkerCompleted
        /// expects.
        /// </summary>
        private void GetCommResult(string s)
        {
            // Appends go through the lock because UpDownData raises CommResult on a worker thread.
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }

        /// <summary>
        /// Starts a transfer in the direction chosen on the view. An Ethernet register that is not
        /// connected only gets a warning. For a download with unsaved edits the user is asked
        /// first. Yes saves and then transfers, while No transfers without saving those edits. Both
        /// paths end in upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            // Only Ethernet registers are checked for a connection here. A serial register goes
            // straight to the transfer.
            if ((SelectedEcr.CommType == "ETHERNET") && (!MainForm.EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr)))
            {
                MainForm.MainFormV.ShowWarningMsg(DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
            }
            else
            {
                // The question is asked only for DOWN with valueChanged set. An upload never
                // prompts, even with pending edits.
                if (View.CommDirection == ConstDefine.CommDirection.DOWN && valueChanged && MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    BackgroundWorker saveDownWorker = new BackgroundWorker();
                    saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                    saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                    MainForm.MainFormV.ShowPlzWait();
                    View.mainFormV.Enabled = false;
                    saveDownWorker.RunWorkerAsync();
                }
                else
                {
                    BackgroundWorker upDownWorker = new BackgroundWorker();
                    upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                    upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                    MainForm.MainFormV.ShowPlzWait();
                    View.mainFormV.Enabled = false;
                    upDownWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Saves, then transfers on the same worker thread, so the download starts only after
        /// SaveData has replaced the stored records. An exception from SaveData skips the transfer
        /// and reaches the completion handler as e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Opens a serial or Ethernet connection, runs PgmUpDown in the view's direction, and
        /// reports the result through CommResult. A transfer error is recorded in commResult rather
        /// than thrown, so the completion handler sees it as text.
        /// </summary>
        private void UpDownData()
        {
            Communication.CommC commPort = null;
            // Clears messages from any earlier transfer, because the completion handler compares
            // the whole text.
            commResult = String.Empty;
            try
            {
                // Any CommType other than "SERIAL" is treated as Ethernet and addressed by MAC
                // address.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    commPort = new Communication.CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    commPort = new Communication.CommC(SelectedEcr.MacAddr);
                }
                FunctionKeyM.PgmUpDown(commPort, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                // This exact message is what the completion handler matches to decide the transfer
                // succeeded.
                if (View.CommDirection == ConstDefine.CommDirection.UP)
                    CommResult(DescList.MSG_UPLOADED);
                else
                    CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (Exception ex)
            {
                // A failure adds the exception text instead of a success message, so the
                // completion handler shows it as an error.
                CommResult(ex.Message);
            }
            finally
            {
                // Only serial connections are disposed. If the constructor threw, commPort is
                // still null, and the exception from Dispose is swallowed here.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        commPort.Dispose();
                    }
                }
                catch
                { }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Enables the main form again and classifies the result. It counts as success only when
        /// commResult is exactly one upload or download message plus "\r\n", and then the form
        /// reloads. Any other text, such as "Timeout\r\n" from a caught exception, closes the
        /// dialog with an error icon.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            // e.Error is set only by exceptions raised outside UpDownData's try, such as a failing
            // SaveData on the save-then-download path.
            if (e.Error != null)
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            else if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                // LoadForm reloads TempBuf from the database, so the view shows the stored records
                // after the transfer.
                LoadForm();
            }
            else
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
        }

        #endregion

        /// <summary>
        /// Returns the stored system option number 6 for this register, or 2 when the options table
        /// has no rows for it.
        /// </summary>
        public int GetDecimalPlace()
        {
            int optNum = 6;

            int decimalPlace = 2;//Default Value is 2

            // An empty options table means the register's options were never stored, so the
            // default of 2 is kept.
            DataTable tbl = OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            if (tbl.Rows.Count > 0)
            {
                // Reads option 6 from the OPT_SYSTEM column of the same store and register.
                decimalPlace = OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, optNum, OptionsM.OptionsColumns.OPT_SYSTEM);
            }

            return decimalPlace;
        }

    }
}
