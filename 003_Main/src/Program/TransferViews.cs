/*
 * These four screens each pair a view with its controller and share the standard tool bar from
 * EditViews.AddButtons, with no leave action, then add their own transfer buttons after it. Every
 * transfer button first ends any cell edit so that ticks still being edited reach the controller.
 * The upload and download screens collect controller messages in commResult under a lock. PgmIoV
 * and ExcelV create their grids and inputs in code, theme them, and load their lists when the form
 * loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using BtnList = Common.Define.ConstDefine.BtnList;

namespace Main.Program
{
    /// <summary>Program upload: the tables on the left, the store's registers on the right; Up reads the ticked tables from the ticked registers.</summary>
    public class PgmUpV : BaseEditForm
    {
        public MainFormV mainFormV;
        public string commResult = string.Empty;
        public PgmUpC Controller;
        /// <summary>
        /// This object serializes appends to commResult, whichever thread raises CommResult.
        /// </summary>
        private readonly object lockThis = new object();

        public PgmUpV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new PgmUpC(this, mainFormV.selectedEcr);
            // Each message is followed by CRLF, so messages "A" and "B" give "A\r\nB\r\nB" minus
            // the last B, that is "A\r\nB\r\n".
            Controller.CommResult += s => { lock (lockThis) commResult += s + "\r\n"; };
            // The list must be editable so the user can tick its rows.
            dgvList.ReadOnly = false;
            EditViews.AddButtons(this, mainFormV, () => { }, null, null);
            // With save and up/down null, AddButtons fills slots 0 to 3 (Home, Back, Favorite,
            // Help), which makes 4 the first free slot.
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 4, 0, BtnList.Up, (s, e) => { dgvList.EndEdit(); dgvOption.EndEdit(); Controller.CommPgmUpDown(ConstDefine.CommDirection.UP); });
            // SetDefaultRegister runs only after the register list has been filled.
            Load += (s, e) => { Controller.UpdateUpProgramList(); Controller.UpdateRegisterList(); Controller.SetDefaultRegister(); };
        }
    }

    /// <summary>Program download: the tables on the left, the store's registers on the right; Down sends the ticked tables to the ticked registers.</summary>
    public class PgmDownV : BaseEditForm
    {
        public MainFormV mainFormV;
        public string commResult = string.Empty;
        public PgmDownC Controller;
        private readonly object lockThis = new object();

        public PgmDownV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new PgmDownC(this, mainFormV.selectedEcr);
            Controller.CommResult += s => { lock (lockThis) commResult += s + "\r\n"; };
            dgvList.ReadOnly = false;
            EditViews.AddButtons(this, mainFormV, () => { }, null, null);
            // This mirrors the upload screen, with Down in slot 4 and the DOWN direction.
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 4, 0, BtnList.Down, (s, e) => { dgvList.EndEdit(); dgvOption.EndEdit(); Controller.CommPgmUpDown(ConstDefine.CommDirection.DOWN); });
            Load += (s, e) => { Controller.UpdateDownProgramList(); Controller.UpdateRegisterList(); Controller.SetDefaultRegister(); };
        }
    }

    /// <summary>.pgm files: tick tables, pick the folder (txtPath); Down exports them there, Up imports them from there.</summary>
    public class PgmIoV : BaseSplitPanelForm
    {
        public MainFormV mainFormV;
        public DataGridView dgvList = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
        public TextBox txtPath = new TextBox { Location = new Point(10, 10), Width = 400 };
        internal PgmIoC Controller;

        public PgmIoV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new PgmIoC(this, mainFormV.selectedEcr);
            splitContainer2.Panel1.Controls.Add(dgvList);
            Button browse = new Button { Text = "...", Location = new Point(415, 9), Width = 30 };
            browse.Click += (s, e) =>
            {
                // The dialog opens at the current path, changes txtPath only on OK, and is
                // disposed afterwards.
                using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = txtPath.Text })
                    if (dlg.ShowDialog() == DialogResult.OK) txtPath.Text = dlg.SelectedPath;
            };
            splitContainer2.Panel2.Controls.Add(txtPath);
            splitContainer2.Panel2.Controls.Add(browse);
            ThemeInfo.SetThemeAllControls(pnlMain);
            EditViews.AddButtons(this, mainFormV, () => { }, null, null);
            // Up imports from the folder in txtPath and Down exports to it, in slots 4 and 5 after
            // the shared buttons.
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 4, 0, BtnList.Up, (s, e) => { dgvList.EndEdit(); Controller.ImportPgmFile(); });
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 5, 0, BtnList.Down, (s, e) => { dgvList.EndEdit(); Controller.ExportPgmFile(); });
            // The default folder is built from the store and register descriptions before the form
            // loads, so the user can change it before any transfer.
            txtPath.Text = PgmIoC.GetDefaultDirectoryPath(mainFormV.selectedEcr.StoreDesc, mainFormV.selectedEcr.RegDesc, "PGM");
            Load += (s, e) => Controller.UpdateProgramList();
        }
    }

    /// <summary>The PLU, clerk or group table as a sheet: Save stores it, Excel exports it as CSV, Up imports the CSV back.</summary>
    public class ExcelV : BaseSplitPanelForm
    {
        /// <summary>
        /// The order here must match cmbType's items, because Type casts SelectedIndex to this enum
        /// and GetNames lists the names by value.
        /// </summary>
        public enum DataType { PLU, CLERK, GROUP }

        public MainFormV mainFormV;
        public DataGridView dgvTable = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
        public ComboBox cmbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 150 };
        internal ExcelC Controller;

        public ExcelV(MainFormV _mainFormV)
        {
            mainFormV = _mainFormV;
            Controller = new ExcelC(this, mainFormV.selectedEcr);
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(cmbType);
            splitContainer2.Panel2.Controls.Add(dgvTable);
            ThemeInfo.SetThemeAllControls(pnlMain);
            // Passing a save action adds Save at slot 2, which moves Favorite and Help to 3 and 4,
            // so Excel goes in slot 5 and Up in slot 6.
            EditViews.AddButtons(this, mainFormV, () => { }, () => { dgvTable.EndEdit(); Controller.SaveData(Type); }, null);
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 5, 0, BtnList.Excel, (s, e) => Controller.ExportCsv(Type));
            AppLib_UI.CreateButtons(splitContainer1.Panel1, 6, 0, BtnList.Up, (s, e) => Controller.ImportExcel(Type));
            cmbType.Items.AddRange(Enum.GetNames(typeof(DataType)));
            cmbType.SelectedIndexChanged += (s, e) => Controller.LoadTable(Type);
            // Setting index 0 raises SelectedIndexChanged, which loads the PLU table when the form
            // opens.
            Load += (s, e) => cmbType.SelectedIndex = 0;
        }

        /// <summary>
        /// Math.Max maps -1 (no selection) to 0, so with nothing selected Type is PLU.
        /// </summary>
        public DataType Type { get { return (DataType)Math.Max(0, cmbType.SelectedIndex); } }
    }
}
