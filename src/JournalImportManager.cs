/*
 * Sets up the journal import: which spreadsheet fields to ask for, where each debit and credit
 * line sits in the file, and how rows are checked and prepared. Layout is the shared state.
 * ReadLayout or UseSavedLines sets it, and MapRows and ValidateData read it, so one of the two
 * setters must run before mapping. There are two ways to read a journal: one ledger line per row,
 * using the hidden LINE columns, or ledger and amount columns across a row. ValidateData checks
 * debit and credit lines only for the second way. ProcessAdditionalLogic then stamps the date and
 * voucher type onto a copy of the mapped rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    /// <summary>
    /// Imports journal entries with any number of debit and credit lines.
    /// </summary>
    public class JournalImportManager : ImportManagerBase
    {
        /// <summary>
        /// Replaced by each fresh detection in ReadLayout and by UseSavedLines; MapRows and
        /// ValidateData use whatever it holds at call time.
        /// </summary>
        public JournalLayout Layout { get; private set; }

        public JournalImportManager() : base(AccountType.Journal)
        {
            Layout = new JournalLayout();
        }

        public override string Title { get { return "Journal entries"; } }

        public override List<string> Signature
        {
            get { return new List<string> { "journal", "debit", "credit", "ledger 1", "ledger 2", "amount" }; }
        }

        public override string VoucherType { get { return "Journal"; } }

        public override List<FieldMapping> GetFieldMappings()
        {
            List<FieldMapping> mappings = new List<FieldMapping>();
            mappings.Add(FieldMappings.Ask("Date", "Voucher date", true, "date"));
            mappings.Add(FieldMappings.Ask("SL NO", "Voucher number", false, "voucher no", "voucher number", "bill no", "sl no"));
            mappings.Add(FieldMappings.Ask("REF NO", "Reference number", false, "reference", "ref no"));
            mappings.Add(FieldMappings.Ask("Narration", "Narration", false, "narration", "remark", "description"));
            mappings.Add(FieldMappings.Ask("Voucher Select", "Voucher type in Tally", false, "voucher type"));
            // The five LINE columns start hidden; ReadLayout shows them only when the sample rows
            // look like a list of lines.
            mappings.Add(LineListColumn("LINE LEDGER", "Ledger (one line per row)"));
            mappings.Add(LineListColumn("LINE DR CR", "Dr or Cr"));
            mappings.Add(LineListColumn("LINE AMOUNT", "Amount").AsAmount());
            mappings.Add(LineListColumn("LINE DEBIT", "Debit amount").AsAmount());
            mappings.Add(LineListColumn("LINE CREDIT", "Credit amount").AsAmount());

            // Derived fields are not offered for mapping; they are filled in by later steps.
            mappings.Add(FieldMappings.Derived("AUTO DATE"));
            mappings.Add(FieldMappings.Derived("VOUCHER NO#"));

            List<FieldMapping> result = mappings;
            // Twenty numbered slots, each giving a ledger, amount and side field, so this adds 60
            // derived fields; for i = 1 it adds LedgerAt(1), AmountAt(1) and SideAt(1).
            for (int i = 1; i <= 20; i++)
            {
                result.Add(FieldMappings.Derived(JournalFields.LedgerAt(i)));
                result.Add(FieldMappings.Derived(JournalFields.AmountAt(i)));
                result.Add(FieldMappings.Derived(JournalFields.SideAt(i)));
            }
            result.AddRange(JournalFields.BlankDetailColumns.Select(FieldMappings.Derived));
            return result;
        }

        /// <summary>
        /// A column in the one-line-per-row layout. It is on screen only when
        /// that layout was found.
        /// </summary>
        private static FieldMapping LineListColumn(string name, string description)
        {
            FieldMapping mapping = FieldMappings.Ask(name, description, false);
            mapping.IsVisible = false;
            return mapping;
        }

        public override void ReadLayout(DataTable sampleRows, List<FieldMapping> fields)
        {
            List<string> columns = sampleRows.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
            // A hand-made layout survives only while every one of its amount columns is still in
            // the sample; if one is gone, the layout is detected again. With no lines at all, All
            // returns true, so an edited empty layout is kept.
            bool pickedByUser = Layout.IsEditedByUser && Layout.Lines.All(line => columns.Contains(line.AmountColumn));
            if (pickedByUser)
            {
                return;
            }

            Layout = JournalLayoutFinder.Find(sampleRows);

            foreach (string name in JournalFields.LineListFields)
            {
                // First throws if fields has no mapping with this name, so fields must hold each
                // LineListFields entry.
                FieldMapping mapping = fields.First(item => item.FieldName == name);
                string detected;
                // Names that are not detected are set to empty, so a column from an earlier
                // detection does not stay mapped.
                mapping.ExcelColumn = Layout.LineListColumns.TryGetValue(name, out detected) ? detected : string.Empty;
                mapping.IsVisible = Layout.IsLineList;
            }
        }

        /// <summary>
        /// Used instead of a fresh guess when the user's hand-made layout has
        /// been saved. Reading one again could bring up different lines.
        /// </summary>
        public void UseSavedLines(List<JournalLine> savedLines)
        {
            // Marking it as edited makes the next ReadLayout keep these lines, as long as their
            // amount columns appear in the sample.
            Layout = new JournalLayout
            {
                Lines = savedLines,
                Summary = "Using the journal lines from your saved setup.",
                IsEditedByUser = true
            };
        }

        /// <summary>
        /// Turns the source rows into journal rows using the current layout.
        /// </summary>
        public override MappedRows MapRows(DataTable sourceRows, List<FieldMapping> fields, IList<int> excelRows)
        {
            return JournalConverter.Convert(sourceRows, excelRows, fields, Layout);
        }

        public override ValidationResult ValidateData(DataTable data, List<FieldMapping> mappings)
        {
            ValidationResult result = base.ValidateData(data, mappings);
            // Line-list mappings skip the debit and credit check, because their lines come from
            // rows and not from Layout.
            if (!result.IsValid || JournalConverter.IsLineList(mappings))
            {
                return result;
            }

            // A journal needs at least one debit and one credit line.
            List<JournalLine> lines = Layout.UsedLines;
            // Only lines ticked as used count; for example, two used debit lines and no used
            // credit line fail.
            if (!lines.Any(line => line.Side == JournalSide.Debit) ||
                !lines.Any(line => line.Side == JournalSide.Credit))
            {
                result.IsValid = false;
                result.Errors.Add("Please tick at least one debit and one credit amount column under \"Journal lines\".");
            }
            return result;
        }

        public override List<RowProblem> FindRowProblems(DataTable mappedData, IList<int> excelRows, List<FieldMapping> mappings)
        {
            return JournalRowChecker.Check(mappedData, excelRows);
        }

        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            ProcessingResult result = new ProcessingResult(true);
            try
            {
                // Steps run on a copy, so the caller's table is left unchanged if one throws
                // partway.
                DataTable processed = data.Copy();
                foreach (DataRow row in processed.Rows)
                {
                    RowSteps.SetDate(row, "Date", "AUTO DATE");
                    RowSteps.SetConstant(row, "Voucher Select", "Journal");
                }

                result.ProcessedData = processed;
                result.Messages.Add("Prepared " + processed.Rows.Count + " journal rows");
            }
            catch (Exception ex)
            {
                // Errors are reported through the result and the log, not rethrown.
                result.Success = false;
                result.Messages.Add("We could not prepare this data: " + ex.Message);
                Logger.LogException(ex, "Error preparing journal import", LogLevel.Error);
            }
            return result;
        }
    }
}
