#pragma warning disable
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace ExcelToTally
{
	public class frmSmartEntries : BaseForm
	{
		private System.ComponentModel.IContainer components;
		private Label lblMainHeading;
		private Label lblSubHeading;
		private Panel panelCard;
		private GroupBox groupBoxEntries;
		private Button btnAutoEntries;
		private Label lblAutoEntriesHint;
		private Button btnECommerce;
		private Label lblECommerceHint;
		private Button btnDirectToTally;
		private Label lblDirectToTallyHint;
		public frmSmartEntries()
		{
			this.InitializeComponent();
		}

		private void btnAutoEntries_Click(object c, EventArgs e)
		{
			try
			{
				using (frmAutoEntries frmAutoEntries = new frmAutoEntries())
				{
					if (frmAutoEntries.ShowDialog(this) == DialogResult.OK)
					{
						base.Close();
					}
				}
			}
			catch (Exception exception)
			{
				ErrorHandler.HandleError(exception, "", ErrorType.None);
			}
		}

		private void btnECommerce_Click(object c, EventArgs e)
		{
			try
			{
				frmeCommerce frmeCommerce = new frmeCommerce();
				frmeCommerce.ShowDialog(this);
			}
			catch (Exception exception)
			{
				ErrorHandler.HandleError(exception, "", ErrorType.None);
			}
		}

		private void btnDirectToTally_Click(object c, EventArgs e)
		{
			try
			{
				frmForm1 frmForm = new frmForm1();
				frmForm.ShowDialog(this);
			}
			catch (Exception exception)
			{
				ErrorHandler.HandleError(exception, "", ErrorType.None);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblMainHeading = new System.Windows.Forms.Label();
			this.lblSubHeading = new System.Windows.Forms.Label();
			this.panelCard = new System.Windows.Forms.Panel();
			this.groupBoxEntries = new System.Windows.Forms.GroupBox();
			this.btnAutoEntries = new System.Windows.Forms.Button();
			this.lblAutoEntriesHint = new System.Windows.Forms.Label();
			this.btnECommerce = new System.Windows.Forms.Button();
			this.lblECommerceHint = new System.Windows.Forms.Label();
			this.btnDirectToTally = new System.Windows.Forms.Button();
			this.lblDirectToTallyHint = new System.Windows.Forms.Label();
			this.panelCard.SuspendLayout();
			this.groupBoxEntries.SuspendLayout();
			base.SuspendLayout();
			this.lblMainHeading.AutoSize = true;
			this.lblMainHeading.Font = new System.Drawing.Font("Segoe UI", 16.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblMainHeading.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
			this.lblMainHeading.Location = new System.Drawing.Point(12, 7);
			this.lblMainHeading.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblMainHeading.Name = "lblMainHeading";
			this.lblMainHeading.Size = new System.Drawing.Size(196, 38);
			this.lblMainHeading.TabIndex = 0;
			this.lblMainHeading.Text = "Smart Entries";
			this.lblSubHeading.Font = new System.Drawing.Font("Segoe UI", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblSubHeading.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
			this.lblSubHeading.Location = new System.Drawing.Point(12, 49);
			this.lblSubHeading.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblSubHeading.Name = "lblSubHeading";
			this.lblSubHeading.Size = new System.Drawing.Size(754, 28);
			this.lblSubHeading.TabIndex = 1;
			this.lblSubHeading.Text = "Create Tally entries straight from the app, without an Excel template.";
			this.panelCard.BackColor = System.Drawing.Color.White;
			this.panelCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelCard.Controls.Add(this.groupBoxEntries);
			this.panelCard.Location = new System.Drawing.Point(13, 86);
			this.panelCard.Margin = new System.Windows.Forms.Padding(4);
			this.panelCard.Name = "panelCard";
			this.panelCard.Padding = new System.Windows.Forms.Padding(20, 17, 20, 17);
			this.panelCard.Size = new System.Drawing.Size(754, 254);
			this.panelCard.TabIndex = 2;
			this.groupBoxEntries.BackColor = System.Drawing.Color.White;
			this.groupBoxEntries.Controls.Add(this.btnAutoEntries);
			this.groupBoxEntries.Controls.Add(this.lblAutoEntriesHint);
			this.groupBoxEntries.Controls.Add(this.btnECommerce);
			this.groupBoxEntries.Controls.Add(this.lblECommerceHint);
			this.groupBoxEntries.Controls.Add(this.btnDirectToTally);
			this.groupBoxEntries.Controls.Add(this.lblDirectToTallyHint);
			this.groupBoxEntries.Font = new System.Drawing.Font("Segoe UI", 10f, System.Drawing.FontStyle.Bold);
			this.groupBoxEntries.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
			this.groupBoxEntries.Location = new System.Drawing.Point(20, 12);
			this.groupBoxEntries.Margin = new System.Windows.Forms.Padding(4);
			this.groupBoxEntries.Name = "groupBoxEntries";
			this.groupBoxEntries.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
			this.groupBoxEntries.Size = new System.Drawing.Size(712, 216);
			this.groupBoxEntries.TabIndex = 0;
			this.groupBoxEntries.TabStop = false;
			this.groupBoxEntries.Text = "Entry Options";
			this.btnAutoEntries.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
			this.btnAutoEntries.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAutoEntries.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
			this.btnAutoEntries.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 222, 251);
			this.btnAutoEntries.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(227, 242, 253);
			this.btnAutoEntries.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAutoEntries.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAutoEntries.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
			this.btnAutoEntries.Location = new System.Drawing.Point(20, 40);
			this.btnAutoEntries.Margin = new System.Windows.Forms.Padding(4);
			this.btnAutoEntries.Name = "btnAutoEntries";
			this.btnAutoEntries.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
			this.btnAutoEntries.Size = new System.Drawing.Size(212, 48);
			this.btnAutoEntries.TabIndex = 0;
			this.btnAutoEntries.Text = "Auto Entries";
			this.btnAutoEntries.UseVisualStyleBackColor = false;
			this.btnAutoEntries.Click += new System.EventHandler(this.btnAutoEntries_Click);
			this.lblAutoEntriesHint.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.lblAutoEntriesHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
			this.lblAutoEntriesHint.Location = new System.Drawing.Point(20, 98);
			this.lblAutoEntriesHint.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAutoEntriesHint.Name = "lblAutoEntriesHint";
			this.lblAutoEntriesHint.Size = new System.Drawing.Size(212, 100);
			this.lblAutoEntriesHint.TabIndex = 3;
			this.lblAutoEntriesHint.Text = "Create many entries at once from Dr and Cr ledgers, a date range and an amount.";
			this.btnECommerce.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
			this.btnECommerce.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnECommerce.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
			this.btnECommerce.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 222, 251);
			this.btnECommerce.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(227, 242, 253);
			this.btnECommerce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnECommerce.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnECommerce.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
			this.btnECommerce.Location = new System.Drawing.Point(250, 40);
			this.btnECommerce.Margin = new System.Windows.Forms.Padding(4);
			this.btnECommerce.Name = "btnECommerce";
			this.btnECommerce.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
			this.btnECommerce.Size = new System.Drawing.Size(212, 48);
			this.btnECommerce.TabIndex = 1;
			this.btnECommerce.Text = "eCommerce";
			this.btnECommerce.UseVisualStyleBackColor = false;
			this.btnECommerce.Click += new System.EventHandler(this.btnECommerce_Click);
			this.lblECommerceHint.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.lblECommerceHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
			this.lblECommerceHint.Location = new System.Drawing.Point(250, 98);
			this.lblECommerceHint.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblECommerceHint.Name = "lblECommerceHint";
			this.lblECommerceHint.Size = new System.Drawing.Size(212, 100);
			this.lblECommerceHint.TabIndex = 4;
			this.lblECommerceHint.Text = "Import a marketplace sales report (.csv) and post it to Tally.";
			this.btnDirectToTally.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
			this.btnDirectToTally.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDirectToTally.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(221, 221, 221);
			this.btnDirectToTally.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 222, 251);
			this.btnDirectToTally.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(227, 242, 253);
			this.btnDirectToTally.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDirectToTally.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnDirectToTally.ForeColor = System.Drawing.Color.FromArgb(52, 58, 64);
			this.btnDirectToTally.Location = new System.Drawing.Point(480, 40);
			this.btnDirectToTally.Margin = new System.Windows.Forms.Padding(4);
			this.btnDirectToTally.Name = "btnDirectToTally";
			this.btnDirectToTally.Padding = new System.Windows.Forms.Padding(9, 5, 9, 5);
			this.btnDirectToTally.Size = new System.Drawing.Size(212, 48);
			this.btnDirectToTally.TabIndex = 2;
			this.btnDirectToTally.Text = "Direct To Tally";
			this.btnDirectToTally.UseVisualStyleBackColor = false;
			this.btnDirectToTally.Click += new System.EventHandler(this.btnDirectToTally_Click);
			this.lblDirectToTallyHint.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.lblDirectToTallyHint.ForeColor = System.Drawing.Color.FromArgb(108, 117, 125);
			this.lblDirectToTallyHint.Location = new System.Drawing.Point(480, 98);
			this.lblDirectToTallyHint.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblDirectToTallyHint.Name = "lblDirectToTallyHint";
			this.lblDirectToTallyHint.Size = new System.Drawing.Size(212, 100);
			this.lblDirectToTallyHint.TabIndex = 5;
			this.lblDirectToTallyHint.Text = "Type Payment and Receipt entries with ledgers from Tally and send them in one go.";
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(240, 248, 255);
			base.ClientSize = new System.Drawing.Size(780, 353);
			base.Controls.Add(this.panelCard);
			base.Controls.Add(this.lblSubHeading);
			base.Controls.Add(this.lblMainHeading);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSmartEntries";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Smart Entries";
			this.panelCard.ResumeLayout(false);
			this.groupBoxEntries.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
