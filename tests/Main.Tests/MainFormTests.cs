/*
 * Drives the main window directly: the start screen, picking a register from the store tree,
 * adding and removing a favourite, and saving settings that must come back from storage after the
 * window closes. Each test creates and disposes its own window, while the collection fixture keeps
 * the data folder.
 */
using System.Linq;
using System.Windows.Forms;
using Main.Initialization;
using Main.MainForm;
using Main.Setting;
using Xunit;

namespace Main.Tests
{
    [Collection("app")]
    public class MainFormTests
    {
        /// <summary>
        /// Searches all nested controls by name and clicks the first match. First throws if nothing
        /// is found, and the cast fails if the match is not a Button.
        /// </summary>
        internal static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true).First()).PerformClick();
        }

        [Fact]
        public void StartsWithHomeAndSelectsAddedRegister()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                Assert.Equal(MainFormV.FormList.Home, main.CurrentView);
                Assert.IsType<MenuV>(main.childForm);

                int storeId = MainFormC.AddStore("Shop A");
                // The register row is written straight to the database, so the tree shows it only
                // after UpdateEcrTreeview.
                SetRegisterM.InsertData(new EcrInfo { StoreId = storeId, RegDesc = "Till 1", Model = "M1", MacAddr = "00:11" });
                main.Controller.UpdateEcrTreeview();
                TreeNode store = main.TreeEcr.Nodes.Cast<TreeNode>().Single(n => n.Text == "Shop A");
                // Selecting the store's first child node is what fills selectedEcr.
                main.TreeEcr.SelectedNode = store.Nodes[0];

                Assert.Equal("Till 1", main.selectedEcr.RegDesc);
                Assert.Equal("Shop A", main.selectedEcr.StoreDesc);
                Assert.Equal(main.selectedEcr.RegId, EcrInfo.GetRegIdwithDesc(storeId, "Till 1"));
            }
        }

        [Fact]
        public void FavoriteIsAddedOnceAndRemoved()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                main.ShowChildForm(MainFormV.FormList.OptSetting);
                Click(main.childForm, "btnFavorites");
                // The second click must not add a duplicate, since the check below expects exactly
                // one node.
                Click(main.childForm, "btnFavorites");
                TreeNode root = main.TreeFavor.Nodes[0];
                Assert.Equal(new[] { "OptSetting" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The node's Tag holds the screen enum, not just its text.
                Assert.Equal(MainFormV.FormList.OptSetting, root.Nodes[0].Tag);

                main.Controller.RemoveFavorite("OptSetting");
                Assert.Empty(main.TreeFavor.Nodes[0].Nodes);
                // Removal must reach storage too, not only the tree.
                Assert.False(MainFormM.SearchFavorite(MainFormV.FormList.OptSetting));
            }
        }

        [Fact]
        public void SettingsAreSavedAndKeptAfterRestart()
        {
            // Written before the reset so that the later check for 235 shows the reset overwrote
            // it.
            InitIni.SetIniValue("FORM", "BACKCOLOR_R", "10");
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                main.ShowChildForm(MainFormV.FormList.OptSetting);
                OptSettingV opt = (OptSettingV)main.childForm;
                Click(opt, "btnReset");
                opt.cmbLanguage.Text = "ENGLISH_UK";
                Click(opt, "btnSave");
            }
            // Clearing the cached value and reloading makes the checks read what was stored, not
            // what the window left in memory.
            ThemeInfo.BackColorR = 0;
            ThemeInfo.Load();
            Assert.Equal("ENGLISH_UK", ThemeInfo.Language);
            Assert.Equal(235, ThemeInfo.BackColorR);
            Assert.Equal("Calibri", ThemeInfo.FontName);
            Assert.Equal("ENGLISH_UK", InitIni.GetIniValue("FORM", "LANGUAGE"));
        }
    }
}
