using System;
using Common.Define;
using Main.BaseForm;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// The function key screen: the keys (code, name) on the left, the settings of the selected key
    /// on the right. Save stores them, Up/Down read them from or send them to the register.
    /// </summary>
    public class FunctionKeyV : BaseEditForm
    {
        public MainFormV mainFormV;
        public ConstDefine.CommDirection CommDirection;
        internal FunctionKeyC Controller;
        private bool loading;

        public FunctionKeyV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new FunctionKeyC(this, mainFormV.selectedEcr);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            dgvList.MultiSelect = false;
            dgvList.SelectionChanged += (s, e) =>
            {
                if (dgvList.SelectedRows.Count == 0 || loading || dgvList.SelectedRows[0].Cells[0].Value == null) return;
                loading = true;
                ConstDefine.FuncKeyList code = (ConstDefine.FuncKeyList)Convert.ToInt32(dgvList.SelectedRows[0].Cells[0].Value);
                Controller.UpdateDgvOption(code);
                Controller.UpdateControls(code);
                loading = false;
            };
            EditViews.CommitCheckBoxes(dgvOption);
            EditViews.OnUserEdit(dgvOption, () => { if (!loading) Controller.SaveTempBuf(); });
            Load += (s, e) => { loading = true; Controller.DecimalPlace = Controller.GetDecimalPlace(); Controller.LoadForm(); loading = false; };
        }
    }
}
