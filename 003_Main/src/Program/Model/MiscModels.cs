/*
 * Holds the models for a register's NLU keys, serial ports, keyboard layout and macros, plus
 * MiscM, which transfers the first three according to bit flags. NluM and PortM pass everything to
 * EcrTable. KeyboardLayoutM stores one KeyRow per key position and converts between those rows and
 * ProgramKeyBoard, the form the register sends and receives. MacroM keeps macro names in TB_MACRO
 * through EcrTable and each macro's key codes in a second table linked by MACRO_ID. The three
 * custom PgmUpDown methods turn a time out and a "nack" into the same texts EcrTable.PgmUpDown
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>The number look-up keys (TB_NLU) of a register.</summary>
    public class NluM
    {
        const string tableName = "TB_NLU";
        /// <summary>
        /// Used for the joined list query, which EcrTable has no call for.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<Nlu>(tableName, _storeid, _regid); }

        /// <summary>NLU number, item code and item name of every key.</summary>
        public static DataTable SelectList(int _storeid, int _regid)
        {
            // Both SelectTable results are discarded; NluM's call creates TB_NLU on first use, and
            // PluM's call runs before the join reads TB_PLU.
            SelectTable(_storeid, _regid);
            PluM.SelectTable(_storeid, _regid);
            // The NLU number shown is ID + 1, so row ID 0 is NLU 1. The LEFT JOIN keeps keys whose
            // PLU_CODE matches no item of the same store and register, and COALESCE gives those an
            // empty DESC.
            return db.GetDataTable("SELECT N.ID + 1 AS NLU, N.PLU_CODE, COALESCE(P.DESC, '') AS DESC FROM " + tableName + " N LEFT JOIN TB_PLU P"
                + " ON P.CODE = N.PLU_CODE AND P.STORE_ID = N.STORE_ID AND P.REG_ID = N.REG_ID"
                + " WHERE N.STORE_ID = @p0 AND N.REG_ID = @p1 ORDER BY N.ID;", _storeid, _regid);
        }

        public static EcrData<Nlu> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<Nlu>(tableName, _storeid, _regid); }
        public static void InsertData(EcrData<Nlu> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<Nlu>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<Nlu>(tableName, _comm, _storeid, _regid, _direct); }
    }

    /// <summary>The serial ports (TB_PORT) of a register, one row per port.</summary>
    public class PortM
    {
        const string tableName = "TB_PORT";
        /// <summary>
        /// Rows are CommunicationOption units, so TB_PORT's columns come from that class's fields.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<CommunicationOption>(tableName, _storeid, _regid); }
        public static EcrData<CommunicationOption> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<CommunicationOption>(tableName, _storeid, _regid); }
        public static void InsertData(EcrData<CommunicationOption> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<CommunicationOption>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<CommunicationOption>(tableName, _comm, _storeid, _regid, _direct); }
    }

    /// <summary>
    /// The keyboard layout (TB_KEYBOARD): one row per key position with its key codes (without and
    /// with shift) and how the key is drawn on the screen (text, font, colours, alignment).
    /// </summary>
    public class KeyboardLayoutM
    {
        const string tableName = "TB_KEYBOARD";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>A stored key position.</summary>
        public class KeyRow
        {
            /// <summary>
            /// PgmKey, ShiftKey and Font carry no Column attribute, so their columns are PGMKEY,
            /// SHIFTKEY and FONT; the ushort codes are stored as INTEGER.
            /// </summary>
            public ushort PgmKey;
            public ushort ShiftKey;
            [Column("DESC")] public string Description = "";
            [Column("SHIFT_DESC")] public string ShiftDescription = "";
            public string Font = "";
            [Column("FONT_COLOR")] public string FontColor = "";
            [Column("BACK_COLOR")] public string BackColor = "";
            [Column("TEXT_ALIGN")] public string TextAlign = "";
        }

        /// <summary>The key rows; _shiftType only names which key codes the caller looks at, all rows are returned.</summary>
        public static DataTable SelectTable(int _storeid, int _regid, int _shiftType) { return EcrTable.SelectTable<KeyRow>(tableName, _storeid, _regid); }

        /// <summary>
        /// Each getter below rereads every row through this, so a list's index i is always the row
        /// with ID i.
        /// </summary>
        private static EcrData<KeyRow> Rows(int _storeid, int _regid) { return EcrTable.GetAllData<KeyRow>(tableName, _storeid, _regid); }

        /// <summary>
        /// Copies codes for as many positions as both the stored rows and ProgramKey allow. With 10
        /// rows and 100 keys, only the first 10 positions are set and the rest keep the new
        /// keyboard's values. ShiftPgmKey is assumed to be at least as long as ProgramKey.
        /// </summary>
        public static ProgramKeyBoard GetAllData(int _storeid, int _regid)
        {
            ProgramKeyBoard kbd = new ProgramKeyBoard();
            EcrData<KeyRow> rows = Rows(_storeid, _regid);
            for (int i = 0; i < rows.UnitCount && i < kbd.ProgramKey.Length; i++)
            {
                kbd.ProgramKey[i] = rows.DataUnit[i].PgmKey;
                kbd.ShiftPgmKey[i] = rows.DataUnit[i].ShiftKey;
            }
            return kbd;
        }

        /// <summary>
        /// Returns one string per stored row in ID order, or an empty list when the register has no
        /// rows.
        /// </summary>
        private static List<string> Column(int _storeid, int _regid, Func<KeyRow, string> _get)
        {
            List<string> list = new List<string>();
            foreach (KeyRow row in Rows(_storeid, _regid).DataUnit) list.Add(_get(row));
            return list;
        }

        /// <summary>The texts on the keys (the shifted texts for _shiftType 1).</summary>
        public static List<string> GetDesc(int _storeid, int _regid, int _shiftType) { return Column(_storeid, _regid, r => _shiftType == 0 ? r.Description : r.ShiftDescription); }
        public static List<string> GetFont(int _storeid, int _regid) { return Column(_storeid, _regid, r => r.Font); }
        public static List<string> GetFontColor(int _storeid, int _regid) { return Column(_storeid, _regid, r => r.FontColor); }
        public static List<string> GetBackColor(int _storeid, int _regid) { return Column(_storeid, _regid, r => r.BackColor); }
        public static List<string> GetTextAlign(int _storeid, int _regid) { return Column(_storeid, _regid, r => r.TextAlign); }

        /// <summary>Stores the layout: the key codes of _kbd and, per position, its text and look.</summary>
        public static void UpdateKbdLayout(List<string> _desc, List<string> _font, List<string> _fontColor, List<string> _backColor, List<string> _textAlign, int _storeid, int _regid, ProgramKeyBoard _kbd)
        {
            // Read before the rows are replaced, because no shifted-text list is passed in: each
            // position keeps the shifted text of the stored row with the same index.
            EcrData<KeyRow> old = Rows(_storeid, _regid);
            EcrData<KeyRow> rows = new EcrData<KeyRow>();
            // The row count follows the keyboard's ProgramKey length, not the lists. Missing list
            // entries become "" and extra ones are dropped: with 3 texts and 5 keys, positions 3
            // and 4 get "".
            for (int i = 0; i < _kbd.ProgramKey.Length; i++)
            {
                KeyRow row = new KeyRow { PgmKey = _kbd.ProgramKey[i], ShiftKey = _kbd.ShiftPgmKey[i] };
                row.Description = i < _desc.Count ? _desc[i] : "";
                row.ShiftDescription = i < old.UnitCount ? old.DataUnit[i].ShiftDescription : "";
                row.Font = i < _font.Count ? _font[i] : "";
                row.FontColor = i < _fontColor.Count ? _fontColor[i] : "";
                row.BackColor = i < _backColor.Count ? _backColor[i] : "";
                row.TextAlign = i < _textAlign.Count ? _textAlign[i] : "";
                rows.AddUnit(row);
            }
            // Deleting then inserting renumbers the positions 0..n-1 and keeps no rows beyond the
            // keyboard's length.
            EcrTable.DeleteData<KeyRow>(tableName, _storeid, _regid);
            EcrTable.InsertData(tableName, rows, _storeid, _regid);
        }

        /// <summary>UP takes the register's key codes (the keys' texts and look stay); DOWN sends the stored ones.</summary>
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UP)
                {
                    EcrData<ProgramKeyBoard> data = new EcrData<ProgramKeyBoard>();
                    // The keyboard arrives as a single unit, so only DataUnit[0] is used below.
                    _comm.pgmUp(data);
                    List<string> empty = new List<string>();
                    // With stored rows, the current unshifted texts and looks are read back and
                    // rewritten unchanged beside the new codes; with none, the empty lists make
                    // every text and look "".
                    bool kept = Rows(_storeid, _regid).UnitCount > 0;
                    UpdateKbdLayout(kept ? GetDesc(_storeid, _regid, 0) : empty, kept ? GetFont(_storeid, _regid) : empty,
                        kept ? GetFontColor(_storeid, _regid) : empty, kept ? GetBackColor(_storeid, _regid) : empty,
                        kept ? GetTextAlign(_storeid, _regid) : empty, _storeid, _regid, data.DataUnit[0]);
                }
                else
                {
                    EcrData<ProgramKeyBoard> data = new EcrData<ProgramKeyBoard>();
                    // pgmDown takes an EcrData, so the stored keyboard is wrapped as its only
                    // unit.
                    data.AddUnit(GetAllData(_storeid, _regid));
                    _comm.pgmDown(data);
                }
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message == "nack" ? DescList.NACK : e.Message);
            }
        }
    }

    /// <summary>The misc tables of a register (NLU, ports, keyboard layout), moved together or one at a time.</summary>
    public class MiscM
    {
        /// <summary>
        /// The values are separate bits and can be combined: ONLY_NLU | ONLY_KBD is 5 and moves the
        /// NLU keys and the keyboard, and ALL_MISC is 7.
        /// </summary>
        public const int ONLY_NLU = 1, ONLY_PORT = 2, ONLY_KBD = 4, ALL_MISC = ONLY_NLU | ONLY_PORT | ONLY_KBD;

        /// <summary>
        /// Tables are moved in the order NLU, ports, keyboard; an exception from one stops the
        /// rest, while tables already moved stay done.
        /// </summary>
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct, int _which)
        {
            if ((_which & ONLY_NLU) != 0) NluM.PgmUpDown(_comm, _storeid, _regid, _direct);
            if ((_which & ONLY_PORT) != 0) PortM.PgmUpDown(_comm, _storeid, _regid, _direct);
            if ((_which & ONLY_KBD) != 0) KeyboardLayoutM.PgmUpDown(_comm, _storeid, _regid, _direct);
        }
    }

    /// <summary>The macros (TB_MACRO: name per macro) and their keys (TB_MACRO_KEY: MACRO_ID, position, REL_CODE).</summary>
    public class MacroM
    {
        const string tableName = "TB_MACRO";
        const string keyTable = "TB_MACRO_KEY";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>A macro's name.</summary>
        public class MacroRow { [Column("DESC")] public string Description = ""; }

        /// <summary>
        /// The first call creates TB_MACRO through EcrTable's cached Ensure, and its store 0,
        /// register 0 result is discarded; the key table is created here on each call.
        /// </summary>
        private static void Ensure()
        {
            EcrTable.SelectTable<MacroRow>(tableName, 0, 0);
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("CREATE TABLE IF NOT EXISTS " + keyTable + " (STORE_ID INTEGER, REG_ID INTEGER, MACRO_ID INTEGER, ID INTEGER, REL_CODE INTEGER)", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        public static DataTable SelectMacroTable(int _storeid, int _regid) { return EcrTable.SelectTable<MacroRow>(tableName, _storeid, _regid); }

        public static DataTable SelectMacroKeyTable(int _storeid, int _regid, int _macro)
        {
            Ensure();
            // Keys come back by position, the order InsertOneData wrote them in.
            return db.GetDataTable("SELECT ID, REL_CODE FROM " + keyTable + " WHERE STORE_ID = @p0 AND REG_ID = @p1 AND MACRO_ID = @p2 ORDER BY ID;", _storeid, _regid, _macro);
        }

        /// <summary>How many keys macro _macro holds: the position its next key goes to.</summary>
        public static int GetMacroKeyIndex(int _storeid, int _regid, int _macro) { return SelectMacroKeyTable(_storeid, _regid, _macro).Rows.Count; }

        /// <summary>Renames macro _macro.</summary>
        public static void UpdateData(Macro _macro, int _storeid, int _regid, int _id)
        {
            // Only the DESC of the row with that ID changes; the macro's keys are untouched, and
            // an ID with no row changes nothing.
            EcrTable.UpdateData(tableName, new MacroRow { Description = _macro.Description }, _storeid, _regid, _id);
        }

        public static void DeleteOneData(int _storeid, int _regid, int _macro)
        {
            Ensure();
            // Removes only this macro's keys from TB_MACRO_KEY; its name row in TB_MACRO stays.
            db.Execute("DELETE FROM " + keyTable + " WHERE STORE_ID = @p0 AND REG_ID = @p1 AND MACRO_ID = @p2", _storeid, _regid, _macro);
        }

        /// <summary>Stores the keys of macro _macro up to its first empty (0) key.</summary>
        public static void InsertOneData(Macro _macro, int _storeid, int _regid, int _id)
        {
            Ensure();
            // Writing stops at the first 0, so RelCode {12, 40, 0, 7} stores positions 0 and 1
            // only. Keys are appended, so existing keys of the macro are cleared first, as
            // PgmUpDown does.
            for (int j = 0; j < _macro.RelCode.Length && _macro.RelCode[j] != 0; j++)
                db.Execute("INSERT INTO " + keyTable + " (STORE_ID, REG_ID, MACRO_ID, ID, REL_CODE) VALUES (@p0, @p1, @p2, @p3, @p4)", _storeid, _regid, _id, j, _macro.RelCode[j]);
        }

        public static EcrData<Macro> GetAllData(int _storeid, int _regid)
        {
            EcrData<Macro> data = new EcrData<Macro>();
            DataTable macros = SelectMacroTable(_storeid, _regid);
            // Macro i's keys are looked up with MACRO_ID i, the row index, which equals the row's
            // ID because InsertData numbers rows from 0.
            for (int i = 0; i < macros.Rows.Count; i++)
            {
                Macro m = new Macro { Description = macros.Rows[i]["DESC"].ToString() };
                DataTable keys = SelectMacroKeyTable(_storeid, _regid, i);
                // Keys beyond RelCode's length are dropped, positions with no stored key keep the
                // new Macro's values, and a stored code above 65535 makes Convert.ToUInt16 throw.
                for (int j = 0; j < keys.Rows.Count && j < m.RelCode.Length; j++) m.RelCode[j] = Convert.ToUInt16(keys.Rows[j]["REL_CODE"]);
                data.AddUnit(m);
            }
            return data;
        }

        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UP)
                {
                    EcrData<Macro> data = new EcrData<Macro>();
                    _comm.pgmUp(data);
                    EcrData<MacroRow> names = new EcrData<MacroRow>();
                    // Names and key codes are split: TB_MACRO gets one MacroRow per macro with IDs
                    // 0..n-1, and each macro's keys get MACRO_ID equal to the same index, so
                    // GetAllData can pair them again.
                    foreach (Macro m in data.DataUnit) names.AddUnit(new MacroRow { Description = m.Description });
                    EcrTable.DeleteData<MacroRow>(tableName, _storeid, _regid);
                    EcrTable.InsertData(tableName, names, _storeid, _regid);
                    // Called before the DELETE so the key table exists even on a first upload.
                    Ensure();
                    // All keys of this register are cleared before every macro's keys are written
                    // again.
                    db.Execute("DELETE FROM " + keyTable + " WHERE STORE_ID = @p0 AND REG_ID = @p1", _storeid, _regid);
                    for (int i = 0; i < data.UnitCount; i++) InsertOneData(data.DataUnit[i], _storeid, _regid, i);
                }
                else
                    _comm.pgmDown(GetAllData(_storeid, _regid));
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message == "nack" ? DescList.NACK : e.Message);
            }
        }
    }
}
