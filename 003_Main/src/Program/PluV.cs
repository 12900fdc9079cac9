using System;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using BtnList = Common.Define.ConstDefine.BtnList;

namespace Main.Program
{
    /// <summary>
    /// The item (PLU) screen: the list of items on the left, the fields of the selected ones on the
    /// right. Insert adds an item with a new code, Delete removes the selected ones; Save stores
    /// them, Up/Down read them from or send them to the register.
    /// </summary>
    public class PluV : BaseEditForm
    {
        public MainFormV mainFormV;
        public bool isGallon;
        public ConstDefine.CommDirection CommDirection;
        public PluC Controller;
        private bool loading;

        public PluV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new PluC(this, mainFormV.selectedEcr);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            dgvList.MultiSelect = true;
            EditViews.OnSelect(this, () => loading, i => { loading = true; Controller.UpdateControls(i); loading = false; });
            EditViews.CommitCheckBoxes(dgvOption);
            EditViews.OnUserEdit(dgvOption, () => { if (!loading) Controller.SaveTempBuf(); });
            dgvList.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Insert) AddPlu(MainFormC.InputName(Resources.Language.DescList.PLU_CODE));
                else if (e.KeyCode == Keys.Delete) Controller.RemovePlu();
            };
            Load += (s, e) => { loading = true; Controller.DecimalPlace = Controller.GetDecimalPlace(); Controller.LoadForm(); loading = false; };
        }

        /// <summary>Adds an item with this code unless one has it already (then that one is selected), and shows its fields.</summary>
        public void AddPlu(string _code)
        {
            ulong code;
            if (!ulong.TryParse(_code, out code)) return;
            loading = true;
            dgvOption[1, 0].Value = code.ToString();
            if (!Controller.CheckCodeExist()) Controller.CreatePlu();
            Controller.UpdateControls(dgvList.CurrentRow.Index);
            loading = false;
        }
    }

    /// <summary>What the edit screens share: their tool bar and grid behaviour.</summary>
    public static class EditViews
    {
        /// <summary>Home, Back (to the program list), Save, Up, Down, Favorite and Help; leaving asks to save unsaved edits.</summary>
        public static void AddButtons(BasePanelForm _view, MainFormV _main, Action _leave, Action _save, Action<ConstDefine.CommDirection> _upDown)
        {
            int x = 0;
            Control bar = _view.splitContainer1.Panel1;
            AppLib_UI.CreateButtons(bar, x++, 0, BtnList.Home, (s, e) => { _leave(); _main.ShowChildForm(MainFormV.FormList.Home); });
            AppLib_UI.CreateButtons(bar, x++, 0, BtnList.Back, (s, e) => { _leave(); _main.ShowChildForm(MainFormV.FormList.ProgramEdit); });
            if (_save != null) AppLib_UI.CreateButtons(bar, x++, 0, BtnList.Save, (s, e) => _save());
            if (_upDown != null)
            {
                AppLib_UI.CreateButtons(bar, x++, 0, BtnList.Up, (s, e) => _upDown(ConstDefine.CommDirection.UP));
                AppLib_UI.CreateButtons(bar, x++, 0, BtnList.Down, (s, e) => _upDown(ConstDefine.CommDirection.DOWN));
            }
            AddFavorite(bar, x++, _main);
            AddHelp(bar, x++, _main);
        }

        /// <summary>Favorite: adds the current screen to the favourites, once.</summary>
        public static void AddFavorite(Control _bar, int _x, MainFormV _main)
        {
            AppLib_UI.CreateButtons(_bar, _x, 0, BtnList.Favorite, (s, e) =>
            {
                if (MainFormM.SearchFavorite(_main.CurrentView)) return;
                MainFormM.InsertFavorite(_main.CurrentView);
                _main.Controller.UpdateFavorTreeview();
            });
        }

        /// <summary>Help: the current screen's help in the middle of the main window.</summary>
        public static void AddHelp(Control _bar, int _x, MainFormV _main)
        {
            AppLib_UI.CreateButtons(_bar, _x, 0, BtnList.Help, (s, e) =>
                new HelpV(_main.CurrentView.ToString(), MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2, MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2).Show());
        }

        /// <summary>Shows the fields of the last selected row of the list, unless the screen is loading.</summary>
        public static void OnSelect(BaseEditForm _view, Func<bool> _loading, Action<int> _show)
        {
            _view.dgvList.SelectionChanged += (s, e) =>
            {
                if (_view.dgvList.SelectedRows.Count > 0 && !_loading() && _view.dgvOption.RowCount > 0)
                    _show(_view.dgvList.SelectedRows[_view.dgvList.SelectedRows.Count - 1].Index);
            };
        }

        /// <summary>
        /// Runs _edited when the user changes a value cell (column 1) of the grid: a ticked check box,
        /// or text committed from the cell's editor. Values the screen itself fills in do not count.
        /// </summary>
        public static void OnUserEdit(DataGridView _dgv, Action _edited)
        {
            _dgv.CellValueChanged += (s, e) =>
            {
                if (e.ColumnIndex != 1 || e.RowIndex < 0 || _dgv.CurrentCell == null || e.RowIndex != _dgv.CurrentCell.RowIndex || !_dgv.IsCurrentCellInEditMode) return;
                // A check box the user ticked carries its edited value until it is committed (mono
                // raises no CurrentCellDirtyStateChanged for it).
                bool user = _dgv.CurrentCell is DataGridViewCheckBoxCell ? ((IDataGridViewEditingCell)_dgv.CurrentCell).EditingCellValueChanged
                    : _dgv.EditingControl != null && _dgv.EditingControl.Text == Convert.ToString(_dgv[e.ColumnIndex, e.RowIndex].Value);
                if (user) _edited();
            };
        }

        /// <summary>A ticked check box counts as a change at once, not only when the cell is left.</summary>
        public static void CommitCheckBoxes(DataGridView _dgv)
        {
            _dgv.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (_dgv.IsCurrentCellDirty && _dgv.CurrentCell is DataGridViewCheckBoxCell)
                    _dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }
    }
}
