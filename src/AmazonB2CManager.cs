/*
 * Turns an Amazon B2C transaction CSV into a table of sales vouchers and a table of credit notes,
 * and hands both to ECommerceSchema.ProcessSalesAndCreditNotes. Process reads the file and runs
 * the same source table through two builders. Rows whose Transaction Type is Shipment become sales
 * rows, Refund rows become credit-note rows, and rows of any other type are dropped. Each builder
 * starts from a schema supplied by ECommerceSchema, copies whichever source columns exist, and
 * fills in fixed ledger and party names. Both builders take the rate from
 * CalculateTotalGstRateAmzb2c. Optional columns are checked with Columns.Contains, so a missing
 * column leaves its target field unset rather than failing.
 */
using ExcelManager;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ExcelToTally
{
    public class AmazonB2CManager
    {
        /// <summary>
        /// Returns false only when the reader yields no data set. A data set with no tables throws
        /// instead, so callers see two different failure paths. Only the first table is read, and
        /// on success the result is whatever ProcessSalesAndCreditNotes returns.
        /// </summary>
        public bool Process(string fileName, AccountFacade accountFacade, Action<int, string> progressCallback)
        {
            var csvData = ExcelManager.ExcelReader.ReadCsv(new ExcelReadInfo { FilePath = fileName });

            if (csvData == null)
            {
                return false;
            }

            if (csvData.Tables.Count == 0)
            {
                throw new Exception("No data found in the provided file.");
            }

            var dt = csvData.Tables[0];

            // Both builders scan the whole source table. A row's type can match at most one of
            // Shipment and Refund, so no source row lands in both tables.
            var salesDataTable = CreateSalesDataSetAmzb2c(dt);
            var creditNoteDataTable = CreateCreditNoteDataSetAmzb2c(dt);

            var dsSales = new DataSet();
            // Sales and credit notes each go into their own DataSet because
            // ProcessSalesAndCreditNotes takes them as two separate sets.
            dsSales.Tables.Add(salesDataTable);

            var dsCreditNote = new DataSet();
            dsCreditNote.Tables.Add(creditNoteDataTable);

            return ECommerceSchema.ProcessSalesAndCreditNotes(dsSales, dsCreditNote, accountFacade, progressCallback);
        }

        /// <summary>
        /// Builds one sales row per Shipment source row. The Transaction Type column is read
        /// without a Contains check, so a file lacking it makes the indexer throw before any row is
        /// built; every other source column is optional. TOTAL and VALUE go through
        /// StringHelper.RemoveAmountMinusSign, while the CGST, SGST and IGST amounts are copied
        /// exactly as the file holds them.
        /// </summary>
        private static DataTable CreateSalesDataSetAmzb2c(DataTable dt)
        {
            var dataTable = ECommerceSchema.CreateSalesSchema();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow datarow;

                // The comparison ignores case, so shipment and SHIPMENT both qualify, but a label
                // with extra spaces does not.
                if (dr["Transaction Type"].ToString().Equals("Shipment", StringComparison.OrdinalIgnoreCase))
                {
                    datarow = dataTable.NewRow();

                    if (dt.Columns.Contains("Invoice Date"))
                    {
                        datarow["AUTO DATE"] = dr["Invoice Date"].ToString();
                        datarow["DATE"] = dr["Invoice Date"].ToString();
                    }

                    datarow["Voucher Select"] = "Amazon Sales";

                    if (dt.Columns.Contains("Invoice Number"))
                    {
                        // The invoice number fills the voucher number, reference and serial fields
                        // alike, so all three stay in step.
                        datarow["VOUCHER NO#"] = dr["Invoice Number"].ToString();
                        datarow["REF NO"] = dr["Invoice Number"].ToString();
                        datarow["SL NO"] = dr["Invoice Number"].ToString();
                    }

                    if (dt.Columns.Contains("Item Description"))
                    {
                        datarow["NARRATION"] = dr["Item Description"].ToString();
                    }

                    if (dt.Columns.Contains("Customer Bill To Gstid"))
                    {
                        datarow["GSTIN"] = dr["Customer Bill To Gstid"].ToString();
                    }

                    // Party and buyer are both fixed to one name. From the customer, only the
                    // GSTIN and the address fields are carried over.
                    datarow["BUYER NAME"] = datarow["PARTY NAME"] = "Amazon Party";

                    if (dt.Columns.Contains("Invoice Amount"))
                    {
                        datarow["TOTAL"] = StringHelper.RemoveAmountMinusSign(dr["Invoice Amount"].ToString());
                    }

                    datarow["LEDGER NAME"] = "Sales GST";

                    if (dt.Columns.Contains("Sku"))
                    {
                        datarow["ITEM NAME"] = dr["Sku"].ToString();
                    }

                    if (dt.Columns.Contains("Quantity"))
                    {
                        datarow["QTY"] = dr["Quantity"].ToString();
                    }

                    // Every item line is recorded in Nos, whatever the source quantity means.
                    datarow["ITEM UNIT"] = "Nos";

                    if (dt.Columns.Contains("Hsn/sac"))
                    {
                        datarow["HSN"] = dr["Hsn/sac"].ToString();
                    }

                    // Rate and discount are left blank, so the line amount is carried only in
                    // VALUE.
                    datarow["RATE"] = "";
                    datarow["DISC %"] = "";

                    if (dt.Columns.Contains("Tax Exclusive Gross"))
                    {
                        datarow["VALUE"] = StringHelper.RemoveAmountMinusSign(dr["Tax Exclusive Gross"].ToString());
                    }

                    // Determine transaction type based on CGST amount
                    if (dt.Columns.Contains("Cgst Tax"))
                    {
                        // The raw CGST text, sign included, decides the type here. With no CGST
                        // column at all, the row falls to Inter.
                        datarow["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(dr["Cgst Tax"].ToString());
                    }
                    else
                    {
                        datarow["PUR TYPE"] = "Inter";
                    }

                    // Calculate total GST rate
                    datarow["GST RATE"] = CalculateTotalGstRateAmzb2c(dr, dt);

                    // Ledger slots 1 to 3 always carry the CGST, SGST and IGST ledger names. When
                    // a matching amount column is absent, only that slot's amount and tax field
                    // stay unset.
                    datarow["LEDGER 1"] = "Cgst Tax";
                    if (dt.Columns.Contains("Cgst Tax"))
                    {
                        datarow["AMOUNT 1"] = dr["Cgst Tax"].ToString();
                        datarow["CGST"] = dr["Cgst Tax"].ToString();
                    }

                    datarow["LEDGER 2"] = "Sgst Tax";
                    if (dt.Columns.Contains("Sgst Tax"))
                    {
                        datarow["AMOUNT 2"] = dr["Sgst Tax"].ToString();
                        datarow["SGST"] = dr["Sgst Tax"].ToString();
                    }

                    datarow["LEDGER 3"] = "Igst Tax";
                    if (dt.Columns.Contains("Igst Tax"))
                    {
                        datarow["AMOUNT 3"] = dr["Igst Tax"].ToString();
                        datarow["IGST"] = dr["Igst Tax"].ToString();
                    }

                    // Slots 1 to 3 are filled above, so the call that clears the unused ledgers
                    // starts at slot 4 and runs to 12.
                    ECommerceSchema.SetEmptyLedgers(datarow, 4, 12);
                    datarow["SUPPLIER DATE"] = "";

                    if (dt.Columns.Contains("Bill To City"))
                    {
                        datarow["ADDRESS 1"] = dr["Bill To City"].ToString();
                    }

                    datarow["ADDRESS 2"] = "";
                    datarow["COUNTRY"] = "India";

                    if (dt.Columns.Contains("Ship To State"))
                    {
                        var state = dr["Ship To State"].ToString();
                        datarow["STATE"] = state;
                        // Place of supply is the ship-to state, as for credit notes.
                        datarow["PLACE OF SUPPLY"] = state;
                        datarow["BILL TO PLACE"] = state;
                        datarow["SHIP TO PLACE"] = state;
                    }

                    if (dt.Columns.Contains("Customer Bill To Gstid"))
                    {
                        // An empty GSTIN cell gives Unregistered. Any non-empty value, even
                        // whitespace, counts as Regular.
                        datarow["GST REGN TYPE"] = string.IsNullOrEmpty(dr["Customer Bill To Gstid"].ToString())
                            ? "Unregistered"
                            : "Regular";
                    }
                    else
                    {
                        datarow["GST REGN TYPE"] = "Unregistered";
                    }

                    if (dt.Columns.Contains("Bill To Postalcode"))
                    {
                        datarow["PINCODE"] = dr["Bill To Postalcode"].ToString();
                    }

                    // Passing false selects the sales variant of the trailing fields; the
                    // credit-note builder passes true.
                    ECommerceSchema.SetEmptyTrailingFields(datarow, false);
                    dataTable.Rows.Add(datarow);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Mirrors the sales builder for Refund rows, with three differences. The party goes into
        /// SUPPLIER NAME instead of BUYER NAME. Each tax amount passes through
        /// StringHelper.RemoveAmountMinusSign before it is stored. AMOUNT 1 and CGST are set only
        /// when the Cgst Tax column exists. Voucher Select and LEDGER NAME keep the same values as
        /// for sales, and Transaction Type is again read without a Contains check.
        /// </summary>
        private static DataTable CreateCreditNoteDataSetAmzb2c(DataTable dt)
        {
            var dataTableCN = ECommerceSchema.CreateCreditNoteSchema();

            foreach (DataRow dr in dt.Rows)
            {
                DataRow datarow;

                if (dr["Transaction Type"].ToString().Equals("Refund", StringComparison.OrdinalIgnoreCase))
                {
                    datarow = dataTableCN.NewRow();

                    if (dt.Columns.Contains("Invoice Date"))
                    {
                        datarow["AUTO DATE"] = dr["Invoice Date"].ToString();
                        datarow["DATE"] = dr["Invoice Date"].ToString();
                    }

                    datarow["Voucher Select"] = "Amazon Sales";

                    if (dt.Columns.Contains("Invoice Number"))
                    {
                        datarow["VOUCHER NO#"] = dr["Invoice Number"].ToString();
                        datarow["REF NO"] = dr["Invoice Number"].ToString();
                        datarow["SL NO"] = dr["Invoice Number"].ToString();
                    }

                    if (dt.Columns.Contains("Item Description"))
                    {
                        datarow["NARRATION"] = dr["Item Description"].ToString();
                    }

                    if (dt.Columns.Contains("Customer Bill To Gstid"))
                    {
                        datarow["GSTIN"] = dr["Customer Bill To Gstid"].ToString();

                        // The registration type is decided together with the GSTIN here, using the
                        // same empty-means-Unregistered rule as sales. Without the column the row
                        // is Unregistered.
                        datarow["GST REGN TYPE"] = string.IsNullOrEmpty(dr["Customer Bill To Gstid"].ToString())
                           ? "Unregistered"
                           : "Regular";
                    }
                    else
                    {
                        datarow["GST REGN TYPE"] = "Unregistered";
                    }

                    datarow["SUPPLIER NAME"] = datarow["PARTY NAME"] = "Amazon Party";

                    if (dt.Columns.Contains("Invoice Amount"))
                    {
                        datarow["TOTAL"] = StringHelper.RemoveAmountMinusSign(dr["Invoice Amount"].ToString());
                    }


                    datarow["LEDGER NAME"] = "Sales GST";

                    if (dt.Columns.Contains("Sku"))
                    {
                        datarow["ITEM NAME"] = dr["Sku"].ToString();
                    }

                    if (dt.Columns.Contains("Quantity"))
                    {
                        datarow["QTY"] = dr["Quantity"].ToString();
                    }

                    datarow["ITEM UNIT"] = "Nos";

                    if (dt.Columns.Contains("Hsn/sac"))
                    {
                        datarow["HSN"] = dr["Hsn/sac"].ToString();
                    }

                    datarow["RATE"] = "";
                    datarow["DISC %"] = "";

                    if (dt.Columns.Contains("Tax Exclusive Gross"))
                    {
                        datarow["VALUE"] = StringHelper.RemoveAmountMinusSign(dr["Tax Exclusive Gross"].ToString());
                    }

                    // Determine transaction type based on CGST amount
                    if (dt.Columns.Contains("Cgst Tax"))
                    {
                        // The sign-stripped CGST text is used both to pick the transaction type
                        // and as the stored amount, whereas the sales path passes the raw text.
                        var cgstAmt = StringHelper.RemoveAmountMinusSign(dr["Cgst Tax"].ToString());
                        datarow["PUR TYPE"] = ECommerceSchema.DetermineTransactionType(cgstAmt);

                        datarow["AMOUNT 1"] = cgstAmt;
                        datarow["CGST"] = cgstAmt;
                    }
                    else
                    {
                        datarow["PUR TYPE"] = "Inter";
                    }

                    datarow["GST RATE"] = CalculateTotalGstRateAmzb2c(dr, dt);

                    // LEDGER 1 is named even when no CGST column exists; in that case AMOUNT 1 and
                    // CGST stay unset.
                    datarow["LEDGER 1"] = "Cgst Tax";

                    datarow["LEDGER 2"] = "Sgst Tax";
                    if (dt.Columns.Contains("Sgst Tax"))
                    {
                        var sgstAmt = StringHelper.RemoveAmountMinusSign(dr["Sgst Tax"].ToString());
                        datarow["AMOUNT 2"] = sgstAmt;
                        datarow["SGST"] = sgstAmt;
                    }

                    datarow["LEDGER 3"] = "Igst Tax";
                    if (dt.Columns.Contains("Igst Tax"))
                    {
                        var igstAmt = StringHelper.RemoveAmountMinusSign(dr["Igst Tax"].ToString());
                        datarow["AMOUNT 3"] = igstAmt;
                        datarow["IGST"] = igstAmt;
                    }

                    ECommerceSchema.SetEmptyLedgers(datarow, 4, 12);
                    datarow["SUPPLIER DATE"] = "";

                    if (dt.Columns.Contains("Bill To City"))
                    {
                        datarow["ADDRESS 1"] = dr["Bill To City"].ToString();
                    }

                    datarow["ADDRESS 2"] = "";
                    datarow["COUNTRY"] = "India";

                    if (dt.Columns.Contains("Ship To State"))
                    {
                        var state = dr["Ship To State"].ToString();
                        datarow["STATE"] = state;
                        // Credit notes take place of supply from the ship-to state, as sales do.
                        datarow["PLACE OF SUPPLY"] = state;
                        datarow["BILL TO PLACE"] = state;
                        datarow["SHIP TO PLACE"] = state;
                    }

                    if (dt.Columns.Contains("Bill To Postalcode"))
                    {
                        datarow["PINCODE"] = dr["Bill To Postalcode"].ToString();
                    }

                    // true selects the credit-note variant of the trailing fields.
                    ECommerceSchema.SetEmptyTrailingFields(datarow, true);
                    dataTableCN.Rows.Add(datarow);
                }
            }

            return dataTableCN;
        }



        /// <summary>
        /// Returns the combined GST percentage as text, or an empty string when no positive rate is
        /// found. The factor of 100 treats source rates as fractions: a Cgst Rate of 0.09 and an
        /// Sgst Rate of 0.09 give (0.09 + 0.09) * 100 = 18.00. A positive Igst Rate wins outright,
        /// so 0.18 gives 18.00 whatever the other two hold.
        /// </summary>
        private static string CalculateTotalGstRateAmzb2c(DataRow dr, DataTable dt)
        {
            decimal gstRate = 0;

            decimal cgstRate = 0;
            decimal sgstRate = 0;
            decimal igstRate = 0;

            if (dt.Columns.Contains("Cgst Rate"))
            {
                // TryParse uses the current culture and leaves the rate at 0 when the cell is
                // blank or not a number. A bad cell therefore falls through to the other rates
                // rather than throwing.
                decimal.TryParse(dr["Cgst Rate"].ToString(), out cgstRate);
            }

            if (dt.Columns.Contains("Sgst Rate"))
            {
                decimal.TryParse(dr["Sgst Rate"].ToString(), out sgstRate);
            }

            if (dt.Columns.Contains("Igst Rate"))
            {
                decimal.TryParse(dr["Igst Rate"].ToString(), out igstRate);
            }

            // IGST and CGST plus SGST are never added together; a positive IGST alone decides the
            // result.
            if (igstRate > 0)
            {
                gstRate = igstRate * 100;
            }
            else
            {
                gstRate = (cgstRate + sgstRate) * 100;
            }

            // decimal keeps the scale of the product, so the text carries trailing zeros, as in
            // 18.00, and uses the current culture's decimal separator. A zero or negative total
            // yields empty text rather than 0.
            return gstRate > 0 ? gstRate.ToString() : "";
        }

    }
}
