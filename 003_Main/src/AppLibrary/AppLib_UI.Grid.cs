using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Common.Define;

namespace Main.AppLibrary
{
    public static partial class AppLib_UI
    {
        /// <summary>
        /// The folder of a register model's templates (plu.pgm, clerk.pgm, ...): Template\MODEL beside
        /// the program, or Template\DEFAULT when the model has none of its own.
        /// </summary>
        public static string GetResourcePath(string _model)
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template");
            string path = Path.Combine(root, _model ?? "");
            return (!string.IsNullOrEmpty(_model) && Directory.Exists(path)) ? path : Path.Combine(root, "DEFAULT");
        }

        public static void CreateDgvColumn(DataGridView _dgv, int _col, string _header, int _width, DataGridViewContentAlignment _align)
        {
            _dgv.Columns[_col].HeaderText = _header;
            _dgv.Columns[_col].Width = _width;
            _dgv.Columns[_col].DefaultCellStyle.Alignment = _align;
            _dgv.Columns[_col].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>Makes an empty two-column grid (label, value) of _rows rows.</summary>
        public static void InitializeDataGridView(DataGridView _dgv, int _rows, int _labelWidth, int _valueWidth)
        {
            _dgv.CurrentCell = null;
            _dgv.DataSource = null;
            _dgv.Rows.Clear();
            _dgv.Columns.Clear();
            _dgv.ColumnCount = 2;
            _dgv.RowCount = _rows;
            _dgv.ColumnHeadersVisible = false;
            _dgv.Columns[0].Width = _labelWidth;
            _dgv.Columns[0].ReadOnly = true;
            _dgv.Columns[1].Width = _valueWidth;
            _dgv.Columns[0].SortMode = _dgv.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Fills the label/value grid from a control table: one row {key, kind, label, ...} per line;
        /// kind TXT or NUO (text; a number as 4th entry is its max length), CHK (check box)
        /// or CMB (combo box, the entries after the label are its items).
        /// </summary>
        public static void CreateDataGridView(DataGridView _dgv, List<string[]> _table)
        {
            for (int i = 0; i < _table.Count; i++)
            {
                string[] row = _table[i];
                _dgv[0, i].Value = row[2];
                DataGridViewCell cell;
                switch (row[1])
                {
                    case "CHK":
                        cell = new DataGridViewCheckBoxCell { Value = false };
                        break;
                    case "CMB":
                        DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
                        for (int k = 3; k < row.Length; k++) cmb.Items.Add(row[k]);
                        if (cmb.Items.Count > 0) cmb.Value = cmb.Items[0];
                        cell = cmb;
                        break;
                    default:
                        DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                        int length;
                        if (row.Length > 3 && int.TryParse(row[3], out length)) txt.MaxInputLength = length;
                        txt.Value = "";
                        cell = txt;
                        break;
                }
                _dgv[1, i] = cell;
            }
        }

        /// <summary>The index of _value among a CMB row's items, or 0.</summary>
        public static int GetComboItemIndex(string[] _row, string _value)
        {
            for (int k = 3; k < _row.Length; k++)
                if (_row[k] == _value) return k - 3;
            return 0;
        }

        /// <summary>How many rows of the grid have their check box in column _col ticked.</summary>
        public static int GetDgvCheckedCount(DataGridView _dgv, int _col)
        {
            int n = 0;
            for (int i = 0; i < _dgv.RowCount; i++)
                if (_dgv.Rows[i].Visible && Convert.ToBoolean(_dgv[_col, i].Value)) n++;
            return n;
        }

        /// <summary>A count with thousands separators: "12345" gives "12,345".</summary>
        public static string ConvDecimalCnt(string _value)
        {
            long v;
            return long.TryParse(_value, out v) ? v.ToString("#,0", CultureInfo.InvariantCulture) : _value;
        }

        /// <summary>An amount in the smallest unit with _decimal places: ("12345", 2) gives "123.45".</summary>
        public static string ConvDecimalTtl(string _value, int _decimal)
        {
            decimal v;
            if (!decimal.TryParse(_value, NumberStyles.Any, CultureInfo.InvariantCulture, out v)) return _value;
            for (int i = 0; i < _decimal; i++) v /= 10;
            return v.ToString("#,0." + new string('0', Math.Max(_decimal, 0)), CultureInfo.InvariantCulture).TrimEnd('.');
        }

        /// <summary>The report type chosen in a grid (X, TOT, Z, RESET): X and Z read the day's counters, TOT and RESET the period's.</summary>
        public static ConstDefine.RptType GetReportType(string _type)
        {
            switch (_type)
            {
                case "Z": return ConstDefine.RptType.Z1;
                case "TOT": return ConstDefine.RptType.X2;
                case "RESET": return ConstDefine.RptType.Z2;
                case "X": return ConstDefine.RptType.X1;
                default: return (ConstDefine.RptType)Enum.Parse(typeof(ConstDefine.RptType), _type);
            }
        }

        public static DataGridViewContentAlignment ConvString2DgvCellAlign(string _align)
        {
            return (DataGridViewContentAlignment)Enum.Parse(typeof(DataGridViewContentAlignment), _align);
        }

        /// <summary>
        /// Writes the visible rows of the grid from column _firstCol on as CSV (headers first); the
        /// currency symbol is taken out of the cells.
        /// </summary>
        public static void ExportDgvToCsv(DataGridView _dgv, int _firstCol, string _path, string _symbol)
        {
            StringBuilder sb = new StringBuilder();
            List<string> cells = new List<string>();
            for (int c = _firstCol; c < _dgv.ColumnCount; c++)
                if (_dgv.Columns[c].Visible) cells.Add(Csv(_dgv.Columns[c].HeaderText));
            sb.AppendLine(string.Join(",", cells));
            for (int r = 0; r < _dgv.RowCount; r++)
            {
                if (!_dgv.Rows[r].Visible) continue;
                cells.Clear();
                for (int c = _firstCol; c < _dgv.ColumnCount; c++)
                {
                    if (!_dgv.Columns[c].Visible) continue;
                    string v = Convert.ToString(_dgv[c, r].Value);
                    if (!string.IsNullOrEmpty(_symbol)) v = v.Replace(_symbol, "");
                    cells.Add(Csv(v));
                }
                sb.AppendLine(string.Join(",", cells));
            }
            File.WriteAllText(_path, sb.ToString(), Encoding.UTF8);
        }

        private static string Csv(string _v)
        {
            _v = _v ?? "";
            return (_v.Contains(",") || _v.Contains("\"") || _v.Contains("\n")) ? "\"" + _v.Replace("\"", "\"\"") + "\"" : _v;
        }

        /// <summary>Reads a CSV file (first line = headers) into a table of text columns.</summary>
        public static DataTable ConvertCSVtoDataTable(string _path)
        {
            DataTable dt = new DataTable();
            string[] lines = File.ReadAllLines(_path, Encoding.UTF8);
            if (lines.Length == 0) return dt;
            foreach (string h in SplitCsv(lines[0])) dt.Columns.Add(dt.Columns.Contains(h) ? h + dt.Columns.Count : h);
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0) continue;
                List<string> cells = SplitCsv(lines[i]);
                DataRow row = dt.NewRow();
                for (int c = 0; c < dt.Columns.Count && c < cells.Count; c++) row[c] = cells[c];
                dt.Rows.Add(row);
            }
            return dt;
        }

        private static List<string> SplitCsv(string _line)
        {
            List<string> cells = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < _line.Length; i++)
            {
                char ch = _line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < _line.Length && _line[i + 1] == '"') { cur.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else cur.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { cells.Add(cur.ToString()); cur.Clear(); }
                else cur.Append(ch);
            }
            cells.Add(cur.ToString());
            return cells;
        }
    }
}
