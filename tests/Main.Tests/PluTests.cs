using System.Linq;
using System.Windows.Forms;
using Common.EcrData;
using Common.EcrData.Program;
using Main.MainForm;
using Main.Program;
using Xunit;

namespace Main.Tests
{
    [Collection("app")]
    public class PluTests
    {
        private static PluV OpenPlu(MainFormV main)
        {
            main.ShowChildForm(MainFormV.FormList.Plu);
            Register.WaitDone(main);
            return (PluV)main.childForm;
        }

        internal static void Edit(DataGridView dgv, int row, string value)
        {
            dgv.Focus();
            dgv.CurrentCell = dgv[1, row];
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = value;
            dgv.EndEdit();
        }

        [Fact]
        public void PlusAreEditedSavedSentAndReadIntoAnotherRegister()
        {
            using (new Register(""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo a = Register.AddAndConnect(main, "Plu shop", "Till A");
                PluV view = OpenPlu(main);
                Assert.Equal(10, view.dgvList.RowCount);

                view.dgvList.ClearSelection();
                view.dgvList.Rows[2].Selected = true;
                Edit(view.dgvOption, 2, "9.99");
                Edit(view.dgvOption, 1, "COFFEE");
                view.AddPlu("77");
                view.Controller.Save();
                Register.WaitDone(main);
                EcrData<Plu> saved = PluM.GetAllData(a.StoreId, a.RegId);
                Assert.Equal(11, saved.UnitCount);
                Assert.Equal(999u, saved.DataUnit[2].Price1);
                Assert.Equal("COFFEE", saved.DataUnit[2].Description);

                view.CommDirection = Common.Define.ConstDefine.CommDirection.DOWN;
                view.Controller.UpDown();
                Register.WaitDone(main);
                Assert.Equal(Resources.Language.DescList.MSG_DOWNLOADED + "\r\n", AppFixture.Messages.Last());

                EcrInfo b = Register.AddAndConnect(main, "Other shop", "Till B");
                view = OpenPlu(main);
                Assert.Equal(10, view.dgvList.RowCount);
                view.CommDirection = Common.Define.ConstDefine.CommDirection.UP;
                view.Controller.UpDown();
                Register.WaitDone(main);
                EcrData<Plu> read = PluM.GetAllData(b.StoreId, b.RegId);
                Assert.Equal(new ulong[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 77 }, read.DataUnit.Select(p => p.PluCode));
                Assert.Equal("COFFEE", read.DataUnit[2].Description);
                Assert.Equal(11, ((PluV)main.childForm).dgvList.RowCount);
            }
        }

        [Fact]
        public void TransferToARegisterThatDoesNotAnswerTimesOut()
        {
            Common.protocolLow.ProtoLowSendRecv.TimeoutMs = 1000;
            try
            {
                using (new Register("--no-answer"))
                using (MainFormV main = new MainFormV())
                {
                    main.Show();
                    Register.AddAndConnect(main, "Mute shop", "Till M");
                    PluV view = OpenPlu(main);
                    view.CommDirection = Common.Define.ConstDefine.CommDirection.UP;
                    view.Controller.UpDown();
                    Register.WaitDone(main);
                    Assert.Equal(Resources.Language.DescList.TIME_OUT + "\r\n", AppFixture.Messages.Last());
                }
            }
            finally { Common.protocolLow.ProtoLowSendRecv.TimeoutMs = 5000; }
        }
    }
}
