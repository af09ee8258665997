using System;
using System.Data;

namespace ExcelToTally
{
    /// <summary>
    /// Shared constants, helper methods and DataTable schema builders used by both
    /// the Flipkart and Amazon ECommerce converters.
    /// </summary>
    public static class ECommerceSchema
    {
        // Default values used when a source field is blank
        public const string DefaultLedgerName     = "Sales GST";
        public const string DefaultItemUnit       = "Nos";
        public const string DefaultCountry        = "India";
        public const string DefaultGstRegistrationType = "Unregistered";
        public const string RegularGstRegistrationType = "Regular";

        // CGST / SGST / IGST ledger names written into the output rows
        public const string CgstLedgerName = "Cgst Tax";
        public const string SgstLedgerName = "Sgst Tax";
        public const string IgstLedgerName = "Igst Tax";

        // Transaction type values
        public const string InterState = "Inter";
        public const string LocalState = "Local";

        /// <summary>
        /// Returns true when the given string value is a parseable decimal equal to zero.
        /// </summary>
        public static bool IsZero(string value)
        {
            // The value is formatted as a number and then read back with decimal.TryParse.
            decimal d;
            // TryParse uses the current culture, so the accepted separators follow the machine's
            // settings. Null or an empty string fails to parse and gives false, not true. A
            // negative zero such as "-0" still parses to zero and gives true.
            return decimal.TryParse(value, out d) && d == 0;
        }

        /// <summary>
        /// Determines the transaction type based on whether CGST is applicable.
        /// CGST == 0 means the supply is across states (Inter-state).
        /// CGST != 0 means the supply is within the same state (Local/Intra-state).
        /// </summary>
        public static string DetermineTransactionType(string cgstValue)
        {
            // Only a value that parses as a decimal zero counts as interstate. A blank, null or
            // unparseable value makes IsZero return false, so such a row is classed as Local. For
            // example, "0.00" gives Inter, while "" and "N/A" both give Local.
            return IsZero(cgstValue) ? ECommerceSchema.InterState : ECommerceSchema.LocalState;
        }

        /// <summary>
        /// Creates a DataTable schema for sales transactions to import into Tally.
        /// Contains 103 columns including transaction details, ledgers, party info,
        /// shipping details, and GST tax fields.
        /// </summary>
        public static DataTable CreateSalesSchema()
        {
            // All columns are strings, so numbers and dates pass through as text. The names and
            // their order define the layout the import expects.
            DataTable table = new DataTable();

            // ── Core transaction fields ───────────────────────────────────────
            table.Columns.Add("AUTO DATE",      typeof(string));
            table.Columns.Add("DATE",           typeof(string));
            table.Columns.Add("Voucher Select", typeof(string));
            table.Columns.Add("VOUCHER NO#",    typeof(string));
            table.Columns.Add("REF NO",         typeof(string));
            table.Columns.Add("SL NO",          typeof(string));
            table.Columns.Add("NARRATION",      typeof(string));
            table.Columns.Add("GSTIN",          typeof(string));
            table.Columns.Add("PARTY NAME",     typeof(string));
            table.Columns.Add("TOTAL",          typeof(string));

            // ── Tally Ledger name ─────────────────────────────
            table.Columns.Add("LEDGER NAME",    typeof(string));

            // ── Inventory / item fields ───────────────────────────────────────
            table.Columns.Add("ITEM NAME",      typeof(string));
            table.Columns.Add("QTY",            typeof(string));
            table.Columns.Add("ITEM UNIT",      typeof(string));
            table.Columns.Add("HSN",            typeof(string));
            table.Columns.Add("RATE",           typeof(string));
            table.Columns.Add("DISC %",         typeof(string));
            table.Columns.Add("VALUE",          typeof(string));
            table.Columns.Add("PUR TYPE",       typeof(string));
            table.Columns.Add("GST RATE",       typeof(string));

            // ── Extra ledger columns 1-12 ─────────────────────────────────────
            for (int i = 1; i <= 12; i++)
            {
                // This loop adds LEDGER and AMOUNT columns in pairs, numbered 1 to 12.
                // SetEmptyLedgers builds the same names, so any index it is given must stay within
                // 1 to 12.
                table.Columns.Add("LEDGER " + i,  typeof(string));
                table.Columns.Add("AMOUNT " + i,  typeof(string));
            }

            // ── Party / buyer fields ──────────────────────────────────────────
            table.Columns.Add("SUPPLIER DATE",  typeof(string));
            table.Columns.Add("BUYER NAME",     typeof(string));
            table.Columns.Add("ADDRESS 1",      typeof(string));
            table.Columns.Add("ADDRESS 2",      typeof(string));
            table.Columns.Add("COUNTRY",        typeof(string));
            table.Columns.Add("STATE",          typeof(string));
            table.Columns.Add("PLACE OF SUPPLY",typeof(string));
            table.Columns.Add("GST REGN TYPE",  typeof(string));
            table.Columns.Add("PINCODE",        typeof(string));

            // ── Consignee ─────────────────────────────────────────────────────
            table.Columns.Add("CONSIGNEE",      typeof(string));
            table.Columns.Add("CADDRESS 1",     typeof(string));
            table.Columns.Add("CADDRESS 2",     typeof(string));
            table.Columns.Add("CSTATE",         typeof(string));
            table.Columns.Add("CGSTIN",         typeof(string));
            table.Columns.Add("CPINCODE",       typeof(string));

            // ── Godown / lot / cost ───────────────────────────────────────────
            table.Columns.Add("GODOWN",         typeof(string));
            table.Columns.Add("BATCH LOT NO",   typeof(string));
            table.Columns.Add("COST CENTRE",    typeof(string));
            table.Columns.Add("COST CATEGORY",  typeof(string));

            // ── Extra description fields 1-5 ──────────────────────────────────
            table.Columns.Add("DESC 1",         typeof(string));
            table.Columns.Add("DESC 2",         typeof(string));
            table.Columns.Add("DESC 3",         typeof(string));
            table.Columns.Add("DESC 4",         typeof(string));
            table.Columns.Add("DESC 5",         typeof(string));

            // ── Dispatch / shipping ───────────────────────────────────────────
            table.Columns.Add("RECEIPT NO",          typeof(string));
            table.Columns.Add("RECEIPT DATE",        typeof(string));
            table.Columns.Add("DOCUMENT NO",         typeof(string));
            table.Columns.Add("DISPATCHED THROUGH",  typeof(string));
            table.Columns.Add("DESTINATION",         typeof(string));
            table.Columns.Add("CARRIER NAME",        typeof(string));
            table.Columns.Add("LR NO",               typeof(string));
            table.Columns.Add("LR DATE",             typeof(string));
            table.Columns.Add("MOTOR VEHICLE NO",    typeof(string));
            table.Columns.Add("ORDER NO",            typeof(string));
            table.Columns.Add("ORDER DATE",          typeof(string));

            // ── Trade / payment terms ─────────────────────────────────────────
            table.Columns.Add("MODE OF PAYMENT",     typeof(string));
            table.Columns.Add("OTHER REFERENCES",    typeof(string));
            table.Columns.Add("TERMS OF DELIVERY",   typeof(string));
            table.Columns.Add("REASON",              typeof(string));
            table.Columns.Add("DEBIT NOTE NO",       typeof(string));
            table.Columns.Add("BUYERS DATE",         typeof(string));

            // ── Shipping bill fields ──────────────────────────────────────────
            table.Columns.Add("SHIPPING BILL NO",    typeof(string));
            table.Columns.Add("DATE1",               typeof(string));
            table.Columns.Add("PORT CODE",           typeof(string));

            // ── E-Invoice acknowledgement ─────────────────────────────────────
            table.Columns.Add("ACK NO",     typeof(string));
            table.Columns.Add("ACK DATE",   typeof(string));
            table.Columns.Add("IRN",        typeof(string));

            // ── Bill/ship to place ────────────────────────────────────────────
            table.Columns.Add("BILL TO PLACE",  typeof(string));
            table.Columns.Add("SHIP TO PLACE",  typeof(string));

            // ── Cost centre class ─────────────────────────────────────────────
            table.Columns.Add("COST CENTRE CLASS", typeof(string));

            // ── CGST / SGST / IGST ────────────────────────────────────────────
            table.Columns.Add("CGST",       typeof(string));
            table.Columns.Add("SGST",       typeof(string));
            table.Columns.Add("IGST",       typeof(string));
            table.Columns.Add("SALE TYPE",  typeof(string));
            table.Columns.Add("GST RATE1",  typeof(string));

            table.Columns.Add("TAXABLE",    typeof(string));

            // ── DR / CR totals ────────────────────────────────────────────────
            table.Columns.Add("DR",         typeof(string));
            table.Columns.Add("CR",         typeof(string));
            table.Columns.Add("ROUND OFF",  typeof(string));

            return table;
        }

        /// <summary>
        /// Creates a DataTable schema like <see cref="CreateSalesSchema()"/>
        /// but with Credit Note–specific field names (e.g. "CREDIT NOTE NO" replaces
        /// "DEBIT NOTE NO", "SUPPLIER NAME" replaces "BUYER NAME").
        /// </summary>
        public static DataTable CreateCreditNoteSchema()
        {
            // This layout matches the sales layout except for the party name column, the note
            // number column and where HSN sits among the item columns.
            DataTable table = new DataTable();

            // ── Core transaction fields ───────────────────────────────────────
            table.Columns.Add("AUTO DATE",      typeof(string));
            table.Columns.Add("DATE",           typeof(string));
            table.Columns.Add("Voucher Select", typeof(string));
            table.Columns.Add("VOUCHER NO#",    typeof(string));
            table.Columns.Add("REF NO",         typeof(string));
            table.Columns.Add("SL NO",          typeof(string));
            table.Columns.Add("NARRATION",      typeof(string));
            table.Columns.Add("GSTIN",          typeof(string));
            table.Columns.Add("PARTY NAME",     typeof(string));
            table.Columns.Add("TOTAL",          typeof(string));
            table.Columns.Add("LEDGER NAME",    typeof(string));
            table.Columns.Add("ITEM NAME",      typeof(string));
            // In the credit note layout HSN comes before QTY and ITEM UNIT, while the sales layout
            // puts it after them. Because of this the two tables do not share column positions
            // from here on, so rows must be filled by column name, not by index.
            table.Columns.Add("HSN",            typeof(string));
            table.Columns.Add("QTY",            typeof(string));
            table.Columns.Add("ITEM UNIT",      typeof(string));
            table.Columns.Add("RATE",           typeof(string));
            table.Columns.Add("DISC %",         typeof(string));
            table.Columns.Add("VALUE",          typeof(string));
            table.Columns.Add("PUR TYPE",       typeof(string));
            table.Columns.Add("GST RATE",       typeof(string));

            // ── Extra ledger columns 1-12 ─────────────────────────────────────
            for (int i = 1; i <= 12; i++)
            {
                // This loop must match the ledger range used in the sales schema, because
                // SetEmptyLedgers is shared by both tables and looks up columns by the same names.
                table.Columns.Add("LEDGER " + i,  typeof(string));
                table.Columns.Add("AMOUNT " + i,  typeof(string));
            }

            // ── Party fields ──────────────────────────────────────────────────
            table.Columns.Add("SUPPLIER DATE",  typeof(string));
            // The credit note layout puts "SUPPLIER NAME" where the sales layout has "BUYER NAME",
            // and both sit in the same position. Code that writes the party name must choose the
            // column to match the table the row belongs to.
            table.Columns.Add("SUPPLIER NAME",  typeof(string));     // Credit note uses "SUPPLIER NAME"
            table.Columns.Add("ADDRESS 1",      typeof(string));
            table.Columns.Add("ADDRESS 2",      typeof(string));
            table.Columns.Add("COUNTRY",        typeof(string));
            table.Columns.Add("STATE",          typeof(string));
            table.Columns.Add("PLACE OF SUPPLY",typeof(string));
            table.Columns.Add("GST REGN TYPE",  typeof(string));
            table.Columns.Add("PINCODE",        typeof(string));

            // ── Consignee ─────────────────────────────────────────────────────
            table.Columns.Add("CONSIGNEE",      typeof(string));
            table.Columns.Add("CADDRESS 1",     typeof(string));
            table.Columns.Add("CADDRESS 2",     typeof(string));
            table.Columns.Add("CSTATE",         typeof(string));
            table.Columns.Add("CGSTIN",         typeof(string));
            table.Columns.Add("CPINCODE",       typeof(string));

            // ── Godown / lot / cost ───────────────────────────────────────────
            table.Columns.Add("GODOWN",         typeof(string));
            table.Columns.Add("BATCH LOT NO",   typeof(string));
            table.Columns.Add("COST CENTRE",    typeof(string));
            table.Columns.Add("COST CATEGORY",  typeof(string));

            // ── Extra description fields 1-5 ──────────────────────────────────
            table.Columns.Add("DESC 1",         typeof(string));
            table.Columns.Add("DESC 2",         typeof(string));
            table.Columns.Add("DESC 3",         typeof(string));
            table.Columns.Add("DESC 4",         typeof(string));
            table.Columns.Add("DESC 5",         typeof(string));

            // ── Dispatch / shipping ───────────────────────────────────────────
            table.Columns.Add("RECEIPT NO",          typeof(string));
            table.Columns.Add("RECEIPT DATE",        typeof(string));
            table.Columns.Add("DOCUMENT NO",         typeof(string));
            table.Columns.Add("DISPATCHED THROUGH",  typeof(string));
            table.Columns.Add("DESTINATION",         typeof(string));
            table.Columns.Add("CARRIER NAME",        typeof(string));
            table.Columns.Add("LR NO",               typeof(string));
            table.Columns.Add("LR DATE",             typeof(string));
            table.Columns.Add("MOTOR VEHICLE NO",    typeof(string));
            table.Columns.Add("ORDER NO",            typeof(string));
            table.Columns.Add("ORDER DATE",          typeof(string));

            // ── Trade / payment terms ─────────────────────────────────────────
            table.Columns.Add("MODE OF PAYMENT",     typeof(string));
            table.Columns.Add("OTHER REFERENCES",    typeof(string));
            table.Columns.Add("TERMS OF DELIVERY",   typeof(string));
            table.Columns.Add("REASON",              typeof(string));
            table.Columns.Add("CREDIT NOTE NO",      typeof(string)); // Credit note — uses "CREDIT NOTE NO"
            table.Columns.Add("BUYERS DATE",         typeof(string));

            // ── Shipping bill fields ──────────────────────────────────────────
            table.Columns.Add("SHIPPING BILL NO",    typeof(string));
            table.Columns.Add("DATE1",               typeof(string));
            table.Columns.Add("PORT CODE",           typeof(string));

            // ── E-Invoice acknowledgement ─────────────────────────────────────
            table.Columns.Add("ACK NO",     typeof(string));
            table.Columns.Add("ACK DATE",   typeof(string));
            table.Columns.Add("IRN",        typeof(string));

            // ── Bill/ship to place ────────────────────────────────────────────
            table.Columns.Add("BILL TO PLACE",  typeof(string));
            table.Columns.Add("SHIP TO PLACE",  typeof(string));

            // ── Cost centre class ─────────────────────────────────────────────
            table.Columns.Add("COST CENTRE CLASS", typeof(string));

            // ── CGST / SGST / IGST ────────────────────────────────────────────
            table.Columns.Add("CGST",       typeof(string));
            table.Columns.Add("SGST",       typeof(string));
            table.Columns.Add("IGST",       typeof(string));
            table.Columns.Add("SALE TYPE",  typeof(string));
            table.Columns.Add("GST RATE1",  typeof(string));

            table.Columns.Add("TAXABLE",    typeof(string));

            // ── DR / CR totals ────────────────────────────────────────────────
            table.Columns.Add("DR",         typeof(string));
            table.Columns.Add("CR",         typeof(string));
            table.Columns.Add("ROUND OFF",  typeof(string));

            return table;
        }

        /// <summary>
        /// Processes sales and credit note datasets through Tally import.
        /// Handles the two-step import process: sales first, then credit notes.
        /// </summary>
        /// <param name="salesDataSet">DataSet containing sales transactions</param>
        /// <param name="creditNoteDataSet">DataSet containing credit note transactions</param>
        /// <param name="accountFacade">Tally import facade instance</param>
        /// <param name="progressCallback">Action to report progress (percentage, message)</param>
        /// <returns>True if both imports succeeded, False if sales import had issues</returns>
        public static bool ProcessSalesAndCreditNotes(DataSet salesDataSet, DataSet creditNoteDataSet, 
                                                    AccountFacade accountFacade, Action<int, string> progressCallback)
        {
            // Import sales data
            if (progressCallback != null)
                progressCallback(-1, "Processing Sales Entries...");

            // Sales go in before credit notes, and a false result here stops the method before any
            // credit note is sent. The two imports share one facade, so the order of these calls
            // decides which import LastImport describes at the check below.
            if (!accountFacade.Process(salesDataSet, AccountType.Sales_with_inventory, new ExtraInfo()))
                return false;

            // Check if no sales record was imported and some failed
            if (accountFacade.LastImport != null && 
                accountFacade.LastImport.ImportedRecords == 0 && accountFacade.LastImport.FailedRecords > 0)
            {
                // Sales import failed, don't continue with credit notes
                return false;
            }

            // Import credit note data
            if (progressCallback != null)
                progressCallback(-1, "Processing Credit Notes...");

            // The result of the credit note import becomes the result of the whole call. A true
            // return therefore means both Process calls returned true and the sales import did not
            // end with zero imported and some failed records.
            return accountFacade.Process(creditNoteDataSet, AccountType.Credit_note_with_inventory, new ExtraInfo());
        }

        /// <summary>
        /// Populates all trailing empty fields in a DataRow with empty strings.
        /// </summary>
        public static void SetEmptyTrailingFields(DataRow row, bool isCreditNote)
        {
            // Consignee fields (6 fields)
            row["CONSIGNEE"]  = "";
            row["CADDRESS 1"] = "";
            row["CADDRESS 2"] = "";
            row["CSTATE"]     = "";
            row["CGSTIN"]     = "";
            row["CPINCODE"]   = "";

            // Godown / lot / cost (4 fields)
            row["GODOWN"]      = "";
            row["BATCH LOT NO"] = "";
            row["COST CENTRE"]  = "";
            row["COST CATEGORY"]= "";

            // Extra description fields (5 fields)
            row["DESC 1"] = "";
            row["DESC 2"] = "";
            row["DESC 3"] = "";
            row["DESC 4"] = "";
            row["DESC 5"] = "";

            // Dispatch / shipping (11 fields)
            row["RECEIPT NO"]           = "";
            row["RECEIPT DATE"]         = "";
            row["DOCUMENT NO"]          = "";
            row["DISPATCHED THROUGH"]   = "";
            row["DESTINATION"]          = "";
            row["CARRIER NAME"]         = "";
            row["LR NO"]                = "";
            row["LR DATE"]              = "";
            row["MOTOR VEHICLE NO"]     = "";
            row["ORDER NO"]             = "";
            row["ORDER DATE"]           = "";

            // Trade / payment terms (6 fields)
            row["MODE OF PAYMENT"]      = "";
            row["OTHER REFERENCES"]     = "";
            row["TERMS OF DELIVERY"]    = "";
            row["REASON"]               = "";
            // The two schemas differ in this one column. Passing the wrong flag for the table the
            // row came from names a column that is not in that table, and the DataRow indexer
            // throws.
            row[isCreditNote ? "CREDIT NOTE NO" : "DEBIT NOTE NO"] = "";
            row["BUYERS DATE"]          = "";

            // Shipping bill fields (3 fields)
            row["SHIPPING BILL NO"] = "";
            row["DATE1"]            = "";
            row["PORT CODE"]        = "";

            // E-Invoice (3 fields)
            row["ACK NO"]   = "";
            row["ACK DATE"] = "";
            row["IRN"]      = "";

            // Cost centre class (1 field)
            row["COST CENTRE CLASS"] = "";

            // Sale type & GST rate1
            row["SALE TYPE"]  = "";
            row["GST RATE1"]  = "";

            // Taxable, DR, CR totals, round off
            row["TAXABLE"]   = "";
            row["DR"]        = "";
            row["CR"]        = "";
            row["ROUND OFF"] = "";
        }

        /// <summary>
        /// Populates extra ledger placeholder fields (LEDGER n, AMOUNT n) in the given range as blank.
        /// </summary>
        /// <param name="row">DataRow to populate</param>
        /// <param name="fromIndex">Starting ledger index (1-based)</param>
        /// <param name="toIndex">Ending ledger index (1-based)</param>
        public static void SetEmptyLedgers(DataRow row, int fromIndex, int toIndex)
        {
            // The range is inclusive at both ends. If fromIndex is greater than toIndex, nothing
            // is written. An index outside the columns the schema adds makes the indexer throw.
            for (int i = fromIndex; i <= toIndex; i++)
            {
                row["LEDGER " + i]  = "";
                row["AMOUNT " + i]  = "";
            }
        }
    }
}
