/*
 * Builds the main window in code: a menu strip on top, a left split with the register tree above
 * the favourites tree, and a right panel that hosts one embedded screen at a time. MainFormC is
 * created first because the menu, tree and favourites handlers and the start-up tree fills all
 * call into it. The constructor then wires ServerC and shows Home before the window appears.
 * ShowChildForm swaps the hosted screen and records CurrentView so that ShowCurrentView can
 * rebuild it. The static bounds, message helpers and wait notice let other code show dialogs over
 * the main window without a reference to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Main.Communication;
using Main.Resources.Language;
using Main.Setting;

namespace Main.MainForm
{
    /// <summary>
    /// The main window: menu, the tree of stores and registers, the favourites tree and the panel
    /// in which the current screen (FormList) is shown.
    /// </summary>
    public class MainFormV : Form
    {
        /// <summary>The screens; the value is the ID in TB_FORMLIST and TB_FAVORITE.</summary>
        public enum FormList
        {
            /// <summary>
            /// Each member's number is its position in this list (Home 0, ProgramEdit 1, and so
            /// on). New screens belong at the end, because inserting or reordering a member shifts
            /// the number of every member after it.
            /// </summary>
            Home, ProgramEdit, ProgramUp, ProgramDown, ReportUp, ReportSearch, PgmIo, Excel, OptSetting,
            Plu, Clerk, Group, Tax, Options, TimeAndDate, FunctionKey, LogoDesc, Stock, Port, Nlu,
            MixAndMatch, Macro, KeyboardLayout, ImageLogo,
        }

        public MainFormC Controller;
        /// <summary>
        /// The screens read this when they are built, for example for StoreId and RegId. It is not
        /// assigned in this class.
        /// </summary>
        public EcrInfo selectedEcr;
        /// <summary>
        /// This changes only when CreateView returns a form, so it always names the screen that is
        /// actually hosted.
        /// </summary>
        public FormList CurrentView = FormList.Home;
        public TreeView TreeFavor;
        public TreeView TreeEcr;
        public MenuStrip menuStrip;
        public Panel pnlChild;
        /// <summary>
        /// This is the one screen hosted in pnlChild. It is disposed when another screen replaces
        /// it.
        /// </summary>
        public Form childForm;
        private ToolStripMenuItem mnuFile, mnuHome, mnuProgram, mnuReport, mnuSetting, mnuAddStore, mnuAddRegister, mnuExit;
        private ServerC serverC;

        /// <summary>
        /// KeepBounds refreshes these on every Move and Resize. ShowPlzWait reads them to centre
        /// its notice over the main window.
        /// </summary>
        public static int CurrentLocationX, CurrentLocationY, CurrentWidth, CurrentHeight;

        /// <summary>Every message box of the program goes through here.</summary>
        public static Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> MessageBoxShow = MessageBox.Show;

        public MainFormV()
        {
            Text = "eSpresso";
            Size = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;
            // This is created before any handler or tree update below, because all of them call
            // into it.
            Controller = new MainFormC(this);

            menuStrip = new MenuStrip();
            mnuFile = new ToolStripMenuItem();
            // The menu texts start empty. RenameMenuStrip fills them from DescList, and it can run
            // again after a language change.
            mnuAddStore = new ToolStripMenuItem("", null, (s, e) => Controller.AddStoreByUser());
            mnuAddRegister = new ToolStripMenuItem("", null, (s, e) => Controller.AddRegisterByUser());
            mnuExit = new ToolStripMenuItem("", null, (s, e) => Close());
            mnuFile.DropDownItems.AddRange(new ToolStripItem[] { mnuAddStore, mnuAddRegister, mnuExit });
            mnuHome = new ToolStripMenuItem("", null, (s, e) => ShowChildForm(FormList.Home));
            mnuProgram = new ToolStripMenuItem("", null, (s, e) => ShowChildForm(FormList.ProgramEdit));
            mnuReport = new ToolStripMenuItem("", null, (s, e) => ShowChildForm(FormList.ReportUp));
            mnuSetting = new ToolStripMenuItem("", null, (s, e) => ShowChildForm(FormList.OptSetting));
            menuStrip.Items.AddRange(new ToolStripItem[] { mnuFile, mnuHome, mnuProgram, mnuReport, mnuSetting });

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.SplitterDistance = 220;
            // Only the screen panel grows or shrinks when the window is resized; the tree column
            // keeps its width.
            split.FixedPanel = FixedPanel.Panel1;
            SplitContainer trees = new SplitContainer();
            trees.Dock = DockStyle.Fill;
            trees.Orientation = Orientation.Horizontal;
            TreeEcr = new TreeView();
            TreeEcr.Dock = DockStyle.Fill;
            // The selected register stays highlighted while focus is in the hosted screen.
            TreeEcr.HideSelection = false;
            TreeEcr.AfterSelect += (s, e) => Controller.SelectNode(e.Node);
            TreeFavor = new TreeView();
            TreeFavor.Dock = DockStyle.Fill;
            TreeFavor.LabelEdit = true;
            // Only nodes tagged with a FormList open a screen. Other nodes, such as a root, ignore
            // the double click.
            TreeFavor.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag is FormList) ShowChildForm((FormList)e.Node.Tag); };
            // Root nodes (those without a parent) cannot be renamed; only favourites under them
            // can.
            TreeFavor.BeforeLabelEdit += (s, e) => e.CancelEdit = e.Node.Parent == null;
            // Label is null when the edit is cancelled. The old text is passed so that the
            // controller can find the favourite by its previous name.
            TreeFavor.AfterLabelEdit += (s, e) => { if (e.Label != null) Controller.RenameFavorite(e.Node.Text, e.Label); };
            // Favourites are identified by their displayed text. The Delete key is ignored on a
            // root node.
            TreeFavor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete && TreeFavor.SelectedNode != null && TreeFavor.SelectedNode.Parent != null) Controller.RemoveFavorite(TreeFavor.SelectedNode.Text); };
            ContextMenuStrip favorMenu = new ContextMenuStrip();
            favorMenu.Items.Add("Delete", null, (s, e) => { if (TreeFavor.SelectedNode != null && TreeFavor.SelectedNode.Parent != null) Controller.RemoveFavorite(TreeFavor.SelectedNode.Text); });
            TreeFavor.ContextMenuStrip = favorMenu;
            // Any mouse click first makes the clicked node the selected one, so the context menu's
            // Delete acts on the node under the pointer.
            TreeFavor.NodeMouseClick += (s, e) => TreeFavor.SelectedNode = e.Node;
            trees.Panel1.Controls.Add(TreeEcr);
            trees.Panel2.Controls.Add(TreeFavor);
            split.Panel1.Controls.Add(trees);
            pnlChild = new Panel();
            pnlChild.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(pnlChild);
            Controls.Add(split);
            // These are set after the containers are added to the form and docked, so the
            // distances apply to their docked sizes.
            split.SplitterDistance = 220;
            trees.SplitterDistance = 300;
            // The strip is added after the Fill-docked split, so WinForms docks the strip at the
            // top first and the split fills only the space below it.
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            Move += (s, e) => KeepBounds();
            Resize += (s, e) => KeepBounds();
            // This runs once here so the static bounds hold values before the first Move or
            // Resize.
            KeepBounds();

            RenameMenuStrip();
            Controller.UpdateEcrTreeview();
            Controller.UpdateFavorTreeview();
            // The Disposed handler detaches serverC's two handlers from the shared AcceptServer
            // events, so that object stops calling into a disposed window.
            serverC = new ServerC(this);
            Disposed += (s, e) =>
            {
                Common.AcceptServer.getObject().ConnectedEcr -= serverC.notify;
                Common.AcceptServer.getObject().DisConnectedEcr -= serverC.DisconnNotify;
            };
            ShowChildForm(FormList.Home);
            // Client start is deferred until the window has first been displayed.
            Shown += (s, e) => Controller.StartClientEcr();
        }

        private void KeepBounds()
        {
            CurrentLocationX = Location.X;
            CurrentLocationY = Location.Y;
            CurrentWidth = Width;
            CurrentHeight = Height;
        }

        /// <summary>Shows the given screen in the main window and makes it the current view.</summary>
        public void ShowChildForm(FormList _form)
        {
            // When CreateView returns null nothing changes: the old screen stays and CurrentView
            // keeps its value.
            Form form = Controller.CreateView(_form);
            if (form == null)
                return;
            CurrentView = _form;
            // The old screen is removed and disposed before the new one is added, so the panel
            // never holds two screens.
            if (childForm != null)
            {
                pnlChild.Controls.Remove(childForm);
                childForm.Dispose();
            }
            childForm = form;
            // A form must stop being top-level before it can be added to another control's
            // Controls; otherwise WinForms throws.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            pnlChild.Controls.Add(form);
            form.Show();
        }

        /// <summary>Builds the current screen again, e.g. after the language or a register changed.</summary>
        public void ShowCurrentView()
        {
            // CreateView builds a new instance, and ShowChildForm disposes the old one.
            ShowChildForm(CurrentView);
        }

        /// <summary>
        /// This reads the DescList texts as they are now, so it must be called again after
        /// ThemeInfo.SetLanguage to relabel the menu.
        /// </summary>
        public void RenameMenuStrip()
        {
            mnuFile.Text = DescList.REGISTER;
            mnuAddStore.Text = DescList.ADD + " " + DescList.STORE;
            mnuAddRegister.Text = DescList.ADD + " " + DescList.REGISTER;
            mnuExit.Text = DescList.EXIT;
            mnuHome.Text = DescList.HOME;
            mnuProgram.Text = DescList.PROGRAM_LIST;
            mnuReport.Text = DescList.REPORT;
            mnuSetting.Text = DescList.SETTING;
        }

        #region messages
        public static DialogResult ShowMsgBox(string _msg)
        {
            return MessageBoxShow(_msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowMsgBox(string _msg, string _caption, MessageBoxButtons _buttons, MessageBoxIcon _icon)
        {
            return MessageBoxShow(_msg, _caption, _buttons, _icon);
        }

        public static void ShowWarningMsg(string _msg)
        {
            MessageBoxShow(_msg, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowErrorMsg(string _msg)
        {
            MessageBoxShow(_msg, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowQuestionMsg(string _msg)
        {
            return MessageBoxShow(_msg, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// At most one notice exists at a time; this is null while none is shown.
        /// </summary>
        private static Form plzWait;

        /// <summary>Shows the "please wait" notice while a transfer runs.</summary>
        public static void ShowPlzWait()
        {
            // No second notice is created while one is open, and none is created when the
            // application has no open form.
            if (plzWait != null || Application.OpenForms.Count == 0)
                return;
            plzWait = new Form();
            plzWait.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            plzWait.StartPosition = FormStartPosition.Manual;
            plzWait.Size = new Size(240, 80);
            // The notice is centred on the main window's stored bounds. For example, a window at
            // (100,50) sized 1024x700 gives (100+512-120, 50+350-40) = (492,360).
            plzWait.Location = new Point(CurrentLocationX + CurrentWidth / 2 - 120, CurrentLocationY + CurrentHeight / 2 - 40);
            plzWait.Controls.Add(new Label { Text = "Please wait ...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            plzWait.Show();
            // Refresh paints the label now instead of waiting for a later message-loop pass.
            plzWait.Refresh();
        }

        public static void ClosePlzWait()
        {
            if (plzWait != null)
            {
                plzWait.Close();
                // Clearing the field lets the next ShowPlzWait create a new notice.
                plzWait = null;
            }
        }

        /// <summary>Closes the notice and tells the outcome.</summary>
        public static void ClosePlzWait(string _msg, MessageBoxIcon _icon)
        {
            // The notice is closed before the message box, which blocks until it is dismissed.
            ClosePlzWait();
            MessageBoxShow(_msg, "", MessageBoxButtons.OK, _icon);
        }
        #endregion messages
    }
}
