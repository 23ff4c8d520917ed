using Telbebex.PrintServiceHost.Properties;

namespace Telbebex.RemotePrintServicesHost
{
    partial class MainForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ntfIconProgram = new System.Windows.Forms.NotifyIcon(this.components);
            this.mnuContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tbState = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.tbAddressHttps = new System.Windows.Forms.TextBox();
            this.btnSettings = new System.Windows.Forms.Button();
            this.tbAddressHttp = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlZreport = new System.Windows.Forms.Panel();
            this.btnXReport = new System.Windows.Forms.Button();
            this.btnZReport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.cbPrintType = new System.Windows.Forms.ComboBox();
            this.tbPeriodEnd = new System.Windows.Forms.TextBox();
            this.tbPeriodStart = new System.Windows.Forms.TextBox();
            this.lblDash = new System.Windows.Forms.Label();
            this.pnlPay = new System.Windows.Forms.Panel();
            this.tbSum = new System.Windows.Forms.TextBox();
            this.btnPayIn = new System.Windows.Forms.Button();
            this.btnPayOut = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mnuContextMenu.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlZreport.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlPay.SuspendLayout();
            this.SuspendLayout();
            // 
            // ntfIconProgram
            // 
            this.ntfIconProgram.Icon = ((System.Drawing.Icon)(resources.GetObject("ntfIconProgram.Icon")));
            this.ntfIconProgram.Text = "notifyIcon1";
            this.ntfIconProgram.Visible = true;
            this.ntfIconProgram.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ntfIconProgram_MouseDoubleClick);
            // 
            // mnuContextMenu
            // 
            this.mnuContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReports,
            this.toolStripSeparator2,
            this.mnuSettings,
            this.mnuTest,
            this.toolStripSeparator1,
            this.mnuAbout,
            this.mnuExit});
            this.mnuContextMenu.Name = "mnuContextMenu";
            this.mnuContextMenu.Size = new System.Drawing.Size(156, 148);
            // 
            // mnuReports
            // 
            this.mnuReports.Image = ((System.Drawing.Image)(resources.GetObject("mnuReports.Image")));
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.Size = new System.Drawing.Size(155, 22);
            this.mnuReports.Text = "Статус";
            this.mnuReports.Click += new System.EventHandler(mnuStatus_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(152, 6);
            // 
            // mnuSettings
            // 
            this.mnuSettings.Image = ((System.Drawing.Image)(resources.GetObject("mnuSettings.Image")));
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(155, 22);
            this.mnuSettings.Text = "Настройки";
            this.mnuSettings.Click += new System.EventHandler(mnuSettings_Click);
            // 
            // mnuTest
            // 
            this.mnuTest.Image = Telbebex.PrintServiceHost.Properties.Resources.testConnection;
            this.mnuTest.Name = "mnuTest";
            this.mnuTest.Size = new System.Drawing.Size(155, 22);
            this.mnuTest.Text = "Тест за връзка";
            this.mnuTest.Click += new System.EventHandler(mnuTest_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuAbout.Image")));
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(155, 22);
            this.mnuAbout.Text = "За програмата";
            this.mnuAbout.Click += new System.EventHandler(mnuAbout_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuExit.Image")));
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(155, 22);
            this.mnuExit.Text = "Изход";
            this.mnuExit.Click += new System.EventHandler(mnuExit_Click);
            // 
            // tbState
            // 
            this.tbState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.tbState.BackColor = System.Drawing.Color.White;
            this.tbState.Font = new System.Drawing.Font("Courier New", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbState.Location = new System.Drawing.Point(4, 86);
            this.tbState.Multiline = true;
            this.tbState.Name = "tbState";
            this.tbState.ReadOnly = true;
            this.tbState.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbState.Size = new System.Drawing.Size(432, 338);
            this.tbState.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlButtons.Controls.Add(this.tbAddressHttps);
            this.pnlButtons.Controls.Add(this.btnSettings);
            this.pnlButtons.Controls.Add(this.tbAddressHttp);
            this.pnlButtons.Controls.Add(this.btnClear);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Location = new System.Drawing.Point(0, 427);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(441, 52);
            this.pnlButtons.TabIndex = 104;
            // 
            // tbAddressHttps
            // 
            this.tbAddressHttps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAddressHttps.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbAddressHttps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddressHttps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbAddressHttps.Location = new System.Drawing.Point(3, 34);
            this.tbAddressHttps.Name = "tbAddressHttps";
            this.tbAddressHttps.ReadOnly = true;
            this.tbAddressHttps.Size = new System.Drawing.Size(245, 15);
            this.tbAddressHttps.TabIndex = 7;
            this.tbAddressHttps.TabStop = false;
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.Location = new System.Drawing.Point(296, 12);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(47, 39);
            this.btnSettings.TabIndex = 6;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // tbAddressHttp
            // 
            this.tbAddressHttp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAddressHttp.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbAddressHttp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAddressHttp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbAddressHttp.Location = new System.Drawing.Point(4, 13);
            this.tbAddressHttp.Name = "tbAddressHttp";
            this.tbAddressHttp.ReadOnly = true;
            this.tbAddressHttp.Size = new System.Drawing.Size(245, 15);
            this.tbAddressHttp.TabIndex = 5;
            this.tbAddressHttp.TabStop = false;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(343, 12);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(47, 39);
            this.btnClear.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnClear, "CTRL+F");
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.Location = new System.Drawing.Point(390, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(47, 39);
            this.btnOK.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnOK, "ESC");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlZreport
            // 
            this.pnlZreport.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnlZreport.Controls.Add(this.btnXReport);
            this.pnlZreport.Controls.Add(this.btnZReport);
            this.pnlZreport.Location = new System.Drawing.Point(0, 0);
            this.pnlZreport.Name = "pnlZreport";
            this.pnlZreport.Size = new System.Drawing.Size(140, 51);
            this.pnlZreport.TabIndex = 105;
            // 
            // btnXReport
            // 
            this.btnXReport.Location = new System.Drawing.Point(67, 3);
            this.btnXReport.Name = "btnXReport";
            this.btnXReport.Size = new System.Drawing.Size(69, 45);
            this.btnXReport.TabIndex = 4;
            this.btnXReport.Text = "X Report";
            this.toolTip1.SetToolTip(this.btnXReport, "CTRL+X");
            this.btnXReport.UseVisualStyleBackColor = true;
            this.btnXReport.Click += new System.EventHandler(this.btnXReport_Click);
            // 
            // btnZReport
            // 
            this.btnZReport.Location = new System.Drawing.Point(3, 3);
            this.btnZReport.Name = "btnZReport";
            this.btnZReport.Size = new System.Drawing.Size(64, 45);
            this.btnZReport.TabIndex = 3;
            this.btnZReport.Text = "Z Report \r";
            this.toolTip1.SetToolTip(this.btnZReport, "CTRL+Z");
            this.btnZReport.UseVisualStyleBackColor = true;
            this.btnZReport.Click += new System.EventHandler(this.btnZReport_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Khaki;
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.cbPrintType);
            this.panel1.Controls.Add(this.tbPeriodEnd);
            this.panel1.Controls.Add(this.tbPeriodStart);
            this.panel1.Controls.Add(this.lblDash);
            this.panel1.Location = new System.Drawing.Point(140, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(315, 51);
            this.panel1.TabIndex = 106;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(232, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(64, 45);
            this.btnPrint.TabIndex = 8;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // cbPrintType
            // 
            this.cbPrintType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintType.FormattingEnabled = true;
            this.cbPrintType.Location = new System.Drawing.Point(6, 4);
            this.cbPrintType.Name = "cbPrintType";
            this.cbPrintType.Size = new System.Drawing.Size(224, 21);
            this.cbPrintType.TabIndex = 5;
            // 
            // tbPeriodEnd
            // 
            this.tbPeriodEnd.Location = new System.Drawing.Point(122, 26);
            this.tbPeriodEnd.Name = "tbPeriodEnd";
            this.tbPeriodEnd.Size = new System.Drawing.Size(108, 20);
            this.tbPeriodEnd.TabIndex = 7;
            this.tbPeriodEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPeriodStart
            // 
            this.tbPeriodStart.Location = new System.Drawing.Point(6, 26);
            this.tbPeriodStart.Name = "tbPeriodStart";
            this.tbPeriodStart.Size = new System.Drawing.Size(108, 20);
            this.tbPeriodStart.TabIndex = 6;
            this.tbPeriodStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDash
            // 
            this.lblDash.AutoSize = true;
            this.lblDash.Location = new System.Drawing.Point(113, 28);
            this.lblDash.Name = "lblDash";
            this.lblDash.Size = new System.Drawing.Size(10, 13);
            this.lblDash.TabIndex = 106;
            this.lblDash.Text = "-";
            // 
            // pnlPay
            // 
            this.pnlPay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPay.BackColor = System.Drawing.Color.Honeydew;
            this.pnlPay.Controls.Add(this.tbSum);
            this.pnlPay.Controls.Add(this.btnPayIn);
            this.pnlPay.Controls.Add(this.btnPayOut);
            this.pnlPay.Location = new System.Drawing.Point(0, 51);
            this.pnlPay.Name = "pnlPay";
            this.pnlPay.Size = new System.Drawing.Size(445, 34);
            this.pnlPay.TabIndex = 107;
            // 
            // tbSum
            // 
            this.tbSum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbSum.Location = new System.Drawing.Point(6, 6);
            this.tbSum.Name = "tbSum";
            this.tbSum.Size = new System.Drawing.Size(203, 20);
            this.tbSum.TabIndex = 9;
            this.tbSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbSum.Validating += new System.ComponentModel.CancelEventHandler(this.tbSum_Validating);
            this.tbSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSum_KeyPress);
            // 
            // btnPayIn
            // 
            this.btnPayIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPayIn.Location = new System.Drawing.Point(215, 4);
            this.btnPayIn.Name = "btnPayIn";
            this.btnPayIn.Size = new System.Drawing.Size(110, 27);
            this.btnPayIn.TabIndex = 10;
            this.btnPayIn.Text = "Pay In";
            this.btnPayIn.UseVisualStyleBackColor = true;
            this.btnPayIn.Click += new System.EventHandler(this.btnPayIn_Click);
            // 
            // btnPayOut
            // 
            this.btnPayOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPayOut.Location = new System.Drawing.Point(326, 4);
            this.btnPayOut.Name = "btnPayOut";
            this.btnPayOut.Size = new System.Drawing.Size(110, 27);
            this.btnPayOut.TabIndex = 11;
            this.btnPayOut.Text = "Pay Out";
            this.btnPayOut.UseVisualStyleBackColor = true;
            this.btnPayOut.Click += new System.EventHandler(this.btnPayOut_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 480);
            this.Controls.Add(this.pnlPay);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlZreport);
            this.Controls.Add(this.tbState);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(-550, -400);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MainForm";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DoubleClick += new System.EventHandler(this.MainForm_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MainForm_Layout);
            this.mnuContextMenu.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlZreport.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlPay.ResumeLayout(false);
            this.pnlPay.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon ntfIconProgram;
        private System.Windows.Forms.ContextMenuStrip mnuContextMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuReports;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.TextBox tbAddressHttp;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pnlZreport;
        internal System.Windows.Forms.Button btnXReport;
        internal System.Windows.Forms.Button btnZReport;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button btnPrint;
        internal System.Windows.Forms.ComboBox cbPrintType;
        internal System.Windows.Forms.TextBox tbPeriodEnd;
        internal System.Windows.Forms.TextBox tbPeriodStart;
        private System.Windows.Forms.Label lblDash;
        private System.Windows.Forms.Panel pnlPay;
        internal System.Windows.Forms.TextBox tbSum;
        internal System.Windows.Forms.Button btnPayIn;
        internal System.Windows.Forms.Button btnPayOut;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem mnuTest;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.TextBox tbAddressHttps;
    }
}
