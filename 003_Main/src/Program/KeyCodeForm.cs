/*
 * Lists the selected register's function keys from FunctionKeyM.SelectList in a read-only grid
 * with single row selection. OK, or a double click on a data row, writes the first cell of the
 * current row into the layout's KeyCode and closes with DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>Picks a function key (code and name) for a keyboard position; OK puts its code in the layout's KeyCode.</summary>
    public class KeyCodeForm : Form
    {
        public DataGridView dgvKeys = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly KeyboardLayoutV layout;

        public KeyCodeForm(MainFormV _mainFormV, KeyboardLayoutV _layout)
        {
            layout = _layout;
            Text = Resources.Language.DescList.KEY_LIST;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 500);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => Choose();
            // A double click on the header row gives RowIndex -1 and is ignored.
            dgvKeys.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Choose(); };
            Controls.Add(dgvKeys);
            // The button is added after the Fill grid, so it docks at the bottom first and the
            // grid fills the rest.
            Controls.Add(ok);
            dgvKeys.DataSource = FunctionKeyM.SelectList(_mainFormV.selectedEcr.StoreId, _mainFormV.selectedEcr.RegId);
        }

        private void Choose()
        {
            if (dgvKeys.CurrentRow == null) return;
            // The first cell must be a number from 0 to 65535. A larger value throws
            // OverflowException.
            layout.KeyCode = Convert.ToUInt16(dgvKeys.CurrentRow.Cells[0].Value);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
