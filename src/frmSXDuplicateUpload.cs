/*
 * Shows a duplicate-upload warning built from an earlier upload record and the local file path,
 * then records which of four actions the user picked. On load, the record's conversion state
 * (converted, still converting, or neither) drives the badge text and colour, which action buttons
 * are visible, the Cancel caption and the default Enter button. Every button goes through
 * CommitChoice, so the caller reads the decision from Choice after the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Shown the moment the upload dialog sees a file that was already uploaded, so the
    /// user can decide - cancel now (no wasted upload), open the existing result, or
    /// deliberately upload a second copy - instead of discovering the duplicate only
    /// after an upload has already happened.
    /// </summary>
    public class frmSXDuplicateUpload : BaseForm
    {
        /// <summary>
        /// One colour per conversion state: green for converted, amber for still converting, red
        /// for the remaining failed case.
        /// </summary>
        private static readonly Color BadgeGreen = Color.FromArgb(25, 135, 84);
        private static readonly Color BadgeAmber = Color.FromArgb(180, 120, 10);
        private static readonly Color BadgeRed = Color.FromArgb(198, 40, 40);

        /// <summary>
        /// Earlier upload record; its IsAlreadyConverted and IsStillConverting flags decide every
        /// state-dependent part of the dialog.
        /// </summary>
        private readonly DraviViaDuplicateUpload theUpload;
        /// <summary>
        /// Path of the file now being uploaded, read only to show its size on disk.
        /// </summary>
        private readonly string theFilePath;

        /// <summary>
        /// Holds the user's decision and is meaningful only after the dialog closes.
        /// </summary>
        public DuplicateUploadChoice Choice { get; private set; }

        public frmSXDuplicateUpload(DraviViaDuplicateUpload earlierUpload, string statementPath)
        {
            InitializeComponent();
            theUpload = earlierUpload;
            theFilePath = statementPath;

            // Cancel is the default, so closing the window without pressing a button leaves Choice
            // as Cancel.
            Choice = DuplicateUploadChoice.Cancel;
        }

        private void frmSXDuplicateUpload_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Properties.Resources.icon;

                // Labels are filled before buttons, and any exception from either is passed to
                // ErrorHandler rather than escaping the Load event.
                PopulateWarning();
                PopulateActionButtons();
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex, "", ErrorType.None);
            }
        }

        private void PopulateWarning()
        {
            lblMainHeading.Text = theUpload.Title;
            lblWarning.Text = theUpload.WarningMessage;

            lblFileName.Text = theUpload.FileName;
            lblFileSize.Text = ComputeFileSizeText();
            lblStateBadge.Text = BadgeText();
            lblStateBadge.ForeColor = BadgeColor();
        }

        private string ComputeFileSizeText()
        {
            FileInfo info = new FileInfo(theFilePath);
            // If the file no longer exists at the path, the size label is left blank instead of
            // failing.
            return info.Exists ? DraviViaFileSize.Describe(info.Length) : string.Empty;
        }

        private string BadgeText()
        {
            // IsAlreadyConverted is checked first, so it wins even if IsStillConverting is also
            // set; when neither flag is set the badge reads "Conversion failed".
            if (theUpload.IsAlreadyConverted)
                return "Already converted";

            return theUpload.IsStillConverting ? "Still converting" : "Conversion failed";
        }

        private Color BadgeColor()
        {
            if (theUpload.IsAlreadyConverted)
                return BadgeGreen;

            return theUpload.IsStillConverting ? BadgeAmber : BadgeRed;
        }

        private void PopulateActionButtons()
        {
            // Open Earlier Result and Contact Support sit at the same position, so exactly one of
            // them is visible at a time.
            btnOpenEarlierResult.Visible = theUpload.IsAlreadyConverted;
            btnContactSupport.Visible = !theUpload.IsAlreadyConverted;
            // While conversion is still running, the Cancel button is relabelled to tell the user
            // to wait.
            btnCancel.Text = theUpload.IsStillConverting ? "OK, I'll Wait" : "Cancel";

            // Converted: Enter opens the earlier result.
            // Anything else: Enter stays on the safe button, so a reflexive keypress
            // never starts a wasted upload.
            AcceptButton = PickAcceptButton();
        }

        private IButtonControl PickAcceptButton()
        {
            if (theUpload.IsAlreadyConverted)
                return btnOpenEarlierResult;

            // Still converting makes Cancel the default; a failed conversion makes Contact Support
            // the default, so Upload Again is never the Enter target.
            return theUpload.IsStillConverting ? btnCancel : btnContactSupport;
        }

        private void btnOpenEarlierResult_Click(object sender, EventArgs e)
        {
            CommitChoice(DuplicateUploadChoice.OpenEarlierResult);
        }

        private void btnUploadAnyway_Click(object sender, EventArgs e)
        {
            CommitChoice(DuplicateUploadChoice.UploadAnyway);
        }

        private void btnContactSupport_Click(object sender, EventArgs e)
        {
            CommitChoice(DuplicateUploadChoice.ContactSupport);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CommitChoice(DuplicateUploadChoice.Cancel);
        }

        /// <summary>
        /// Every choice, Cancel included, closes with DialogResult.OK, so callers must read Choice
        /// rather than DialogResult; Escape also lands here because CancelButton is btnCancel.
        /// </summary>
        private void CommitChoice(DuplicateUploadChoice chosen)
        {
            Choice = chosen;
            DialogResult = DialogResult.OK;
            Close();
        }

        // ============================================================
        //  DESIGNER
        // ============================================================

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMainHeading = new System.Windows.Forms.Label();
            this.panelCard = new System.Windows.Forms.Panel();
            this.panelFileCard = new System.Windows.Forms.Panel();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblStateBadge = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUploadAnyway = new System.Windows.Forms.Button();
            this.btnContactSupport = new System.Windows.Forms.Button();
            this.btnOpenEarlierResult = new PrimaryButton();
            this.panelCard.SuspendLayout();
            this.panelFileCard.SuspendLayout();
            this.SuspendLayout();

            this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
            this.lblMainHeading.Location = new System.Drawing.Point(20, 16);
            this.lblMainHeading.Name = "lblMainHeading";
            this.lblMainHeading.Size = new System.Drawing.Size(580, 34);
            this.lblMainHeading.TabIndex = 0;
            this.lblMainHeading.Text = "You already uploaded this file";

            this.panelCard.BackColor = System.Drawing.Color.White;
            this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.panelFileCard);
            this.panelCard.Controls.Add(this.lblWarning);
            this.panelCard.Controls.Add(this.btnCancel);
            this.panelCard.Controls.Add(this.btnUploadAnyway);
            this.panelCard.Controls.Add(this.btnContactSupport);
            this.panelCard.Controls.Add(this.btnOpenEarlierResult);
            this.panelCard.Location = new System.Drawing.Point(20, 58);
            this.panelCard.Name = "panelCard";
            this.panelCard.Size = new System.Drawing.Size(580, 260);
            this.panelCard.TabIndex = 1;

            this.panelFileCard.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.panelFileCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFileCard.Controls.Add(this.lblFileName);
            this.panelFileCard.Controls.Add(this.lblFileSize);
            this.panelFileCard.Controls.Add(this.lblStateBadge);
            this.panelFileCard.Location = new System.Drawing.Point(20, 18);
            this.panelFileCard.Name = "panelFileCard";
            this.panelFileCard.Size = new System.Drawing.Size(538, 60);
            this.panelFileCard.TabIndex = 0;

            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold);
            this.lblFileName.ForeColor = System.Drawing.Color.FromArgb(33, 37, 41);
            this.lblFileName.Location = new System.Drawing.Point(14, 11);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(340, 21);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "statement.pdf";

            this.lblFileSize.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblFileSize.ForeColor = System.Drawing.Color.FromArgb(134, 142, 150);
            this.lblFileSize.Location = new System.Drawing.Point(14, 33);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new System.Drawing.Size(340, 18);
            this.lblFileSize.TabIndex = 1;
            this.lblFileSize.Text = "";

            this.lblStateBadge.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblStateBadge.ForeColor = System.Drawing.Color.FromArgb(180, 120, 10);
            this.lblStateBadge.Location = new System.Drawing.Point(360, 21);
            this.lblStateBadge.Name = "lblStateBadge";
            this.lblStateBadge.Size = new System.Drawing.Size(166, 20);
            this.lblStateBadge.TabIndex = 2;
            this.lblStateBadge.Text = "Still converting";
            this.lblStateBadge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.lblWarning.Font = new System.Drawing.Font("Segoe UI", 10.2F);
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
            this.lblWarning.Location = new System.Drawing.Point(20, 92);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(538, 92);
            this.lblWarning.TabIndex = 1;

            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(108, 108, 108);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(133, 133, 133);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(20, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 36);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.btnUploadAnyway.BackColor = System.Drawing.Color.White;
            this.btnUploadAnyway.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUploadAnyway.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(206, 212, 218);
            this.btnUploadAnyway.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.btnUploadAnyway.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUploadAnyway.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUploadAnyway.ForeColor = System.Drawing.Color.FromArgb(73, 80, 87);
            this.btnUploadAnyway.Location = new System.Drawing.Point(218, 200);
            this.btnUploadAnyway.Name = "btnUploadAnyway";
            this.btnUploadAnyway.Size = new System.Drawing.Size(146, 36);
            this.btnUploadAnyway.TabIndex = 3;
            this.btnUploadAnyway.Text = "Upload Again";
            this.btnUploadAnyway.UseVisualStyleBackColor = false;
            this.btnUploadAnyway.Click += new System.EventHandler(this.btnUploadAnyway_Click);

            this.btnContactSupport.BackColor = System.Drawing.Color.FromArgb(37, 211, 102);
            this.btnContactSupport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnContactSupport.FlatAppearance.BorderSize = 0;
            this.btnContactSupport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(23, 155, 75);
            this.btnContactSupport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(29, 168, 81);
            this.btnContactSupport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnContactSupport.Font = new System.Drawing.Font("Segoe UI Semibold", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContactSupport.ForeColor = System.Drawing.Color.White;
            this.btnContactSupport.Location = new System.Drawing.Point(368, 200);
            this.btnContactSupport.Name = "btnContactSupport";
            this.btnContactSupport.Size = new System.Drawing.Size(204, 36);
            this.btnContactSupport.TabIndex = 4;
            this.btnContactSupport.Text = "Contact Support";
            this.btnContactSupport.UseVisualStyleBackColor = false;
            this.btnContactSupport.Click += new System.EventHandler(this.btnContactSupport_Click);

            this.btnOpenEarlierResult.Location = new System.Drawing.Point(368, 200);
            this.btnOpenEarlierResult.Name = "btnOpenEarlierResult";
            this.btnOpenEarlierResult.Size = new System.Drawing.Size(204, 36);
            this.btnOpenEarlierResult.TabIndex = 5;
            this.btnOpenEarlierResult.Text = "Open Earlier Result";
            this.btnOpenEarlierResult.Visible = false;
            this.btnOpenEarlierResult.Click += new System.EventHandler(this.btnOpenEarlierResult_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 338);
            this.Controls.Add(this.panelCard);
            this.Controls.Add(this.lblMainHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSXDuplicateUpload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Already Uploaded";
            this.Load += new System.EventHandler(this.frmSXDuplicateUpload_Load);
            this.panelFileCard.ResumeLayout(false);
            this.panelCard.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblMainHeading;
        private System.Windows.Forms.Panel panelCard;
        private System.Windows.Forms.Panel panelFileCard;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblFileSize;
        private System.Windows.Forms.Label lblStateBadge;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUploadAnyway;
        private System.Windows.Forms.Button btnContactSupport;
        private PrimaryButton btnOpenEarlierResult;
    }
}
