/*
 * Dialog that adds a register to a chosen store. The store list from EcrInfo.GetAllStore fills the
 * combo box in row order, so the selected index later picks the store's ID from that same table.
 * When a connected register is given, its MAC address, model and printer fill the fields and lock
 * them. Its keyboard, version, checksum and protocol version are also copied into the record. Save
 * checks for a store and a name, builds the record with GetEcrInfo, inserts it, and asks the main
 * form to refresh its register tree.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Setting
{
    /// <summary>
    /// Creates a register in a store: from a register that connected and is not yet known (its
    /// details come from the register), or by hand (no register given).
    /// </summary>
    public class QuickSettingV : Form
    {
        private readonly MainFormV mainFormV;
        private readonly EcrInfoWithMAC ecr;
        public ComboBox cmbStore = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public TextBox txtName = new TextBox();
        public ComboBox cmbCommType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public TextBox txtMacAddr = new TextBox();
        public TextBox txtModel = new TextBox();
        public ComboBox cmbPrinter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public TextBox txtCommPort = new TextBox();
        public TextBox txtBaudRate = new TextBox();
        private DataTable stores;

        public QuickSettingV(MainFormV _mainFormV, EcrInfoWithMAC _ecr, int x, int y)
        {
            mainFormV = _mainFormV;
            ecr = _ecr;
            Text = DescList.ADD + " " + DescList.REGISTER;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(340, 290);
            // Width and Height include the border around the client size set above, so the dialog
            // is centred on (x, y).
            Location = new Point(x - Width / 2, y - Height / 2);

            stores = EcrInfo.GetAllStore();
            foreach (DataRow dr in stores.Rows) cmbStore.Items.Add(dr["DESC"].ToString());
            if (cmbStore.Items.Count > 0) cmbStore.SelectedIndex = 0;
            cmbCommType.Items.AddRange(new object[] { "ETHERNET", "SERIAL" });
            cmbCommType.SelectedIndex = 0;
            // The printer: its paper width and stations (1ST: receipt only, 2ST: receipt and journal).
            cmbPrinter.Items.AddRange(new object[] { "3INCH,1ST", "3INCH,2ST", "2INCH,1ST", "2INCH,2ST" });
            if (ecr != null)
            {
                txtMacAddr.Text = ecr.Info.MacAddr;
                txtModel.Text = ecr.Info.Model;
                // The register's own printer goes first so the selection below picks it, and the
                // disabled fields keep the values the register reported.
                cmbPrinter.Items.Insert(0, ecr.Info.Printer);
                txtMacAddr.Enabled = txtModel.Enabled = cmbCommType.Enabled = cmbPrinter.Enabled = false;
            }
            // Without a register this selects "3INCH,1ST"; with one it selects the register's
            // printer.
            cmbPrinter.SelectedIndex = 0;

            int row = 0;
            AddRow(ref row, DescList.STORE, cmbStore);
            AddRow(ref row, DescList.REGISTER_NAME, txtName);
            AddRow(ref row, "COMM", cmbCommType);
            AddRow(ref row, "MAC", txtMacAddr);
            AddRow(ref row, "MODEL", txtModel);
            AddRow(ref row, "PRINTER", cmbPrinter);
            AddRow(ref row, DescList.PORT, txtCommPort);
            AddRow(ref row, DescList.BAUDRATE, txtBaudRate);
            Button ok = new Button { Text = DescList.SAVE, Location = new Point(250, 255) };
            ok.Click += btnSave_Click;
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>
        /// Lays out one labelled field per row, 30 pixels apart, and advances the row counter. Row
        /// 2 puts the label at y 72 and the field at y 70, so the label sits 2 pixels lower.
        /// </summary>
        private void AddRow(ref int row, string label, Control ctrl)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, 12 + row * 30), Width = 110 });
            ctrl.Location = new Point(125, 10 + row * 30);
            ctrl.Width = 200;
            Controls.Add(ctrl);
            row++;
        }

        /// <summary>Builds the register record from the dialog (and the register's own details).</summary>
        public EcrInfo GetEcrInfo()
        {
            EcrInfo info = new EcrInfo();
            // Valid because the combo box items were added in the order of stores.Rows. A
            // SelectedIndex of -1 is stopped by btnSave_Click before this runs.
            info.StoreId = Convert.ToInt32(stores.Rows[cmbStore.SelectedIndex]["ID"]);
            info.RegDesc = txtName.Text.Trim();
            info.CommType = cmbCommType.Text;
            info.MacAddr = txtMacAddr.Text.Trim();
            info.Model = txtModel.Text.Trim();
            info.CommPort = txtCommPort.Text.Trim();
            info.BaudRate = txtBaudRate.Text.Trim();
            info.Printer = cmbPrinter.Text;
            // A register entered by hand leaves these fields at their defaults.
            if (ecr != null)
            {
                info.Keyboard = ecr.Info.KeyBoard;
                info.Version = ecr.Info.Version;
                info.CheckSum = ecr.Info.CheckSum;
                info.ProtoVer = ecr.Info.ProtocolVersion;
            }
            return info;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cmbStore.SelectedIndex < 0 || txtName.Text.Trim() == "")
            {
                MainFormV.ShowWarningMsg(DescList.MSG_INPUT_NAME);
                return;
            }
            SetRegisterM.InsertData(GetEcrInfo());
            // The refresh runs on the main form's UI thread through Invoke.
            mainFormV.Invoke((MethodInvoker)(() => mainFormV.Controller.UpdateEcrTreeview()));
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
