namespace Main.Setting
{
    partial class OptSettingV
    {
        /// <summary>
        /// 디자이너에 필요한 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox cmbLanguage;
        public System.Windows.Forms.TextBox txtFont;
        public System.Windows.Forms.Label lblLanguage;
        public System.Windows.Forms.Label lblBackColor;
        public System.Windows.Forms.Label lblFont;
        public System.Windows.Forms.TextBox txtBackColor;
        public System.Windows.Forms.TextBox txtFontColor;
        public System.Windows.Forms.Label lblFontColor;
        private System.Windows.Forms.Button btnBackColor;
        private System.Windows.Forms.Button btnFontColor;
        private System.Windows.Forms.Button btnFont;
        public System.Windows.Forms.ComboBox cmbViewStyle;
        public System.Windows.Forms.Label lblViewStyle;
        public System.Windows.Forms.TextBox txtWebsite;
        public System.Windows.Forms.Label lblWebsite;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.txtFont = new System.Windows.Forms.TextBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.txtBackColor = new System.Windows.Forms.TextBox();
            this.txtFontColor = new System.Windows.Forms.TextBox();
            this.lblFontColor = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnFontColor = new System.Windows.Forms.Button();
            this.btnBackColor = new System.Windows.Forms.Button();
            this.cmbViewStyle = new System.Windows.Forms.ComboBox();
            this.lblViewStyle = new System.Windows.Forms.Label();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.txtWebsite = new System.Windows.Forms.TextBox();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtWebsite);
            this.splitContainer1.Panel2.Controls.Add(this.lblWebsite);
            this.splitContainer1.Panel2.Controls.Add(this.cmbViewStyle);
            this.splitContainer1.Panel2.Controls.Add(this.lblViewStyle);
            this.splitContainer1.Panel2.Controls.Add(this.btnBackColor);
            this.splitContainer1.Panel2.Controls.Add(this.btnFontColor);
            this.splitContainer1.Panel2.Controls.Add(this.btnFont);
            this.splitContainer1.Panel2.Controls.Add(this.txtFontColor);
            this.splitContainer1.Panel2.Controls.Add(this.lblFontColor);
            this.splitContainer1.Panel2.Controls.Add(this.txtBackColor);
            this.splitContainer1.Panel2.Controls.Add(this.cmbLanguage);
            this.splitContainer1.Panel2.Controls.Add(this.txtFont);
            this.splitContainer1.Panel2.Controls.Add(this.lblLanguage);
            this.splitContainer1.Panel2.Controls.Add(this.lblBackColor);
            this.splitContainer1.Panel2.Controls.Add(this.lblFont);
            this.splitContainer1.TabStop = false;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(135, 25);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(170, 23);
            this.cmbLanguage.TabIndex = 19;
            // 
            // txtFont
            // 
            this.txtFont.Location = new System.Drawing.Point(135, 168);
            this.txtFont.Name = "txtFont";
            this.txtFont.Size = new System.Drawing.Size(170, 21);
            this.txtFont.TabIndex = 21;
            this.txtFont.Visible = false;
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(19, 28);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(72, 15);
            this.lblLanguage.TabIndex = 16;
            this.lblLanguage.Text = "LANGUAGE";
            // 
            // lblBackColor
            // 
            this.lblBackColor.AutoSize = true;
            this.lblBackColor.Location = new System.Drawing.Point(19, 254);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(83, 15);
            this.lblBackColor.TabIndex = 17;
            this.lblBackColor.Text = "BACK COLOR";
            this.lblBackColor.Visible = false;
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(19, 171);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(39, 15);
            this.lblFont.TabIndex = 18;
            this.lblFont.Text = "FONT";
            this.lblFont.Visible = false;
            // 
            // txtBackColor
            // 
            this.txtBackColor.Location = new System.Drawing.Point(135, 248);
            this.txtBackColor.Name = "txtBackColor";
            this.txtBackColor.Size = new System.Drawing.Size(170, 21);
            this.txtBackColor.TabIndex = 24;
            this.txtBackColor.Visible = false;
            // 
            // txtFontColor
            // 
            this.txtFontColor.Location = new System.Drawing.Point(135, 209);
            this.txtFontColor.Name = "txtFontColor";
            this.txtFontColor.Size = new System.Drawing.Size(170, 21);
            this.txtFontColor.TabIndex = 27;
            this.txtFontColor.Visible = false;
            // 
            // lblFontColor
            // 
            this.lblFontColor.AutoSize = true;
            this.lblFontColor.Location = new System.Drawing.Point(19, 215);
            this.lblFontColor.Name = "lblFontColor";
            this.lblFontColor.Size = new System.Drawing.Size(84, 15);
            this.lblFontColor.TabIndex = 25;
            this.lblFontColor.Text = "FONT COLOR";
            this.lblFontColor.Visible = false;
            // 
            // btnFont
            // 
            this.btnFont.FlatAppearance.BorderSize = 0;
            this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFont.Location = new System.Drawing.Point(311, 162);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(30, 30);
            this.btnFont.TabIndex = 28;
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Visible = false;
            // 
            // btnFontColor
            // 
            this.btnFontColor.FlatAppearance.BorderSize = 0;
            this.btnFontColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFontColor.Location = new System.Drawing.Point(311, 204);
            this.btnFontColor.Name = "btnFontColor";
            this.btnFontColor.Size = new System.Drawing.Size(30, 30);
            this.btnFontColor.TabIndex = 29;
            this.btnFontColor.UseVisualStyleBackColor = true;
            this.btnFontColor.Visible = false;
            // 
            // btnBackColor
            // 
            this.btnBackColor.FlatAppearance.BorderSize = 0;
            this.btnBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackColor.Location = new System.Drawing.Point(311, 244);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(30, 30);
            this.btnBackColor.TabIndex = 30;
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Visible = false;
            // 
            // cmbViewStyle
            // 
            this.cmbViewStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbViewStyle.FormattingEnabled = true;
            this.cmbViewStyle.Location = new System.Drawing.Point(135, 129);
            this.cmbViewStyle.Name = "cmbViewStyle";
            this.cmbViewStyle.Size = new System.Drawing.Size(170, 23);
            this.cmbViewStyle.TabIndex = 32;
            this.cmbViewStyle.Visible = false;
            // 
            // lblViewStyle
            // 
            this.lblViewStyle.AutoSize = true;
            this.lblViewStyle.Location = new System.Drawing.Point(19, 132);
            this.lblViewStyle.Name = "lblViewStyle";
            this.lblViewStyle.Size = new System.Drawing.Size(76, 15);
            this.lblViewStyle.TabIndex = 31;
            this.lblViewStyle.Text = "VIEW STYLE";
            this.lblViewStyle.Visible = false;
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(19, 69);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(60, 15);
            this.lblWebsite.TabIndex = 33;
            this.lblWebsite.Text = "WEBSITE";
            // 
            // txtWebsite
            // 
            this.txtWebsite.Location = new System.Drawing.Point(135, 63);
            this.txtWebsite.Name = "txtWebsite";
            this.txtWebsite.Size = new System.Drawing.Size(343, 21);
            this.txtWebsite.TabIndex = 34;
            // 
            // OptSettingV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "OptSettingV";
            this.Text = "Form1";
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
