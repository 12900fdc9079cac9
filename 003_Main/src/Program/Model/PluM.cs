/*
 * Each class here ties one register table in the local SQLite store to the shared EcrTable
 * helpers, passing its own table name and row type along with a store id and a register id.
 * Through PgmUpDown, CommC moves that table's rows between the register and the store in the given
 * direction. PluM adds a code-ordered list query and builds new items from the model's template
 * file, or from fixed defaults when the template cannot be read. OptionsM reads single option
 * values by scanning the whole table, and MemoryAllocationM returns its first stored row.
 */
using System.Data;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;

namespace Main.Program
{
    /// <summary>The items (TB_PLU) of a store's register.</summary>
    public class PluM
    {
        const string tableName = "TB_PLU";
        /// <summary>
        /// The database object that SelectList queries directly; the other members go through
        /// EcrTable instead.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>The columns of TB_PLU in the order SelectTable returns them.</summary>
        public enum PluColumns
        {
            /// <summary>
            /// The members' values follow declaration order, so adding or moving one shifts every
            /// member after it and must match the column order SelectTable yields.
            /// </summary>
            ID, STORE_ID, REG_ID, CODE, DESC, PRICE1, PRICE2, PRESET, PRESET_OVERRIDE, TAXABLE1, TAXABLE2, TAXABLE3, TAXABLE4,
            GROUP1, GROUP2, GROUP3, NEGATIVE_ITEM, HASH, SINGLE_ITEM, NON_ADD_COMP, GALLONAGE_ITEM, INVENTORY_ITEM, DISABLE,
            SCALABLE, AUTO_SCALE, CONDIMENT, COMPULSORY_CONDIMENT_ENTRY, PRINT_ON_RECEIPT, DISPLAY_PLU, PRINT_ON_CHECK,
            PRINT_PRICE_ON_RECEIPT, PRINT_PRICE_ON_CHECK, DISABLE_PROMO, COUNTER_NOT_RESET, PRESET_OVERRIDE_IN_MGR_CONTROL,
            DISABLE_RETURN_AND_VOID, PRICE_CHANGE_ITEM, ALLOW_DISCOUNTS, PRINT_ON_JOURNAL, PRINT_PRICE_ON_JOURNAL, AUTO_TARE,
            MIX_MATCH, LINK_PLU, QUANTITY1, QUANTITY2, MIN_STOCK, LAST_SOLD_DATE,
        }

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Plu>(tableName, _storeid, _regid); }

        /// <summary>Code, description and row id of the items, by code (every kind lists all items).</summary>
        public static DataTable SelectList(int _storeid, int _regid, int _kind)
        {
            SelectTable(_storeid, _regid);
            // Only this register's rows are returned, in the column order CODE, DESC, ID, so
            // callers find the code at column 0 and the row id at column 2.
            return db.GetDataTable("SELECT CODE, DESC, ID FROM " + tableName + " WHERE STORE_ID = @p0 AND REG_ID = @p1 ORDER BY CODE;", _storeid, _regid);
        }

        public static EcrData<Plu> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<Plu>(tableName, _storeid, _regid); }
        public static void InsertData(EcrData<Plu> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<Plu>(tableName, _storeid, _regid); }

        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            // The direction is passed through unchanged; EcrTable decides what UP and DOWN do with
            // the table.
            EcrTable.PgmUpDown<Plu>(tableName, _comm, _storeid, _regid, _direct);
        }

        /// <summary>
        /// A new item as the model's template (plu.pgm) defines its first item, with the given code;
        /// without a template: group 1, printed on receipt and journal.
        /// </summary>
        public static Plu CreateDefaultPlu(ulong _code, string _model)
        {
            Plu unit;
            try
            {
                EcrData<Plu> template = new EcrData<Plu>();
                // The template is read through CommC from the model's resource folder into an
                // empty EcrData, and its first unit becomes the new item.
                new CommC(AppLibrary.AppLib_UI.GetResourcePath(_model) + "/plu.pgm", 1).pgmUp(template);
                unit = template.DataUnit[0];
            }
            catch (System.Exception)
            {
                // Any exception from reading the template or taking its first unit lands here.
                unit = new Plu();
                unit.SetGroup(1, 1);
                unit.SetStatus(Plu.Status.PRINT_ON_RECEIPT, 1);
                unit.SetStatus(Plu.Status.PRINT_ON_JOURNAL, 1);
            }
            // Code and description are set on both paths, replacing the template's own; code 123
            // gives the description "PLU 123".
            unit.PluCode = _code;
            unit.Description = "PLU " + _code;
            return unit;
        }
    }

    /// <summary>The register's memory allocation (TB_MEMORY_ALLOCATION, one row).</summary>
    public class MemoryAllocationM
    {
        const string tableName = "TB_MEMORY_ALLOCATION";

        /// <summary>The stored allocation, or all zero when none is stored.</summary>
        public static MemoryAllocation GetData(int _storeid, int _regid)
        {
            EcrData<MemoryAllocation> data = EcrTable.GetAllData<MemoryAllocation>(tableName, _storeid, _regid);
            // Only the first stored unit is used, and a fresh MemoryAllocation stands in when none
            // is stored.
            return data.UnitCount > 0 ? data.DataUnit[0] : new MemoryAllocation();
        }

        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            EcrTable.PgmUpDown<MemoryAllocation>(tableName, _comm, _storeid, _regid, _direct);
        }
    }

    /// <summary>The register's options (TB_OPTIONS): row ID is the option number.</summary>
    public class OptionsM
    {
        const string tableName = "TB_OPTIONS";

        public enum OptionsColumns { ID, STORE_ID, REG_ID, OPT_SYSTEM, OPT_PRINT, OPT_REPORT, SYMBOL }

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Options>(tableName, _storeid, _regid); }

        /// <summary>The value of option _optNum in the given column, or 0 when that option is not stored.</summary>
        public static int GetOneData(int _storeid, int _regid, int _optNum, OptionsColumns _col)
        {
            // The whole table is read on every call and scanned in order, so the first row whose
            // ID matches wins; a stored 0 looks the same as a missing option.
            foreach (DataRow row in SelectTable(_storeid, _regid).Rows)
            {
                // The column is found by the enum name, so OptionsColumns.OPT_PRINT reads the
                // "OPT_PRINT" column.
                if (System.Convert.ToInt32(row["ID"]) == _optNum)
                    return System.Convert.ToInt32(row[_col.ToString()]);
            }
            return 0;
        }

        /// <summary>The currency symbol of the home currency (option 0), or "" when none is stored.</summary>
        public static string GetHomeCurrency(int _storeid, int _regid)
        {
            DataTable dt = SelectTable(_storeid, _regid);
            // This takes the first row SelectTable returns, so it depends on that row being option
            // 0.
            return dt.Rows.Count > 0 ? dt.Rows[0]["SYMBOL"].ToString() : "";
        }

        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            EcrTable.PgmUpDown<Options>(tableName, _comm, _storeid, _regid, _direct);
        }
    }

    /// <summary>
    /// The three logo and description models differ only in table name and row type.
    /// </summary>
    public class LogoDescM
    {
        const string tableName = "TB_LOGO_DESC";
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<LogoDesc>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<LogoDesc>(tableName, _comm, _storeid, _regid, _direct); }
    }

    public class LogoDescFinancialM
    {
        const string tableName = "TB_LOGO_DESC_FINANCIAL";
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<LogoDescFinancial>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<LogoDescFinancial>(tableName, _comm, _storeid, _regid, _direct); }
    }

    public class LogoDescClerkM
    {
        const string tableName = "TB_LOGO_DESC_CLERK";
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<LogoDescClerk>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<LogoDescClerk>(tableName, _comm, _storeid, _regid, _direct); }
    }
}
