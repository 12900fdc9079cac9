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
        [Column("PRESET", "PRESET_OVERRIDE", "TAXABLE1", "TAXABLE2", "TAXABLE3", "TAXABLE4")]
        public int[] StatusValue = new int[6];
        public int[] Group = new int[3];
        [Column("NEGATIVE_ITEM", "HASH", "SINGLE_ITEM", "NON_ADD_COMP", "GALLONAGE_ITEM", "INVENTORY_ITEM", "DISABLE", "SCALABLE",
            "AUTO_SCALE", "CONDIMENT", "COMPULSORY_CONDIMENT_ENTRY", "PRINT_ON_RECEIPT", "DISPLAY_PLU", "PRINT_ON_CHECK",
            "PRINT_PRICE_ON_RECEIPT", "PRINT_PRICE_ON_CHECK", "DISABLE_PROMO", "COUNTER_NOT_RESET",
            "PRESET_OVERRIDE_IN_MGR_CONTROL", "DISABLE_RETURN_AND_VOID", "PRICE_CHANGE_ITEM", "ALLOW_DISCOUNTS",
            "PRINT_ON_JOURNAL", "PRINT_PRICE_ON_JOURNAL", "AUTO_TARE", "MIX_MATCH")]
        public int[] StatusValue2 = new int[26];
        [Column("LINK_PLU")] public ulong PluLinkCode;
        public ushort Quantity1;
        public ushort Quantity2;
        [Column("MIN_STOCK")] public uint MinimunStock;
        [Column("LAST_SOLD_DATE")] public string LastSoldDate = "";

        /// <summary>The flag or value of a status: the first six come before the groups in the table, the others after them.</summary>
        public int GetStatus(Status _s) { return (int)_s < 6 ? StatusValue[(int)_s] : StatusValue2[(int)_s - 6]; }
        public void SetStatus(Status _s, int _value) { if ((int)_s < 6) StatusValue[(int)_s] = _value; else StatusValue2[(int)_s - 6] = _value; }
        public void SetStatus(Status _s, bool _value) { SetStatus(_s, _value ? 1 : 0); }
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
        /// <summary>The mode flags; the second names are those of the spreadsheet columns.</summary>
        public enum Status
        {
            ALLOW_X_REPORTS, ALLOW_Z_MODE, ALLOW_P_MODE, ALLOW_S_MODE, ALLOW_VOID, TRAIN_CLERK,
            ALLOW_X_MODE = ALLOW_X_REPORTS, PROHIBIT_Z_MODE = ALLOW_Z_MODE, PROHIBIT_P_MODE = ALLOW_P_MODE,
            PROHIBIT_S_MODE = ALLOW_S_MODE, PROHIBIT_VOID = ALLOW_VOID, NO_USE = TRAIN_CLERK,
        }

        [Main.Program.Column("DESC")] public string Description = "";
        public ulong Code;
        [Main.Program.Column("ALLOW_X_REPORTS", "ALLOW_Z_MODE", "ALLOW_P_MODE", "ALLOW_S_MODE", "ALLOW_VOID", "TRAIN_CLERK")]
        public int[] StatusValue = new int[6];
        public ulong[] PluCode = new ulong[30];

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

namespace Common.EcrData.Program
{
    /// <summary>A number look-up key: the item code it rings (the NLU number is its position).</summary>
    public class Nlu
    {
        [Main.Program.Column("PLU_CODE")] public ulong PluCode;
    }

    /// <summary>The settings of one serial port, in OptionType order (choice index, or lines for the feeds).</summary>
    public class CommunicationOption
    {
        public enum OptionType { Baudrate, Parity, DataBits, StopBits, DeviceFunction, PrinterType, DisplayType, ScaleType, KpInitialFeeding, KpEndingFeeding, SlipInitialFeeding }

        [Main.Program.Column("BAUDRATE", "PARITY", "DATA_BITS", "STOP_BITS", "DEVICE_FUNCTION", "PRINTER_TYPE", "DISPLAY_TYPE", "SCALE_TYPE", "KP_INITIAL_FEEDING", "KP_ENDING_FEEDING", "SLIP_INITIAL_FEEDING")]
        public int[] Option = new int[11];

        public int GetCommOption(OptionType _type) { return Option[(int)_type]; }
        public void SetCommOption(OptionType _type, int _value) { Option[(int)_type] = _value; }
    }

    /// <summary>The key codes on the keyboard's 90 positions, without and with shift.</summary>
    public class ProgramKeyBoard
    {
        public ushort[] ProgramKey = new ushort[90];
        public ushort[] ShiftPgmKey = new ushort[90];

        public void SetProgramKey(int _pos, ushort _code) { ProgramKey[_pos] = _code; }
        public void SetShiftPgmKey(int _pos, ushort _code) { ShiftPgmKey[_pos] = _code; }
    }

    /// <summary>A macro: its name and up to 51 key codes it plays (0 ends it).</summary>
    public class Macro
    {
        [Main.Program.Column("DESC")] public string Description = "";
        public ushort[] RelCode = new ushort[51];

        public void SetRelCode(int _idx, ushort _code) { RelCode[_idx] = _code; }
    }
}

namespace Common.EcrData.Program
{
    /// <summary>A group (department) and its kitchen printing flags.</summary>
    public class Group
    {
        public enum Status { ADD_TO_GROUP_TTL, SEND_TO_KP, KP_PORT_NUM_RCPT, KP_PORT_1, KP_PORT_2, PRINT_RED_ON_KP, KP_PORT_3 }

        [Main.Program.Column("DESC")] public string Description = "";
        [Main.Program.Column("ADD_TO_GROUP_TTL", "SEND_TO_KP", "KP_PORT_NUM_RCPT", "KP_PORT_1", "KP_PORT_2", "PRINT_RED_ON_KP", "KP_PORT_3")]
        public int[] StatusValue = new int[7];

        public int GetStatus(Status _s) { return StatusValue[(int)_s]; }
        public void SetStatus(Status _s, int _value) { StatusValue[(int)_s] = _value; }
    }

    /// <summary>A tax rate (in hundredths of a percent) and its name.</summary>
    public class Tax
    {
        [Main.Program.Column("DESC")] public string Description = "";
        public uint Rate;
    }

    /// <summary>The register's clock.</summary>
    public class TimeAndDate
    {
        public ushort Year, Month, Day, Hour, Minute;
    }

    /// <summary>A mix-and-match offer: how many items for which price.</summary>
    public class MixAndMatch
    {
        [Main.Program.Column("DESC")] public string Description = "";
        public uint Quantity;
        public uint Price;
    }

    /// <summary>The stock of an item.</summary>
    public class Stock
    {
        public ulong Code;
        public int Total;
    }
}
