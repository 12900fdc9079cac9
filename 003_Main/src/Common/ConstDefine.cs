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

        /// <summary>
        /// Report kinds: X and Z as chosen on the screen; X1/Z1 read and reset the day's counters,
        /// X2/Z2 (TOT, RESET on the screen) the period's.
        /// </summary>
        public enum RptType { X, Z, TOT, RESET, X1, X2, Z1, Z2 }

        /// <summary>
        /// The reports of the register, in the order of the report lists; the short names are the ones
        /// the report views use. The RPT_ names are the reports of the other register family, which
        /// this tool's lists never offer.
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
            RPT_DEPT_ZERO_TABLE, RPT_DISC_DEP, RPT_CLRPLU, RPT_PLU_Z, RPT_CLERK_Z,
        }
    }
}
