/*
 * Runs the PLU screen end to end. Cells are edited through the grid's own editing path and the
 * PLUs are saved, sent down to a running register, then read back up into a second register that
 * reaches the same process. A second test checks that a register that never answers ends the
 * transfer with a time-out message. The Edit and Tick helpers are also used by the other screen
 * tests.
 */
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
        /// <summary>
        /// Waits for the screen's background load so the grids are filled before they are used.
        /// </summary>
        private static PluV OpenPlu(MainFormV main)
        {
            main.ShowChildForm(MainFormV.FormList.Plu);
            Register.WaitDone(main);
            return (PluV)main.childForm;
        }

        internal static void Edit(DataGridView dgv, int row, string value)
        {
            dgv.Focus();
            // Column 1 holds the value, and setting CurrentCell first makes BeginEdit open that
            // cell.
            dgv.CurrentCell = dgv[1, row];
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = value;
            // EndEdit commits the typed text the way leaving the cell would.
            dgv.EndEdit();
        }

        /// <summary>Ticks a check box as a click on it does, committed as leaving the cell does.</summary>
        internal static void Tick(DataGridView dgv, int row)
        {
            dgv.Focus();
            dgv.CurrentCell = dgv[1, row];
            // OnCellContentClick is protected, so it is reached through reflection.
            typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(dgv, new object[] { new DataGridViewCellEventArgs(1, row) });
            dgv.EndEdit();
        }

        [Fact]
        public void PlusAreEditedSavedSentAndReadIntoAnotherRegister()
        {
            // The using blocks close the inner one first, so the window is disposed before the
            // register process.
            using (new Register(""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo a = Register.AddAndConnect(main, "Plu shop", "Till A");
                PluV view = OpenPlu(main);
                // A new register starts with ten PLUs.
                Assert.Equal(10, view.dgvList.RowCount);

                view.dgvList.ClearSelection();
                view.dgvList.Rows[2].Selected = true;
                // Option row 2 is the price, and "9.99" is stored as 999, as checked below.
                Edit(view.dgvOption, 2, "9.99");
                Edit(view.dgvOption, 1, "COFFEE");
                Tick(view.dgvOption, (int)PluC.PluOptIdx.TAXABLE_BY_RATE1);
                // The added PLU gets the description "PLU 77" and becomes the eleventh entry.
                view.AddPlu("77");
                Edit(view.dgvOption, 2, "1.00");
                view.Controller.Save();
                Register.WaitDone(main);
                EcrData<Plu> saved = PluM.GetAllData(a.StoreId, a.RegId);
                Assert.Equal(11, saved.UnitCount);
                Assert.Equal(999u, saved.DataUnit[2].Price1);
                Assert.Equal("COFFEE", saved.DataUnit[2].Description);
                Assert.Equal(1, saved.DataUnit[2].GetStatus(Plu.Status.TAXABLE_BY_RATE1));
                Assert.Equal("PLU 77", saved.DataUnit[10].Description);

                // DOWN sends the stored PLUs from this program to the register.
                view.CommDirection = Common.Define.ConstDefine.CommDirection.DOWN;
                view.Controller.UpDown();
                Register.WaitDone(main);
                Assert.Equal(Resources.Language.DescList.MSG_DOWNLOADED + "\r\n", AppFixture.Messages.Last());

                // Register B has the same MAC address, so it reaches the same process that now
                // holds A's PLUs.
                EcrInfo b = Register.AddAndConnect(main, "Other shop", "Till B");
                view = OpenPlu(main);
                // B still shows the ten default PLUs until it reads from the register.
                Assert.Equal(10, view.dgvList.RowCount);
                view.CommDirection = Common.Define.ConstDefine.CommDirection.UP;
                view.Controller.UpDown();
                Register.WaitDone(main);
                EcrData<Plu> read = PluM.GetAllData(b.StoreId, b.RegId);
                // UP reads all eleven PLUs into B's data, including code 77 and the edited
                // description, and the open grid refreshes to 11 rows.
                Assert.Equal(new ulong[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 77 }, read.DataUnit.Select(p => p.PluCode));
                Assert.Equal("COFFEE", read.DataUnit[2].Description);
                Assert.Equal(11, ((PluV)main.childForm).dgvList.RowCount);
            }
        }

        [Fact]
        public void TransferToARegisterThatDoesNotAnswerTimesOut()
        {
            // A short time-out keeps the test fast. The finally block puts back 5000 because the
            // value is static and later tests use it.
            Common.protocolLow.ProtoLowSendRecv.TimeoutMs = 1000;
            try
            {
                // The register process is started with --no-answer, and the transfer must end with
                // TIME_OUT within the 30 seconds that WaitDone allows.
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
