/*
 * Binds the clerk table name to the Clerk unit class and passes each read, insert, delete and
 * register transfer to EcrTable, which derives the table's columns from Clerk's public fields.
 */
using System.Data;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;

namespace Main.Program
{
    /// <summary>The clerks (TB_CLERK) of a store's register.</summary>
    public class ClerkM
    {
        const string tableName = "TB_CLERK";

        /// <summary>The columns of TB_CLERK in the order SelectTable returns them.</summary>
        public enum ClerkColumns
        {
            /// <summary>
            /// Each value equals its column's position in a row: ID is 0, DESC 3, PLU_CODE1 11 and
            /// PLU_CODE30 40. This holds only while Clerk's fields yield these columns in this
            /// order.
            /// </summary>
            ID, STORE_ID, REG_ID, DESC, CODE, ALLOW_X_REPORTS, ALLOW_Z_MODE, ALLOW_P_MODE, ALLOW_S_MODE, ALLOW_VOID, TRAIN_CLERK,
            PLU_CODE1, PLU_CODE2, PLU_CODE3, PLU_CODE4, PLU_CODE5, PLU_CODE6, PLU_CODE7, PLU_CODE8, PLU_CODE9, PLU_CODE10,
            PLU_CODE11, PLU_CODE12, PLU_CODE13, PLU_CODE14, PLU_CODE15, PLU_CODE16, PLU_CODE17, PLU_CODE18, PLU_CODE19, PLU_CODE20,
            PLU_CODE21, PLU_CODE22, PLU_CODE23, PLU_CODE24, PLU_CODE25, PLU_CODE26, PLU_CODE27, PLU_CODE28, PLU_CODE29, PLU_CODE30,
        }

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Clerk>(tableName, _storeid, _regid); }
        public static EcrData<Clerk> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<Clerk>(tableName, _storeid, _regid); }
        /// <summary>
        /// InsertData adds rows without clearing old ones, so a caller replacing the clerks calls
        /// DeleteData first.
        /// </summary>
        public static void InsertData(EcrData<Clerk> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<Clerk>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<Clerk>(tableName, _comm, _storeid, _regid, _direct); }
    }
}
