/*
 * A modal text prompt. The constructor sets the title, the prompt and optional masking, then makes
 * the form taller so a wrapped prompt fits. OK, or Enter in the box, refuses blank input, stores
 * the trimmed text in InputText and closes with DialogResult.OK. Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Simple reusable input dialog with OK/Cancel buttons
    /// </summary>
    public class frmInputDialog : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Panel panelCard;
        private Label lblPrompt;
        private TextBox txtInput;
        private Panel panelButtons;
        private PrimaryButton btnOK;
        private Button btnCancel;

        /// <summary>
        /// Stays null unless OK succeeds, and is always trimmed, so "  abc " becomes "abc".
        /// </summary>
        public string InputText { get; private set; }

        public string InitialText
        {
            set
            {
                txtInput.Text = value ?? string.Empty;
                // Selecting the prefilled text lets the first keystroke replace it.
                txtInput.SelectAll();
            }
        }

        public frmInputDialog(string title, string prompt, bool maskInput = false)
        {
            InitializeComponent();

            this.Text = title;
            lblPrompt.Text = prompt;
            txtInput.UseSystemPasswordChar = maskInput;

            // Runs after the prompt text is set, because the measurement depends on that text.
            TrimEmptyPromptRow();
        }

        // The Designer reserves one line of height for the prompt, so a long
        // prompt that wraps gets clipped along with the buttons underneath it.
        // Grow the dialog by whatever an extra line actually costs.
        private void TrimEmptyPromptRow()
        {
            int lineHeight = TextRenderer.MeasureText("A", lblPrompt.Font).Height;
            Size prompt = lblPrompt.GetPreferredSize(
                new Size(lblPrompt.MaximumSize.Width, 0));

            // A one-line prompt measures about one line height, giving zero growth. A prompt that
            // wraps to two lines adds roughly one line height.
            int shortfall = Math.Max(0, prompt.Height - lineHeight);

            // Only the form grows. The card panel is anchored on all sides and
            // stretches with it, carrying the bottom-anchored buttons down.
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + shortfall);
            // The text box is anchored to the top, so it has to be moved down by hand to stay
            // below the taller prompt.
            txtInput.Top += shortfall;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtInput.Text))
            {
                MessageBox.Show("Please enter a value.", "Input Required",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            InputText = txtInput.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter goes through the same blank check as the OK button.
                btnOK_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelCard = new Panel();
            this.panelButtons = new Panel();
            this.btnOK = new PrimaryButton();
            this.btnCancel = new Button();
            this.txtInput = new TextBox();
            this.lblPrompt = new Label();
            this.panelCard.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCard
            // 
            this.panelCard.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelCard.BackColor = Color.White;
            this.panelCard.BorderStyle = BorderStyle.FixedSingle;
            this.panelCard.Controls.Add(this.panelButtons);
            this.panelCard.Controls.Add(this.txtInput);
            this.panelCard.Controls.Add(this.lblPrompt);
            this.panelCard.Location = new Point(20, 20);
            this.panelCard.Margin = new Padding(4);
            this.panelCard.Name = "panelCard";
            this.panelCard.Padding = new Padding(20, 18, 20, 18);
            this.panelCard.Size = new Size(400, 160);
            this.panelCard.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Location = new Point(20, 106);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(358, 36);
            this.panelButtons.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(268, 0);
            this.btnOK.Margin = new Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(90, 36);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.BackColor = Color.FromArgb(158, 158, 158);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(0, 0);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 36);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // txtInput
            // 
            this.txtInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtInput.Font = new Font("Segoe UI", 12F);
            this.txtInput.Location = new Point(20, 56);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new Size(358, 34);
            this.txtInput.TabIndex = 1;
            this.txtInput.KeyPress += new KeyPressEventHandler(this.txtInput_KeyPress);
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPrompt.ForeColor = Color.FromArgb(52, 58, 64);
            this.lblPrompt.Location = new Point(20, 18);
            this.lblPrompt.MaximumSize = new Size(358, 0);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new Size(78, 28);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Prompt";
            // 
            // frmInputDialog
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(240, 248, 255);
            this.ClientSize = new Size(440, 200);
            this.Controls.Add(this.panelCard);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Input";
            this.panelCard.ResumeLayout(false);
            this.panelCard.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
