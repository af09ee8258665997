/*
 * Defines the general ledger import: 24 fields in a fixed column order, validation of the mapped
 * sheet, and a processing pass that enriches each row. ValidateData reads cells through each
 * mapping's ExcelColumn, falling back to DefaultData, and reports row problems as warnings. Only
 * empty input, a missing Ledger Name or GROUP mapping, or an exception makes the result invalid.
 * ProcessAdditionalLogic instead reads and writes columns named after FieldName on a copy of the
 * table. It derives PAN and State from a valid GSTIN, then fills REG TYPE, State and COUNTRY and
 * normalises the yes/no fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelToTally
{
    /// <summary>
    /// Ledger import manager
    /// </summary>
    public class LedgerImportManager : ImportManagerBase
    {
        /// <summary>
        /// Shared spelling of the group field, used in the mappings, the mandatory list, the column
        /// order and the validation lookup, so changing it here changes all four.
        /// </summary>
        public const string GroupFieldName = "GROUP";

        /// <summary>
        /// Initializes a new instance of the LedgerImportManager class
        /// </summary>
        public LedgerImportManager() : base(AccountType.Ledger)
        {
        }

        /// <summary>
        /// Pairs with ProcessAdditionalLogic, which fills blank State cells from
        /// context.DefaultState.
        /// </summary>
        public override bool NeedsDefaultState => true;

        public override string Title => "Ledgers and parties";

        /// <summary>
        /// Lowercase header phrases tied to ledger sheets; both "group" and "under" are listed as
        /// group headings.
        /// </summary>
        public override System.Collections.Generic.List<string> Signature => new List<string> { "ledger name", "group", "opening balance", "under" };

        /// <summary>
        /// Gets field mappings for ledgers
        /// </summary>
        /// <returns>Field mappings</returns>
        public override List<FieldMapping> GetFieldMappings()
        {
            // Twelve fields are visible and twelve hidden (addresses, contacts, credit terms).
            // Only Ledger Name and GROUP are mandatory, matching GetMandatoryFields. "Is Inventory
            // Affected" has two spaces and "Opening Balance " has a trailing space. Lookups
            // compare names exactly, so these strings must stay identical in GetColumnOrder and
            // wherever else they recur.
            return new List<FieldMapping>
            {
                new FieldMapping
                {
                    FieldName = "Ledger Name",
                    FieldDescription = "Name of the ledger account",
                    IsMandatory = true,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = LedgerImportManager.GroupFieldName,
                    FieldDescription = "Ledger group (e.g., Sundry Debtors, Bank Accounts)",
                    IsMandatory = true,
                    IsVisible = true,
                    FixedValueChoices = LedgerGroups.Standard()
                },
                new FieldMapping
                {
                    FieldName = "Alias",
                    FieldDescription = "Alternative name for the ledger",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "GSTIN NO",
                    FieldDescription = "GST Identification Number",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "Is Inventory  Affected",
                    FieldDescription = "Whether this ledger affects inventory (Yes/No)",
                    IsMandatory = false,
                    IsVisible = true,
                    FixedValueChoices = FieldMappings.YesNoChoices()
                },
                new FieldMapping
                {
                    FieldName = "Maintain Bill By Bill Balance",
                    FieldDescription = "Maintain bill-wise details (Yes/No)",
                    IsMandatory = false,
                    IsVisible = true,
                    FixedValueChoices = FieldMappings.YesNoChoices()
                },
                new FieldMapping
                {
                    FieldName = "Cost centre",
                    FieldDescription = "Enable cost center allocation (Yes/No)",
                    IsMandatory = false,
                    IsVisible = true,
                    FixedValueChoices = FieldMappings.YesNoChoices()
                },
                new FieldMapping
                {
                    FieldName = "Opening Balance ",
                    FieldDescription = "Opening balance amount",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "PAN",
                    FieldDescription = "PAN Number (auto-filled from GSTIN)",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "State",
                    FieldDescription = "State (auto-filled from GSTIN)",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "COUNTRY",
                    FieldDescription = "Country (defaults to India)",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "REG TYPE",
                    FieldDescription = "GST Registration Type (Registered/Unregistered)",
                    IsMandatory = false,
                    IsVisible = true
                },
                new FieldMapping
                {
                    FieldName = "Address1",
                    FieldDescription = "Address Line 1",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "Address2",
                    FieldDescription = "Address Line 2",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "Address3",
                    FieldDescription = "Address Line 3",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "MAILING NAME",
                    FieldDescription = "Mailing name for the ledger",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "PIN",
                    FieldDescription = "PIN Code/Postal Code",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "VAT NO",
                    FieldDescription = "VAT Number",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "EMAIL",
                    FieldDescription = "Email address",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "CONTACT PERSON",
                    FieldDescription = "Contact person name",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "MOBILE",
                    FieldDescription = "Mobile number",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "ECOMMERCE",
                    FieldDescription = "E-commerce operator (Yes/No)",
                    IsMandatory = false,
                    IsVisible = false,
                    FixedValueChoices = FieldMappings.YesNoChoices()
                },
                new FieldMapping
                {
                    FieldName = "Credit Limit",
                    FieldDescription = "Credit limit amount",
                    IsMandatory = false,
                    IsVisible = false
                },
                new FieldMapping
                {
                    FieldName = "Interest Rate",
                    FieldDescription = "Interest rate percentage",
                    IsMandatory = false,
                    IsVisible = false
                }
            };
        }

        /// <summary>
        /// Gets mandatory field names for ledgers
        /// </summary>
        /// <returns>List of mandatory field names</returns>
        public override List<string> GetMandatoryFields()
        {
            // Must agree with the IsMandatory flags in GetFieldMappings; ValidateData checks these
            // two fields through its own lookups.
            return new List<string> { "Ledger Name", LedgerImportManager.GroupFieldName };
        }

        /// <summary>
        /// Gets column order for ledgers
        /// </summary>
        /// <returns>Column order</returns>
        public override List<string> GetColumnOrder()
        {
            // Holds the same 24 names as GetFieldMappings but moves Alias ahead of GROUP. Every
            // spelling must stay identical to the mapping names.
            return new List<string>
            {
                "Ledger Name",
                "Alias",
                LedgerImportManager.GroupFieldName,
                "GSTIN NO",
                "Is Inventory  Affected",
                "Maintain Bill By Bill Balance",
                "Cost centre",
                "Opening Balance ",
                "PAN",
                "State",
                "COUNTRY",
                "REG TYPE",
                "Address1",
                "Address2",
                "Address3",
                "MAILING NAME",
                "PIN",
                "VAT NO",
                "EMAIL",
                "CONTACT PERSON",
                "MOBILE",
                "ECOMMERCE",
                "Credit Limit",
                "Interest Rate"
            };
        }

        /// <summary>
        /// A mapping counts as unset when it is missing from the list or its HasValue is false.
        /// ValidateData treats both cases as an unmapped mandatory field.
        /// </summary>
        private static bool IsUnset(FieldMapping mapping)
        {
            return mapping == null || !mapping.HasValue;
        }

        /// <summary>
        /// Returns the trimmed cell from the mapped sheet column when that column exists and the
        /// cell is not blank. Otherwise it returns the trimmed DefaultData, which may be null.
        /// Example: a cell "  Cash " gives "Cash". A cell of spaces, or DBNull (whose ToString is
        /// empty), with DefaultData "Sundry Debtors" gives "Sundry Debtors". The mapping must not
        /// be null; callers check IsUnset first.
        /// </summary>
        private static string ResolveValue(DataRow row, FieldMapping mapping)
        {
            // A column missing from the table is not an error here; the lookup falls through to
            // the default.
            if (!string.IsNullOrEmpty(mapping.ExcelColumn) && row.Table.Columns.Contains(mapping.ExcelColumn))
            {
                string value = row[mapping.ExcelColumn]?.ToString()?.Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            return mapping.DefaultData?.Trim();
        }

        /// <summary>
        /// Validates ledger data specifically
        /// </summary>
        /// <param name="data">Data to validate</param>
        /// <param name="mappings">Field mappings</param>
        /// <returns>Validation result</returns>
        public override ValidationResult ValidateData(DataTable data, List<FieldMapping> mappings)
        {
            var result = new ValidationResult(true);

            try
            {
                // The null check comes first, so Rows is never read on a null table.
                if (data == null || data.Rows.Count == 0)
                {
                    result.IsValid = false;
                    result.Errors.Add("No data found to validate");
                    return result;
                }

                // Check mandatory mappings
                var mandatoryFields = GetMandatoryFields();
                // FieldName is compared exactly, so a list built with other casing leaves these
                // lookups null and fails the checks below. A null mappings list makes
                // FirstOrDefault throw, which ends in the catch.
                var ledgerNameMapping = mappings.FirstOrDefault(m => m.FieldName == "Ledger Name");
                var groupMapping = mappings.FirstOrDefault(m => m.FieldName == LedgerImportManager.GroupFieldName);

                if (IsUnset(ledgerNameMapping))
                {
                    result.IsValid = false;
                    result.Errors.Add("Ledger Name field must be mapped");
                }

                if (IsUnset(groupMapping))
                {
                    result.IsValid = false;
                    result.Errors.Add("GROUP field must be mapped");
                }

                // Both mapping errors are collected before returning, so the user sees every
                // missing field at once. The row checks below need both mappings to be non-null.
                if (!result.IsValid)
                {
                    return result;
                }

                // Validate data for duplicates and empty values
                var ledgerNames = new HashSet<string>();
                // Starts at 1 and is incremented before use, so the first data row is reported as
                // Row 2, the numbering of a sheet with its header on row 1.
                int rowIndex = 1;

                foreach (DataRow row in data.Rows)
                {
                    rowIndex++;
                    string ledgerName = ResolveValue(row, ledgerNameMapping);
                    string group = ResolveValue(row, groupMapping);

                    // A row without a name gets this single warning and skips the group, duplicate
                    // and GSTIN checks.
                    if (string.IsNullOrEmpty(ledgerName))
                    {
                        result.Warnings.Add($"Row {rowIndex}: Ledger Name is empty");
                        continue;
                    }

                    // A blank group is only a warning; the row still goes through the duplicate
                    // and GSTIN checks.
                    if (string.IsNullOrEmpty(group))
                    {
                        result.Warnings.Add($"Row {rowIndex}: GROUP is empty for ledger '{ledgerName}'");
                    }

                    // Check for duplicates
                    if (ledgerNames.Contains(ledgerName.ToLower()))
                    {
                        // Names are compared after ToLower, so "Cash" followed by "CASH" warns on
                        // the second row only. The first occurrence is never warned and the set
                        // keeps one entry.
                        result.Warnings.Add($"Row {rowIndex}: Duplicate ledger name '{ledgerName}'");
                    }
                    else
                    {
                        ledgerNames.Add(ledgerName.ToLower());
                    }

                    // Validate GSTIN if present
                    var gstinMapping = mappings.FirstOrDefault(m => m.FieldName == "GSTIN NO");
                    // The GSTIN is read straight from its sheet column, without the DefaultData
                    // fallback. If that column is absent from the table, the indexer throws and
                    // the catch turns it into a "Validation error" result.
                    if (gstinMapping != null && !string.IsNullOrEmpty(gstinMapping.ExcelColumn))
                    {
                        string gstin = row[gstinMapping.ExcelColumn]?.ToString()?.Trim();
                        // A blank GSTIN is accepted; only a non-blank value that
                        // StateManager.IsValidGSTIN rejects is warned about.
                        if (!string.IsNullOrEmpty(gstin) && !StateManager.IsValidGSTIN(gstin))
                        {
                            result.Warnings.Add($"Row {rowIndex}: Invalid GSTIN format '{gstin}' for ledger '{ledgerName}'");
                        }
                    }
                }

                // Reached with IsValid still true, because every row problem above is only a
                // warning.
                return result;
            }
            catch (Exception ex)
            {
                result.IsValid = false;
                result.Errors.Add($"Validation error: {ex.Message}");
                return result;
            }
        }

        /// <summary>
        /// Processes additional logic for ledgers
        /// </summary>
        /// <param name="data">Input data</param>
        /// <param name="mappings">Field mappings</param>
        /// <param name="context">Import context</param>
        /// <returns>Processing result</returns>
        public override ProcessingResult ProcessAdditionalLogic(DataTable data, List<FieldMapping> mappings, ImportContext context)
        {
            var result = new ProcessingResult(true);

            try
            {
                // All writes go to this copy, so the caller's table is left as it was even if
                // processing stops partway.
                var processedData = data.Copy();

                // Mappings are looked up once here. Below, cells are addressed by FieldName rather
                // than ExcelColumn, so the table must already have columns named after the fields.
                // A mapping with no such column makes the indexer throw and fails the whole pass.
                var gstinMapping = mappings.FirstOrDefault(m => m.FieldName == "GSTIN NO");
                var panMapping = mappings.FirstOrDefault(m => m.FieldName == "PAN");
                var stateMapping = mappings.FirstOrDefault(m => m.FieldName == "State");
                var countryMapping = mappings.FirstOrDefault(m => m.FieldName == "COUNTRY");
                var regTypeMapping = mappings.FirstOrDefault(m => m.FieldName == "REG TYPE");

                // Null-conditional, so a null context simply means there is no default state to
                // apply.
                string defaultState = context?.DefaultState;

                foreach (DataRow row in processedData.Rows)
                {
                    // Process GSTIN if present
                    string gstin = gstinMapping != null ? row[gstinMapping.FieldName]?.ToString()?.Trim() : null;
                    // validGstin is false for a blank or malformed GSTIN. It also decides the REG
                    // TYPE chosen below.
                    bool validGstin = !string.IsNullOrEmpty(gstin) && StateManager.IsValidGSTIN(gstin);
                    if (validGstin)
                    {
                        // A PAN or state derived from a valid GSTIN overwrites whatever the sheet
                        // held. This happens only when the derived value is non-empty and the
                        // field is mapped.
                        var gstinDetails = this.ExtractGstinDetails(gstin);

                        if (!string.IsNullOrEmpty(gstinDetails.PAN) && panMapping != null)
                        {
                            row[panMapping.FieldName] = gstinDetails.PAN;
                        }

                        if (!string.IsNullOrEmpty(gstinDetails.StateName) && stateMapping != null)
                        {
                            row[stateMapping.FieldName] = gstinDetails.StateName;
                        }
                    }

                    // Runs for every row, whether or not the GSTIN is valid, so a blank REG TYPE
                    // is filled whenever the field is mapped.
                    if (regTypeMapping != null)
                    {
                        // The GSTIN fills REG TYPE only where the sheet left it blank; a given one
                        // is put in Tally's spelling, as on the voucher path.
                        string regType = row[regTypeMapping.FieldName]?.ToString();
                        row[regTypeMapping.FieldName] = string.IsNullOrWhiteSpace(regType)
                            ? TallyRegistrationTypes.For(validGstin)
                            : TallyRegistrationTypes.Normalise(regType);
                    }

                    // Runs after the GSTIN step, so a state taken from the GSTIN wins and the
                    // default fills only cells that are still blank. With no default state, a
                    // blank cell stays blank.
                    if (stateMapping != null)
                    {
                        string currentState = row[stateMapping.FieldName]?.ToString()?.Trim();
                        if (string.IsNullOrEmpty(currentState) && !string.IsNullOrEmpty(defaultState))
                        {
                            row[stateMapping.FieldName] = defaultState;
                        }
                    }

                    if (countryMapping != null)
                    {
                        string currentCountry = row[countryMapping.FieldName]?.ToString()?.Trim();
                        // Blank or whitespace-only countries become "India", the same value given
                        // for COUNTRY in GetDefaultValues.
                        if (string.IsNullOrEmpty(currentCountry))
                        {
                            row[countryMapping.FieldName] = "India";
                        }
                    }

                    // Normalize boolean fields
                    this.NormalizeBooleanField(row, mappings, "Is Inventory  Affected");
                    this.NormalizeBooleanField(row, mappings, "Maintain Bill By Bill Balance");
                    this.NormalizeBooleanField(row, mappings, "Cost centre");
                    this.NormalizeBooleanField(row, mappings, "ECOMMERCE");
                }

                result.ProcessedData = processedData;
                // The count covers every row of the copy, since this pass never removes rows.
                result.Messages.Add($"Processed {processedData.Rows.Count} ledger records");

                return result;
            }
            catch (Exception ex)
            {
                // ProcessedData stays null here, so callers must check Success before reading it.
                result.Success = false;
                result.Messages.Add($"Processing error: {ex.Message}");
                Logger.LogException(ex, "Error processing ledger additional logic", LogLevel.Error);
                return result;
            }
        }

        /// <summary>
        /// Maps common yes/no spellings onto "Yes" and "No", ignoring case and surrounding spaces:
        /// " Y " becomes "Yes" and "0" becomes "No". Any other value, such as "maybe", is left
        /// exactly as written and untrimmed, and blank cells stay blank.
        /// </summary>
        private void NormalizeBooleanField(DataRow row, List<FieldMapping> mappings, string fieldName)
        {
            // fieldName must match a mapping's FieldName exactly, including the double space in
            // "Is Inventory  Affected". Without a match, the row is left untouched.
            var mapping = mappings.FirstOrDefault(m => m.FieldName == fieldName);
            if (mapping != null)
            {
                string value = row[mapping.FieldName]?.ToString()?.Trim().ToLower();
                if (!string.IsNullOrEmpty(value))
                {
                    if (value == "yes" || value == "y" || value == "true" || value == "1")
                    {
                        row[mapping.FieldName] = "Yes";
                    }
                    else if (value == "no" || value == "n" || value == "false" || value == "0")
                    {
                        row[mapping.FieldName] = "No";
                    }
                }
            }
        }

        /// <summary>
        /// Gets default values for ledger fields
        /// </summary>
        /// <returns>Default values dictionary</returns>
        public override Dictionary<string, string> GetDefaultValues()
        {
            // Keys use the exact field spellings from GetFieldMappings, including the double
            // space. REG TYPE defaults to the TallyRegistrationTypes.Unregistered constant.
            return new Dictionary<string, string>
            {
                { "COUNTRY", "India" },
                { "Is Inventory  Affected", "No" },
                { "Maintain Bill By Bill Balance", "No" },
                { "Cost centre", "No" },
                { "REG TYPE", TallyRegistrationTypes.Unregistered },
                { "ECOMMERCE", "No" }
            };
        }

        /// <summary>
        /// Extracts GSTIN details
        /// </summary>
        /// <param name="gstin">GSTIN</param>
        /// <returns>GSTIN details</returns>
        private GstinDetails ExtractGstinDetails(string gstin)
        {
            // Checks validity itself, so an invalid GSTIN returns an object whose properties are
            // all null.
            var details = new GstinDetails();
            try
            {
                if (StateManager.IsValidGSTIN(gstin))
                {
                    // The state code is the first two characters and EntityCode is the thirteenth
                    // character (index 12). Substring throws on a string shorter than thirteen
                    // characters, and the catch logs that.
                    details.StateCode = gstin.Substring(0, 2);
                    details.StateName = StateManager.GetStateNameFromGSTIN(gstin);
                    details.PAN = StateManager.ExtractPANFromGSTIN(gstin);
                    details.EntityCode = gstin.Substring(12, 1);
                }
            }
            catch (Exception ex)
            {
                // Extraction stops at the first exception. Properties set before it keep their
                // values and later ones stay null, and the caller sees no error beyond the log
                // entry.
                Logger.LogException(ex, $"Error extracting GSTIN details from {gstin}", LogLevel.Error);
            }
            return details;
        }

        /// <summary>
        /// Holds the parts cut from one GSTIN; ProcessAdditionalLogic reads StateName and PAN from
        /// it.
        /// </summary>
        private class GstinDetails
        {
            public string StateCode { get; set; }
            public string StateName { get; set; }
            public string PAN { get; set; }
            public string EntityCode { get; set; }
        }
    }
}
