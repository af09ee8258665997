/*
 * Turns a marketplace sales report workbook into sales and credit-note voucher tables, then passes
 * both to the shared e-commerce processing. Process reads the "Sales Report" sheet with headers
 * spanning A1:BE. It then makes two separate passes over the same rows: BuildSalesEntries keeps
 * rows whose Event Type is "Sale", and BuildCreditNoteEntries keeps "Return" rows. Each pass fills
 * a schema from ECommerceSchema, copying a source column only when the sheet has it and otherwise
 * leaving that field unset, and writes fixed party, ledger, unit and country values. The boolean
 * result and progress reporting come from ECommerceSchema.ProcessSalesAndCreditNotes.
 */
using ExcelManager;
using System;
using System.Data;

namespace ExcelToTally
{
    public class FlipkartManager
    {
        public bool Process(string fileName, AccountFacade accountFacade, Action<int, string> progressCallback)
        {
            var readInfo = new ExcelReadInfo
            {
                FilePath = fileName,
                SheetName = "Sales Report",
                HeaderRow = "A1:BE"
            };
            DataSet ds = ExcelReader.ReadAnySheet(readInfo, 1);
            // An empty or unreadable file raises an exception instead of returning false, so
            // callers must handle the throw.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0] == null) throw new Exception("No data found in the provided file.");

            DataTable flipkartData = ds.Tables[0];

            // Rows whose Event Type is anything other than Sale or Return, including blank, end up
            // in neither table.
            DataTable salesEntries = BuildSalesEntries(flipkartData);
            DataTable creditNoteEntries = BuildCreditNoteEntries(flipkartData);

            DataSet salesDataset = new DataSet();
            // Each table goes into its own new DataSet, since a DataTable can belong to only one
            // DataSet at a time.
            salesDataset.Tables.Add(salesEntries);

            DataSet creditNoteDataset = new DataSet();
            creditNoteDataset.Tables.Add(creditNoteEntries);

            return ECommerceSchema.ProcessSalesAndCreditNotes(salesDataset, creditNoteDataset, accountFacade, progressCallback);
        }

        private static DataTable BuildSalesEntries(DataTable flipkartData)
        {
            DataTable salesEntries = ECommerceSchema.CreateSalesSchema();

            foreach (DataRow orderRow in flipkartData.Rows)
            {
                // Only process rows with Event Type = "Sale"
                string eventType = orderRow["Event Type"].ToString();
                // The match ignores case, so "SALE" and "sale" both pass. Event Type is read
                // without a Contains check, so a sheet lacking that column throws
                // ArgumentException here.
                if (!eventType.Equals("Sale", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // NewRow gives a detached row with the schema's columns; any field not set below
                // keeps the schema default until Rows.Add attaches it.
                DataRow row = salesEntries.NewRow();

                // Date - using Buyer Invoice Date column
                if (flipkartData.Columns.Contains("Buyer Invoice Date"))
                {
                    // One invoice date fills both AUTO DATE and DATE as plain text; it is not
                    // parsed here.
                    row["AUTO DATE"] = orderRow["Buyer Invoice Date"].ToString();
                    row["DATE"] = orderRow["Buyer Invoice Date"].ToString();
                }

                // Voucher select
                row["Voucher Select"] = "Flipkart Sales";

                // Voucher number - using Buyer Invoice ID
                if (flipkartData.Columns.Contains("Buyer Invoice ID"))
                {
                    // The buyer invoice id serves as voucher number, reference and serial number,
                    // so rows from the same invoice share all three.
                    row["VOUCHER NO#"] = orderRow["Buyer Invoice ID"].ToString();
                    row["REF NO"] = orderRow["Buyer Invoice ID"].ToString();
                    row["SL NO"] = orderRow["Buyer Invoice ID"].ToString();
                }

                // Narration
                if (flipkartData.Columns.Contains("Product Title/Description"))
                {
                    row["NARRATION"] = orderRow["Product Title/Description"].ToString();
                }

                // GSTIN - not available in file so leave empty
                row["GSTIN"] = "";

                // Party Name
                row["BUYER NAME"] = row["PARTY NAME"] = "Flipkart Party";

                // Total - using Final Invoice Amount
                if (flipkartData.Columns.Contains("Final Invoice Amount"))
                    row["TOTAL"] = orderRow["Final Invoice Amount"].ToString();

                // Ledger name
                row["LEDGER NAME"] = "Sales GST";

                // Item Name - using SKU
                if (flipkartData.Columns.Contains("SKU"))
                    row["ITEM NAME"] = orderRow["SKU"].ToString();

                // Quantity
                if (flipkartData.Columns.Contains("Item Quantity"))
                {
                    // Quantity is copied as text, without checking that it is numeric.
                    row["QTY"] = orderRow["Item Quantity"].ToString();
                }

                row["ITEM UNIT"] = "Nos";
                // RATE and DISC % stay blank, so each row carries only the taxable VALUE and TOTAL
                // amounts and no unit price.
                row["RATE"] = "";
                row["DISC %"] = "";

                // HSN - using HSN Code
                if (flipkartData.Columns.Contains("HSN Code"))
                {
                    row["HSN"] = orderRow["HSN Code"].ToString();
                }

                // Value - using Taxable Value
                if (flipkartData.Columns.Contains("Taxable Value"))
                {
                    row["VALUE"] = orderRow["Taxable Value"].ToString();
                }

                // Transaction type - use helper method
                if (flipkartData.Columns.Contains("CGST Amount"))
                {
                    // ECommerceSchema derives PUR TYPE from the CGST amount text; a sheet with no
                    // CGST column falls back to "Inter".
                    row["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(orderRow["CGST Amount"].ToString());
                }
                else
                {
                    row["PUR TYPE"] = "Inter";
                }

                // GST Rate
                row["GST RATE"] = "";

                // Tax Ledgers - Flipkart uses explicit CGST, SGST, IGST columns
                row["LEDGER 1"] = "Cgst Tax";
                // The tax ledger names are set for every row, but the amounts are filled only when
                // the source column exists. Each amount goes both to its AMOUNT slot and to its
                // own tax column.
                if (flipkartData.Columns.Contains("CGST Amount"))
                {
                    row["AMOUNT 1"] = orderRow["CGST Amount"].ToString();
                    row["CGST"] = orderRow["CGST Amount"].ToString();
                }

                row["LEDGER 2"] = "Sgst Tax";
                if (flipkartData.Columns.Contains("SGST Amount (Or UTGST as applicable)"))
                {
                    row["AMOUNT 2"] = orderRow["SGST Amount (Or UTGST as applicable)"].ToString();
                    row["SGST"] = orderRow["SGST Amount (Or UTGST as applicable)"].ToString();
                }

                row["LEDGER 3"] = "Igst Tax";
                if (flipkartData.Columns.Contains("IGST Amount"))
                {
                    row["AMOUNT 3"] = orderRow["IGST Amount"].ToString();
                    row["IGST"] = orderRow["IGST Amount"].ToString();
                }

                // Empty remaining ledger slots (4-12) - use helper method
                ECommerceSchema.SetEmptyLedgers(row, 4, 12);

                // SUPPLIER DATE is blanked, and ledger slots 4 to 12 were emptied just above, so
                // only the three tax slots hold values.
                row["SUPPLIER DATE"] = "";

                // Address - using billing state
                if (flipkartData.Columns.Contains("Customer's Billing State"))
                {
                    // For sales, the billing state fills both ADDRESS 1 and PLACE OF SUPPLY; the
                    // credit-note builder takes PLACE OF SUPPLY from the delivery state instead.
                    row["ADDRESS 1"] = orderRow["Customer's Billing State"].ToString();
                    row["PLACE OF SUPPLY"] = orderRow["Customer's Billing State"].ToString();
                }
                row["ADDRESS 2"] = "";

                // Country
                row["COUNTRY"] = "India";

                // State - using delivery state
                if (flipkartData.Columns.Contains("Customer's Delivery State"))
                {
                    // The delivery state is read once and copied to STATE, BILL TO PLACE and SHIP
                    // TO PLACE.
                    string deliveryState = orderRow["Customer's Delivery State"].ToString();
                    row["STATE"] = deliveryState;
                    row["BILL TO PLACE"] = deliveryState;
                    row["SHIP TO PLACE"] = deliveryState;
                }

                // Every sale row is marked Unregistered, to match the empty GSTIN set above.
                row["GST REGN TYPE"] = "Unregistered";

                // Pin code - using delivery pincode
                if (flipkartData.Columns.Contains("Customer's Delivery Pincode"))
                {
                    row["PINCODE"] = orderRow["Customer's Delivery Pincode"].ToString();
                }

                // Empty trailing columns - use helper method
                ECommerceSchema.SetEmptyTrailingFields(row, false);

                // The row is added only after every field is set, so the table never holds a
                // half-filled entry.
                salesEntries.Rows.Add(row);
            }

            return salesEntries;
        }

        private static DataTable BuildCreditNoteEntries(DataTable flipkartData)
        {
            DataTable creditNoteEntries = ECommerceSchema.CreateCreditNoteSchema();

            foreach (DataRow orderRow in flipkartData.Rows)
            {
                // Only process rows with Event Type = "Return"
                string eventType = orderRow["Event Type"].ToString();
                // This uses the same case-insensitive filter as the sales pass, keeping only
                // "Return" rows; the Event Type column is again read unconditionally.
                if (!eventType.Equals("Return", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                DataRow row = creditNoteEntries.NewRow();

                // Date - using Buyer Invoice Date column
                if (flipkartData.Columns.Contains("Buyer Invoice Date"))
                {
                    row["AUTO DATE"] = orderRow["Buyer Invoice Date"].ToString();
                    row["DATE"] = orderRow["Buyer Invoice Date"].ToString();
                }

                // Voucher select
                row["Voucher Select"] = "Flipkart Sales";

                // Voucher number - using Buyer Invoice ID
                if (flipkartData.Columns.Contains("Buyer Invoice ID"))
                {
                    // Return rows take their voucher number, reference and serial number from the
                    // same invoice-id column as sales.
                    row["VOUCHER NO#"] = orderRow["Buyer Invoice ID"].ToString();
                    row["REF NO"] = orderRow["Buyer Invoice ID"].ToString();
                    row["SL NO"] = orderRow["Buyer Invoice ID"].ToString();
                }

                // Narration
                if (flipkartData.Columns.Contains("Product Title/Description"))
                {
                    row["NARRATION"] = orderRow["Product Title/Description"].ToString();
                }

                // GSTIN and Registration Type
                row["GSTIN"] = "";
                // The registration type is set earlier here than in the sales pass; the order of
                // these assignments does not change the result.
                row["GST REGN TYPE"] = "Unregistered";

                // Party Name
                row["SUPPLIER NAME"] = row["PARTY NAME"] = "Flipkart Party";

                // Total - using Final Invoice Amount
                if (flipkartData.Columns.Contains("Final Invoice Amount"))
                    row["TOTAL"] = StringHelper.RemoveAmountMinusSign(orderRow["Final Invoice Amount"].ToString());

                // Ledger name
                row["LEDGER NAME"] = "Sales GST";

                // Item Name - using SKU
                if (flipkartData.Columns.Contains("SKU"))
                    row["ITEM NAME"] = orderRow["SKU"].ToString();

                // Quantity
                if (flipkartData.Columns.Contains("Item Quantity"))
                {
                    row["QTY"] = orderRow["Item Quantity"].ToString();
                }

                row["ITEM UNIT"] = "Nos";
                row["RATE"] = "";
                row["DISC %"] = "";

                // HSN - using HSN Code
                if (flipkartData.Columns.Contains("HSN Code"))
                {
                    row["HSN"] = orderRow["HSN Code"].ToString();
                }

                // Value - using Taxable Value
                if (flipkartData.Columns.Contains("Taxable Value"))
                {
                    // The taxable value is cleaned the same way as TOTAL, so VALUE and TOTAL are
                    // treated alike.
                    row["VALUE"] = StringHelper.RemoveAmountMinusSign(orderRow["Taxable Value"].ToString());
                }

                // Transaction type - use helper method
                if (flipkartData.Columns.Contains("CGST Amount"))
                {
                    string cgstAmount = StringHelper.RemoveAmountMinusSign(orderRow["CGST Amount"].ToString());
                    // PUR TYPE is decided on the cleaned CGST string, and that same cleaned value
                    // fills AMOUNT 1 and CGST.
                    row["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(cgstAmount);
                    row["AMOUNT 1"] = cgstAmount;
                    row["CGST"] = cgstAmount;
                }
                else
                {
                    row["PUR TYPE"] = "Inter";
                }

                // GST Rate
                row["GST RATE"] = "";

                // Tax Ledgers - Flipkart uses explicit CGST, SGST, IGST columns
                row["LEDGER 1"] = "Cgst Tax";

                // LEDGER 1 is named just above, after AMOUNT 1 may already have been filled; both
                // land in the same row before it is added.
                row["LEDGER 2"] = "Sgst Tax";
                if (flipkartData.Columns.Contains("SGST Amount (Or UTGST as applicable)"))
                {
                    string sgstAmount = StringHelper.RemoveAmountMinusSign(orderRow["SGST Amount (Or UTGST as applicable)"].ToString());
                    row["AMOUNT 2"] = sgstAmount;
                    row["SGST"] = sgstAmount;
                }

                row["LEDGER 3"] = "Igst Tax";
                if (flipkartData.Columns.Contains("IGST Amount"))
                {
                    string igstAmount = StringHelper.RemoveAmountMinusSign(orderRow["IGST Amount"].ToString());
                    row["AMOUNT 3"] = igstAmount;
                    row["IGST"] = igstAmount;
                }

                // Empty remaining ledger slots (4-12) - use helper method
                ECommerceSchema.SetEmptyLedgers(row, 4, 12);

                row["SUPPLIER DATE"] = "";

                // Address - using billing state
                if (flipkartData.Columns.Contains("Customer's Billing State"))
                {
                    // Only ADDRESS 1 comes from the billing state here; PLACE OF SUPPLY is set
                    // from the delivery state below.
                    row["ADDRESS 1"] = orderRow["Customer's Billing State"].ToString();
                }
                row["ADDRESS 2"] = "";

                // Country
                row["COUNTRY"] = "India";

                // State - using delivery state
                if (flipkartData.Columns.Contains("Customer's Delivery State"))
                {
                    string deliveryState = orderRow["Customer's Delivery State"].ToString();
                    row["STATE"] = deliveryState;
                    // Unlike sales, PLACE OF SUPPLY follows the delivery state along with STATE
                    // and both place fields.
                    row["PLACE OF SUPPLY"] = deliveryState;
                    row["BILL TO PLACE"] = deliveryState;
                    row["SHIP TO PLACE"] = deliveryState;
                }

                // Pin code - using delivery pincode
                if (flipkartData.Columns.Contains("Customer's Delivery Pincode"))
                {
                    row["PINCODE"] = orderRow["Customer's Delivery Pincode"].ToString();
                }

                // Empty trailing columns - use helper method
                ECommerceSchema.SetEmptyTrailingFields(row, true);

                // The trailing fields were blanked with the flag true, against false for sales, so
                // ECommerceSchema receives a marker telling the two row kinds apart.
                creditNoteEntries.Rows.Add(row);
            }

            return creditNoteEntries;
        }
    }
}
