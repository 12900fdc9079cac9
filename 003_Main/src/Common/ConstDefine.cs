using CodeBureau;

namespace Common.Define
{
    /// <summary>Constants shared by the screens and the communication layer.</summary>
    public static class ConstDefine
    {
        /// <summary>Tool bar buttons; the names in each of the three spellings used by the views point at one button.</summary>
        public enum BtnList
        {
            Home, Back, Save, Update, Help, Favorite, Print, Excel, Up, Down, KeyCode,
            BTN_HOME = Home, BTN_BACK = Back, BTN_SAVE = Save, BTN_RESET = Update, BTN_HELP = Help, BTN_FAVORITE = Favorite,
            BTN_PRINT = Print, BTN_EXCEL = Excel, BTN_UP = Up, BTN_DOWN = Down, BTN_KEY_CODE = KeyCode,
            btnHome = Home, btnBack = Back, btnSave = Save, btnReset = Update, btnHelp = Help, btnFavorites = Favorite,
            btnPrint = Print, btnExcel = Excel, btnUp = Up, btnDown = Down, btnKey_code = KeyCode,
        }

        /// <summary>Direction of a transfer, seen from the PC: UP reads from the register, DOWN writes to it.</summary>
        public enum CommDirection
        {
            UP, DOWN,
            UPLOAD = UP, Up = UP, UpLoad = UP,
            DOWNLOAD = DOWN, Down = DOWN, DownLoad = DOWN,
        }

        public enum CommInterface { ETHERNET, SERIAL, FILE }

        /// <summary>The tables read from a register, in the order of the upload and .pgm lists; the second names are the .pgm screen's.</summary>
        public enum PgmUpCmdList
        {
            PLU, GROUP, TAX, OPTIONS, TIME_SCHEDULE, FUNCTION_KEY, CLERK, LOGO_DESCRIPTION, FINANCIAL_REPORT_LOGO, CLERK_REPORT_LOGO,
            STOCK, NLU, MACRO, MISC, PORT, KEYBOARD_LAYOUT, MIX_AND_MATCH, MEMORY_ALLOCATION,
            TIME_N_DATE = TIME_SCHEDULE, FINANCIAL_LOGO = FINANCIAL_REPORT_LOGO, CLERK_LOGO = CLERK_REPORT_LOGO, MISC_ALL = MISC,
            KEYBOARD = KEYBOARD_LAYOUT, ALLOC = MEMORY_ALLOCATION,
        }

        /// <summary>
        /// The tables sent to a register, in the order of the download list. NLU, PORT, KEYBOARD_LAYOUT
        /// and MIX_AND_MATCH travel inside MISC; CASHIER_REPORT_LOGO, SHOW_ORDER_CALC_SLIP,
        /// MSR_NUMBER_CONVERSION and BARCODE_NUMBER_CONVERSION are the other register family's names
        /// for those four places.
        /// </summary>
        public enum PgmDownCmdList
        {
            PLU, GROUP, TAX, OPTIONS, TIME_AND_DATE, FUNCTION_KEY, CLERK, LOGO_DESC, LOGO_DESC_FINANCIAL, LOGO_DESC_CLERK,
            STOCK, NLU, MACRO, MISC, PORT, KEYBOARD_LAYOUT, MIX_AND_MATCH, ALLOC,
            KEYBOARD = KEYBOARD_LAYOUT, CASHIER_REPORT_LOGO = NLU, SHOW_ORDER_CALC_SLIP = PORT,
            MSR_NUMBER_CONVERSION = KEYBOARD_LAYOUT, BARCODE_NUMBER_CONVERSION = MIX_AND_MATCH,
        }

        /// <summary>
        /// The register's function keys by key code (313 to 459; the function key table holds one
        /// entry per code from 313 on). The string value names the group of settings the key has.
        /// </summary>
        public enum FuncKeyList
        {
            [StringValue("BASIC")] BASIC = 313, [StringValue("CASH")] CASH, [StringValue("CHECK")] CHECK, [StringValue("CHARGE")] CHARGE,
            [StringValue("CHKCASH")] CHECK_CASHING, [StringValue("CHKENDOR")] CHKENDOR, [StringValue("SUBTOTAL")] SUBTOTAL,
            [StringValue("ONLYDESC")] ONLY_DESCRIPTION = 320, [StringValue("PROMO")] PROMO, [StringValue("PERCENT")] PERCENT,
            [StringValue("NOSALE")] NOSALE, [StringValue("NOSALE")] NOSALENONADD, [StringValue("ADDCHK")] ADDCHK,
            [StringValue("PRTCHK")] PRTCHK, [StringValue("SERVICE")] SVCCHK, [StringValue("GUEST")] GUEST, [StringValue("TABLE")] TABLE,
            [StringValue("CHKTRACK")] CHKTRACK, [StringValue("PBAL")] PBAL, [StringValue("CANCEL")] CANCEL,
            TEST = 333, [StringValue("VALIDATION")] VALIDATION, [StringValue("TAXEXEMPT")] TAXEXEMPT, [StringValue("TIP")] TIP,
            [StringValue("LEVEL")] LEVEL, [StringValue("MODIFIER")] MODIFIER, [StringValue("PRICECHG")] PRICECHG,
            [StringValue("SCALE")] SCALE, [StringValue("TARE")] TARE, [StringValue("CONV")] CONV, [StringValue("ANALYSIS")] ANALYSIS,
            [StringValue("ALPHATEXT")] ALPHATEXT,
            CASH_ITEM_PV = 345, CHECK_ITEM_PV = 346, BALANCE_INQUIRY = 358, PRODUCT_INQUIRY = 362, EXIT = 368, REFUND = 372,
            MANAGER_OVERRIDE = 382, CHARGE_TIP = 386, CASH_TRANSFER = 409, NER_LINE_FEED = 453, MANET = 459,
        }

        /// <summary>
        /// Report kinds: X and Z as chosen on the screen; X1/Z1 read and reset the day's counters,
        /// X2/Z2 (TOT, RESET on the screen) the period's.
        /// </summary>
        public enum RptType { X, Z, TOT, RESET, X1, X2, Z1, Z2 }

        /// <summary>
        /// The reports of the register, in the order of the report lists; the short names are the ones
        /// the report views use. The RPT_ names are the reports of the other register family, which
        /// this tool's lists never offer (its PLU and clerk reports are PLU and CLERK).
        /// </summary>
        public enum RptCmdList
        {
            [StringValue("FIN")] FINANCIAL, [StringValue("TIM")] TIME, [StringValue("PLU")] PLU, [StringValue("CLK")] CLERK,
            [StringValue("GRP")] GROUP, [StringValue("STK")] STOCK, [StringValue("TRN")] TRAIN_FINANCIAL,
            [StringValue("MIN")] MINIMUM_STOCK, [StringValue("BBV")] BEST_PLU_SALE, [StringValue("BBQ")] BEST_PLU_QTY,
            [StringValue("WBV")] WORST_PLU_SALE, [StringValue("WBQ")] WORST_PLU_QTY, [StringValue("EJ_")] EJ_COPY,
            [StringValue("TBL")] OPEN_TABLE_LIST, [StringValue("VOD")] VOID_REPORT,
            FIN = FINANCIAL, TIM = TIME, STK = STOCK, TRN = TRAIN_FINANCIAL, MIN_STK = MINIMUM_STOCK,
            BEST_V = BEST_PLU_SALE, BEST_Q = BEST_PLU_QTY, WORST_V = WORST_PLU_SALE, WORST_Q = WORST_PLU_QTY,
            EJ = EJ_COPY, TABLE = OPEN_TABLE_LIST, VOID = VOID_REPORT,
            RPT_DEPT = 100, RPT_DEPT_Z, RPT_LIST_DEPT, RPT_LIST_VOIDS, RPT_TONADV_NO_SKIP, RPT_TONADV_SWIZ,
            RPT_DEPT_ZERO_TABLE, RPT_DISC_DEP, RPT_CLRPLU,
        }
    }
}
