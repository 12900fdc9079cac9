using Main.Program;

namespace Common.EcrData.Program
{
    /// <summary>An item (PLU). Status holds the flags (0/1) and the two numeric fields AUTO_TARE and MIX_AND_MATCH.</summary>
    public class Plu
    {
        public enum Status
        {
            PRESET, PRESET_OVERRIDE, TAXABLE_BY_RATE1, TAXABLE_BY_RATE2, TAXABLE_BY_RATE3, TAXABLE_BY_RATE4,
            NEGATIVE_ITEM, HASH, SINGLE_ITEM, NON_ADD_COMP, GALLONAGE_ITEM, INVENTORY_ITEM, DISABLE, SCALABLE,
            AUTO_SCALE, CONDIMENT, COMPULSORY_CONDIMENT_ENTRY, PRINT_ON_RECEIPT, DISPLAY_PLU, PRINT_ON_CHECK,
            PRINT_PRICE_ON_RECEIPT, PRINT_PRICE_ON_CHECK, DISABLE_PROMO, COUNTER_NOT_RESET,
            PRESET_OVERRIDE_IN_MGR_CONTROL, DISABLE_RETURN_AND_VOID, PRICE_CHANGE_ITEM, ALLOW_DISCOUNTS,
            PRINT_ON_JOURNAL, PRINT_PRICE_ON_JOURNAL, AUTO_TARE, MIX_AND_MATCH,
            TAXABLE_RATE1 = TAXABLE_BY_RATE1, TAXABLE_RATE2 = TAXABLE_BY_RATE2, TAXABLE_RATE3 = TAXABLE_BY_RATE3,
            TAXABLE_RATE4 = TAXABLE_BY_RATE4, COMPULSORY_CONDI_ENTRY = COMPULSORY_CONDIMENT_ENTRY,
        }

        [Column("CODE")] public ulong PluCode;
        [Column("DESC")] public string Description = "";
        public uint Price1;
        public uint Price2;
        public int[] Group = new int[3];
        [Column("LINK_PLU")] public ulong PluLinkCode;
        public ushort Quantity1;
        public ushort Quantity2;
        [Column("MIN_STOCK")] public uint MinimunStock;
        [Column("LAST_SOLD_DATE")] public string LastSoldDate = "";
        [Column("PRESET", "PRESET_OVERRIDE", "TAXABLE1", "TAXABLE2", "TAXABLE3", "TAXABLE4", "NEGATIVE_ITEM", "HASH",
            "SINGLE_ITEM", "NON_ADD_COMP", "GALLONAGE_ITEM", "INVENTORY_ITEM", "DISABLE", "SCALABLE", "AUTO_SCALE",
            "CONDIMENT", "COMPULSORY_CONDIMENT_ENTRY", "PRINT_ON_RECEIPT", "DISPLAY_PLU", "PRINT_ON_CHECK",
            "PRINT_PRICE_ON_RECEIPT", "PRINT_PRICE_ON_CHECK", "DISABLE_PROMO", "COUNTER_NOT_RESET",
            "PRESET_OVERRIDE_IN_MGR_CONTROL", "DISABLE_RETURN_AND_VOID", "PRICE_CHANGE_ITEM", "ALLOW_DISCOUNTS",
            "PRINT_ON_JOURNAL", "PRINT_PRICE_ON_JOURNAL", "AUTO_TARE", "MIX_MATCH")]
        public int[] StatusValue = new int[32];

        public int GetStatus(Status _s) { return StatusValue[(int)_s]; }
        public void SetStatus(Status _s, int _value) { StatusValue[(int)_s] = _value; }
        public void SetStatus(Status _s, bool _value) { StatusValue[(int)_s] = _value ? 1 : 0; }
        /// <summary>Group 1 to 3.</summary>
        public int GetGroup(int _no) { return Group[_no - 1]; }
        public void SetGroup(int _no, int _value) { Group[_no - 1] = _value; }
    }

    /// <summary>How the register's memory is divided: the sizes of its tables.</summary>
    public class MemoryAllocation
    {
        public uint PluNum;
        public uint GroupNum;
        public uint ClerkNum;
        public uint MixAndMatchNum;
        public uint PriceLevel;
    }

    /// <summary>One row of the register's options: option number = row; system, print and report option values.</summary>
    public class Options
    {
        public int OptSystem;
        public int OptPrint;
        public int OptReport;
        public string Symbol = "";
    }

    /// <summary>Descriptions printed by the register (receipt logo lines).</summary>
    public class LogoDesc { [Column("DESC")] public string Description = ""; }
    /// <summary>The line names of the financial report.</summary>
    public class LogoDescFinancial { [Column("DESC")] public string Description = ""; }
    /// <summary>The line names of the clerk report.</summary>
    public class LogoDescClerk { [Column("DESC")] public string Description = ""; }
}

namespace Common.EcrData.Program
{
    /// <summary>A clerk: name, code (password), the modes the clerk may use and 30 preset item codes.</summary>
    public class Clerk
    {
        public enum Status { TRAIN_CLERK, ALLOW_X_REPORTS, ALLOW_Z_MODE, ALLOW_P_MODE, ALLOW_S_MODE, ALLOW_VOID }

        [Main.Program.Column("DESC")] public string Description = "";
        public ulong Code;
        public ulong[] PluCode = new ulong[30];
        [Main.Program.Column("TRAIN_CLERK", "ALLOW_X_REPORTS", "ALLOW_Z_MODE", "ALLOW_P_MODE", "ALLOW_S_MODE", "ALLOW_VOID")]
        public int[] StatusValue = new int[6];

        public int GetStatus(Status _s) { return StatusValue[(int)_s]; }
        public void SetStatus(Status _s, int _value) { StatusValue[(int)_s] = _value; }
        public ulong GetPluCode(int _idx) { return PluCode[_idx]; }
        public void SetPluCode(int _idx, ulong _code) { PluCode[_idx] = _code; }
    }
}

namespace Common.EcrData.Program
{
    /// <summary>A function key (codes 313 on): its name, its amount (HALO or preset) and its settings by position.</summary>
    public class FunctionKey
    {
        [Main.Program.Column("DESC")] public string Description = "";
        public uint Price;
        public int[] Status = new int[20];

        public int GetStatus(int _idx) { return Status[_idx]; }
        public void SetStatus(int _idx, int _value) { Status[_idx] = _value; }
    }
}
