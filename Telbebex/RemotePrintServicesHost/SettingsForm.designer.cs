namespace Telbebex.RemotePrintServicesHost
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnTestDeviceManager = new System.Windows.Forms.Button();
            this.chbAutoStart = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbHttps = new System.Windows.Forms.TextBox();
            this.tbHttp = new System.Windows.Forms.TextBox();
            this.lblHttp = new System.Windows.Forms.Label();
            this.lblHttps = new System.Windows.Forms.Label();
            this.lblServiceAddress = new System.Windows.Forms.Label();
            this.cbHostIP = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pgSettings = new Telbebex.PrintServiceHost.Helpers.TabPropertyGrid();
            this.pnlButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlButtons.Controls.Add(this.btnTestDeviceManager);
            this.pnlButtons.Controls.Add(this.chbAutoStart);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnSaveSettings);
            this.pnlButtons.Location = new System.Drawing.Point(0, 448);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(439, 32);
            this.pnlButtons.TabIndex = 99;
            // 
            // btnTestDeviceManager
            // 
            this.btnTestDeviceManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTestDeviceManager.Location = new System.Drawing.Point(6, 3);
            this.btnTestDeviceManager.Name = "btnTestDeviceManager";
            this.btnTestDeviceManager.Size = new System.Drawing.Size(80, 25);
            this.btnTestDeviceManager.TabIndex = 4;
            this.btnTestDeviceManager.Text = "Test";
            this.toolTip1.SetToolTip(this.btnTestDeviceManager, "CTRL+T");
            this.btnTestDeviceManager.UseVisualStyleBackColor = true;
            this.btnTestDeviceManager.Click += new System.EventHandler(this.btnTestDeviceManager_Click);
            // 
            // chbAutoStart
            // 
            this.chbAutoStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbAutoStart.AutoSize = true;
            this.chbAutoStart.Location = new System.Drawing.Point(92, 8);
            this.chbAutoStart.Name = "chbAutoStart";
            this.chbAutoStart.Size = new System.Drawing.Size(135, 17);
            this.chbAutoStart.TabIndex = 5;
            this.chbAutoStart.Text = "Стартирай с Windows";
            this.chbAutoStart.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(359, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.btnCancel, "ESC");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveSettings.Location = new System.Drawing.Point(280, 3);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(77, 25);
            this.btnSaveSettings.TabIndex = 6;
            this.btnSaveSettings.Text = "Save";
            this.toolTip1.SetToolTip(this.btnSaveSettings, "ENTER");
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.tbHttps);
            this.panel1.Controls.Add(this.tbHttp);
            this.panel1.Controls.Add(this.lblHttp);
            this.panel1.Controls.Add(this.lblHttps);
            this.panel1.Controls.Add(this.lblServiceAddress);
            this.panel1.Controls.Add(this.cbHostIP);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 42);
            this.panel1.TabIndex = 103;
            // 
            // tbHttps
            // 
            this.tbHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbHttps.Location = new System.Drawing.Point(366, 9);
            this.tbHttps.Name = "tbHttps";
            this.tbHttps.Size = new System.Drawing.Size(70, 21);
            this.tbHttps.TabIndex = 2;
            // 
            // tbHttp
            // 
            this.tbHttp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbHttp.Location = new System.Drawing.Point(233, 9);
            this.tbHttp.Name = "tbHttp";
            this.tbHttp.Size = new System.Drawing.Size(70, 21);
            this.tbHttp.TabIndex = 1;
            // 
            // lblHttp
            // 
            this.lblHttp.AutoSize = true;
            this.lblHttp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHttp.Location = new System.Drawing.Point(196, 12);
            this.lblHttp.Name = "lblHttp";
            this.lblHttp.Size = new System.Drawing.Size(31, 15);
            this.lblHttp.TabIndex = 108;
            this.lblHttp.Text = "http";
            this.lblHttp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblHttps
            // 
            this.lblHttps.AutoSize = true;
            this.lblHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHttps.Location = new System.Drawing.Point(322, 12);
            this.lblHttps.Name = "lblHttps";
            this.lblHttps.Size = new System.Drawing.Size(38, 15);
            this.lblHttps.TabIndex = 106;
            this.lblHttps.Text = "https";
            this.lblHttps.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblServiceAddress
            // 
            this.lblServiceAddress.AutoSize = true;
            this.lblServiceAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblServiceAddress.Location = new System.Drawing.Point(6, 12);
            this.lblServiceAddress.Name = "lblServiceAddress";
            this.lblServiceAddress.Size = new System.Drawing.Size(22, 16);
            this.lblServiceAddress.TabIndex = 105;
            this.lblServiceAddress.Text = "IP";
            // 
            // cbHostIP
            // 
            this.cbHostIP.DisplayMember = "Name";
            this.cbHostIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHostIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbHostIP.FormattingEnabled = true;
            this.cbHostIP.Location = new System.Drawing.Point(34, 9);
            this.cbHostIP.Name = "cbHostIP";
            this.cbHostIP.Size = new System.Drawing.Size(146, 23);
            this.cbHostIP.TabIndex = 0;
            this.cbHostIP.ValueMember = "ID";
            // 
            // pgSettings
            // 
            this.pgSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.pgSettings.HelpVisible = false;
            this.pgSettings.Location = new System.Drawing.Point(0, 38);
            this.pgSettings.Name = "pgSettings";
            this.pgSettings.Size = new System.Drawing.Size(439, 409);
            this.pgSettings.TabIndex = 3;
            this.pgSettings.ToolbarVisible = false;
            this.pgSettings.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgSettings_PropertyValueChanged);
            this.pgSettings.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.pgSettings_SelectedGridItemChanged);
            this.pgSettings.SelectedObjectsChanged += new System.EventHandler(this.pgSettings_SelectedObjectsChanged);
            this.pgSettings.Click += new System.EventHandler(this.pgSettings_Click);
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnSaveSettings;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(439, 480);
            this.Controls.Add(this.pgSettings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.Panel pnlButtons;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnSaveSettings;
        internal System.Windows.Forms.Button btnTestDeviceManager;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Label lblServiceAddress;
        internal System.Windows.Forms.ComboBox cbHostIP;
        internal System.Windows.Forms.Label lblHttps;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chbAutoStart;
        private System.Windows.Forms.PropertyGrid pgSettings;
        internal System.Windows.Forms.Label lblHttp;
        internal System.Windows.Forms.TextBox tbHttp;
        internal System.Windows.Forms.TextBox tbHttps;
    }
}
