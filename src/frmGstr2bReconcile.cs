/*
 * Collects a Tally sheet workbook, up to 12 GSTR 2B files and a column mapping, then passes them
 * to the reconcile call. Choosing the Tally file fills the sheet list, and choosing a sheet fills
 * the end row from that sheet's row count. The chosen 2B paths build up in one list that the
 * browse, clear, label and submit handlers share. On submit the input is checked, and the mapping
 * is built and saved to settings before reconciling. The form closes after a reconcile or a
 * handled error, but stays open when validation fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
	public partial class frmGstr2bReconcile : BaseForm
	{
		/// <summary>
		/// Each browse click adds to this list, up to 12 entries. Only Clear empties it. Picking
		/// the same file twice adds it twice.
		/// </summary>
		private List<string> _2bPaths = new List<string>();

		public frmGstr2bReconcile()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it writes into the text boxes that call
			// creates.
			InitSettings();
		}

		// --------------------------------------------------------------
		// Events
		// --------------------------------------------------------------

		private void btnSubmit_Click(object sender, EventArgs e)
		{
			try
			{
				if (!ValidateInput())
				{
					return;
				}

				TallyColumnMapping mapping = BuildMapping();
				// The mapping is saved before Reconcile, so it persists even if Reconcile throws.
				SaveMapping(mapping);

				BLManager.GstrFacadeManager.Reconcile(txtTallySheet.Text, _2bPaths, mapping);
			}
			catch (Exception ex)
			{
				ErrorHandler.HandleError(ex, "", ErrorType.None);
			}
			// Reached after success or after a handled error. Only the early return on failed
			// validation keeps the form open.
			Close();
		}

		private void btnBrowseTallySheet_Click(object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Filter = "Excel Files |*.xlsm; *.xlsx; *.csv";

					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						txtTallySheet.Text = openFileDialog.FileName;
						// txtTallySheet.Text is set first because PopulateSheetEndRow, reached
						// through the selection event, returns early while it is empty.
						PopulateTallySheetList(openFileDialog.FileName);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHandler.HandleError(ex, "", ErrorType.None);
			}
		}

		private void PopulateTallySheetList(string path)
		{
			// The end row is cleared so that it only takes a value from the newly chosen workbook.
			// If that workbook has no sheets, or its sheet has no rows, it stays blank and
			// BuildMapping turns it into -1.
			cmbTallySheet.Items.Clear();
			txtDataEndRow.Clear();

			string[] sheets = ExcelFileManager.GetExcelSheets(path).ToArray();
			for (int i = 0; i < sheets.Length; i++)
			{
				cmbTallySheet.Items.Add(sheets[i]);
			}

			if (cmbTallySheet.Items.Count > 0)
			{
				// Selecting the first sheet fills the end row right away. With no sheets nothing
				// is selected, and ValidateInput later rejects the submit.
				cmbTallySheet.SelectedIndex = 0;   // triggers SelectedIndexChanged
			}
		}

		private void cmbTallySheet_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				PopulateSheetEndRow();
			}
			catch (Exception ex)
			{
				ErrorHandler.HandleError(ex, "", ErrorType.None);
			}
		}

		private void PopulateSheetEndRow()
		{
			if (cmbTallySheet.SelectedItem == null || string.IsNullOrEmpty(txtTallySheet.Text))
			{
				return;
			}

			string sheetName = cmbTallySheet.SelectedItem.ToString();
			// Reads the sheet from row 1 with -1 as the end. The number of rows returned becomes
			// the suggested end row; for example, 250 rows gives "250".
			DataTable data = ExcelFileManager.GetExcelData(txtTallySheet.Text, sheetName, 1, -1, null);

			if (data != null && data.Rows.Count > 0)
			{
				txtDataEndRow.Text = data.Rows.Count.ToString();
			}
		}

		private void btnBrowse2b_Click(object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.RestoreDirectory = true;
					openFileDialog.Filter = "Excel Files |*.xlsm; *.xlsx; *.csv";
					openFileDialog.Multiselect = true;

					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						string[] picked = openFileDialog.FileNames;

						// Example: with 10 paths held and 5 picked, 15 > 12, so slots is 2 and
						// only the first 2 picked are added. With 12 already held, slots is 0 and
						// nothing is added, though the message still shows.
						if (_2bPaths.Count + picked.Length > 12)
						{
							int slots = 12 - _2bPaths.Count;
							DialogService.ShowInfo(string.Format("Maximum {0} GSTR 2B files allowed. Adding first {1} selected file(s).", 12, slots));

							for (int i = 0; i < slots; i++)
							{
								_2bPaths.Add(picked[i]);
							}
						}
						else
						{
							_2bPaths.AddRange(picked);
						}

						RefreshFileCountLabel();
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHandler.HandleError(ex, "", ErrorType.None);
			}
		}

		private void btnClear2b_Click(object sender, EventArgs e)
		{
			_2bPaths.Clear();
			RefreshFileCountLabel();
		}

		private void RefreshFileCountLabel()
		{
			int count = _2bPaths.Count;
			lbl2bFileCount.Text = count == 0
				? "No files selected"
				: string.Format("{0} file(s) selected  (max {1})", count, 12);
		}

		// --------------------------------------------------------------
		// Validation
		// --------------------------------------------------------------

		private bool ValidateInput()
		{
			if (string.IsNullOrEmpty(txtTallySheet.Text))
			{
				DialogService.ShowInfo("Please select the Tally Sheet file.");
				return false;
			}

			if (_2bPaths.Count == 0)
			{
				DialogService.ShowInfo("Please select at least one GSTR 2B file.");
				return false;
			}

			if (cmbTallySheet.SelectedItem == null)
			{
				DialogService.ShowInfo("Please select a sheet from the Tally Sheet file.");
				return false;
			}

			int startRow;
			// The start row must parse and be at least 1. The end row may be blank, but if it is
			// filled in it must parse and be at least the start row.
			if (!int.TryParse(txtDataStartRow.Text, out startRow) || startRow < 1)
			{
				DialogService.ShowInfo("Data Start Row must be a valid number.");
				return false;
			}

			if (!string.IsNullOrWhiteSpace(txtDataEndRow.Text))
			{
				int endRow;
				if (!int.TryParse(txtDataEndRow.Text, out endRow) || endRow < startRow)
				{
					DialogService.ShowInfo("End Row No must be a valid number greater than or equal to Start Row No.");
					return false;
				}
			}

			// Only the invoice number and taxable value letters are required here. The other
			// column boxes may be blank and pass through trimmed.
			if (string.IsNullOrWhiteSpace(txtInvoiceNoCol.Text) || string.IsNullOrWhiteSpace(txtTaxableCol.Text))
			{
				DialogService.ShowInfo("Please fill in all Tally Sheet column letters.");
				return false;
			}

			return true;
		}

		// --------------------------------------------------------------
		// Column letter <-> settings
		// --------------------------------------------------------------

		private TallyColumnMapping BuildMapping()
		{
			// The int.Parse calls rely on ValidateInput having passed. A blank end row becomes -1.
			return new TallyColumnMapping()
			{
				DataStartRow = int.Parse(txtDataStartRow.Text),
				DataEndRow = string.IsNullOrWhiteSpace(txtDataEndRow.Text) ? -1 : int.Parse(txtDataEndRow.Text),
				SheetName = cmbTallySheet.SelectedItem != null ? cmbTallySheet.SelectedItem.ToString() : "",
				GstColumn = txtGstCol.Text.Trim(),
				PartyColumn = txtPartyCol.Text.Trim(),
				InvoiceColumn = txtInvoiceNoCol.Text.Trim(),
				DateColumn = txtInvoiceDateCol.Text.Trim(),
				InvoiceValueColumn = txtInvoiceValueCol.Text.Trim(),
				TaxableValueColumn = txtTaxableCol.Text.Trim(),
				IgstColumn = txtIgstCol.Text.Trim(),
				CgstColumn = txtCgstCol.Text.Trim(),
				SgstColumn = txtSgstCol.Text.Trim(),
				CessColumn = txtCessCol.Text.Trim()
			};
		}

		private void InitSettings()
		{
			// Each field falls back to a fresh default on its own. A saved start row of 0 or less,
			// or an empty letter, takes the default value.
			TallyColumnMapping saved = AppInfo.AppSettings.TallyColumnMapping ?? new TallyColumnMapping();
			TallyColumnMapping defaults = new TallyColumnMapping();

			txtDataStartRow.Text = (saved.DataStartRow > 0 ? saved.DataStartRow : defaults.DataStartRow).ToString();
			txtInvoiceDateCol.Text = !string.IsNullOrEmpty(saved.DateColumn) ? saved.DateColumn : defaults.DateColumn;
			txtPartyCol.Text = !string.IsNullOrEmpty(saved.PartyColumn) ? saved.PartyColumn : defaults.PartyColumn;
			txtInvoiceNoCol.Text = !string.IsNullOrEmpty(saved.InvoiceColumn) ? saved.InvoiceColumn : defaults.InvoiceColumn;
			txtGstCol.Text = !string.IsNullOrEmpty(saved.GstColumn) ? saved.GstColumn : defaults.GstColumn;
			txtInvoiceValueCol.Text = !string.IsNullOrEmpty(saved.InvoiceValueColumn) ? saved.InvoiceValueColumn : defaults.InvoiceValueColumn;
			txtTaxableCol.Text = !string.IsNullOrEmpty(saved.TaxableValueColumn) ? saved.TaxableValueColumn : defaults.TaxableValueColumn;
			txtCgstCol.Text = !string.IsNullOrEmpty(saved.CgstColumn) ? saved.CgstColumn : defaults.CgstColumn;
			txtSgstCol.Text = !string.IsNullOrEmpty(saved.SgstColumn) ? saved.SgstColumn : defaults.SgstColumn;
			txtIgstCol.Text = !string.IsNullOrEmpty(saved.IgstColumn) ? saved.IgstColumn : defaults.IgstColumn;
			txtCessCol.Text = !string.IsNullOrEmpty(saved.CessColumn) ? saved.CessColumn : defaults.CessColumn;
		}

		/// <summary>
		/// Replaces the whole mapping in the shared settings object, then writes those settings
		/// through SettingsManager.
		/// </summary>
		private void SaveMapping(TallyColumnMapping mapping)
		{
			AppInfo.AppSettings.TallyColumnMapping = mapping;
			SettingsManager.UpdateSetting(AppInfo.AppSettings);
		}
	}
}
