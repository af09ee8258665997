using System;
using System.Collections.Generic;

namespace ExcelToTally
{
    // Stores a saved mapping profile and optional posting choices for one voucher type.
    public class ImportConfiguration
    {
        // Gets or sets the user-facing profile name.
        public string ConfigurationName { get; set; }

        // Gets or sets the voucher type this configuration belongs to.
        public AccountType AccountType { get; set; }

        // Gets or sets the saved field mappings.
        public List<FieldMapping> FieldMappings { get; set; }

        // Gets or sets saved journal posting lines.
        public List<JournalLine> JournalLines { get; set; }

        // Gets or sets when the profile was created.
        public DateTime CreatedDate { get; set; }

        // Gets or sets when the profile was last changed.
        public DateTime LastModified { get; set; }

        // Gets or sets when the profile was last used.
        public DateTime? LastUsed { get; set; }

        // Gets or sets when the profile was deleted.
        public DateTime? DeletedOn { get; set; }

        // Gets or sets whether sales base posting should be driven by tax rate definitions.
        public bool? IsBaseLedgerByRate { get; set; }

        // Gets or sets whether sales tax posting should be driven by tax rate definitions.
        public bool? IsTaxLedgerByRate { get; set; }

        // Gets or sets whether sales round-off posting should be enabled.
        public bool? IsRoundOff { get; set; }

        // Gets or sets optional sheet name used by this workbook layout.
        public string SheetName { get; set; }

        // Gets or sets optional header start row.
        public int? HeaderFirstRow { get; set; }

        // Gets or sets optional header end row.
        public int? HeaderLastRow { get; set; }

        // Gets or sets optional first data row.
        public int? FirstDataRow { get; set; }

        // Builds a new profile with empty field mappings and timestamps.
        public ImportConfiguration()
        {
            FieldMappings = new List<FieldMapping>();
            // CreatedDate and LastModified use local time from the same moment, so a new profile
            // starts with them about equal. LastUsed and DeletedOn stay null.
            CreatedDate = DateTime.Now;
            LastModified = DateTime.Now;
        }

        // Indicates whether all sales posting choices have been recorded.
        public bool HasPostingChoices
        {
            // All three posting choices must be recorded; null means unset, which is different
            // from false.
            get { return IsBaseLedgerByRate.HasValue && IsTaxLedgerByRate.HasValue && IsRoundOff.HasValue; }
        }

        // Indicates whether manually saved sheet layout values are present.
        public bool HasSheetLayout
        {
            // All four layout values must be present together; a partial layout counts as absent.
            get { return !string.IsNullOrEmpty(SheetName) && HeaderFirstRow.HasValue && HeaderLastRow.HasValue && FirstDataRow.HasValue; }
        }
    }
}
