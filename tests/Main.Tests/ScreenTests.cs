/*
 * Opens the program screens on registers that are stored but not connected, and checks what the
 * screens load and save. One test walks every screen in the program menu and fails on any message
 * box. Another edits clerks, NLUs, function keys and macros and reads the results back from the
 * models. A third feeds solid colours to the logo converter and counts white pixels in the output.
 * WaitDone follows each screen switch and save, because those finish with the main window enabled
 * again.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Main.Program;
using Main.MainForm;
using Main.Setting;
using Xunit;

namespace Main.Tests
{
    [Collection("app")]
    public class ScreenTests
    {
        [Fact]
        public void ProgramScreensLoadTheModelsTemplates()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                int store = MainFormC.AddStore("Screens shop");
                // A register added by hand, through the add-register dialog.
                QuickSettingV add = new QuickSettingV(main, null, 0, 0);
                // The store is chosen by its name in the dialog's combo.
                add.cmbStore.SelectedItem = "Screens shop";
                add.txtName.Text = "Till S";
                add.txtModel.Text = "NR-400";
                // GetEcrInfo builds the register from the dialog's fields, and the row is then
                // inserted and selected.
                SetRegisterM.InsertData(add.GetEcrInfo());
                main.Controller.SelectRegister(store, EcrInfo.GetRegIdwithDesc(store, "Till S"));
                // Messages is shared across tests, so only entries added from here on are checked.
                int before = AppFixture.Messages.Count;
                foreach (MainFormV.FormList screen in MainFormC.ProgramMenu)
                {
                    main.ShowChildForm(screen);
                    Register.WaitDone(main);
                    Assert.Equal(screen, main.CurrentView);
                    // Each message is prefixed with the screen name so a failure shows which
                    // screen raised it.
                    Assert.Empty(AppFixture.Messages.Skip(before).Select(m => screen + ": " + m));
                }
            }
        }
    
        [Fact]
        public void ClerksNluMacrosAndFunctionKeysAreEditedAndSaved()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                // No register process runs here. AddOffline gives an NR-400 register that is only
                // stored, not connected.
                EcrInfo e = Register.AddOffline(main, "Edit shop", "Till E");

                main.ShowChildForm(MainFormV.FormList.Clerk);
                Register.WaitDone(main);
                ClerkV clerk = (ClerkV)main.childForm;
                // Rows of the clerk option grid are addressed by the controller's index enum.
                PluTests.Edit(clerk.dgvOption, (int)ClerkC.ClkOptIdx.DESCRIPTION, "ANNA");
                PluTests.Tick(clerk.dgvOption, (int)ClerkC.ClkOptIdx.ALLOW_X_REPORTS);
                clerk.Controller.Save();
                Register.WaitDone(main);
                Assert.Equal("ANNA", ClerkM.GetAllData(e.StoreId, e.RegId).DataUnit[0].Description);
                Assert.Equal(1, ClerkM.GetAllData(e.StoreId, e.RegId).DataUnit[0].GetStatus(Common.EcrData.Program.Clerk.Status.ALLOW_X_REPORTS));

                main.ShowChildForm(MainFormV.FormList.Nlu);
                Register.WaitDone(main);
                NluV nlu = (NluV)main.childForm;
                // Selecting option row 4 and applying ChangeValue gives PLU code 5 for the first
                // NLU, as checked below.
                nlu.dgvOption.Rows[4].Selected = true;
                nlu.Controller.ChangeValue();
                nlu.Controller.Save();
                Register.WaitDone(main);
                Assert.Equal(5ul, NluM.GetAllData(e.StoreId, e.RegId).DataUnit[0].PluCode);

                main.ShowChildForm(MainFormV.FormList.FunctionKey);
                Register.WaitDone(main);
                FunctionKeyV keys = (FunctionKeyV)main.childForm;
                keys.dgvList.ClearSelection();
                // The list row is the CASH key code minus 313, while the stored description is
                // checked under the full CASH code.
                keys.dgvList.Rows[(int)Common.Define.ConstDefine.FuncKeyList.CASH - 313].Selected = true;
                PluTests.Edit(keys.dgvOption, 0, "CASH IN");
                keys.Controller.Save();
                Register.WaitDone(main);
                Assert.Equal("CASH IN", FunctionKeyM.GetFunctionKeyDesc(e.StoreId, e.RegId, (int)Common.Define.ConstDefine.FuncKeyList.CASH));

                main.ShowChildForm(MainFormV.FormList.Macro);
                Register.WaitDone(main);
                MacroV macro = (MacroV)main.childForm;
                macro.AddKey(0);
                macro.Controller.Save();
                Register.WaitDone(main);
                // The first macro row's REL_CODE must equal the first program key of the keyboard
                // layout.
                Assert.Equal(KeyboardLayoutM.GetAllData(e.StoreId, e.RegId).ProgramKey[0], System.Convert.ToUInt16(MacroM.SelectMacroKeyTable(e.StoreId, e.RegId, 0).Rows[0]["REL_CODE"]));
                // Opening the macro screen keeps the function keys stored.
                Assert.Equal("CASH IN", FunctionKeyM.GetFunctionKeyDesc(e.StoreId, e.RegId, (int)Common.Define.ConstDefine.FuncKeyList.CASH));
            }
        }

        [Fact]
        public void LogoDithersRedLighterThanBlue()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                Register.AddOffline(main, "Logo colour shop", "Till G");
                main.ShowChildForm(MainFormV.FormList.ImageLogo);
                Register.WaitDone(main);
                ImageLogoC logo = ((ImageLogoV)main.childForm).Controller;
                // In the gray level red weighs 0.299 and blue 0.114, so red leaves more paper white.
                Assert.True(WhitePixels(logo, Color.Red) > WhitePixels(logo, Color.Blue));
            }
        }

        private static int WhitePixels(ImageLogoC logo, Color colour)
        {
            // Each call converts a fresh 96 by 48 bitmap of one solid colour through the
            // controller, then counts the white pixels in BmpDown over the same area.
            using (Bitmap bmp = new Bitmap(96, 48, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(colour);
                // The source bitmap is disposed once this returns, so only the converted BmpDown
                // is read afterwards.
                logo.addImage(bmp, 96, 48, 76, false, 0);
            }
            int white = 0;
            // BmpDown is read over 96 by 48 pixels, so it must be at least that large, and a pixel
            // counts only if it is exactly white.
            for (int y = 0; y < 48; y++)
                for (int x = 0; x < 96; x++)
                    if (logo.BmpDown.GetPixel(x, y).ToArgb() == Color.White.ToArgb()) white++;
            return white;
        }
    }
}
