using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Puts the closest Tally name beside each name of the sheet (at least a 50% match), lets the
    /// user pick another, and saves the pairs to Excel for the alter-names templates.
    /// </summary>
    public partial class frmMatchingLedger : BaseForm
    {
        private readonly DataTable _matches = new DataTable();

        public frmMatchingLedger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// <paramref name="sheet"/>'s first column holds the names to match;
        /// <paramref name="tallyNames"/>'s Name column the names Tally has.
        /// </summary>
        public void LoadTable(DataTable sheet, DataTable tallyNames)
        {
            var names = tallyNames.Columns.Contains("Name")
                ? tallyNames.AsEnumerable().Select(row => row["Name"].ToString()).Where(name => name.Length > 0).Distinct().OrderBy(name => name).ToList()
                : new System.Collections.Generic.List<string>();

            _matches.Columns.Add("Excel Name");
            _matches.Columns.Add("Tally Name");
            _matches.Columns.Add("Match %", typeof(int));
            foreach (DataRow row in sheet.Rows)
            {
                string excelName = row[0].ToString().Trim();
                if (excelName.Length == 0) continue;

                var best = names.Select(name => new { name, score = StringHelper.GetMatchPercentage(excelName, name) })
                                .OrderByDescending(match => match.score).FirstOrDefault();
                bool found = best != null && best.score >= AppConstants.MIN_MATCH_PERCENTAGE;
                _matches.Rows.Add(excelName, found ? best.name : string.Empty, found ? (int)Math.Round(best.score) : 0);
            }

            colTallyName.Items.Add(string.Empty);
            colTallyName.Items.AddRange(names.ToArray());
            dgvMatches.AutoGenerateColumns = false;
            dgvMatches.DataSource = _matches;
            lblSummary.Text = $"{_matches.AsEnumerable().Count(r => r.Field<string>("Tally Name").Length > 0)} of {_matches.Rows.Count} names matched. Change a Tally name where needed, then save.";
        }

        private void frmMatchingLedger_Load(object sender, EventArgs e)
        {
            Icon = Properties.Resources.icon;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                dgvMatches.EndEdit();
                ExcelSaveManager.Save(_matches, "matching-names.xls");
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleError(ex);
            }
        }
    }
}
