/*
 * Declares the thin models for groups, tax rates, the clock and mix-and-match offers. Each names
 * its table and unit class and passes calls to EcrTable. GroupM also offers full reads, inserts
 * and deletes, while the others offer only selects and register transfers. The C classes below
 * report whether a register already has rows in a table by counting what the model's SelectTable
 * returns.
 */
using System.Data;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;

namespace Main.Program
{
    /// <summary>The groups (TB_GROUP) of a register.</summary>
    public class GroupM
    {
        /// <summary>
        /// GroupColumns gives each column's position, DESC 3 through KP_PORT_3 10, and matches
        /// Group's fields only while they keep this order.
        /// </summary>
        const string tableName = "TB_GROUP";

        /// <summary>The columns of TB_GROUP in the order SelectTable returns them.</summary>
        public enum GroupColumns { ID, STORE_ID, REG_ID, DESC, ADD_TO_GROUP_TTL, SEND_TO_KP, KP_PORT_NUM_RCPT, KP_PORT_1, KP_PORT_2, PRINT_RED_ON_KP, KP_PORT_3 }

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Group>(tableName, _storeid, _regid); }
        public static EcrData<Group> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<Group>(tableName, _storeid, _regid); }
        /// <summary>
        /// Appends rows with IDs from 0, so replacing the groups needs DeleteData first.
        /// </summary>
        public static void InsertData(EcrData<Group> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<Group>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<Group>(tableName, _comm, _storeid, _regid, _direct); }
    }

    /// <summary>The tax rates (TB_TAX) of a register.</summary>
    public class TaxM
    {
        /// <summary>
        /// The table name is written out in both methods, so the two must change together.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Tax>("TB_TAX", _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<Tax>("TB_TAX", _comm, _storeid, _regid, _direct); }
    }

    /// <summary>The register's clock setting (TB_TIME_AND_DATE).</summary>
    public class TimeAndDateM
    {
        /// <summary>
        /// The clock setting is stored and moved like any other table, as rows of TimeAndDate
        /// units.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<TimeAndDate>("TB_TIME_AND_DATE", _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<TimeAndDate>("TB_TIME_AND_DATE", _comm, _storeid, _regid, _direct); }
    }

    /// <summary>The mix-and-match offers (TB_MIX_AND_MATCH) of a register.</summary>
    public class MixAndMatchM
    {
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<MixAndMatch>("TB_MIX_AND_MATCH", _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<MixAndMatch>("TB_MIX_AND_MATCH", _comm, _storeid, _regid, _direct); }
    }

    /// <summary>What the download screen asks of the screens it fills with defaults: whether the register has the table yet.</summary>
    public class GroupC { public static bool IsThereData(int _storeid, int _regid) { return GroupM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    /// <summary>
    /// For EcrTable-backed models such as TaxM, the call creates a missing table, so a register
    /// that was never set up gives false instead of an error.
    /// </summary>
    public class TaxC { public static bool IsThereData(int _storeid, int _regid) { return TaxM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    public class OptionsC { public static bool IsThereData(int _storeid, int _regid) { return OptionsM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    public class TimeAndDateC { public static bool IsThereData(int _storeid, int _regid) { return TimeAndDateM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    public class LogoDescC { public static bool IsThereData(int _storeid, int _regid) { return LogoDescM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    public class StockC { public static bool IsThereData(int _storeid, int _regid) { return StockM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
    /// <summary>
    /// Only rows of this store and register are counted, so another register's data makes no
    /// difference.
    /// </summary>
    public class MixAndMatchC { public static bool IsThereData(int _storeid, int _regid) { return MixAndMatchM.SelectTable(_storeid, _regid).Rows.Count > 0; } }
}
