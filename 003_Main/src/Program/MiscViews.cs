/*
 * Defines three editor screens, each forwarding its work to its own controller built for the
 * selected register and using the shared button bar from EditViews. NluV is read-only and assigns
 * an item on a double click or Enter. PortV copies user edits into the controller's buffer. MacroV
 * keeps macros in TempBuf, one row per macro filled with key codes up to the first zero, and
 * macroIndex is the next free slot of the chosen macro. A loading flag stops handlers from
 * treating programmatic updates as user edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;
using Main.BaseForm;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// The number look-up screen: the NLU keys with their items on the left, the items on the right;
    /// a double click (or Enter) on an item puts it on the selected NLU key.
    /// </summary>
    public class NluV : BaseEditForm
    {
        public MainFormV mainFormV;
        public ConstDefine.CommDirection CommDirection;
        internal NluC Controller;

        public NluV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new NluC(this, mainFormV.selectedEcr);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            // Cells cannot be edited; a double click or Enter calls ChangeValue instead.
            dgvOption.ReadOnly = true;
            dgvOption.MultiSelect = dgvList.MultiSelect = false;
            dgvOption.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Controller.ChangeValue(); };
            // The key is marked handled so the grid does not also move the current cell down.
            dgvOption.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { Controller.ChangeValue(); e.Handled = true; } };
            Load += (s, e) => Controller.LoadForm();
        }
    }

    /// <summary>The serial port screen: the ports on the left, the settings of the selected port on the right.</summary>
    public class PortV : BaseEditForm
    {
        public MainFormV mainFormV;
        public ConstDefine.CommDirection CommDirection;
        internal PortC Controller;
        private bool loading;

        public PortV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new PortC(this, mainFormV.selectedEcr);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            dgvList.MultiSelect = false;
            // Setting loading around UpdateControls stops the option grid's refill from being
            // saved as a user edit.
            EditViews.OnSelect(this, () => loading, i => { loading = true; Controller.UpdateControls(i); loading = false; });
            EditViews.OnUserEdit(dgvOption, () => { if (!loading) Controller.SaveTempBuf(); });
            // The first fill runs with loading set, so SaveTempBuf is not called for it.
            Load += (s, e) => { loading = true; Controller.LoadForm(); loading = false; };
        }
    }

    /// <summary>
    /// The macro screen: pick a macro, name it, and click keys of the keyboard to add them to it;
    /// Delete in the key list removes the selected key.
    /// </summary>
    public class MacroV : BasePanelForm
    {
        public MainFormV mainFormV;
        public ConstDefine.CommDirection CommDirection;
        public ListView lvMacro = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Left, Width = 200 };
        public ComboBox cmbMacroList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 200 };
        public TextBox txtDesc = new TextBox { Location = new Point(220, 10), Width = 200 };
        public DataGridView dgvMacro = new DataGridView { Location = new Point(0, 40), Size = new Size(1000, 560), ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false };
        /// <summary>
        /// TempBuf[macro, slot] holds key codes, and 0 marks an empty slot. It is not created in
        /// this class, so the handlers check it for null.
        /// </summary>
        public int[,] TempBuf;
        public string[] TempDesc;
        public int macroIndex;
        public bool valueChanged;
        internal MacroC Controller;
        private bool loading;

        public MacroV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new MacroC(this, mainFormV.selectedEcr);
            Panel right = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            right.Controls.Add(cmbMacroList);
            right.Controls.Add(txtDesc);
            right.Controls.Add(dgvMacro);
            splitContainer1.Panel2.Controls.Add(right);
            splitContainer1.Panel2.Controls.Add(lvMacro);
            ThemeInfo.SetThemeAllControls(pnlMain);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            Controller.CreateListViewColumn();
            cmbMacroList.SelectedIndexChanged += (s, e) =>
            {
                if (loading || cmbMacroList.SelectedIndex < 0 || TempBuf == null) return;
                Controller.selectedMacroIndex = cmbMacroList.SelectedIndex;
                macroIndex = 0;
                while (macroIndex < TempBuf.GetLength(1) && TempBuf[cmbMacroList.SelectedIndex, macroIndex] != 0) macroIndex++;
                Controller.UpdateMacroListView();
            };
            txtDesc.TextChanged += (s, e) =>
            {
                // Text equal to the stored one, such as when the description is filled from
                // TempDesc, is not counted as a change.
                if (loading || TempDesc == null || cmbMacroList.SelectedIndex < 0 || TempDesc[cmbMacroList.SelectedIndex] == txtDesc.Text) return;
                TempDesc[cmbMacroList.SelectedIndex] = txtDesc.Text;
                valueChanged = true;
            };
            // Positions are counted down each column: with 8 rows, column 2 row 3 gives 2*8+3 =
            // 19.
            dgvMacro.CellClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) AddKey(e.ColumnIndex * dgvMacro.RowCount + e.RowIndex); };
            lvMacro.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete && lvMacro.SelectedIndices.Count > 0) RemoveKey(lvMacro.SelectedIndices[0]); };
            Load += (s, e) => { loading = true; Controller.LoadForm(); loading = false; };
        }

        /// <summary>Adds the key at keyboard position _keyPos at the end of the selected macro.</summary>
        public void AddKey(int _keyPos)
        {
            int macro = cmbMacroList.SelectedIndex;
            // A click on a full macro is ignored.
            if (macro < 0 || macroIndex >= TempBuf.GetLength(1)) return;
            // The keyboard layout is read again on every click, and the code stored at that
            // position is appended.
            TempBuf[macro, macroIndex++] = KeyboardLayoutM.GetAllData(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId).ProgramKey[_keyPos];
            valueChanged = true;
            Controller.UpdateMacroListView();
        }

        /// <summary>Removes the key at _index from the selected macro; the keys after it move up.</summary>
        public void RemoveKey(int _index)
        {
            int macro = cmbMacroList.SelectedIndex;
            int last = TempBuf.GetLength(1) - 1;
            // Later keys shift one slot left and the last slot is cleared. For example, [5,9,7,0]
            // with index 1 becomes [5,7,0,0].
            for (int j = _index; j < last; j++) TempBuf[macro, j] = TempBuf[macro, j + 1];
            TempBuf[macro, last] = 0;
            // The next free slot moves back only when the removed key was before it. For example,
            // 3 becomes 2 above.
            if (macroIndex > _index) macroIndex--;
            valueChanged = true;
            Controller.UpdateMacroListView();
        }
    }
}
