/*
 * Drives the main window: it maps each screen id to a new form, fills the register and favourite
 * trees from the database, tracks the selected register and adds stores. Screen ids come from menu
 * buttons and trees through ShowChildForm on the window to CreateView here. Selecting a register
 * node sets View.selectedEcr, which CreateView checks before opening any register screen. A
 * background thread started by StartClientEcr tries to connect the register named in the settings
 * file whenever none is connected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Main.BaseForm;
using Main.Resources.Language;
using Main.Setting;

namespace Main.MainForm
{
    /// <summary>
    /// The main window's logic: the screens it opens, the trees of registers and favourites, the
    /// stores and registers the user adds and the selected register.
    /// </summary>
    public class MainFormC
    {
        private readonly MainFormV View;
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>The screens each menu view offers.</summary>
        public static readonly MainFormV.FormList[] HomeMenu =
        {
            MainFormV.FormList.ProgramEdit, MainFormV.FormList.ProgramUp, MainFormV.FormList.ProgramDown, MainFormV.FormList.PgmIo,
            MainFormV.FormList.Excel, MainFormV.FormList.ReportUp, MainFormV.FormList.ReportSearch, MainFormV.FormList.OptSetting,
        };
        /// <summary>
        /// As with HomeMenu, the array order is the order in which MenuV lays out the buttons.
        /// </summary>
        public static readonly MainFormV.FormList[] ProgramMenu =
        {
            MainFormV.FormList.Plu, MainFormV.FormList.Clerk, MainFormV.FormList.FunctionKey, MainFormV.FormList.KeyboardLayout,
            MainFormV.FormList.Macro, MainFormV.FormList.Nlu, MainFormV.FormList.Port, MainFormV.FormList.ImageLogo,
        };

        public MainFormC(MainFormV _view)
        {
            View = _view;
        }

        /// <summary>The form of a screen, or null for a screen this build does not hold.</summary>
        public Form CreateView(MainFormV.FormList _form)
        {
            // Without a selected register, only the two menus and the option settings open; any
            // other screen shows a warning and yields null, so callers must handle null.
            if (View.selectedEcr == null && _form != MainFormV.FormList.Home && _form != MainFormV.FormList.ProgramEdit && _form != MainFormV.FormList.OptSetting)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return null;
            }
            switch (_form)
            {
                case MainFormV.FormList.Home: return new MenuV(View, HomeMenu);
                case MainFormV.FormList.ProgramEdit: return new MenuV(View, ProgramMenu);
                case MainFormV.FormList.OptSetting: return new OptSettingV(View);
                case MainFormV.FormList.ReportUp: return new Report.ReportUpV(View);
                case MainFormV.FormList.ReportSearch: return new Report.ReportSearchV(View);
                case MainFormV.FormList.Plu: return new Program.PluV(View);
                case MainFormV.FormList.Clerk: return new Program.ClerkV(View);
                case MainFormV.FormList.FunctionKey: return new Program.FunctionKeyV(View);
                case MainFormV.FormList.KeyboardLayout: return new Program.KeyboardLayoutV(View);
                case MainFormV.FormList.Macro: return new Program.MacroV(View);
                case MainFormV.FormList.Nlu: return new Program.NluV(View);
                case MainFormV.FormList.Port: return new Program.PortV(View);
                case MainFormV.FormList.ImageLogo: return new Program.ImageLogoV(View);
                case MainFormV.FormList.ProgramUp: return new Program.PgmUpV(View);
                case MainFormV.FormList.ProgramDown: return new Program.PgmDownV(View);
                case MainFormV.FormList.PgmIo: return new Program.PgmIoV(View);
                case MainFormV.FormList.Excel: return new Program.ExcelV(View);
                default: return null;
            }
        }

        #region registers
        /// <summary>
        /// Keeps the link to the register named in the settings (ECR: IP, PASSWORD) while the main
        /// window is open: connects when no register is connected, every few seconds.
        /// </summary>
        public void StartClientEcr()
        {
            // An empty IP setting means the connect loop is never started.
            string ip = Initialization.InitIni.GetIniValue("ECR", "IP");
            if (ip == "")
                return;
            byte[] password = System.Text.Encoding.ASCII.GetBytes(Initialization.InitIni.GetIniValue("ECR", "PASSWORD"));
            // Every 3 seconds until the main window is disposed, if AcceptServer reports a count
            // of 0, a new ClientEcr is made with the stored address and password. Its exceptions
            // are swallowed so the loop keeps retrying.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                while (!View.IsDisposed)
                {
                    if (AcceptServer.getObject().Count == 0)
                    {
                        try { new Communication.Client.ClientEcr(ip, password); }
                        catch (Exception) { }
                    }
                    System.Threading.Thread.Sleep(3000);
                }
            });
            // A background thread does not keep the process running after the window closes.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>Adds a store and returns its id.</summary>
        public static int AddStore(string _desc)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                // last_insert_rowid() is per connection, so it runs in the same command on the
                // same connection as the INSERT to return the new store's id.
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO TB_STORE (DESC) VALUES (@desc); SELECT last_insert_rowid();", conn))
                {
                    cmd.Parameters.AddWithValue("@desc", _desc);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        /// <summary>Fills the register tree: one node per store (Tag = store id), its registers below (Tag = EcrInfo).</summary>
        public void UpdateEcrTreeview()
        {
            // BeginUpdate holds off redrawing until EndUpdate while the tree is cleared and
            // refilled.
            View.TreeEcr.BeginUpdate();
            View.TreeEcr.Nodes.Clear();
            foreach (DataRow store in EcrInfo.GetAllStore().Rows)
            {
                int storeId = Convert.ToInt32(store["ID"]);
                TreeNode storeNode = View.TreeEcr.Nodes.Add(store["DESC"].ToString());
                storeNode.Tag = storeId;
                foreach (int regId in EcrInfo.GetAllRegId(storeId))
                {
                    EcrInfo info = EcrInfo.GetAllEcrInfo(storeId, regId);
                    TreeNode regNode = storeNode.Nodes.Add(info.RegDesc);
                    regNode.Tag = info;
                    // Reselects the node of the register already held in View.selectedEcr, so a
                    // rebuild keeps the selection.
                    if (View.selectedEcr != null && View.selectedEcr.StoreId == storeId && View.selectedEcr.RegId == regId)
                        View.TreeEcr.SelectedNode = regNode;
                }
                storeNode.Expand();
            }
            View.TreeEcr.EndUpdate();
        }

        /// <summary>A register node selects that register; the current screen is built again for it.</summary>
        public void SelectNode(TreeNode _node)
        {
            // Store nodes carry an int Tag, so the cast yields null for them and the click is
            // ignored.
            EcrInfo info = _node.Tag as EcrInfo;
            if (info == null)
                return;
            SelectRegister(info.StoreId, info.RegId);
        }

        public void SelectRegister(int _storeId, int _regId)
        {
            // Reloads the register from the database rather than reusing a node's EcrInfo, so the
            // selection reflects the stored row.
            View.selectedEcr = EcrInfo.GetAllEcrInfo(_storeId, _regId);
            View.Text = "eSpresso - " + View.selectedEcr.StoreDesc + " / " + View.selectedEcr.RegDesc;
            // Menu screens are left as they are; any other current screen is rebuilt for the new
            // selection.
            if (View.CurrentView != MainFormV.FormList.Home && View.CurrentView != MainFormV.FormList.ProgramEdit)
                View.ShowCurrentView();
        }

        public void AddStoreByUser()
        {
            string name = InputName(DescList.ADD + " " + DescList.STORE);
            // Cancelling gives null, and a blank or whitespace-only name becomes an empty string
            // after trimming; in both cases nothing is added.
            if (string.IsNullOrEmpty(name))
                return;
            AddStore(name);
            UpdateEcrTreeview();
        }

        public void AddRegisterByUser()
        {
            // The quick setting dialog is centred on the main window's centre, computed from its
            // stored position and size.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            new QuickSettingV(View, null, x, y).ShowDialog();
        }

        /// <summary>Asks for a name; null when cancelled.</summary>
        public static string InputName(string _title)
        {
            using (Form dlg = new Form())
            {
                dlg.Text = _title;
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ClientSize = new Size(300, 70);
                TextBox txt = new TextBox { Location = new Point(10, 10), Width = 280 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(215, 38) };
                dlg.Controls.Add(txt);
                dlg.Controls.Add(ok);
                dlg.AcceptButton = ok;
                // Enter presses OK through AcceptButton; closing the dialog any other way returns
                // null.
                return dlg.ShowDialog() == DialogResult.OK ? txt.Text.Trim() : null;
            }
        }
        #endregion registers

        #region favorites
        /// <summary>Fills the favourites tree from TB_FAVORITE under its root node.</summary>
        public void UpdateFavorTreeview()
        {
            View.TreeFavor.BeginUpdate();
            View.TreeFavor.Nodes.Clear();
            TreeNode root = View.TreeFavor.Nodes.Add(DescList.FAVORITES);
            foreach (DataRow dr in MainFormM.SelectFavorTree().Rows)
            {
                TreeNode node = root.Nodes.Add(dr["DESC"].ToString());
                // Row IDs are cast to screen ids, so TB_FAVORITE's ID values must match
                // MainFormV.FormList values.
                node.Tag = (MainFormV.FormList)Convert.ToInt32(dr["ID"]);
            }
            root.Expand();
            View.TreeFavor.EndUpdate();
        }

        public void RenameFavorite(string _before, string _after)
        {
            MainFormM.UpdateFavorite(_before, _after);
            // BeginInvoke queues the tree rebuild to run after the current UI event finishes,
            // rather than clearing the nodes inside that event.
            View.BeginInvoke((MethodInvoker)UpdateFavorTreeview);
        }

        public void RemoveFavorite(string _desc)
        {
            MainFormM.DeleteFavorite(_desc);
            // Unlike renaming, removal rebuilds the tree at once.
            UpdateFavorTreeview();
        }
        #endregion favorites
    }

    /// <summary>A menu screen: one button per screen it offers, named as in TB_FORMLIST.</summary>
    public class MenuV : BasePanelForm
    {
        public MenuV(MainFormV _main, MainFormV.FormList[] _items)
        {
            ThemeInfo.SetThemeAllControls(pnlMain);
            int i = 0;
            // The left panel's slot 0 is the Home button and slot 1 goes to
            // Program.EditViews.AddFavorite; i counts the slots.
            AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, 0, Common.Define.ConstDefine.BtnList.Home, (s, e) => _main.ShowChildForm(MainFormV.FormList.Home));
            Program.EditViews.AddFavorite(splitContainer1.Panel1, i++, _main);
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(20) };
            foreach (MainFormV.FormList item in _items)
            {
                // Each handler captures its own copy of the screen id, so each button opens its
                // own screen.
                MainFormV.FormList target = item;
                // Captions come from the screen names that MainFormM.GetFormDesc returns. Name is
                // btn plus the enum name, for example btnPlu.
                Button btn = new Button { Text = MainFormM.GetFormDesc(item), Size = new Size(180, 60), Name = "btn" + item };
                btn.Click += (s, e) => _main.ShowChildForm(target);
                flow.Controls.Add(btn);
            }
            splitContainer1.Panel2.Controls.Add(flow);
        }
    }
}
