using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using Common.Logger;
using Main.Resources.Language;
using Main.MainForm;

namespace Main.BaseForm
{
    public class BaseEditForm : BaseSplitPanelForm
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.DataGridView dgvList;
        public System.Windows.Forms.DataGridView dgvOption;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseEditForm()
        {
            InitializeComponent();

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetThemeDataGridView(dgvOption);
            ThemeInfo.SetDataGridViewStyle(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvOption);

            //コントロールのプロパティ調整
            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;

            dgvOption.AllowUserToAddRows = false;
            dgvOption.AllowUserToDeleteRows = false;
            dgvOption.RowHeadersVisible = false;
            dgvOption.AllowUserToResizeColumns = false;
            dgvOption.AllowUserToResizeRows = false;
            dgvOption.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvOption.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvOption.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgvOption.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            dgvList        = new DataGridView();
            dgvOption      = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dgvOption)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Panel1.Controls.Add(this.dgvList);
            this.splitContainer2.Panel2.Controls.Add(this.dgvOption);
            this.splitContainer2.Size = new System.Drawing.Size(800, 361);
            this.splitContainer2.SplitterDistance = 387;
            this.splitContainer2.TabStop = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(800, 400);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(800, 400);
            // 
            // dgvList
            // 
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.Size = new System.Drawing.Size(387, 361);
            this.dgvList.TabIndex = 0;
            // 
            // dgvOption
            // 
            this.dgvOption.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOption.Location = new System.Drawing.Point(0, 0);
            this.dgvOption.Name = "dgvOption";
            this.dgvOption.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dgvOption.RowTemplate.Height = 23;
            this.dgvOption.Size = new System.Drawing.Size(409, 361);
            this.dgvOption.TabIndex = 0;
            // 
            // BaseEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "BaseEditForm";
            this.Text = "BaseEditForm";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOption)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
