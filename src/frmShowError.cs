/*
 * Shows an error summary and a read-only details box, with a Copy button and one action button.
 * The action button's label and behavior depend on the ErrorType passed in. The constructor sets
 * the texts and the button label and stores the type. The click handler switches on that stored
 * type to run the OleDb installer at a fixed path, show the .NET framework installer dialog, or
 * open a help page, and by default it opens a problem report page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ExcelToTally.Properties;
namespace ExcelToTally
{
    public class frmShowError : BaseForm
    {
        /// <summary>
        /// Set only in the constructor and read by btnReportProblem_Click to choose the action.
        /// </summary>
        ErrorType _currentErrorType = ErrorType.None;

        #region Constructors
        
        public frmShowError(string errorDetails, string text, ErrorType errorType)
        {
                InitializeComponent();
                // Null or empty text falls back to a generic summary, and the Oledb branch below
                // can replace that fallback again.
                if (string.IsNullOrEmpty(text))
                    lblErrorSummary.Text = "Unable to proceed, kindly see below problem details, fix them and try again.";
                else
                    lblErrorSummary.Text = text;
            _currentErrorType = errorType;
            // Each branch only relabels the action button. Any other type keeps the designer label
            // "Report Problem" and reaches the default case of the click handler.
            if (errorType == ErrorType.Oledb)
            {
                // The summary is replaced only when no text was given, so a caller's text wins
                // over the activation prompt.
                if (string.IsNullOrEmpty(text))
                    lblErrorSummary.Text = "Please click on Activate button and Install the Setup.";
                btnReportProblem.Text = "Activate";
            }
            else if (errorType == ErrorType.NetInstaller)
                {
                    btnReportProblem.Text = "Install .Net";
                }
            else if (errorType == ErrorType.TallyConnect)
            {
                btnReportProblem.Text = "Show Help";
            }
            txtErrorDetails.Text = errorDetails;
        }
        #endregion
        #region Event Handlers

        private void frmShowError_Load(object sender, EventArgs e)
        {
            Icon = ExcelToTally.Properties.Resources.icon;

            // Clearing the selection and moving focus to btnCopy keeps the details text from
            // appearing highlighted when the form opens.
            txtErrorDetails.SelectionStart = 0;
            txtErrorDetails.SelectionLength = 0;
            this.ActiveControl = btnCopy;
        }
        private void btnReportProblem_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_currentErrorType)
                {
                    case ErrorType.Oledb:
                        ProcessManager.StartProcess(@"C:\EXCEL_TALLY\AccessDatabaseEngine.exe");
                        break;
                    case ErrorType.NetInstaller:
                        ShowNetFrameworkInstaller();
                        break;
                    case ErrorType.TallyConnect:
                        ProcessManager.StartProcess("https://help.example/how-to-connect-excel-to-tally/");
                        break;
                    default:
                        ProcessManager.StartProcess("https://support.example/report-problem");
                        break;
                }

            }
            catch(Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }

        private void ShowNetFrameworkInstaller()
        {
            try
            {
                var detector = new NetFrameworkDetector();
                var frameworkInfo = detector.DetectFramework();

                // The installer form is shown modally with this form as owner and is disposed by
                // the using block. Only an OK result closes this error dialog.
                using (var installerForm = new frmFrameworkInstaller(frameworkInfo))
                {
                    var result = installerForm.ShowDialog(this);

                    if (result == DialogResult.OK)
                    {
                        // Installation completed, close error dialog
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while detecting the framework or showing the installer is reported,
                // and then the manual download page is opened instead.
                ErrorHandler.HandleError(ex, "Failed to launch framework installer. Opening manual download page.");
                ProcessManager.StartProcess("https://dotnet.microsoft.com/download/dotnet-framework/net48");
            }
        }
        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtErrorDetails.Text);
        }
        #endregion

        #region Protected Methods
        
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
            this.lblErrorSummary = new Label();
            this.txtErrorDetails = new TextBox();
            this.btnReportProblem = new Button();
            this.btnCopy = new Button();
            this.SuspendLayout();
            // 
            // lblErrorSummary
            // 
            this.lblErrorSummary.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorSummary.ForeColor = Color.Red;
            this.lblErrorSummary.Location = new Point(12, 7);
            this.lblErrorSummary.Name = "lblErrorSummary";
            this.lblErrorSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblErrorSummary.Size = new Size(616, 52);
            this.lblErrorSummary.TabIndex = 0;
            this.lblErrorSummary.Text = "label1";
            this.lblErrorSummary.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtErrorDetails
            // 
            this.txtErrorDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtErrorDetails.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtErrorDetails.Location = new Point(15, 62);
            this.txtErrorDetails.Multiline = true;
            this.txtErrorDetails.Name = "txtErrorDetails";
            this.txtErrorDetails.ReadOnly = true;
            this.txtErrorDetails.ScrollBars = ScrollBars.Vertical;
            this.txtErrorDetails.Size = new Size(613, 185);
            this.txtErrorDetails.TabIndex = 1;
            // 
            // btnReportProblem
            // 
            this.btnReportProblem.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnReportProblem.BackColor = Color.FromArgb(0, 192, 0);
            this.btnReportProblem.FlatAppearance.BorderSize = 0;
            this.btnReportProblem.FlatStyle = FlatStyle.Flat;
            this.btnReportProblem.Font = new Font("Segoe UI Semibold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnReportProblem.ForeColor = Color.White;
            this.btnReportProblem.Location = new Point(491, 254);
            this.btnReportProblem.Margin = new Padding(2, 2, 2, 2);
            this.btnReportProblem.Name = "btnReportProblem";
            this.btnReportProblem.Size = new Size(137, 39);
            this.btnReportProblem.TabIndex = 24;
            this.btnReportProblem.Text = "Report Problem";
            this.btnReportProblem.UseVisualStyleBackColor = false;
            this.btnReportProblem.Click += new EventHandler(this.btnReportProblem_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCopy.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCopy.Location = new Point(15, 254);
            this.btnCopy.Margin = new Padding(2, 2, 2, 2);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(52, 39);
            this.btnCopy.TabIndex = 25;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // frmShowError
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 300);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnReportProblem);
            this.Controls.Add(this.txtErrorDetails);
            this.Controls.Add(this.lblErrorSummary);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShowError";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Show Problem Details";
            this.Load += new EventHandler(this.frmShowError_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Label lblErrorSummary;
        private TextBox txtErrorDetails;
        private Button btnReportProblem;
        private Button btnCopy;
    }
}
