namespace ExcelToTally
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Provides functionality to reconcile GSTR-2B data with daybook data
    /// This class is responsible for matching and comparing invoice data between
    /// GSTR-2B portal data and the user's accounting software data
    /// </summary>
    public class Gstr2b_reconcile_manager
    {
        /// <summary>
        /// Reconciles GSTR-2B data with daybook data
        /// </summary>
        /// <param name="g2aDataTable">GSTR2A data in portal format</param>
        /// <param name="tallyDataTable">Daybook data in custom format</param>
        /// <param name="dayBookColumns">Mapping of column names between daybook and GST formats</param>
        /// <returns>A data table with reconciliation results</returns>
        public DataTable Reconcile(DataTable g2aDataTable, DataTable tallyDataTable, Dictionary<string, string> dayBookColumns)
        {
            // Create a new data table to store reconciliation results
            DataTable recoTable = CreateReconciliationTable();

            // Create dictionaries to look up rows by GST number and invoice number
            Dictionary<string, List<DataRow>> g2aLookup = CreateLookupDictionary(g2aDataTable, GstrCommon.GSTR2BColumns["GST"], GstrCommon.GSTR2BColumns["Invoice"]);
            // Both tables are keyed as upper-cased GSTIN, then "|", then the normalized invoice
            // number, so the two key formats must stay identical or nothing will match.
            Dictionary<string, List<DataRow>> tallyLookup = CreateLookupDictionary(tallyDataTable, dayBookColumns["GST"], dayBookColumns["Invoice"]);
            // Each GSTR-2B row is used once; the second pass lists the unused ones as "Not found
            // in DayBook".
            HashSet<DataRow> usedG2aRows = new HashSet<DataRow>();
            
            // Process records from daybook
            int matchNo = 1;
            // Match numbers follow the order of this dictionary, which is the order in which each
            // key first appears in the daybook table.
            foreach (var kvp in tallyLookup)
            {
                string key = kvp.Key;
                List<DataRow> tallyRows = kvp.Value;

                if (g2aLookup.ContainsKey(key))
                {
                    // GST + Invoice key exists in GSTR2A
                    List<DataRow> g2aRows = g2aLookup[key];
                    // Exact matches are paired first, so a daybook row that does not match cannot
                    // take the GSTR-2B row that a later daybook row matches.
                    List<DataRow> unmatchedTallyRows = new List<DataRow>();
                    
                    // Check each row with matching key
                    foreach (var tallyRow in tallyRows)
                    {
                        // A daybook row needs one unused GSTR-2B row with equal invoice value, IGST,
                        // CGST and SGST. Taxable value and cess are not compared.
                        bool matchFound = false;
                        
                        // Look for exact match of values
                        foreach (var g2aRow in g2aRows.Where(r => !usedG2aRows.Contains(r)))
                        {
                            // Compare amounts for exact match
                            decimal tallyValue = GetDecimalSafe(tallyRow, dayBookColumns["Value"]);
                            decimal tallyIGST = GetDecimalSafe(tallyRow, dayBookColumns["IGST"]);
                            decimal tallyCGST = GetDecimalSafe(tallyRow, dayBookColumns["CGST"]);
                            decimal tallySGST = GetDecimalSafe(tallyRow, dayBookColumns["SGST"]);
                            
                            decimal g2aValue = GetDecimalSafe(g2aRow, GstrCommon.GSTR2BColumns["Value"]);
                            decimal g2aIGST = GetDecimalSafe(g2aRow, GstrCommon.GSTR2BColumns["IGST"]);
                            decimal g2aCGST = GetDecimalSafe(g2aRow, GstrCommon.GSTR2BColumns["CGST"]);
                            decimal g2aSGST = GetDecimalSafe(g2aRow, GstrCommon.GSTR2BColumns["SGST"]);
                            
                            // The comparison is exact decimal equality. For example, 1180.00 and
                            // 1180.5 do not match, and neither does a value that failed to parse
                            // and fell back to 0.
                            if (tallyValue == g2aValue && tallyIGST == g2aIGST && tallyCGST == g2aCGST && tallySGST == g2aSGST)
                            {
                                matchFound = true;
                                usedG2aRows.Add(g2aRow);
                                // Both rows are built before either is added. If one was skipped
                                // because a field was blank, neither is added and matchNo is not
                                // advanced.
                                DataRow tallyReconRow = AddReconciliationRow(recoTable, matchNo, tallyRow, tallyDataTable, dayBookColumns, "Match");
                                DataRow g2aReconRow = AddReconciliationRow(recoTable, matchNo, g2aRow, g2aDataTable, "Match");
                                
                                // Only add rows if they were successfully created
                                if (tallyReconRow != null && g2aReconRow != null)
                                {
                                    recoTable.Rows.Add(tallyReconRow);
                                    recoTable.Rows.Add(g2aReconRow);
                                    AddSpaceRow(recoTable);
                                    matchNo++;
                                }
                                // Only the first unused GSTR-2B row that matches is used.
                                break;
                            }
                        }
                        
                        if (!matchFound)
                            unmatchedTallyRows.Add(tallyRow);
                    }
                    
                    // Record a mismatch for each daybook row with no exact match, against the
                    // GSTR-2B rows of the key that are still unused
                    foreach (var tallyRow in unmatchedTallyRows)
                    {
                        List<DataRow> unusedG2aRows = g2aRows.Where(r => !usedG2aRows.Contains(r)).ToList();
                        // With no unused GSTR-2B row left under the key, the daybook row is not
                        // found in GSTR-2B.
                        DataRow tallyReconRow = AddReconciliationRow(recoTable, matchNo, tallyRow, tallyDataTable, dayBookColumns, unusedG2aRows.Count > 0 ? "Mismatch - Values don't match with GSTR2B" : "Not found in GSTR2B");
                        // A skipped daybook row still lets its GSTR-2B rows be listed below
                        // under the same match number.
                        if (tallyReconRow != null)
                        {
                            recoTable.Rows.Add(tallyReconRow);
                            if (unusedG2aRows.Count == 0)
                                AddSpaceRow(recoTable);
                        }
                        
                        // Add corresponding GSTR2A records
                        foreach (var g2aRow in unusedG2aRows)
                        {
                            usedG2aRows.Add(g2aRow);
                            DataRow g2aReconRow = AddReconciliationRow(recoTable, matchNo, g2aRow, g2aDataTable, "Mismatch - Values don't match with DayBook");
                            
                            if (g2aReconRow != null)
                            {
                                recoTable.Rows.Add(g2aReconRow);
                                // The spacer row follows each GSTR-2B row, so the first one
                                // sits between the daybook row and any further GSTR-2B rows.
                                AddSpaceRow(recoTable);
                            }
                        }
                        
                        // Always increment match number after processing a daybook record
                        matchNo++;
                    }
                }
                else
                {
                    // GST + Invoice key doesn't exist in GSTR2A
                    foreach (var tallyRow in tallyRows)
                    {
                        // Add the daybook record with 'not found' remark
                        var kv = AddReconciliationRow(recoTable, matchNo, tallyRow, tallyDataTable, dayBookColumns, "Not found in GSTR2B");
                        
                        // Only add row if it was successfully created
                        if (kv != null)
                        {
                            // The match number only advances when a row is actually added, so rows
                            // that were skipped leave no gaps in the numbering.
                            recoTable.Rows.Add(kv);
                            AddSpaceRow(recoTable);
                            matchNo++;
                        }
                    }
                }
            }
            
            // Process records from GSTR2A that don't exist in daybook
            foreach (var kvp in g2aLookup)
            {
                // GSTR-2B rows left unused by the daybook pass are reported here, and their match
                // numbers continue on from the daybook pass.
                foreach (var g2aRow in kvp.Value.Where(r => !usedG2aRows.Contains(r)))
                {
                    // Add the GST2A record with 'not found' remark
                    DataRow kv = AddReconciliationRow(recoTable, matchNo, g2aRow, g2aDataTable, "Not found in DayBook");
                    
                    // Only add row if it was successfully created
                    if (kv != null)
                    {
                        recoTable.Rows.Add(kv);
                        AddSpaceRow(recoTable);
                        matchNo++;
                    }
                }
            }
            
            return recoTable;
        }
        /// <summary>
        /// Adds a blank space row to the reconciliation table
        /// </summary>
        private static void AddSpaceRow(DataTable recoTable)
        {
            // The blank row is there only to separate groups in the output. All its columns are
            // DBNull, including Match No and Remarks.
            DataRow row = recoTable.NewRow();
            // Leave all values as blank by default
            recoTable.Rows.Add(row);
        }
        
        /// <summary>
        /// Creates a new data table for storing reconciliation results with appropriate columns
        /// </summary>
        /// <returns>A new reconciliation data table</returns>
        private DataTable CreateReconciliationTable()
        {
            // Column names here are matched by string elsewhere, for example "Remarks", "Match
            // No", "Sheet" and "Party Name" in the summary.
            DataTable recoTable = new DataTable("Reconciliation");
            
            // Add columns for reconciliation data
            recoTable.Columns.Add("Match No", typeof(int));
            recoTable.Columns.Add("Sheet", typeof(string));
            recoTable.Columns.Add("GST Number", typeof(string));
            recoTable.Columns.Add("Invoice Number", typeof(string));
            recoTable.Columns.Add("Party Name", typeof(string));
            recoTable.Columns.Add("Invoice Date", typeof(string));
            recoTable.Columns.Add("Total Value", typeof(decimal));
            recoTable.Columns.Add("Taxable Value", typeof(decimal));
            recoTable.Columns.Add("I-GST", typeof(decimal));
            recoTable.Columns.Add("C-GST", typeof(decimal));
            recoTable.Columns.Add("S-GST", typeof(decimal));
            recoTable.Columns.Add("CESS", typeof(decimal));
            recoTable.Columns.Add("File Name", typeof(string));
            recoTable.Columns.Add("Line No", typeof(int));
            recoTable.Columns.Add("Remarks", typeof(string));
            
            return recoTable;
        }
        
        /// <summary>
        /// Creates a dictionary that maps GST+Invoice keys to rows in a data table
        /// </summary>
        /// <param name="dataTable">The data table to create lookup for</param>
        /// <param name="gstColumn">The column name containing GST numbers</param>
        /// <param name="invoiceColumn">The column name containing invoice numbers</param>
        /// <returns>A dictionary mapping GST+Invoice keys to rows</returns>
        private Dictionary<string, List<DataRow>> CreateLookupDictionary(DataTable dataTable, string gstColumn, string invoiceColumn)
        {
            Dictionary<string, List<DataRow>> lookup = new Dictionary<string, List<DataRow>>();
            
            foreach (DataRow row in dataTable.Rows)
            {
                // Get GST and invoice number with safety checks
                string gst = GetSafeString(row, gstColumn);
                string invoice = GetSafeString(row, invoiceColumn);
                
                // Create key by combining GST and normalized invoice numbers
                string key = gst.ToUpper() + "|" + StringHelper.NormalizeInvoiceNumber(invoice);
                
                // Add to dictionary mapping key to row
                if (!lookup.ContainsKey(key))
                {
                    // A key can hold more than one row, for example the same invoice booked twice.
                    // Rows with a blank GSTIN or invoice still get a key here.
                    lookup[key] = new List<DataRow>();
                }
                lookup[key].Add(row);
            }
            
            return lookup;
        }
        
        /// <summary>
        /// Creates a reconciliation row from a source data row
        /// </summary>
        /// <param name="recoTable">The reconciliation data table</param>
        /// <param name="matchNo">Match number for this reconciliation pair</param>
        /// <param name="row">Source data row to extract values from</param>
        /// <param name="sourceTable">Source data table</param>
        /// <param name="dayBookColumns">Column mapping dictionary</param>
        /// <param name="remarks">Remarks for this reconciliation row</param>
        /// <returns>New data row with reconciliation information</returns>
        private DataRow AddReconciliationRow(DataTable recoTable, int matchNo, DataRow row, DataTable sourceTable, Dictionary<string, string> dayBookColumns, string remarks)
        {
            // The daybook column mapping comes from the caller, so it must contain the keys GST,
            // Invoice, Party, Date, Value, Taxable, IGST, CGST, SGST and CESS, or indexing it will
            // throw.
            return AddReconciliationRow(recoTable, matchNo, row, dayBookColumns, sourceTable, remarks, "Tally Sheet");
        }
        
        /// <summary>
        /// Creates a reconciliation row from a GSTR2A source data row
        /// </summary>
        /// <param name="recoTable">The reconciliation data table to add to</param>
        /// <param name="matchNo">Match number for this reconciliation pair</param>
        /// <param name="row">Source data row to extract values from</param>
        /// <param name="sourceTable">Source data table (optional parameter for consistency)</param>
        /// <param name="remarks">Remarks for this reconciliation row</param>
        /// <returns>New data row with reconciliation information from GSTR2A</returns>
        private DataRow AddReconciliationRow(DataTable recoTable, int matchNo, DataRow row, DataTable sourceTable, string remarks)
        {
            // GSTR-2B rows always use the fixed GSTR2BColumns mapping.
            return AddReconciliationRow(recoTable, matchNo, row, GstrCommon.GSTR2BColumns, sourceTable, remarks, "GSTR 2B Sheet");
        }
        
        /// <summary>
        /// Creates a reconciliation row from a source data row    /// </summary>
        /// <param name="recoTable">The reconciliation data table</param>
        /// <param name="matchNo">Match number for this reconciliation pair</param>
        /// <param name="row">Source data row to extract values from</param>
        /// <param name="columnMapping">Column mapping dictionary (logical name to column name)</param>
        /// <param name="sourceTable">Source data table used to find the row's line number</param>
        /// <param name="remarks">Remarks for this reconciliation row</param>
        /// <param name="sheetName">Name of sheet this data is from</param>
        /// <returns>New data row with reconciliation information</returns>
        private DataRow AddReconciliationRow(DataTable recoTable, int matchNo, DataRow row, Dictionary<string, string> columnMapping, DataTable sourceTable, string remarks, string sheetName)
        {
            DataRow newRow = recoTable.NewRow();
            
            // Set basic info
            newRow["Match No"] = matchNo;
            newRow["Sheet"] = sheetName;
            newRow["GST Number"] = GetSafeString(row, columnMapping["GST"]);
            newRow["Invoice Number"] = GetSafeString(row, columnMapping["Invoice"]);

            // Skip rows where either GST Number or Invoice Number is blank
            if (string.IsNullOrEmpty(newRow["GST Number"].ToString()) || 
                string.IsNullOrEmpty(newRow["Invoice Number"].ToString()))
            {
                // A null return means the row is left out of the output, and callers must check
                // for it before adding.
                return null;
            }
            
            // Try multiple column possibilities for party name
            string partyName = GetSafeString(row, columnMapping["Party"]);
            if (string.IsNullOrEmpty(partyName))
            {
                // If the mapped party column is empty, up to four other column names are tried in
                // order.
                partyName = GetPartyNameSafe(row);
            }
            newRow["Party Name"] = partyName;
            
            // Parse and format date correctly
            string dateStr = GetSafeString(row, columnMapping["Date"]);
            newRow["Invoice Date"] = SafeParser.ParseDate(dateStr);

            // Skip rows where Invoice Date is blank
            if (string.IsNullOrEmpty(newRow["Invoice Date"].ToString()))
            {
                // If the date cannot be parsed into a non-empty value, the whole row is dropped.
                return null;
            }
            
            // Numeric values with safe parsing
            newRow["Total Value"] = GetDecimalSafe(row, columnMapping["Value"]);
            newRow["Taxable Value"] = GetDecimalSafe(row, columnMapping["Taxable"]);
            newRow["I-GST"] = GetDecimalSafe(row, columnMapping["IGST"]);
            newRow["C-GST"] = GetDecimalSafe(row, columnMapping["CGST"]);
            newRow["S-GST"] = GetDecimalSafe(row, columnMapping["SGST"]);
            // If any of these amounts fails to parse, it is stored as 0 rather than left null.
            newRow["CESS"] = GetDecimalSafe(row, columnMapping["CESS"]);
            
            // Line number of the row within its source table (1-based)
            newRow["Line No"] = sourceTable.Rows.IndexOf(row) + 1;
            
            // Set remarks
            newRow["Remarks"] = remarks;
            
            return newRow;
        }
        
        /// <summary>
        /// Safely gets a string value from a DataRow column
        /// </summary>
        /// <param name="row">The data row to get value from</param>
        /// <param name="columnName">The column name</param>
        /// <returns>String value or empty string if not available</returns>
        private string GetSafeString(DataRow row, string columnName)
        {
            try
            {
                string resolvedName = GstrCommon.ResolveColumn(row.Table, columnName);
                if (row.Table.Columns.Contains(resolvedName) && row[resolvedName] != DBNull.Value)
                {
                    // ToString() on a numeric cell uses the current culture, so the invoice key
                    // depends on how the value was typed in the source.
                    return row[resolvedName].ToString().Trim();
                }
            }
            catch (Exception ex)
            {
                // Just silently continue and return empty string
                Logger.LogException(ex, $"Failed to get safe string from column: {columnName}", LogLevel.Debug);
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Safely gets a decimal value from a DataRow column
        /// </summary>
        /// <param name="row">The data row to get value from</param>
        /// <param name="columnName">The column name</param>
        /// <returns>Decimal value or 0 if not available or not parseable</returns>
        private decimal GetDecimalSafe(DataRow row, string columnName)
        
        {
            try
            {
                string resolvedName = GstrCommon.ResolveColumn(row.Table, columnName);
                if (row.Table.Columns.Contains(resolvedName) && row[resolvedName] != DBNull.Value)
                {
                    // Extract numeric value from potentially mixed string (e.g. "₹1,234.56" -> 1234.56)
                    var match = Regex.Match(row[resolvedName].ToString(), @"-?\.?\d[\d,.\s]*");
                    if (!match.Success)
                        return 0;
                        
                    // Only the first run of digits, commas, dots and spaces is taken, with a minus
                    // sign before it. For example, "-1,234.50" gives -1234.50 and "12 345" gives
                    // 12345.
                    return Convert.ToDecimal(Regex.Replace(match.Value, @"[,\s]", ""));
                }
            }
            catch (Exception ex)
            {
                // Text such as "1.2.3" fails to convert and ends up here, returning 0.
                Logger.LogException(ex, $"Failed to parse decimal from column: {columnName}", LogLevel.Debug);
            }
            return 0;
        }
        
        /// <summary>
        /// Attempts to find party name from various column options
        /// </summary>
        /// <param name="row">The data row to search</param>
        /// <returns>Party name if found, empty string if not</returns>
        private string GetPartyNameSafe(DataRow row)
        {
            // Try multiple column possibilities
            string[] possibleColumns = new[] { 
                "Party Name", "Trade/Legal Name", "Name", "Particulars" 
            };
            
            foreach (var col in possibleColumns)
            {
                try
                {
                    string resolvedName = GstrCommon.ResolveColumn(row.Table, col);
                    if (row.Table.Columns.Contains(resolvedName) && row[resolvedName] != DBNull.Value)
                    {
                        // Unlike GetSafeString, this value is not trimmed.
                        return row[resolvedName].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, $"Failed to get party name from column: {col}", LogLevel.Debug);
                    // Continue to next column option
                }
            }
            
            return "";
        }
    }
}
