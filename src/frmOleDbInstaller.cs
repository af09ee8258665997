/*
 * Shows a fixed dialog saying a component needed to read Excel files is missing, with a single
 * Install button. Clicking it checks that the installer executable exists at a fixed local path,
 * launches it through ProcessManager and closes the dialog. A missing file or any exception leaves
 * the dialog open with a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ExcelToTally.Properties;

namespace ExcelToTally
{
    public class frmOleDbInstaller : BaseForm
    {
        #region Constructors

        public frmOleDbInstaller()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void btnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                string installerPath = @"C:\EXCEL_TALLY\AccessDatabaseEngine.exe";

                // The existence check turns a missing installer into a readable message instead of
                // an exception, and returning here keeps the dialog open.
                if (!File.Exists(installerPath))
                {
                    DialogService.ShowInfo($"Installer not found at {installerPath}. Please contact support.");
                    return;
                }

                // Close runs right after the launch and does not wait for the installer to finish.
                ProcessManager.StartProcess(installerPath);
                Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "Failed to launch OleDb installer");
            }
        }

        #endregion

        #region Form Events

        private void frmInstaller_Load(object sender, EventArgs e)
        {
            Icon = ExcelToTally.Properties.Resources.icon;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.lblHeader = new Label();
            this.lblDescription = new Label();
            this.panelButtons = new Panel();
            this.btnInstall = new PrimaryButton();
            this.panelMain.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.White;
            this.panelMain.BorderStyle = BorderStyle.FixedSingle;
            this.panelMain.Controls.Add(this.lblHeader);
            this.panelMain.Controls.Add(this.lblDescription);
            this.panelMain.Controls.Add(this.panelButtons);
            this.panelMain.Location = new Point(20, 20);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new Padding(20, 18, 20, 18);
            this.panelMain.Size = new Size(460, 230);
            this.panelMain.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new Font("Segoe UI", 16.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblHeader.Location = new Point(20, 20);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(420, 35);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Installation Required";
            this.lblHeader.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = Color.FromArgb(108, 117, 125);
            this.lblDescription.Location = new Point(20, 65);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(420, 70);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "A required component is missing to read Excel files. Click below to install it.";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnInstall);
            this.panelButtons.Location = new Point(20, 155);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(420, 55);
            this.panelButtons.TabIndex = 2;
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new Point(120, 9);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new Size(180, 36);
            this.btnInstall.TabIndex = 0;
            this.btnInstall.Text = "Install";
            this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
            // 
            // frmOleDbInstaller
            // 
            this.AutoScaleDimensions = new SizeF(8F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(500, 270);
            this.Controls.Add(this.panelMain);
            this.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOleDbInstaller";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Installation Required - Excel To Tally";
            this.Load += new EventHandler(this.frmInstaller_Load);
            this.panelMain.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Panel panelMain;
        private Label lblHeader;
        private Label lblDescription;
        private Panel panelButtons;
        private PrimaryButton btnInstall;
    }
}
