/*
 * Reshapes the first table of a sheet data set for the chosen account type before conversion. Most
 * branches read a second, model table, taking values from its row 0 and names from its headers,
 * and add columns to the first table whose default value fills every row, placed at fixed
 * positions with SetOrdinal. Every branch returns dataSet.Tables[0], changed in place where it
 * makes changes. The result always passes through EmptyRowFilter, and the two inventory types get
 * one more step that also sees the source file path. Branches that read the model table without a
 * guard throw when it is missing, empty or narrower than their fixed indexes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ExcelToTally
{
    public class ExtraTableProcessManager
    {
        public DataTable Process(AccountType accountType, DataSet dataSet, string sourceFilePath)
        {
            // Account types with no case below keep the first table as it is and go straight to
            // the empty-row filter.
            var dataTable = dataSet.Tables[0];
            switch (accountType)
            {
                case AccountType.Cost_centre_2:
                    dataTable = ProcessCostCentre2(accountType, dataSet);
                    break;

                case AccountType.Cost_centre_3:
                    dataTable = ProcessCostCentre3(accountType, dataSet);
                    break;

                case AccountType.Cost_centre_4:
                    dataTable = ProcessCostCentre4(accountType, dataSet);
                    break;

                case AccountType.Cost_centre_multiple:
                    dataTable = ProcessCostCentreMultiple(accountType, dataSet);
                    break;

                case AccountType.Cost_centre_columnar:
                    dataTable = ProcessCostCentreColumnar(accountType, dataSet);
                    break;

                case AccountType.Multiple_task_1:
                case AccountType.Multiple_sales:
                case AccountType.Multiple_purchase:
                case AccountType.Multiple_purchase_as_invoice:
                case AccountType.Multiple_sales_as_invoice:
                case AccountType.Bank_4:
                case AccountType.Credit_note_multiple:
                case AccountType.Debit_note_multiple:
                case AccountType.Journal:
                case AccountType.Journal_purchase_inventory:
                case AccountType.Journal_sales_inventory:
                case AccountType.Cost_centre_purchase:
                case AccountType.Cost_centre_sales:
                case AccountType.Credit_note_multiple_as_invoice:
                case AccountType.Debit_note_multiple_as_invoice:
                case AccountType.Day_book:
                    dataTable = ProcessMultiple(accountType, dataSet);
                    break;

                case AccountType.Multiple_simple:
                    dataTable = ProcessMultipleSimple(accountType, dataSet);
                    break;

                case AccountType.Purchase_without_inventory:
                case AccountType.Sales_without_inventory:
                case AccountType.Credit_note_without_inventory:
                case AccountType.Debit_note_without_inventory:
                    // Without-inventory vouchers put their first Dr/Cr marker at position 9 and
                    // read model columns from 9 on; the cost-centre and auto types further down
                    // pass 10, the same layout shifted one column right.
                    dataTable = ProcessLedgerPairs(accountType, dataSet, 9);
                    break;

                case AccountType.Sales_as_invoice:
                case AccountType.Purchase_as_invoice:
                case AccountType.Credit_note_as_invoice:
                case AccountType.Debit_note_as_invoice:
                    // Invoice-style types get ledger-name columns only, with no Dr/Cr markers,
                    // starting at position 10.
                    dataTable = ProcessAsInvoice(accountType, dataSet, 10);
                    break;

                case AccountType.Cost_centre:
                case AccountType.Sales_purchase_auto:
                    dataTable = ProcessLedgerPairs(accountType, dataSet, 10);
                    break;

                case AccountType.Sales_with_inventory:
                case AccountType.Purchase_with_inventory:
                case AccountType.Purchase_inventory:
                case AccountType.Sales_inventory:
                case AccountType.Purchase_with_inventory_ex:
                case AccountType.Sales_with_inventory_ex:
                case AccountType.Credit_note_with_inventory:
                case AccountType.Debit_note_with_inventory:
                    dataTable = ProcessWithInventory(accountType, dataSet);
                    break;

                case AccountType.Bank_1:
                case AccountType.Bank_5:
                case AccountType.Bank_6:
                    dataTable = MergeBankNarrations(accountType, dataSet);
                    break;

                case AccountType.Cost_centre_1:
                    dataTable = ProcessCostCentre1(dataSet);
                    break;

                default:
                    // nothing to do
                    break;
            }

            // add global EmptyRowFilter
            var emptyRowFilter = new EmptyRowFilter();
            // Runs for every account type, including those the switch leaves alone, and the table
            // it returns replaces the working one.
            dataTable = emptyRowFilter.Process(dataTable, accountType);

            // Only these two inventory types take this extra step; any value the call returns is
            // dropped, so only changes it makes to the passed table reach the caller.
            if (accountType == AccountType.Purchase_inventory || accountType == AccountType.Sales_inventory)
            {
                var extraProcessor = new ExtraProcessPurchaseSalesInventory();
                extraProcessor.Process(dataTable, sourceFilePath);
            }

            return dataTable;
        }

        /// <summary>
        /// Folds continuation rows into the ledger row above them: a row with an empty "Ledger 1"
        /// has its Narration appended, after a space, to the last row that had a ledger, and is
        /// then deleted. Example: a ledger row with narration "Paid rent" followed by a
        /// blank-ledger row "for office" leaves one row reading "Paid rent for office".
        /// </summary>
        private DataTable MergeBankNarrations(AccountType accountType, DataSet dataSet)
        {
            DataTable dataTable = dataSet.Tables[0];
            DataRow lastLedger = null;

            foreach (DataRow row in dataTable.Rows)
            {
                if (string.IsNullOrEmpty(row["Ledger 1"].ToString()))
                {
                    // Nothing merges unless a ledger row has already been seen and both narrations
                    // are non-empty; otherwise the blank-ledger row stays as its own row.
                    if (lastLedger != null && !string.IsNullOrEmpty(lastLedger["Narration"].ToString()) && !string.IsNullOrEmpty(row["Narration"].ToString()))
                    {
                        lastLedger["Narration"] = lastLedger["Narration"].ToString() + " " + row["Narration"]?.ToString();
                        // lastLedger is not moved, so several continuation rows in sequence all
                        // append to the same ledger row.
                        row.Delete();
                    }
                }
                else
                {
                    lastLedger = row;
                }
            }

            // Committing drops the rows marked deleted, so the table shrinks by one row for each
            // merged narration.
            dataTable.AcceptChanges();

            return dataTable;
        }

        /// <summary>
        /// Appends a "Voucher Select1" column at the end of the first table, every row defaulting
        /// to the model table's row 0, column 1 value, or to empty when the data set has only one
        /// table.
        /// </summary>
        private DataTable ProcessWithInventory(AccountType accountType, DataSet dataSet)
        {
            // inject the first non empty row of modal side in to voucher select
            string voucherSelect = string.Empty;
            if (dataSet.Tables.Count > 1)
            {
                // Throws when the model table has no rows or fewer than two columns.
                voucherSelect = dataSet.Tables[1].Rows[0][1].ToString();
            }

            var newColumn = new DataColumn("Voucher Select1");
            newColumn.DefaultValue = voucherSelect;
            dataSet.Tables[0].Columns.Add(newColumn);
            // Add already placed the column last, so moving it to Count - 1 leaves it at the end.
            newColumn.SetOrdinal(dataSet.Tables[0].Columns.Count - 1);

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Adds "Voucher Select" at position 2 from model cell (0,0) and "Dr# Cr#1" at 8 from model
        /// column 7, then pairs "Ledger N" and "Dr# Cr#N" for N = 2 to 20, the name from a model
        /// header and the marker from row 0 of that column. Trace: N=2 reads model column 10 into
        /// positions 12 and 13; N=3 reads column 13 into 17 and 18; pairs stay five positions and
        /// three model columns apart, so N=18 reads column 58 into 92 and 93.
        /// </summary>
        private DataTable ProcessCostCentreColumnar(AccountType accountType, DataSet dataSet)
        {
            // inject the first non empty row of modal side in to voucher select
            string voucherSelect = dataSet.Tables[1].Rows[0][0].ToString();

            var newColumn = new DataColumn("Voucher Select");
            newColumn.DefaultValue = voucherSelect;
            dataSet.Tables[0].Columns.Add(newColumn);
            // Inserting here shifts the later original columns right, so the fixed positions below
            // already count this column.
            newColumn.SetOrdinal(2);

            newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][7].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(8);

            var ordinal = 12;

            var startIndex = 10;

            // voucher
            var voucherIndex = 2;

            var added = new List<string>();

            while (voucherIndex <= 20)
            {
                // A header equal to "F" plus its 1-based column number, such as "F11" on column
                // 10, is treated as unnamed and gives an empty ledger name.
                var order = dataSet.Tables[1].Columns[startIndex].ColumnName;
                if (order == "F" + (startIndex + 1))
                {
                    order = string.Empty;
                }

                // Any header containing "Round Off" is cut back to exactly that text, so its
                // variants map to one ledger name.
                if (order.Contains("Round Off"))
                {
                    order = "Round Off";
                }

                // model :ledger row 1
                newColumn = new DataColumn("Ledger " + voucherIndex.ToString());
                newColumn.DefaultValue = order;
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);
                ordinal++;

                // amount seperator 1
                newColumn = new DataColumn("Dr# Cr#" + voucherIndex.ToString());
                // With no ledger name the marker is left empty too, so an unnamed model column
                // adds a blank pair.
                newColumn.DefaultValue = string.IsNullOrEmpty(order) ? string.Empty : dataSet.Tables[1].Rows[0][startIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                // The last two pairs are packed tighter: N=19 reads model column 61 into 97 and
                // 98, then the step drops to two positions and one model column, so N=20 reads
                // column 62 into 100 and 101.
                if (voucherIndex == 19 || voucherIndex == 20)
                {
                    ordinal += 2;
                    startIndex++;
                    voucherIndex++;
                }
                else
                {
                    ordinal += 4;
                    startIndex += 3;
                    voucherIndex++;
                }
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Drops TYPE and RATE from the first table if present, adds "Dr# Cr#1" at position 8 from
        /// model column 8, then "Dr# Cr#2" to "Dr# Cr#20" every third position from 11, reading
        /// every second model column from 10. Trace: marker 2 reads column 10 into 11, marker 3
        /// reads 12 into 14, marker 20 reads 46 into 65.
        /// </summary>
        private DataTable ProcessCostCentre2(AccountType accountType, DataSet dataSet)
        {
            // remove tax columns, if created by template field function
            if (dataSet.Tables[0].Columns.Contains("TYPE"))
            {
                dataSet.Tables[0].Columns.Remove("TYPE");
            }

            if (dataSet.Tables[0].Columns.Contains("RATE"))
            {
                dataSet.Tables[0].Columns.Remove("RATE");
            }

            // These fixed positions count the table after TYPE and RATE are gone, so the removal
            // has to come first.
            var drCrIndex = 8;
            DataColumn newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][drCrIndex].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(8);

            // param start ordinal
            var ordinal = 11;

            // param dr cr index
            var dataIndex = 10;

            // amount seperator ordinals
            var addedOrdinals = new List<string>();

            // amount seperator col
            var dataColumn = 2;

            while (dataColumn <= 20)
            {
                newColumn = new DataColumn("Dr# Cr#" + dataColumn.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][dataIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                dataColumn++;
                ordinal += 3;
                dataIndex += 2;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Adds "Dr# Cr#1" at position 9 from model column 8, then "Dr# Cr#2" to "Dr# Cr#18" six
        /// positions apart from 14 while stepping five model columns from 13, so marker 18 reads
        /// column 93 into position 110. This layout removes no columns and stops at 18 markers.
        /// </summary>
        private DataTable ProcessCostCentre3(AccountType accountType, DataSet dataSet)
        {
            var drCrIndex = 8;
            DataColumn newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][drCrIndex].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(9);

            // param start ordinal
            var ordinal = 14;

            // param dr cr index
            var dataIndex = 13;

            // amount seperator ordinals
            var addedOrdinals = new List<string>();

            // amount seperator col
            var dataColumn = 2;

            while (dataColumn <= 18)
            {
                newColumn = new DataColumn("Dr# Cr#" + dataColumn.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][dataIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                dataColumn++;
                ordinal += 6;
                dataIndex += 5;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Adds "Voucher Select" at 2 from model cell (0,0) and "Dr# Cr#1" at 8 from model column
        /// 7, then "Dr# Cr#2" to "Dr# Cr#20" five positions apart from 13 while stepping four model
        /// columns from 11, ending with marker 20 from column 83 at position 103. Positions from 8
        /// on already count the inserted "Voucher Select".
        /// </summary>
        private DataTable ProcessCostCentreMultiple(AccountType accountType, DataSet dataSet)
        {
            // inject the first non empty row of modal side in to voucher select
            string voucherSelect = dataSet.Tables[1].Rows[0][0].ToString();

            var newColumn = new DataColumn("Voucher Select");
            newColumn.DefaultValue = voucherSelect;
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(2);

            newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][7].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(8);

            var ordinal = 13;

            var dataIndex = 11;
            var added = new List<string>();
            var dataColumn = 2;

            while (dataColumn <= 20)
            {
                newColumn = new DataColumn("Dr# Cr#" + dataColumn.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][dataIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                dataColumn++;
                ordinal += 5;
                dataIndex += 4;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Same marker run as the multiple cost-centre layout but without "Voucher Select": "Dr#
        /// Cr#1" at 8 from model column 8, then markers 2 to 20 at positions 13, 18, up to 103,
        /// from model columns 12, 16, up to 84.
        /// </summary>
        private DataTable ProcessCostCentre4(AccountType accountType, DataSet dataSet)
        {
            var newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][8].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(8);

            var ordinal = 13;

            var dataIndex = 12;
            var added = new List<string>();
            var dataColumn = 2;

            while (dataColumn <= 20)
            {
                newColumn = new DataColumn("Dr# Cr#" + dataColumn.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][dataIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                dataColumn++;
                ordinal += 5;
                dataIndex += 4;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Drops TYPE and RATE from the first table, trims some columns from the model table, then
        /// adds "Dr# Cr#1" to "Dr# Cr#21" at positions 9, 12, up to 69, from model columns 9, 11,
        /// up to 49. Model columns are read by position, so the headers removed first decide what
        /// each marker picks up.
        /// </summary>
        private DataTable ProcessMultiple(AccountType accountType, DataSet dataSet)
        {
            var firstTable = dataSet.Tables[0];

            if (firstTable.Columns.Contains("TYPE"))
            {
                firstTable.Columns.Remove("TYPE");
            }

            if (firstTable.Columns.Contains("RATE"))
            {
                firstTable.Columns.Remove("RATE");
            }

            // Without a model table only the tax-column removal applies.
            if (dataSet.Tables.Count < 2)
            {
                return firstTable;
            }

            var secondTable = dataSet.Tables[1];
            switch (accountType)
            {
                // Journal and day-book types keep every model column, so their markers read the
                // positions as loaded.
                case AccountType.Journal:
                case AccountType.Day_book:
                    // no column to remove
                    break;

                default:
                    // Cost-centre purchase and sales keep F12 when present, so their marker
                    // positions read past it.
                    if (accountType != AccountType.Cost_centre_purchase && accountType != AccountType.Cost_centre_sales)
                    {
                        if (secondTable.Columns.Contains("F12"))
                        {
                            secondTable.Columns.Remove("F12");
                        }
                    }

                    if (secondTable.Columns.Contains("F13"))
                    {
                        secondTable.Columns.Remove("F13");
                    }

                    if (secondTable.Columns.Contains("STATE"))
                    {
                        secondTable.Columns.Remove("STATE");
                    }

                    if (secondTable.Columns.Contains("F14"))
                    {
                        secondTable.Columns.Remove("F14");
                    }

                    break;
            }

            var ordinal = 9;
            var startIndex = 9;
            for (int i = 1; i <= 21; i++)
            {
                DataColumn newColumn = new DataColumn("Dr# Cr#" + i.ToString());
                newColumn.DefaultValue = secondTable.Rows[0][startIndex].ToString();
                firstTable.Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                ordinal += 3;
                startIndex += 2;
            }

            // These two types also get "Cost Category", defaulting to the header text of model
            // column 8, and "Cost Centre", defaulting to that column's row 0 value; both are
            // appended last.
            if (accountType == AccountType.Cost_centre_purchase || accountType == AccountType.Cost_centre_sales)
            {
                DataColumn newColumn = new DataColumn("Cost Category");
                newColumn.DefaultValue = dataSet.Tables[1].Columns[8].ColumnName.ToString();

                firstTable.Columns.Add(newColumn);

                newColumn = new DataColumn("Cost Centre");
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][8].ToString();

                firstTable.Columns.Add(newColumn);
            }

            return firstTable;
        }

        /// <summary>
        /// Strips tax columns from the first table and F11 to F15 from the model table, inserts
        /// "Voucher Select" at 1 from model cell (0,0) and empty "DAY" and "MONTH" at 2 and 3, then
        /// "Dr# Cr#1" to "Dr# Cr#20" at positions 9, 12, up to 66, from model columns 7, 9, up to
        /// 45, counted after the F columns are removed.
        /// </summary>
        private DataTable ProcessMultipleSimple(AccountType accountType, DataSet dataSet)
        {
            var firstDataTable = dataSet.Tables[0];
            var secondDataTable = dataSet.Tables[1];

            // always remove tax columns from source sheet.
            RemoveTaxColumns(firstDataTable);

            // remove 'extra' columns from model ledger sheet
            RemoveExtraColumns(secondDataTable);

            // Convert.ToString gives an empty string for a null cell rather than throwing.
            string voucherSelect = Convert.ToString(secondDataTable.Rows[0][0]);
            var newColumn = new DataColumn("Voucher Select");
            newColumn.DefaultValue = voucherSelect;
            firstDataTable.Columns.Add(newColumn);
            newColumn.SetOrdinal(1);

            newColumn = new DataColumn("DAY");
            newColumn.DefaultValue = string.Empty;
            firstDataTable.Columns.Add(newColumn);
            newColumn.SetOrdinal(2);

            newColumn = new DataColumn("MONTH");
            newColumn.DefaultValue = string.Empty;
            firstDataTable.Columns.Add(newColumn);
            newColumn.SetOrdinal(3);

            var ordinal = 9;
            var startIndex = 7;

            for (int i = 1; i <= 20; i++)
            {
                newColumn = new DataColumn("Dr# Cr#" + i.ToString());
                newColumn.DefaultValue = secondDataTable.Rows[0][startIndex].ToString();
                firstDataTable.Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                ordinal += 3;
                startIndex += 2;
            }

            return firstDataTable;
        }

        /// <summary>
        /// Adds "Dr# Cr#1" at position ledRowIndex from that model column, then 29 pairs "Ledger N"
        /// and "Dr# Cr#N" for N = 2 to 30 from the next model columns, the header giving the name
        /// and row 0 the marker. Pairs step by three positions, leaving one original column before
        /// each. Trace with 9: marker 1 goes to 9 from column 9; N=2 reads column 10 into 11 and
        /// 12; N=30 reads column 38 into 95 and 96.
        /// </summary>
        private DataTable ProcessLedgerPairs(AccountType accountType, DataSet dataSet, int ledRowIndex)
        {
            // inject Dr# Cr#1
            var newColumn = new DataColumn("Dr# Cr#1");
            newColumn.DefaultValue = dataSet.Tables[1].Rows[0][ledRowIndex].ToString();
            dataSet.Tables[0].Columns.Add(newColumn);
            newColumn.SetOrdinal(ledRowIndex);

            // From here ledRowIndex is the first model column of the loop, one past the marker
            // just read.
            ledRowIndex += 1;

            var ordinal = ledRowIndex + 1;
            var voucherIndex = 2;

            // some labels are not maintained correctly in source template, adding to handle duplicate label
            var added = new List<string>();
            var startColumn = ledRowIndex;
            var noOfLedgers = 29;

            for (int i = startColumn; i < startColumn + noOfLedgers; i++)
            {
                var order = dataSet.Tables[1].Columns[i].ColumnName.Replace('#', '.');

                // With every '#' turned into '.', a header whose text minus its last character
                // matches an earlier header takes that shorter name: "CGST" then "CGST1" both give
                // "CGST". The match is against any earlier header, so "Sale" followed by "Sales"
                // also gives "Sale".
                var key = order.Remove(order.Length - 1, 1);

                if (added.Contains(key))
                {
                    order = key;
                }
                else
                {
                    added.Add(order);
                }

                // model :ledger row 1
                newColumn = new DataColumn("Ledger " + voucherIndex.ToString());
                // An unnamed model column, headed "F" plus its 1-based number, gives an empty
                // ledger name, while its marker is still copied from row 0.
                newColumn.DefaultValue = order == "F" + (i + 1) ? string.Empty : order;
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                newColumn = new DataColumn("Dr# Cr#" + voucherIndex.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][i].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                // The marker sits right after its ledger column, and the next pair starts three
                // positions on.
                newColumn.SetOrdinal(ordinal + 1);

                voucherIndex++;

                ordinal += 3;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Adds only "Ledger 2" to "Ledger 30" from model headers ledRowIndex to ledRowIndex + 28,
        /// two positions apart from ledRowIndex, with the same '#' and duplicate-name handling as
        /// the ledger-pair layout. Trace with 10: column 10 gives "Ledger 2" at 10, column 38 gives
        /// "Ledger 30" at 66.
        /// </summary>
        private DataTable ProcessAsInvoice(AccountType accountType, DataSet dataSet, int ledRowIndex)
        {
            DataColumn newColumn = null;

            int ordinal = ledRowIndex;

            int voucherIndex = 2;

            // some labels are not maintained correctly in source template, adding to handle duplicate label
            var added = new List<string>();
            var startColumn = ledRowIndex;
            var noOfLedgers = 29;

            for (int i = startColumn; i < startColumn + noOfLedgers; i++)
            {
                var order = dataSet.Tables[1].Columns[i].ColumnName.Replace('#', '.');

                var key = order.Remove(order.Length - 1, 1);

                if (added.Contains(key))
                {
                    order = key;
                }
                else
                {
                    added.Add(order);
                }

                // model :ledger row 1
                newColumn = new DataColumn("Ledger " + voucherIndex.ToString());
                newColumn.DefaultValue = order == "F" + (i + 1) ? string.Empty : order;
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                voucherIndex++;

                ordinal += 2;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Adds "Dr# Cr#1" to "Dr# Cr#18", marker i reading model column 8 + 8(i-1) and landing at
        /// that index plus i-1. Trace: marker 1 reads 8 into 8, marker 2 reads 16 into 17, marker 3
        /// reads 24 into 26, marker 18 reads 144 into 161.
        /// </summary>
        private DataTable ProcessCostCentre1(DataSet dataSet)
        {
            var ordinal = 8;
            var startIndex = 8;

            // occurrence counter
            var j = 0;

            for (int i = 1; i <= 18; i++)
            {
                DataColumn newColumn = new DataColumn("Dr# Cr#" + i.ToString());
                newColumn.DefaultValue = dataSet.Tables[1].Rows[0][startIndex].ToString();
                dataSet.Tables[0].Columns.Add(newColumn);
                newColumn.SetOrdinal(ordinal);

                startIndex += 8;

                // The next marker goes at its model index plus the count already inserted: one for
                // this pass plus j for the earlier ones.
                ordinal = startIndex + 1 + j;

                j++;
            }

            return dataSet.Tables[0];
        }

        /// <summary>
        /// Absent columns are skipped, so the call does nothing to a table that has none of them.
        /// </summary>
        private static void RemoveTaxColumns(DataTable table)
        {
            if (table.Columns.Contains("TYPE"))
            {
                table.Columns.Remove("TYPE");
            }

            if (table.Columns.Contains("RATE"))
            {
                table.Columns.Remove("RATE");
            }

            if (table.Columns.Contains("CGST"))
            {
                table.Columns.Remove("CGST");
            }

            if (table.Columns.Contains("SGST"))
            {
                table.Columns.Remove("SGST");
            }

            if (table.Columns.Contains("IGST"))
            {
                table.Columns.Remove("IGST");
            }
        }

        /// <summary>
        /// Removal shifts later model columns left, and the fixed model indexes in the simple
        /// multiple layout count positions after it.
        /// </summary>
        private static void RemoveExtraColumns(DataTable table)
        {
            if (table.Columns.Contains("F11"))
            {
                table.Columns.Remove("F11");
            }

            if (table.Columns.Contains("F12"))
            {
                table.Columns.Remove("F12");
            }

            if (table.Columns.Contains("F13"))
            {
                table.Columns.Remove("F13");
            }

            if (table.Columns.Contains("F14"))
            {
                table.Columns.Remove("F14");
            }

            if (table.Columns.Contains("F15"))
            {
                table.Columns.Remove("F15");
            }
        }
    }
}
