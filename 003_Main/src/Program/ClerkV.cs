using Common.Define;
using Main.BaseForm;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// The clerk screen: the clerks on the left, the fields of the selected ones on the right. A code
    /// that another clerk has is not taken. Save stores them, Up/Down read them from or send them to
    /// the register.
    /// </summary>
    public class ClerkV : BaseEditForm
    {
        public MainFormV mainFormV;
        public ConstDefine.CommDirection CommDirection;
        public ClerkC Controller;
        private bool loading;

        public ClerkV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new ClerkC(this, mainFormV.selectedEcr);
            EditViews.AddButtons(this, mainFormV, () => Controller.CheckValueChanged(), () => Controller.Save(),
                d => { CommDirection = d; Controller.UpDown(); });
            dgvList.MultiSelect = true;
            EditViews.OnSelect(this, () => loading, i => { loading = true; Controller.UpdateControls(i); loading = false; });
            EditViews.CommitCheckBoxes(dgvOption);
            EditViews.OnUserEdit(dgvOption, () =>
            {
                if (loading) return;
                if (dgvOption.CurrentCell.RowIndex == (int)ClerkC.ClkOptIdx.CODE && Controller.CheckCodeExist())
                {
                    loading = true;
                    Controller.UpdateControls(dgvList.SelectedRows[0].Index);
                    loading = false;
                    return;
                }
                Controller.SaveTempBuf();
            });
            Load += (s, e) => { loading = true; Controller.LoadForm(); loading = false; };
        }
    }
}
