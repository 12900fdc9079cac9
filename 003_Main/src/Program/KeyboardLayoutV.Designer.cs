namespace Main.Program
{
    partial class KeyboardLayoutV
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnKeyForeColor = new System.Windows.Forms.Button();
            this.btnRightBottom = new System.Windows.Forms.Button();
            this.btnCenterBottom = new System.Windows.Forms.Button();
            this.btnLeftBottom = new System.Windows.Forms.Button();
            this.btnRightCenter = new System.Windows.Forms.Button();
            this.btnCenter = new System.Windows.Forms.Button();
            this.btnLeftCenter = new System.Windows.Forms.Button();
            this.btnRightTop = new System.Windows.Forms.Button();
            this.btnCenterTop = new System.Windows.Forms.Button();
            this.btnLeftTop = new System.Windows.Forms.Button();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnKeyBackColor = new System.Windows.Forms.Button();
            this.dgvKbdLayout = new System.Windows.Forms.DataGridView();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.grpShiftType = new System.Windows.Forms.GroupBox();
            this.rdoShift = new System.Windows.Forms.RadioButton();
            this.rdoBase = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKbdLayout)).BeginInit();
            this.grpShiftType.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvKbdLayout);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.grpShiftType);
            this.splitContainer2.Panel2.Controls.Add(this.btnKeyForeColor);
            this.splitContainer2.Panel2.Controls.Add(this.btnRightBottom);
            this.splitContainer2.Panel2.Controls.Add(this.btnCenterBottom);
            this.splitContainer2.Panel2.Controls.Add(this.btnLeftBottom);
            this.splitContainer2.Panel2.Controls.Add(this.btnRightCenter);
            this.splitContainer2.Panel2.Controls.Add(this.btnCenter);
            this.splitContainer2.Panel2.Controls.Add(this.btnLeftCenter);
            this.splitContainer2.Panel2.Controls.Add(this.btnRightTop);
            this.splitContainer2.Panel2.Controls.Add(this.btnCenterTop);
            this.splitContainer2.Panel2.Controls.Add(this.btnLeftTop);
            this.splitContainer2.Panel2.Controls.Add(this.btnFont);
            this.splitContainer2.Panel2.Controls.Add(this.btnKeyBackColor);
            this.splitContainer2.Size = new System.Drawing.Size(800, 358);
            this.splitContainer2.SplitterDistance = 620;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(800, 400);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(800, 400);
            this.splitContainer1.SplitterDistance = 38;
            // 
            // btnKeyForeColor
            // 
            this.btnKeyForeColor.FlatAppearance.BorderSize = 0;
            this.btnKeyForeColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKeyForeColor.Location = new System.Drawing.Point(77, 163);
            this.btnKeyForeColor.Name = "btnKeyForeColor";
            this.btnKeyForeColor.Size = new System.Drawing.Size(32, 30);
            this.btnKeyForeColor.TabIndex = 31;
            this.btnKeyForeColor.UseVisualStyleBackColor = true;
            this.btnKeyForeColor.Click += new System.EventHandler(this.btnKeyForeColor_Click);
            // 
            // btnRightBottom
            // 
            this.btnRightBottom.FlatAppearance.BorderSize = 0;
            this.btnRightBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRightBottom.Location = new System.Drawing.Point(117, 117);
            this.btnRightBottom.Name = "btnRightBottom";
            this.btnRightBottom.Size = new System.Drawing.Size(30, 30);
            this.btnRightBottom.TabIndex = 30;
            this.btnRightBottom.UseVisualStyleBackColor = true;
            this.btnRightBottom.Click += new System.EventHandler(this.btnRightBottom_Click);
            // 
            // btnCenterBottom
            // 
            this.btnCenterBottom.FlatAppearance.BorderSize = 0;
            this.btnCenterBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCenterBottom.Location = new System.Drawing.Point(78, 117);
            this.btnCenterBottom.Name = "btnCenterBottom";
            this.btnCenterBottom.Size = new System.Drawing.Size(30, 30);
            this.btnCenterBottom.TabIndex = 29;
            this.btnCenterBottom.UseVisualStyleBackColor = true;
            this.btnCenterBottom.Click += new System.EventHandler(this.btnCenterBottom_Click);
            // 
            // btnLeftBottom
            // 
            this.btnLeftBottom.FlatAppearance.BorderSize = 0;
            this.btnLeftBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeftBottom.Location = new System.Drawing.Point(39, 117);
            this.btnLeftBottom.Name = "btnLeftBottom";
            this.btnLeftBottom.Size = new System.Drawing.Size(30, 30);
            this.btnLeftBottom.TabIndex = 28;
            this.btnLeftBottom.UseVisualStyleBackColor = true;
            this.btnLeftBottom.Click += new System.EventHandler(this.btnLeftBottom_Click);
            // 
            // btnRightCenter
            // 
            this.btnRightCenter.FlatAppearance.BorderSize = 0;
            this.btnRightCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRightCenter.Location = new System.Drawing.Point(117, 88);
            this.btnRightCenter.Name = "btnRightCenter";
            this.btnRightCenter.Size = new System.Drawing.Size(30, 30);
            this.btnRightCenter.TabIndex = 27;
            this.btnRightCenter.UseVisualStyleBackColor = true;
            this.btnRightCenter.Click += new System.EventHandler(this.btnRightCenter_Click);
            // 
            // btnCenter
            // 
            this.btnCenter.FlatAppearance.BorderSize = 0;
            this.btnCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCenter.Location = new System.Drawing.Point(78, 88);
            this.btnCenter.Name = "btnCenter";
            this.btnCenter.Size = new System.Drawing.Size(30, 30);
            this.btnCenter.TabIndex = 26;
            this.btnCenter.UseVisualStyleBackColor = true;
            this.btnCenter.Click += new System.EventHandler(this.btnCenter_Click);
            // 
            // btnLeftCenter
            // 
            this.btnLeftCenter.FlatAppearance.BorderSize = 0;
            this.btnLeftCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeftCenter.Location = new System.Drawing.Point(39, 88);
            this.btnLeftCenter.Name = "btnLeftCenter";
            this.btnLeftCenter.Size = new System.Drawing.Size(30, 30);
            this.btnLeftCenter.TabIndex = 25;
            this.btnLeftCenter.UseVisualStyleBackColor = true;
            this.btnLeftCenter.Click += new System.EventHandler(this.btnLeftCenter_Click);
            // 
            // btnRightTop
            // 
            this.btnRightTop.FlatAppearance.BorderSize = 0;
            this.btnRightTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRightTop.Location = new System.Drawing.Point(117, 59);
            this.btnRightTop.Name = "btnRightTop";
            this.btnRightTop.Size = new System.Drawing.Size(30, 30);
            this.btnRightTop.TabIndex = 24;
            this.btnRightTop.UseVisualStyleBackColor = true;
            this.btnRightTop.Click += new System.EventHandler(this.btnRightTop_Click);
            // 
            // btnCenterTop
            // 
            this.btnCenterTop.FlatAppearance.BorderSize = 0;
            this.btnCenterTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCenterTop.Location = new System.Drawing.Point(78, 59);
            this.btnCenterTop.Name = "btnCenterTop";
            this.btnCenterTop.Size = new System.Drawing.Size(30, 30);
            this.btnCenterTop.TabIndex = 23;
            this.btnCenterTop.UseVisualStyleBackColor = true;
            this.btnCenterTop.Click += new System.EventHandler(this.btnCenterTop_Click);
            // 
            // btnLeftTop
            // 
            this.btnLeftTop.FlatAppearance.BorderSize = 0;
            this.btnLeftTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeftTop.Location = new System.Drawing.Point(39, 59);
            this.btnLeftTop.Name = "btnLeftTop";
            this.btnLeftTop.Size = new System.Drawing.Size(30, 30);
            this.btnLeftTop.TabIndex = 22;
            this.btnLeftTop.UseVisualStyleBackColor = true;
            this.btnLeftTop.Click += new System.EventHandler(this.btnLeftTop_Click);
            // 
            // btnFont
            // 
            this.btnFont.FlatAppearance.BorderSize = 0;
            this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFont.Location = new System.Drawing.Point(39, 163);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(32, 30);
            this.btnFont.TabIndex = 21;
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnKeyBackColor
            // 
            this.btnKeyBackColor.FlatAppearance.BorderSize = 0;
            this.btnKeyBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKeyBackColor.Location = new System.Drawing.Point(115, 163);
            this.btnKeyBackColor.Name = "btnKeyBackColor";
            this.btnKeyBackColor.Size = new System.Drawing.Size(32, 30);
            this.btnKeyBackColor.TabIndex = 20;
            this.btnKeyBackColor.UseVisualStyleBackColor = true;
            this.btnKeyBackColor.Click += new System.EventHandler(this.btnKeyColor_Click);
            // 
            // dgvKbdLayout
            // 
            this.dgvKbdLayout.AllowUserToAddRows = false;
            this.dgvKbdLayout.AllowUserToDeleteRows = false;
            this.dgvKbdLayout.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvKbdLayout.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvKbdLayout.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKbdLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvKbdLayout.Location = new System.Drawing.Point(0, 0);
            this.dgvKbdLayout.Name = "dgvKbdLayout";
            this.dgvKbdLayout.ReadOnly = true;
            this.dgvKbdLayout.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvKbdLayout.RowTemplate.Height = 23;
            this.dgvKbdLayout.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvKbdLayout.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvKbdLayout.Size = new System.Drawing.Size(620, 358);
            this.dgvKbdLayout.TabIndex = 1;
            this.dgvKbdLayout.CellStyleContentChanged += new System.Windows.Forms.DataGridViewCellStyleContentChangedEventHandler(this.dgvKbdLayout_CellStyleContentChanged);
            this.dgvKbdLayout.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKbdLayout_CellValueChanged);
            // 
            // grpShiftType
            // 
            this.grpShiftType.Controls.Add(this.rdoShift);
            this.grpShiftType.Controls.Add(this.rdoBase);
            this.grpShiftType.Location = new System.Drawing.Point(3, 5);
            this.grpShiftType.Name = "grpShiftType";
            this.grpShiftType.Size = new System.Drawing.Size(179, 48);
            this.grpShiftType.TabIndex = 32;
            this.grpShiftType.TabStop = false;
            this.grpShiftType.Text = "groupBox1";
            // 
            // rdoShift
            // 
            this.rdoShift.AutoSize = true;
            this.rdoShift.Location = new System.Drawing.Point(98, 20);
            this.rdoShift.Name = "rdoShift";
            this.rdoShift.Size = new System.Drawing.Size(95, 19);
            this.rdoShift.TabIndex = 1;
            this.rdoShift.TabStop = true;
            this.rdoShift.Text = "radioButton1";
            this.rdoShift.UseVisualStyleBackColor = true;
            this.rdoShift.Click += new System.EventHandler(this.rdoShift_Click);
            // 
            // rdoBase
            // 
            this.rdoBase.AutoSize = true;
            this.rdoBase.Location = new System.Drawing.Point(7, 20);
            this.rdoBase.Name = "rdoBase";
            this.rdoBase.Size = new System.Drawing.Size(95, 19);
            this.rdoBase.TabIndex = 0;
            this.rdoBase.TabStop = true;
            this.rdoBase.Text = "radioButton1";
            this.rdoBase.UseVisualStyleBackColor = true;
            this.rdoBase.Click += new System.EventHandler(this.rdoBase_Click);
            // 
            // KeyboardLayoutV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "KeyboardLayoutV";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKbdLayout)).EndInit();
            this.grpShiftType.ResumeLayout(false);
            this.grpShiftType.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnKeyForeColor;
        private System.Windows.Forms.Button btnRightBottom;
        private System.Windows.Forms.Button btnCenterBottom;
        private System.Windows.Forms.Button btnLeftBottom;
        private System.Windows.Forms.Button btnRightCenter;
        private System.Windows.Forms.Button btnCenter;
        private System.Windows.Forms.Button btnLeftCenter;
        private System.Windows.Forms.Button btnRightTop;
        private System.Windows.Forms.Button btnCenterTop;
        private System.Windows.Forms.Button btnLeftTop;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Button btnKeyBackColor;
        public System.Windows.Forms.DataGridView dgvKbdLayout;
        private System.Drawing.Printing.PrintDocument printDocument1;
        public System.Windows.Forms.GroupBox grpShiftType;
        public System.Windows.Forms.RadioButton rdoShift;
        public System.Windows.Forms.RadioButton rdoBase;
    }
}
